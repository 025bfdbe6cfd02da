/*
 * Exercises ship control from pads and from keyboard and mouse in a running round, plus a police
 * stun shot. Input.SetAxis sets a stick axis by name (Joy<n>_LX and so on), PressKey and Tap push
 * buttons, and Run advances time so the ship scripts read them. Feed loads cargo and Inventory
 * reads it back.
 */
using UnityEngine;
using Xunit;

public class ShipTests : RoundTest
{
	static int Shots() { return Object.FindObjectsOfType(typeof(ProjectileScript_C)).Length; }

	[Fact]
	public void APadFliesAimsFiresBoostsAndDropsCargo()
	{
		StartRound(true, false, 1);
		GameObject ship = Player(1);
		Input.SetAxis("Joy1_LX", 1);
		Run(0.5f);
		float cruise = ship.rigidbody.velocity.x;
		Assert.True(cruise > 0);
		Assert.Equal(1, ship.transform.forward.x, 3);
		Input.PressKey(Pad(1, OuyaButton.A));
		Run(0.5f);
		Input.ReleaseKey(Pad(1, OuyaButton.A));
		// Holding A for half a second more than doubles the cruising speed.
		Assert.True(ship.rigidbody.velocity.x > 2 * cruise);
		Input.SetAxis("Joy1_LX", 0);
		Input.SetAxis("Joy1_RY", 1);
		Run(0.1f);
		Assert.Equal(0, Shots());
		Run(0.1f);
		// The right stick fires only after 0.1 to 0.2 seconds and turns the ship to face the aim.
		Assert.Equal(1, Shots());
		Assert.Equal(1, ship.transform.forward.y, 3);
		Assert.Contains("[sound] shoot", Output);
		Input.SetAxis("Joy1_RY", 0);
		Feed(ship, 1);
		Assert.Equal(1, Inventory(1).totalNumberOfStuffInInventory);
		Tap(Pad(1, OuyaButton.Y));
		Assert.Equal(0, Inventory(1).totalNumberOfStuffInInventory);
		Assert.False(Inventory(1).isReadyToPickup);
		Assert.Equal(1, Count("Pickup"));
		Tap(Pad(1, OuyaButton.SYSTEM));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void ASmallStickIsInsideTheDeadzoneAndAnotherPadsStickIsNotRead()
	{
		StartRound(true, false, 1);
		Input.SetAxis("Joy1_LX", 0.3f);
		Input.SetAxis("Joy1_LY", 0.3f);
		Input.SetAxis("Joy2_LX", 1);
		Run(0.5f);
		// 0.3 on each left-stick axis is inside the deadzone, and pad two's stick does not move
		// player one's ship.
		Assert.Equal(Vector3.zero, Player(1).rigidbody.velocity);
	}

	[Fact]
	public void TheKeyboardPlayerFliesFiresAtTheMouseAndDropsCargo()
	{
		StartRound(true, true, 4);
		GameObject ship = Player(4);
		Hold(KeyCode.W, 0.5f);
		Assert.True(ship.rigidbody.velocity.y > 0);
		Hold(KeyCode.A, 0.5f);
		Assert.True(ship.rigidbody.velocity.x < 0);
		Input.mousePosition = new Vector3(1000, 384, 0);
		Hold(KeyCode.Mouse0, 0.1f);
		ProjectileScript_C shot = Object.FindObjectOfType(typeof(ProjectileScript_C)) as ProjectileScript_C;
		// The mouse placed toward the right of the screen sends the shot rightward.
		Assert.True(shot.transform.forward.x > 0.9f);
		Feed(ship, 2);
		Tap(KeyCode.Space);
		Assert.Equal(0, Inventory(4).totalNumberOfStuffInInventory);
		Tap(KeyCode.Pause);
		Assert.Equal(0, PlayerPrefs.GetInt("KeyboardControlsOnOff"));
		Place(ship, 0, 0);
		Hold(KeyCode.W, 0.5f);
		// With keyboard controls turned off by Pause, W no longer moves the ship.
		Assert.Equal(Vector3.zero, ship.rigidbody.velocity);
	}
}

public class StunTests : RoundTest
{
	[Fact]
	public void ACopsStunShotStopsAShipAnsweringItsStickAndKeysForASecond()
	{
		StartRound(true, true, 4);
		GameObject ship = Player(4);
		GameObject stunShot = GameObject.Find("DesignSettings").GetComponent<NewWorldGeneratorScript_C>().stations[2].GetComponent<PoliceStationScript_C>().cop.GetComponent<PoliceScript_C>().myProjectile;
		Object.Instantiate(stunShot, new Vector3(-3, 8, 0), Quaternion.LookRotation(Vector3.right));
		Run(0.2f);
		// The stun shot is gone within 0.2 seconds.
		Assert.Empty(Object.FindObjectsOfType(typeof(ProjectileScript_C)));
		Input.SetAxis("Joy4_LX", 1);
		Input.PressKey(KeyCode.W);
		Run(0.7f);
		Assert.Equal(Vector3.zero, ship.rigidbody.velocity);
		Run(0.2f);
		// Input held from 0.2 seconds after the shot is ignored until 0.9 seconds and answered by
		// 1.1.
		Assert.True(ship.rigidbody.velocity.x > 0);
		Assert.True(ship.rigidbody.velocity.y > 0);
	}
}
