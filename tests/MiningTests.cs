/*
 * Covers mining by player 1's ship in a quiet round: shooting an asteroid apart and picking up a
 * freed shard, then stacking ore fed in by RoundTest.Feed until the hold is full and dropping all
 * of it with the Y button.
 */
using UnityEngine;
using Xunit;

public class MiningTests : RoundTest
{
	[Fact]
	public void APlayersShotBreaksAnAsteroidAndItsFreedShardGoesIntoTheHold()
	{
		StartRound(true, false, 1);
		GameObject ship = Player(1);
		Place(ship, 0, 0);
		// The asteroid is 7 units to the right; one frame lets its 2 or 3 shards appear as
		// children not yet free.
		GameObject asteroid = Spawn(World.asteroids[0], 7, 0);
		Engine.Frame();
		ShardScript_C[] shards = asteroid.GetComponentsInChildren<ShardScript_C>();
		Assert.InRange(shards.Length, 2, 3);
		Assert.False(shards[0].isFree);
		Input.SetAxis("Joy1_RX", 1);
		// Joy1_RX at 1 for 1.5 s fires at it, and the further 1.5 s lets the asteroid break and
		// its shards come loose with no parent.
		Run(1.5f);
		Input.SetAxis("Joy1_RX", 0);
		Run(1.5f);
		Assert.True(asteroid == null);
		Assert.True(shards[0].isFree);
		Assert.Null(shards[0].transform.parent);
		string ore = shards[0].GetComponent<NameScript_C>().myName;
		Place(ship, shards[0].transform.position.x, shards[0].transform.position.y);
		Engine.Frame();
		Assert.True(shards[0] == null);
		Assert.Equal(ore, Inventory(1).myInventorySlots[0]);
		Assert.Contains(ore + " x", Inventory(1).myInventoryGUI.text);
	}

	[Fact]
	public void OreStacksByNameUntilTheHoldIsFullThenAllOfItDrops()
	{
		StartRound(true, false, 1);
		GameObject ship = Player(1);
		InventoryScript_C hold = Inventory(1);
		Feed(ship, 1);
		Feed(ship, 1);
		Feed(ship, 0);
		// Feed's index 1 is Reddium and 0 Blutonium, so two Reddium stack in slot 0 and Blutonium
		// takes slot 1.
		Assert.Equal(new[] { "Reddium", "Blutonium", "", "" }, hold.myInventorySlots);
		Assert.Equal(new[] { 2, 1, 0, 0 }, hold.myInventoryCount);
		Assert.Equal("Reddium x2\nBlutonium x1\n\n\n", hold.myInventoryGUI.text);
		Feed(ship, 3);
		Feed(ship, 3);
		Feed(ship, 2);
		Assert.Equal(6, hold.totalNumberOfStuffInInventory);
		// Six ore fill the hold, so a seventh shard stays in the scene and "Inventory Full" shows
		// for about 3 s.
		GameObject extra = Feed(ship, 2);
		Assert.True(extra != null);
		Assert.Equal(6, hold.totalNumberOfStuffInInventory);
		Assert.Equal("Inventory Full", Wallet(1).contextGUI.text);
		Run(3.1f);
		Assert.Equal("", Wallet(1).contextGUI.text);
		Object.Destroy(extra);
		// Y drops all six as pickups; 1.1 s later the hold can pick up again.
		Tap(Pad(1, OuyaButton.Y));
		Assert.Equal(6, Count("Pickup"));
		Assert.Equal(0, hold.totalNumberOfStuffInInventory);
		Assert.Equal(" \n \n \n", hold.myInventoryGUI.text);
		Run(1.1f);
		Assert.True(hold.isReadyToPickup);
	}
}
