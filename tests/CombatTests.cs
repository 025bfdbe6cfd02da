/*
 * Each test starts a quiet round for one or two players, with no generated world and no loose
 * cash, then drives ships, stations and spawned prefabs through damage, death and respawn, police
 * response, pirate and comet spawning and miner bots. The checks read components, static counters
 * and the logged output. Kill and Coins set up and measure deaths, and MinerBotTests adds FullBot,
 * which fills a bot's hold before checking where it sells.
 */
using UnityEngine;
using Xunit;

public class CombatTests : RoundTest
{
	/// <summary>
	/// Sums the cash value of every coin rather than counting coins; a quiet round removes the
	/// loose cash first, so the total holds only what deaths and kills drop.
	/// </summary>
	static float Coins()
	{
		float total = 0;
		foreach (PickupCoin_C coin in Object.FindObjectsOfType(typeof(PickupCoin_C)))
			total += coin.myCashValue;
		return total;
	}

	/// <summary>
	/// Puts each player at x = 10 times its number so two deaths don't overlap, checks that a
	/// 3-point hit leaves 7 of 10 health, then kills it and waits 1.05 s before the caller looks.
	/// </summary>
	HealthScript_C Kill(int player, float cash)
	{
		HealthScript_C health = Player(player).GetComponent<HealthScript_C>();
		Place(Player(player), 10 * player, 0);
		Wallet(player).myCash = cash;
		health.TakeDamage(3, null);
		Assert.Equal(7, health.currentHealth);
		health.TakeDamage(10, null);
		Run(1.05f);
		return health;
	}

	[Fact]
	public void ADeadPlayerDropsCashAndPaysToRespawnEarly()
	{
		StartRound(true, false, 1);
		HealthScript_C health = Kill(1, 250);
		// From 250 cash the expected drop is 25 in coins, a tenth, leaving 225.
		Assert.Equal(25, Coins());
		Assert.Equal(225, Wallet(1).myCash);
		Assert.False(Player(1).GetComponent<BoxCollider>().enabled);
		Assert.False(Player(1).GetComponent<MovementScript_C>().enabled);
		Assert.False(Player(1).renderer.enabled);
		Run(0.1f);
		Assert.Equal("Dead.\nRespawn in 4 ...", Wallet(1).contextGUI.text);
		Assert.Equal("Pay $16 to respawn now.", Wallet(1).contextGUIsmall.text);
		// Holding pad 1's O button for one 0.02 s step pays the $16 shown: 225 - 16 = 209, and the
		// ship is back at (-1, 10, 0) with full health.
		Hold(Pad(1, OuyaButton.O), 0.02f);
		Assert.Equal(209, Wallet(1).myCash);
		Assert.Equal(new Vector3(-1, 10, 0), Player(1).transform.position);
		Assert.Equal(10, health.currentHealth);
		Assert.True(Player(1).GetComponent<BoxCollider>().enabled);
		Assert.True(Player(1).renderer.enabled);
	}

	[Fact]
	public void ADeadPlayerRespawnsFreeWhenTimeIsUpOrAtOnceWhenPoor()
	{
		StartRound(true, false, 1, 2);
		HealthScript_C rich = Kill(1, 250);
		// Still dead 4.85 s after the fatal hit, back 0.2 s later with 225 kept, so waiting out
		// the countdown costs nothing.
		Run(3.8f);
		Assert.True(rich.currentHealth < 1);
		Run(0.2f);
		Assert.Equal(10, rich.currentHealth);
		Assert.Equal(225, Wallet(1).myCash);
		// With 20 cash player 2 drops 2, keeps 18 and respawns at once instead of counting down.
		HealthScript_C poor = Kill(2, 20);
		Run(0.1f);
		Assert.Equal(10, poor.currentHealth);
		Assert.Contains("Respawning immediately!", Output);
		Assert.Equal(18, Wallet(2).myCash);
	}

	[Fact]
	public void ShipsFlashWhenHitDieOutOfBoundsAndAPirateDropsItsPrize()
	{
		StartRound(true, false, 1);
		Renderer look = Player(1).renderer;
		Color normal = look.material.color;
		Player(1).GetComponent<HealthScript_C>().TakeDamage(1, null);
		Assert.Equal(normal * 2, look.material.color);
		Run(0.12f);
		Assert.Equal(normal, look.material.color);
		// The test treats x = 170 as outside the map: one frame disables movement, and 3.3 s later
		// the ship is back at (-1, 10, 0) with 45 cash.
		Place(Player(1), 170, 0);
		Engine.Frame();
		Assert.False(Player(1).GetComponent<MovementScript_C>().enabled);
		Run(3.3f);
		Assert.Equal(45, Wallet(1).myCash);
		Assert.Equal(new Vector3(-1, 10, 0), Player(1).transform.position);
		GameObject pirate = Spawn(GameObject.Find("DesignSettings").GetComponent<NewWorldGeneratorScript_C>().stations[3].GetComponent<PirateSpawnerScript_C>().piratePrefab, 20, 20);
		Engine.Frame();
		float coins = Coins();
		pirate.GetComponent<HealthScript_C>().TakeDamage(5, null);
		Run(1.1f);
		Assert.True(pirate == null);
		Assert.Equal(coins + 1, Coins());
	}

	[Fact]
	public void HittingALawAbidingStationBringsACopWhoFiresThenGoesHomeWhenCleared()
	{
		StartRound(true, false, 1);
		GameObject policeStation = Spawn(World.stations[2], -60, 15);
		GameObject ship = Player(1);
		Place(ship, -54, -20);
		Run(0.1f);
		// Joy1_RX held at -1 for 0.3 s fires toward the station; it goes back to 0 so firing stops
		// before the crime checks.
		Input.SetAxis("Joy1_RX", -1);
		Run(0.3f);
		Input.SetAxis("Joy1_RX", 0);
		RapSheetScript_C rapSheet = ship.GetComponent<RapSheetScript_C>();
		Assert.Equal(1, rapSheet.crimeRating);
		Assert.Contains("Calling 911!", Output);
		GameObject cop = GameObject.FindGameObjectWithTag("Police");
		Assert.Same(ship, cop.GetComponent<PoliceScript_C>().policeTarget);
		Assert.Same(policeStation, cop.GetComponent<PoliceScript_C>().myHomeStation);
		Run(6);
		Assert.Contains("[sound] copShoot", Output);
		// With the sheet cleared and the ship moved away, the cop drops its target within 1 s,
		// heads for its home station and is gone 10 s later.
		rapSheet.ClearRapSheet();
		Place(ship, 0, 10);
		Run(1);
		Assert.Null(cop.GetComponent<PoliceScript_C>().policeTarget);
		Assert.Equal(policeStation.transform.position, cop.GetComponent<NPCMovementScript_C>().myDestination);
		Run(10);
		Assert.True(cop == null);
	}

	[Fact]
	public void TheOwnerMayHitItsOwnStationAndEachLevelOfCrimeSendsOneMoreCop()
	{
		StartRound(true, false, 1, 2);
		Spawn(World.stations[2], 30, -5);
		HealthScript_C station = GameObject.Find("reddiumStation").GetComponent<HealthScript_C>();
		// Player 1's hit leaves its crime rating at 0, while four hits by player 2 give crime
		// level 1 and two cops, and the station's health still reads 100.
		station.TakeDamage(1, Player(1));
		Assert.Equal(0, Player(1).GetComponent<RapSheetScript_C>().crimeRating);
		for (int i = 0; i < 4; i++)
			station.TakeDamage(1, Player(2));
		Assert.Equal(1, Player(2).GetComponent<RapSheetScript_C>().currentCrimeLevel);
		Assert.Equal(2, Count("Police"));
		Assert.Equal(100, station.currentHealth);
	}

	[Fact]
	public void TheSpawnerKeepsToTheEnemyCapAndAPirateFiresAtAShipInSight()
	{
		StartRound(true, false, 1, 2);
		Spawn(World.stations[3], 60, 0);
		Run(40);
		Assert.Equal(BaseDesignScript_C.enemyCap, BaseDesignScript_C.enemyCount);
		Assert.Equal(BaseDesignScript_C.enemyCap, Count("Enemy"));
		GameObject pirate = GameObject.FindGameObjectWithTag("Enemy");
		Assert.Equal(7, pirate.GetComponent<PirateBehaviourScript_C>().weaponRange);
		// Player 1 is placed 5 units from a pirate whose weapon range is 7, so within 0.7 s it is
		// targeted, shot at and damaged.
		Place(Player(1), pirate.transform.position.x + 5, pirate.transform.position.y);
		Run(0.2f);
		Assert.Same(Player(1).transform, pirate.GetComponent<PirateBehaviourScript_C>().myTarget);
		Run(0.5f);
		Assert.Contains("[sound] pirateShoot", Output);
		Assert.True(Player(1).GetComponent<HealthScript_C>().currentHealth < 10);
		Object.Destroy(pirate);
		Engine.Frame();
		Assert.Equal(BaseDesignScript_C.enemyCap - 1, BaseDesignScript_C.enemyCount);
	}

	[Fact]
	public void ACopScansForPiratesInRangeOnlyWhileItHasNoTarget()
	{
		StartRound(true, false, 1);
		GameObject cop = Spawn(World.stations[2].GetComponent<PoliceStationScript_C>().cop, 0, -20);
		PoliceScript_C police = cop.GetComponent<PoliceScript_C>();
		GameObject pirate = Obj("Pirate", 10, -20, "Enemy");
		pirate.AddComponent<RapSheetScript_C>().crimeRating = 5;
		Run(2.1f);
		Assert.Same(pirate, police.policeTarget);
		// With the pirate 60 units away and the target cleared, nothing is picked up in 2 s; with
		// player 1 as target, a pirate 5 units away does not replace it.
		Place(pirate, cop.transform.position.x + 60, -20);
		police.policeTarget = null;
		Run(2);
		Assert.Null(police.policeTarget);
		Player(1).GetComponent<RapSheetScript_C>().crimeRating = 1;
		police.policeTarget = Player(1);
		Place(pirate, cop.transform.position.x + 5, cop.transform.position.y);
		Run(2);
		Assert.Same(Player(1), police.policeTarget);
	}

	[Fact]
	public void AMinerBotWithNoBossShootsAsteroidsAndCollectsPickups()
	{
		StartRound(true, false, 1);
		// The first station kind's product is a miner bot with no boss; an asteroid 10 units away
		// draws a shot within 1.1 s, and its private myShooter is read by reflection.
		GameObject bot = Spawn(World.stations[0].GetComponent<StoreScript_C>().myProduct, 0, -10);
		GameObject asteroid = Spawn(World.asteroids[0], 10, -10);
		Run(1.1f);
		ProjectileScript_C shot = Object.FindObjectOfType(typeof(ProjectileScript_C)) as ProjectileScript_C;
		Assert.Same(bot, Field<GameObject>(shot, "myShooter"));
		Object.Destroy(asteroid);
		Run(0.1f);
		// Clearing the loose pickups leaves only the Yeller shard about 7 units from the bot,
		// which should be in slot 0 after 4 s with the bot still Mining.
		foreach (GameObject loose in GameObject.FindGameObjectsWithTag("Pickup"))
			Object.Destroy(loose);
		Spawn(Economy.yellerPrefab, -5, -15);
		Run(4);
		InventoryScript_C hold = bot.GetComponent<InventoryScript_C>();
		Assert.Equal("Yeller", hold.myInventorySlots[0]);
		Assert.Equal(MiningAIScript_C.MinerStates.Mining, bot.GetComponent<MiningAIScript_C>().myCurrentState);
	}

	[Fact]
	public void CometsComeFromOffTheMapAtTheCentreDropLootAndDieAtTheEndOfTheirLives()
	{
		StartRound(true, false, 1);
		for (int i = 0; i < 3000 && Count("Comet") == 0; i++)
			Engine.Frame();
		GameObject comet = GameObject.FindGameObjectWithTag("Comet");
		Vector3 start = comet.transform.position;
		Assert.Equal(165, Mathf.Abs(start.x));
		Assert.InRange(start.y, -5, 5);
		// The comet enters at |x| = 165 near y = 0, and a dot product above 0.999 means it faces
		// the origin to within about 2.6 degrees.
		Assert.True(Vector3.Dot(comet.transform.forward, -start.normalized) > 0.999f);
		Run(6.1f);
		Assert.True(Mathf.Abs(comet.transform.position.x) < 160);
		Assert.True(Count("Pickup") >= 1);
		int dropped = Count("Pickup");
		CometMovementScript_C life = comet.GetComponent<CometMovementScript_C>();
		// Setting lifeSpan to the time already lived makes the comet die on the next update,
		// dropping 5 to 9 pickups.
		life.lifeSpan = Time.timeSinceLevelLoad - life.birthTime;
		Run(0.1f);
		Assert.True(comet == null);
		Assert.InRange(Count("Pickup") - dropped, 5, 9);
		GameObject planet = Spawn(World.planets[0], 0, -30);
		// Heading left at 80 units/s, this comet covers the 10 units to the planet in about 0.125
		// s; with the death drop fixed at 5, exactly 5 pickups appear and the planet survives.
		GameObject fast = Spawn(settings.GetComponent<CometDropperScript>().cometArray[0], 10, -30);
		fast.GetComponent<CometLootScript_C>().deathDropMin = fast.GetComponent<CometLootScript_C>().deathDropMax = 5;
		fast.rigidbody.velocity = new Vector3(-80, 0, 0);
		dropped = Count("Pickup");
		Run(0.2f);
		Assert.True(fast == null);
		Assert.Equal(5, Count("Pickup") - dropped);
		Assert.True(planet != null);
	}
}

public class MinerBotTests : RoundTest
{
	// A Miner Bot with no boss whose hold is full of one ore in the given slot.
	InventoryScript_C FullBot(int slot, string ore)
	{
		StartRound(true, false, 1);
		GameObject bot = Spawn(World.stations[0].GetComponent<StoreScript_C>().myProduct, 0, -10);
		InventoryScript_C hold = bot.GetComponent<InventoryScript_C>();
		hold.myInventorySlots[slot] = ore;
		// Six in one slot with a total of 6 is a full hold, as in MiningTests.
		hold.myInventoryCount[slot] = 6;
		hold.totalNumberOfStuffInInventory = 6;
		Run(0.1f);
		return hold;
	}

	[Fact]
	public void AFullMinerBotHeadsForTheStationOfItsFirstOreAndSellsThere()
	{
		InventoryScript_C hold = FullBot(0, "Verdine");
		Assert.Equal(MiningAIScript_C.MinerStates.Returning, hold.GetComponent<MiningAIScript_C>().myCurrentState);
		// The Verdine station is expected at (60, -20); placed 5 units short, the bot sells within
		// 0.2 s, leaving the slot at "".
		Assert.Equal(new Vector3(60, -20, 0), hold.GetComponent<NPCMovementScript_C>().myDestination);
		Place(hold.gameObject, 55, -20);
		Run(0.2f);
		Assert.Equal(0, hold.myInventoryCount[0]);
		Assert.Equal("", hold.myInventorySlots[0]);
		Assert.Contains("$!", Output);
	}

	[Fact]
	public void AFullMinerBotWhoseFirstSlotIsEmptyHeadsForTheStationOfItsSecond()
	{
		InventoryScript_C hold = FullBot(1, "Reddium");
		Assert.Equal(GameObject.Find("reddiumStation").transform.position, hold.GetComponent<NPCMovementScript_C>().myDestination);
		Place(hold.gameObject, 55, 20);
		Run(0.2f);
		Assert.Equal(0, hold.myInventoryCount[1]);
	}
}
