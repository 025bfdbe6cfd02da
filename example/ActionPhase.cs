/*
 * Builds the objects of scene 3, the action phase, and scene 4, the results, in code. Small
 * helpers each add one component (rigidbody, collider, renderer, health, name) and return it, so a
 * caller can set one more field in the same expression. Larger builders combine these helpers into
 * prefabs: shots, ore shards, coins, bots, player ships, stores and auction items. ActionPhase
 * builds the prefabs first, because objects made later refer to them. Then it places the scene
 * objects: the settings object that holds the players, shards and coins, a timer, four ore
 * stations and two linked warp gates. Results builds the result screen and the auctioneer that the
 * screen refers to.
 */
using UnityEngine;

// Scenes 3 (the action phase) and 4 (results). Sizes, health, prices and delays that the
// inspector held are plain choices, set once here.
public static partial class Scenes
{
	/// <summary>
	/// Indexed by player index 0 to 3, so index 1 gives names such as "PlayerTwo" and "ShipTwo".
	/// </summary>
	static readonly string[] numbers = { "One", "Two", "Three", "Four" };
	/// <summary>
	/// The order fixes the shard type: index i gives shard i, pickup type i + 1, station i and
	/// economy prefab i.
	/// </summary>
	static readonly string[] ores = { "Blutonium", "Reddium", "Yeller", "Verdine" };

	/// <summary>
	/// Returns the body so a caller can set a further field, such as mass, on the same line.
	/// </summary>
	static Rigidbody Body(GameObject go, float drag, bool kinematic = false)
	{
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.drag = drag;
		body.isKinematic = kinematic;
		return body;
	}

	/// <summary>
	/// The radius is local to the object, and a trigger sphere only detects overlaps without
	/// blocking them.
	/// </summary>
	static SphereCollider Sphere(GameObject go, float radius, bool trigger = false)
	{
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = radius;
		sphere.isTrigger = trigger;
		return sphere;
	}

	/// <summary>
	/// A cube collider whose edges are all size long.
	/// </summary>
	static void Box(GameObject go, float size) { go.AddComponent<BoxCollider>().size = new Vector3(size, size, size); }

	/// <summary>
	/// Each call makes a new material that carries only the given name.
	/// </summary>
	static void Look(GameObject go, string material) { go.AddComponent<Renderer>().sharedMaterial = Mat(material); }

	/// <summary>
	/// Every health component made here gets the one explosion clip as its death sound.
	/// </summary>
	static HealthScript_C Health(GameObject go, float maxHealth)
	{
		HealthScript_C health = go.AddComponent<HealthScript_C>();
		health.maxHealth = maxHealth;
		health.myDeathSFXes = new[] { Clip("explosion") };
		return health;
	}

	static void Named(GameObject go, string name) { go.AddComponent<NameScript_C>().myName = name; }

	/// <summary>
	/// A light, dragless, solid sphere of radius 0.15 that carries the damage and the two flags.
	/// </summary>
	static GameObject Projectile(string name, float damage, bool breaksAsteroids, bool stun)
	{
		GameObject shot = Engine.Prefab(name);
		shot.tag = "Projectile";
		ProjectileScript_C projectile = shot.AddComponent<ProjectileScript_C>();
		projectile.damage = damage;
		projectile.canBreakAsteroids = breaksAsteroids;
		projectile.stunShot = stun;
		Body(shot, 0).mass = 0.1f;
		Sphere(shot, 0.15f);
		return shot;
	}

	/// <summary>
	/// Takes type 0 to 3. Type 2 gives the prefab "YellerShard", named "Yeller", with pickup type
	/// 3.
	/// </summary>
	static GameObject Shard(int type)
	{
		GameObject shard = Engine.Prefab(ores[type] + "Shard");
		shard.tag = "Pickup";
		ShardScript_C script = shard.AddComponent<ShardScript_C>();
		// Shifted by one, so pickup type value 0 is never given to a shard here.
		script.myType = (BaseDesignScript_C.PickupTypes)(type + 1);
		script.pickupSFX = new[] { Clip("pickup") };
		Named(shard, ores[type]);
		// Kinematic, so physics forces do not move the shard, and its trigger sphere only detects
		// overlaps.
		Body(shard, 2, true);
		Sphere(shard, 0.5f, true);
		Look(shard, ores[type]);
		return shard;
	}

	/// <summary>
	/// The float value is part of the prefab name: 5 gives "Coin5".
	/// </summary>
	static GameObject Coin(float value)
	{
		GameObject coin = Engine.Prefab("Coin" + value);
		PickupCoin_C script = coin.AddComponent<PickupCoin_C>();
		script.myCashValue = value;
		script.pickupSound = new[] { Clip("coin") };
		Named(coin, "1$ Coin");
		// Unlike a shard, a coin has a moving body and a solid sphere.
		Body(coin, 2);
		Sphere(coin, 0.5f);
		Look(coin, "Coin");
		return coin;
	}

	/// <summary>
	/// Each bot gets health, a body with drag 1, a 2-unit box and a material named after the bot.
	/// </summary>
	static GameObject Npc(string name, string tag, float maxHealth)
	{
		GameObject npc = Engine.Prefab(name);
		npc.tag = tag;
		npc.AddComponent<NPCMovementScript_C>();
		Health(npc, maxHealth);
		Body(npc, 1);
		Box(npc, 2);
		Look(npc, name);
		return npc;
	}

	/// <summary>
	/// Index 0 to 3 picks the name, and the movement script gets the 1-based number: index 3 gives
	/// "PlayerFour" and playerNumber 4.
	/// </summary>
	static GameObject Player(int index, GameObject shot)
	{
		string number = numbers[index];
		GameObject player = Engine.Prefab("Player" + number);
		player.tag = "Player";
		Body(player, 1.5f);
		Box(player, 2);
		Look(player, "Ship" + number);
		player.AddComponent<MovementScript_C>().playerNumber = index + 1;
		WeaponScript_C weapon = player.AddComponent<WeaponScript_C>();
		weapon.weapon = shot;
		weapon.myShootSFX = new[] { Clip("shoot1"), Clip("shoot2"), Clip("shoot3") };
		Health(player, 10);
		InventoryScript_C inventory = player.AddComponent<InventoryScript_C>();
		// Four empty slot names and four zero counts, one pair for each slot.
		inventory.myInventorySlots = new[] { "", "", "", "" };
		inventory.myInventoryCount = new int[4];
		// The HUD texts are children of the player, so cloning the player copies them along with
		// it.
		inventory.myInventoryGUI = Text("Player" + number + "Inventory", player.transform);
		PlayerWalletScript_C wallet = player.AddComponent<PlayerWalletScript_C>();
		wallet.myStartingCash = 50;
		wallet.cashGUI = Text("Player" + number + "Cash", player.transform);
		wallet.contextGUI = Text("Player" + number + "Context", player.transform);
		wallet.contextGUIsmall = Text("Player" + number + "ContextSmall", player.transform);
		wallet.moneyInSFX = new[] { Clip("moneyIn") };
		wallet.moneyOutSFX = new[] { Clip("moneyOut") };
		player.AddComponent<RapSheetScript_C>();
		Named(player, "Player " + number);
		// Only the fourth player's camera is tagged MainCamera. The other three cameras stay
		// Untagged.
		GameObject cameraObject = Obj("Player" + number + "Camera", player.transform, index == 3 ? "MainCamera" : "Untagged");
		cameraObject.AddComponent<Camera>();
		CameraScript_C follow = cameraObject.AddComponent<CameraScript_C>();
		follow.myTarget = player.transform;
		follow.maxZoomIn = 20;
		follow.maxZoomOut = 100;
		return player;
	}

	/// <summary>
	/// Builds a station that trades product. buying also sets automatic assignment to a player.
	/// </summary>
	static GameObject Store(string name, GameObject product, bool buying)
	{
		// A buying store whose name ends in "Station" becomes a scene object tagged MiningStation.
		// Any other store stays a prefab, so ("MinerStore", false) gives a prefab.
		GameObject station = name.EndsWith("Station") && buying ? Obj(name, null, "MiningStation") : Engine.Prefab(name);
		Box(station, 4);
		Sphere(station, 8, true);
		Look(station, name);
		StoreScript_C store = station.AddComponent<StoreScript_C>();
		store.myProduct = product;
		store.isBuyingFromPlayer = buying;
		store.amIAutomaticallyAssignedToAPlayer = buying;
		store.storeCooldown = 1;
		store.discount = 0.9f;
		// Health returns the component for the law flag, and the next line fetches the same
		// component again to make it immortal.
		Health(station, 100).isLawAbidingCitizen = true;
		station.GetComponent<HealthScript_C>().isImmortal = true;
		return station;
	}

	// Scene 3, the action phase.
	static void ActionPhase()
	{
		// The shards are built first because the asteroid, comet, economy and ore stations all
		// hold them.
		GameObject[] shards = new GameObject[4];
		for (int i = 0; i < 4; i++)
			shards[i] = Shard(i);
		// The order 1, 5, 20 is relied on below: coins[0] is the pirate's drop and cashPrefab_one.
		GameObject[] coins = { Coin(1), Coin(5), Coin(20) };
		// The player shot deals 1 damage and breaks asteroids. The stun shot deals 1 damage and
		// stuns. The pirate shot deals 2 damage.
		GameObject playerShot = Projectile("PlayerShot", 1, true, false);
		GameObject stunShot = Projectile("StunShot", 1, false, true);
		GameObject pirateShot = Projectile("PirateShot", 2, false, false);

		GameObject miner = Npc("Miner Bot", "NPC", 5);
		// The miner bot fires the same shot prefab as the players.
		miner.AddComponent<MiningAIScript_C>().myProjectile = playerShot;
		miner.AddComponent<FollowerScript_C>();
		InventoryScript_C hold = miner.AddComponent<InventoryScript_C>();
		// The bot's hold has three slots, where a player has four.
		hold.myInventorySlots = new[] { "", "", "" };
		hold.myInventoryCount = new int[3];
		miner.GetComponent<HealthScript_C>().isLawAbidingCitizen = true;
		Named(miner, "Miner Bot");

		GameObject cop = Npc("Cop", "Police", 5);
		PoliceScript_C police = cop.AddComponent<PoliceScript_C>();
		// The cop prefab fires the stun shot, and the police station below spawns this cop prefab.
		police.myProjectile = stunShot;
		police.myShootSFX = new[] { Clip("copShoot") };

		GameObject pirate = Npc("Pirate", "Enemy", 3);
		PirateBehaviourScript_C pirateScript = pirate.AddComponent<PirateBehaviourScript_C>();
		pirateScript.myProjectile = pirateShot;
		pirateScript.myShootSFX = new[] { Clip("pirateShoot1"), Clip("pirateShoot2"), Clip("pirateShoot3") };
		pirate.AddComponent<RapSheetScript_C>().crimeRating = 5;
		// A trigger sphere of radius 12, in addition to the 2-unit box, so overlaps are detected
		// far from the hull.
		Sphere(pirate, 12, true);
		pirate.GetComponent<HealthScript_C>().prizeDrops = new[] { coins[0] };
		// The chained assignment sets both the minimum and the maximum prize drop to 1.
		pirate.GetComponent<HealthScript_C>().prizeDropMin = pirate.GetComponent<HealthScript_C>().prizeDropMax = 1;

		GameObject asteroid = Engine.Prefab("Asteroid");
		asteroid.tag = "Asteroid";
		asteroid.AddComponent<AsteroidScript_C>();
		asteroid.AddComponent<AsteroidResourceScript_C>().myShards = shards;
		// With 2 health, two player shots of 1 damage each bring the asteroid to zero.
		Health(asteroid, 2);
		Body(asteroid, 1);
		Sphere(asteroid, 1.5f);
		Look(asteroid, "Asteroid");

		GameObject comet = Engine.Prefab("Comet");
		comet.tag = "Comet";
		comet.AddComponent<CometMovementScript_C>();
		CometLootScript_C loot = comet.AddComponent<CometLootScript_C>();
		loot.LootList = shards;
		loot.deathDrop = true;
		Health(comet, 20).cannotGoOutOfBounds = false;
		// Mass 10 against a shot's 0.1. Its health may also go out of bounds.
		Body(comet, 1).mass = 10;
		Sphere(comet, 2);
		Look(comet, "Comet");

		GameObject planet = Engine.Prefab("Planet");
		planet.tag = "Planet";
		// The planet has no rigidbody and cannot die.
		Health(planet, 100).isImmortal = true;
		Sphere(planet, 5);
		Look(planet, "Planet");

		// Sells the miner bot and is not buying, so it stays a prefab. The broken store refers to
		// it.
		GameObject minerStore = Store("MinerStore", miner, false);
		GameObject brokenStore = Engine.Prefab("BrokenStore");
		brokenStore.AddComponent<BrokenStoreScript_C>().storePrefab = minerStore;
		Sphere(brokenStore, 8, true);
		Look(brokenStore, "BrokenStore");
		GameObject policeStation = Engine.Prefab("PoliceStation");
		policeStation.tag = "PoliceStation";
		policeStation.AddComponent<PoliceStationScript_C>().cop = cop;
		Box(policeStation, 4);
		Look(policeStation, "PoliceStation");
		GameObject pirateBase = Engine.Prefab("PirateBase");
		pirateBase.tag = "EnemyStation";
		pirateBase.AddComponent<PirateSpawnerScript_C>().piratePrefab = pirate;
		Box(pirateBase, 4);
		Look(pirateBase, "PirateBase");

		// The only scene object made before the ore stations, and it holds every prefab the world
		// and the economy use.
		GameObject settings = Obj("DesignSettings");
		BaseDesignScript_C design = settings.AddComponent<BaseDesignScript_C>();
		design.playerOnePrefab = Player(0, playerShot);
		design.playerTwoPrefab = Player(1, playerShot);
		design.playerThreePrefab = Player(2, playerShot);
		// All four ships share the one player shot prefab.
		design.playerFourPrefab = Player(3, playerShot);
		design.moneyPrefabArray = coins;
		EconomyScript_C economy = settings.AddComponent<EconomyScript_C>();
		economy.blutoniumPrefab = shards[0];
		economy.reddiumPrefab = shards[1];
		economy.yellerPrefab = shards[2];
		economy.verdinePrefab = shards[3];
		economy.cashPrefab_one = coins[0];
		economy.cashPrefab_five = coins[1];
		economy.cashPrefab_twenty = coins[2];
		settings.AddComponent<GlobalCrimeScript_C>();
		HighScoreManager scores = settings.AddComponent<HighScoreManager>();
		scores._playerOnePortrait = Tex("PortraitOne");
		scores._playerTwoPortrait = Tex("PortraitTwo");
		scores._playerThreePortrait = Tex("PortraitThree");
		scores._playerFourPortrait = Tex("PortraitFour");
		NewWorldGeneratorScript_C world = settings.AddComponent<NewWorldGeneratorScript_C>();
		world.skyBoxes = new[] { Mat("Skybox") };
		world.planets = new[] { planet };
		world.stations = new[] { minerStore, brokenStore, policeStation, pirateBase };
		world.asteroids = new[] { asteroid };
		settings.AddComponent<CometDropperScript>().cometArray = new[] { comet };

		// Tagged TimeHUD, with its own GUIText for the timer.
		GameObject timeHUD = Obj("TimeHUD", null, "TimeHUD");
		timeHUD.AddComponent<GUIText>().fontSize = 20;
		timeHUD.AddComponent<TimerScript_C>();

		// Station i goes to stationPlaces[i], so the blutonium station sits at (-60, 20, 0).
		Vector3[] stationPlaces = { new Vector3(-60, 20, 0), new Vector3(60, 20, 0), new Vector3(-60, -20, 0), new Vector3(60, -20, 0) };
		for (int i = 0; i < 4; i++)
			Store(ores[i].ToLower() + "Station", shards[i], true).transform.position = stationPlaces[i];

		WarpGateScript_C[] gates = new WarpGateScript_C[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject gate = Obj("WarpGate" + (i + 1));
			// Gate 1 goes to x = -100 and gate 2 to x = 100.
			gate.transform.position = new Vector3(i == 0 ? -100 : 100, 0, 0);
			gate.AddComponent<ParticleSystem>();
			Sphere(gate, 4, true);
			gates[i] = gate.AddComponent<WarpGateScript_C>();
			gates[i].warpSound = Clip("warp");
		}
		// Linked after the loop, because gates[1] is still null during the first pass.
		gates[0].mySisterGate = gates[1].gameObject;
		gates[1].mySisterGate = gates[0].gameObject;
	}

	static GameObject Item(string name, string description, float price)
	{
		// Each item is a prefab whose price tag holds the text, the default price and an icon
		// named after the item.
		GameObject item = Engine.Prefab(name);
		PricetagScript tag = item.AddComponent<PricetagScript>();
		tag.name = name;
		tag.description = description;
		tag.defaultPrice = price;
		tag.myIcon = Tex(name + "Icon");
		return item;
	}

	// Scene 4, the results and the auction.
	static void Results()
	{
		GameObject screen = Obj("ResultScreen");
		ResultScreenScript results = screen.AddComponent<ResultScreenScript>();
		// The screen's auctioneer flag is on, while the auctioneer object itself starts disabled
		// below.
		results.isAuctioneerEnabled = true;
		results.yButton = Tex("yButton");
		results.ouyaYButton = Tex("ouyaYButton");
		results.playerOneText = Text("PlayerOneResult");
		results.playerTwoText = Text("PlayerTwoResult");
		results.playerThreeText = Text("PlayerThreeResult");
		results.playerFourText = Text("PlayerFourResult");
		results.instructionText = Text("InstructionText");
		results.instructionIcon = Icon("InstructionIcon", "yButton");
		results.winnersDisplay = Obj("WinnersDisplay");
		// The portrait is a child of the winners display, under its transform.
		results.winnersPortrait = Icon("WinnersPortrait", "blank", results.winnersDisplay.transform);

		AuctioneerScript auctioneer = Obj("Auctioneer").AddComponent<AuctioneerScript>();
		// A disabled script fails Engine's run check, so it gets no Start or Update until it is
		// enabled.
		auctioneer.enabled = false;
		auctioneer.titleText = Text("AuctionTitle");
		auctioneer.itemIcon = Icon("AuctionItemIcon", "blank");
		auctioneer.aButtonIcon = Tex("aButton");
		auctioneer.itemDescription = Text("AuctionItemDescription");
		auctioneer.currentBidText = Text("AuctionBid");
		auctioneer.instructionText = Text("AuctionInstruction");
		auctioneer.instructionButton = Icon("AuctionInstructionButton", "aButton");
		// The three auction lots open at default prices of 100, 150 and 200.
		auctioneer.allItemsForSale = new[] { Item("Shield", "A shield for 30 seconds.", 100), Item("Magnet", "Pulls coins to your ship.", 150), Item("Merc", "A mercenary who fights for you.", 200) };
		results.theAuctioneer = auctioneer;
	}
}
