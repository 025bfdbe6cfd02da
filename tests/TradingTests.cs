/*
 * Covers the money side of a round: selling ore at an owned station, buying stores and miner bots,
 * rebuilding a broken station, paying for warps, collecting coins, ore prices, and splitting cash
 * into coins. Tests set static prices on EconomyScript_C, use Place to put ships by stations,
 * press the trade button, and then read the context text and the wallets. Wallets start at 50 in a
 * first round.
 */
using UnityEngine;
using Xunit;

public class TradingTests : RoundTest
{
	[Fact]
	public void SellingOreAtAStationPaysThePriceLessTheOwnersCutAndPaysTheOwner()
	{
		StartRound(true, false, 1, 2);
		Run(1.1f);
		EconomyScript_C.reddiumPrice = 100;
		GameObject station = GameObject.Find("reddiumStation");
		Assert.Same(Player(1), station.GetComponent<StoreScript_C>().myOwner);
		Feed(Player(2), 1);
		Place(Player(2), 65, 20);
		Run(0.1f);
		// At a price of 100 the seller gets 67 and the owner 33, so both start at 50 and end at
		// 117 and 83.
		Assert.Equal("Sell Reddium: $67", Wallet(2).contextGUI.text);
		Assert.Equal("Player One will receive $33", Wallet(2).contextGUIsmall.text);
		Tap(Pad(2, OuyaButton.O), 0);
		Assert.Equal(117, Wallet(2).myCash);
		Assert.Equal(83, Wallet(1).myCash);
		Assert.Equal(0, Inventory(2).totalNumberOfStuffInInventory);
		Feed(Player(1), 1);
		Place(Player(1), 55, 20);
		Run(1);
		Tap(Pad(1, OuyaButton.O));
		// Selling at one's own station pays the full 100: 83 becomes 183.
		Assert.Equal(183, Wallet(1).myCash);
		Place(Player(2), 0, 0);
		Run(0.1f);
		Assert.Equal("", Wallet(2).contextGUI.text);
	}

	[Fact]
	public void BuyingAClosedStoreThenAMinerBotThatFollowsItsBuyer()
	{
		StartRound(true, false, 1);
		GameObject store = Spawn(World.stations[0], 20, 0);
		GameObject ship = Player(1);
		Place(ship, 25, 0);
		Run(0.1f);
		Assert.Equal("Miner Bot Station for sale: $100", Wallet(1).contextGUI.text);
		Tap(Pad(1, OuyaButton.O));
		// With 50 against a price of 100 the purchase fails and the store is not open.
		Assert.False(store.GetComponent<StoreScript_C>().isOpenForBusiness);
		Wallet(1).myCash = 200;
		Run(0.2f);
		Tap(Pad(1, OuyaButton.O));
		Assert.Same(ship, store.GetComponent<StoreScript_C>().myOwner);
		Assert.Equal(100, Wallet(1).myCash);
		Run(0.2f);
		Assert.Equal("Buy Miner Bot: $14", Wallet(1).contextGUI.text);
		Tap(Pad(1, OuyaButton.O));
		// The bot costs 14: 100 - 14 = 86.
		Assert.Equal(86, Wallet(1).myCash);
		GameObject bot = GameObject.FindGameObjectWithTag("NPC");
		Assert.Same(ship, bot.GetComponent<FollowerScript_C>().myBoss);
		Place(ship, -10, 0);
		float before = Vector3.Distance(bot.transform.position, ship.transform.position);
		Run(3);
		Assert.True(Vector3.Distance(bot.transform.position, ship.transform.position) < before - 10);
		Place(ship, -60, 0);
		Vector3 speed = bot.rigidbody.velocity;
		Engine.Frame();
		float push = (bot.rigidbody.velocity - speed).magnitude;
		speed = bot.rigidbody.velocity;
		for (int i = 0; i < 20; i++)
			Engine.Frame(0);
		Engine.Frame();
		// The velocity change over one frame after twenty Frame(0) calls stays under twice a
		// single frame's push, so the pull on the bot does not build up across those calls.
		Assert.True((bot.rigidbody.velocity - speed).magnitude < 2 * push);
	}

	[Fact]
	public void ABrokenStoreIsRebuiltForItsBuyerAndTheMouseIsPlayerFours()
	{
		StartRound(true, true, 1, 4);
		GameObject broken = Spawn(World.stations[1], -20, 0);
		Place(Player(1), -25, 0);
		Run(0.1f);
		Assert.Equal("Buy & Fix Station: $10", Wallet(1).contextGUI.text);
		// Player one uses a pad, so the mouse button does not buy for them.
		Tap(KeyCode.Mouse1);
		Assert.False(broken == null);
		Place(Player(4), -15, 0);
		Run(0.1f);
		Tap(KeyCode.Mouse1, 2);
		Assert.True(broken == null);
		Assert.Single(System.Array.FindAll(Object.FindObjectsOfType(typeof(StoreScript_C)) as StoreScript_C[], s => s.name == "MinerStore(Clone)"));
		// Player four pays 10 (50 down to 40), and the broken station is replaced by one open
		// MinerStore owned by player four.
		Assert.Equal(40, Wallet(4).myCash);
		Assert.Equal(50, Wallet(1).myCash);
		StoreScript_C store = GameObject.Find("MinerStore(Clone)").GetComponent<StoreScript_C>();
		Assert.Same(Player(4), store.myOwner);
		Assert.True(store.isOpenForBusiness);
	}

	[Fact]
	public void AWarpGateJumpsAPayingShipToItsSisterThenCoolsDown()
	{
		StartRound(true, false, 1);
		Place(Player(1), -97, 0);
		Run(0.1f);
		Assert.Equal("Warp: $10", Wallet(1).contextGUI.text);
		Tap(Pad(1, OuyaButton.O), 0);
		// Paying 10 moves the ship from the gate near x -97 to its sister at x 100.
		Assert.Equal(new Vector3(100, 0, 0), Player(1).transform.position);
		Assert.Equal(40, Wallet(1).myCash);
		Assert.Contains("[sound] warp", Output);
		Run(0.1f);
		Assert.Equal("Cooldown: 5s", Wallet(1).contextGUI.text);
		Assert.False(GameObject.Find("WarpGate2").particleSystem.isPlaying);
		Run(5);
		Assert.True(GameObject.Find("WarpGate2").particleSystem.isPlaying);
		Assert.Equal("Warp: $10", Wallet(1).contextGUI.text);
		Wallet(1).myCash = 5;
		Tap(Pad(1, OuyaButton.O));
		// With only 5 the ship cannot pay, so it stays at the sister gate.
		Assert.Equal(new Vector3(100, 0, 0), Player(1).transform.position);
	}

	[Fact]
	public void CoinsAddToTheWalletOnlyOnceTheyHaveSettled()
	{
		StartRound(true, false, 1);
		GameObject ship = Player(1);
		GameObject fresh = Spawn(Economy.cashPrefab_five, -1, 10);
		Engine.Frame();
		Assert.True(fresh != null);
		// A coin spawned on the ship is not collected on the next frame.
		Assert.Equal(50, Wallet(1).myCash);
		GameObject coin = Spawn(Economy.cashPrefab_twenty, 20, 10);
		Run(0.6f);
		Place(ship, 20, 10);
		Engine.Frame();
		Assert.True(coin == null);
		// A coin left to settle for 0.6 seconds is collected at once: 50 + 20 = 70.
		Assert.Equal(70, Wallet(1).myCash);
		Assert.Contains("[sound] coin", Output);
	}

	[Fact]
	public void OrePricesFollowTheShardCounts()
	{
		StartRound(false, false, 1);
		Run(1.1f);
		Assert.True(EconomyScript_C.redShardCount > 0);
		// Each price is 500 divided by that ore's shard count, using integer division.
		Assert.Equal(500 / EconomyScript_C.redShardCount, EconomyScript_C.reddiumPrice);
		Assert.Equal(500 / EconomyScript_C.greenShardCount, EconomyScript_C.verdinePrice);
	}

	/// <summary>
	/// 27 drops as 20, 5, 1 and 1; 20 uses no twenty coin and drops as three fives and five ones.
	/// </summary>
	[Theory]
	[InlineData(27, new[] { 1f, 1, 5, 20 })]
	[InlineData(20, new[] { 1f, 1, 1, 1, 1, 5, 5, 5 })]
	public void CashIsDroppedAsTheFewestCoinsBelowEachValue(int amount, float[] coins)
	{
		StartRound(true, false, 1);
		Engine.Frame();
		Economy.DropCash(amount, new Vector3(40, 0, 0));
		float[] values = System.Array.ConvertAll(Object.FindObjectsOfType(typeof(PickupCoin_C)) as PickupCoin_C[], c => c.myCashValue);
		System.Array.Sort(values);
		Assert.Equal(coins, values);
	}
}
