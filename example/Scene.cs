/*
 * Builds the whole game scene in code between Host.BeginScene and Host.EndScene. It creates the
 * camera, the light and the sound handler, then the ScreenManager holding six screen prefabs. It
 * then creates GameManager, which carries the bike and ragdoll prefabs along with the path,
 * priority, traffic and bike-data components. Each prefab is filled by a lambda passed to
 * Host.Prefab. The small helpers at the end attach named children, and Runner.Find looks these up
 * by gameObject.name, so the names here are the names typed in commands.
 */
using System;
using RTS;
using UnityEngine;

/// <summary>
/// Builds the game's scene the way the engine would load it from its scene file: the camera, the
/// six screens under "ScreenManager", "GameManager" with the bike, ragdoll and vehicle prefabs and
/// their data, the sound handler and the light. Art, clips and materials are blank placeholders.
/// </summary>
public static class Scene
{
	public static void Build()
	{
		Host.BeginScene();

		GameObject cameraObject = new GameObject("Main Camera");
		cameraObject.AddComponent<Camera>().farClipPlane = 150;
		SmoothFollow follow = cameraObject.AddComponent<SmoothFollow>();
		follow._Offset = new Vector3(0, 3, -7);
		// The follow camera starts disabled; it is handed to GameManager below as _gameplayCamera.
		follow.enabled = false;

		GameObject light = new GameObject("Directional Light");
		light.AddComponent<Light>();
		light.AddComponent<ShadowQualitySetting>();

		SounndHandler sound = new GameObject("SoundHandler").AddComponent<SounndHandler>();
		sound._btnClick = new AudioClip("btnClick");
		sound._bikeCrashed = new AudioClip("bikeCrashed");
		sound._closeCall = new AudioClip("closeCall");

		// Runner's constructor finds this object with GameObject.Find("ScreenManager"), so the
		// name must stay as written.
		ScreenManager screens = new GameObject("ScreenManager").AddComponent<ScreenManager>();
		screens._screens = new[] { MainMenu(), GameArea(), GamePause(), GameOver(), SettingPage(), ShopPage() };

		GameObject manager = new GameObject("GameManager");
		GameManager game = manager.AddComponent<GameManager>();
		game._gameplayCamera = follow;
		game._screenManger = screens;
		// Bikes, ragdolls and the bike data at 212 all follow the order Blitzer, Roadster, Beamer,
		// matching BikeType, which BikePropertyHandler uses as its array index. Each bike's max
		// and boost speeds are 20 above the one before.
		game._bike = new[] { Bike("Blitzer", 150, 250), Bike("Roadster", 170, 270), Bike("Beamer", 190, 290) };
		game._ragDoll = new[] { RagDoll("BlitzerRider"), RagDoll("RoadsterRider"), RagDoll("BeamerRider") };

		PathHandler path = manager.AddComponent<PathHandler>();
		// Three bare transforms stand in as road pieces, named Road0 to Road2.
		path._pathPieces = new Transform[3];
		for (int i = 0; i < path._pathPieces.Length; i++)
			path._pathPieces[i] = new GameObject("Road" + i).transform;

		PriorityMapHandler map = manager.AddComponent<PriorityMapHandler>();
		// Easy lists Straight twice and has no UniDir, while hard has no Straight at all. These
		// values match the single direction each traffic type gets at 203 to 206: Car Straight,
		// Van Left, Bus Right, Truck UniDir.
		map._easyLevelVehiclePriority = new[] { RotationDirection.Straight, RotationDirection.Straight, RotationDirection.Left, RotationDirection.Right };
		map._easymediumLevelVehiclePriority = new[] { RotationDirection.Straight, RotationDirection.Left, RotationDirection.Right, RotationDirection.UniDir };
		map._mediumLevelVehiclePriority = new[] { RotationDirection.Straight, RotationDirection.Left, RotationDirection.Right, RotationDirection.UniDir, RotationDirection.UniDir };
		map._mediumHardLevelVehiclePriority = new[] { RotationDirection.Left, RotationDirection.Right, RotationDirection.UniDir, RotationDirection.UniDir };
		map._hardLevelVehiclePriority = new[] { RotationDirection.Left, RotationDirection.Right, RotationDirection.UniDir };

		// One Material is shared by every vehicle's indicator renderer and its
		// IndicatorTiling._sharedMat.
		Material indicator = new Material("Indicator");
		// One instance is made per lane listed, so Car gets 7 and Van, Bus and Truck get 5 each,
		// 22 in all.
		manager.AddComponent<AIVehiclePropertyHandler>()._vehicle = new[]
		{
			Traffic(VehicleType.Car, indicator, RotationDirection.Straight, Lane.Left, Lane.Middle, Lane.Right, Lane.Middle, Lane.Left, Lane.Right, Lane.Middle),
			Traffic(VehicleType.Van, indicator, RotationDirection.Left, Lane.Left, Lane.Left, Lane.Left, Lane.Left, Lane.Left),
			Traffic(VehicleType.Bus, indicator, RotationDirection.Right, Lane.Right, Lane.Right, Lane.Right, Lane.Right, Lane.Right),
			Traffic(VehicleType.Truck, indicator, RotationDirection.UniDir, Lane.Middle, Lane.Middle, Lane.Middle, Lane.Middle, Lane.Middle),
		};
		manager.AddComponent<VehicleHandler>();

		BikePropertyHandler bikes = manager.AddComponent<BikePropertyHandler>();
		bikes._bikeProperty = new[]
		{
			BikeData(BikeType.Blitzer, Status.Unlock, 1, 4, 6),
			BikeData(BikeType.Roadster, Status.Lock, 2, 5, 5),
			BikeData(BikeType.Beamer, Status.Lock, 3, 6, 4),
		};

		Host.EndScene();
	}

	static BikeProperty BikeData(BikeType type, Status status, int tanks, float decreaseTime, float increaseTime)
	{
		BikeProperty bike = new BikeProperty();
		Host.SetField(bike, "_type", type);
		// BikePropertyHandler.Init copies _bikeLockStatus and _tankCount into the saved values on
		// first launch only, so these act as defaults.
		bike._bikeLockStatus = status;
		bike._tankCount = tanks;
		bike._boostDecreaseTime = decreaseTime;
		bike._boostIncreaseTime = increaseTime;
		return bike;
	}

	static GameObject Bike(string name, float maxSpeed, float boostSpeed)
	{
		return Host.Prefab(name, bike =>
		{
			Rigidbody body = bike.AddComponent<Rigidbody>();
			body.mass = 10;
			Collider collider = bike.AddComponent<Collider>();
			// The 0.6 width here is the bike width the sensor zones in Traffic are sized against.
			collider.size = new Vector3(0.6f, 1.2f, 2);
			bike.AddComponent<AudioSource>();
			BikeController controller = bike.AddComponent<BikeController>();
			controller._maxForwardSpeed = maxSpeed;
			controller._onBoostMaxForwardSpeed = boostSpeed;
			controller._playerSkin = Child(bike, "Skin", Vector3.zero).AddComponent<Renderer>();
			controller._centerOfMass = Child(bike, "CenterOfMass", new Vector3(0, 0.3f, 0)).transform;
			controller._wheelColliderRear = Child(bike, "RearWheel", new Vector3(0, 0.35f, -0.7f)).AddComponent<WheelCollider>();
			controller._wheelColliderFront = Child(bike, "FrontWheel", new Vector3(0, 0.35f, 0.7f)).AddComponent<WheelCollider>();
			bike.AddComponent<Booster>();
			bike.AddComponent<Stablizer>();
		});
	}

	static GameObject RagDoll(string name)
	{
		return Host.Prefab(name, ragDoll =>
		{
			// Only the Body child has a Rigidbody, so
			// AnimatorToRagdoll.SetChildRigidBodiesKinematic switches just that body, which starts
			// kinematic.
			ragDoll.transform.position = new Vector3(0, 0, -20);
			ragDoll.AddComponent<AnimatorToRagdoll>();
			// The rider's renderer starts disabled.
			Child(ragDoll, "rider", Vector3.zero).AddComponent<SkinnedMeshRenderer>().enabled = false;
			Rigidbody body = Child(ragDoll, "Body", new Vector3(0, 1, 0)).AddComponent<Rigidbody>();
			body.isKinematic = true;
			body.mass = 60;
			body.drag = 1;
		});
	}

	static Vehicle Traffic(VehicleType type, Material indicator, RotationDirection direction, params Lane[] lanes)
	{
		Vehicle vehicle = new Vehicle();
		vehicle._vehicleType = type;
		// The prefab is named after the type, for example "Truck", and the instances at 302 become
		// "Truck 0", "Truck 1" and so on.
		vehicle._vehiclePrefab = Host.Prefab(type.ToString(), root =>
		{
			root.transform.position = new Vector3(0, 0, -500);
			root.AddComponent<Rigidbody>().isKinematic = true;
			GameObject sign = Child(root, "Indicator", new Vector3(0, 1, 2));
			sign.AddComponent<Renderer>().material = indicator;
			sign.AddComponent<IndicatorTiling>()._sharedMat = indicator;
			GameObject body = Child(root, "Vehicle", Vector3.zero);
			AIVehicleMovementHandler movement = body.AddComponent<AIVehicleMovementHandler>();
			movement._indicator = sign.transform;
			Collider collider = body.AddComponent<Collider>();
			collider.isTrigger = true;
			collider.size = new Vector3(2, 1.5f, 4);
			// GameOverTrigger sits on the same child as the trigger collider 2 wide, which spans x
			// from -1 to 1.
			body.AddComponent<GameOverTrigger>();
			body.AddComponent<Renderer>();
			// A zone on each side, beside the crash trigger only: the bike (0.6 wide) can't touch both.
			GameObject sensor = Child(root, "Sensor", Vector3.zero);
			for (int side = -1; side <= 1; side += 2)
			{
				Collider zone = sensor.AddComponent<Collider>();
				zone.isTrigger = true;
				// With side -1 and 1, the zones are centred at x -2.1 and 2.1 and are 1 wide, so
				// each covers 1.6 to 2.6 out from the centre. That leaves a 0.6 gap beside the
				// crash box, equal to the bike's width.
				zone.center = new Vector3(side * 2.1f, 0, 0);
				zone.size = new Vector3(1, 1.5f, 4);
			}
			sensor.AddComponent<VehicleSensor>();
		});
		vehicle.VehicleInstance = new VehicleProperty[lanes.Length];
		for (int i = 0; i < lanes.Length; i++)
		{
			vehicle.VehicleInstance[i] = new VehicleProperty();
			vehicle.VehicleInstance[i]._name = type + " " + i;
			vehicle.VehicleInstance[i]._speed = 20;
			vehicle.VehicleInstance[i]._rotationDirection = direction;
			vehicle.VehicleInstance[i]._lane = lanes[i];
		}
		return vehicle;
	}

	static GameObject MainMenu()
	{
		return Host.Prefab("MainMenu", screen =>
		{
			MainMenuHandler menu = screen.AddComponent<MainMenuHandler>();
			// Items adds GUIItem components, which Runner.Report lists under "buttons"; the Button
			// helper at 319 to 322 adds GUIItemButton instead.
			Items(screen, "BtnPlay", "BtnCoinBuy", "BtnSetting", "BtnMoreGames");
			menu._objectiveHolder = Objective(screen, false);
			// Items returns an array, and [0] takes its only element.
			menu._skipBtn = Items(screen, "BtnSkipObjective")[0].gameObject;
			menu._rewardText = Text(screen, "Reward", "500");
			menu._nextBikeSelectionBtn = Button(screen, "BtnNext");
			menu._prevBikeSelectionBtn = Button(screen, "BtnPrev");
			menu._purchaseBtn = Button(screen, "BtnPurchase");
			menu._upgradeBtn = Button(screen, "BtnUpgrade");
			menu._upgradeBar = new GameObject[4];
			for (int i = 0; i < 4; i++)
				menu._upgradeBar[i] = Text(screen, "Bar" + i, "|").gameObject;
			menu._bike = new[] { Text(screen, "MenuBlitzer", "Blitzer").gameObject, Text(screen, "MenuRoadster", "Roadster").gameObject, Text(screen, "MenuBeamer", "Beamer").gameObject };
			// The cost texts are children of their buttons, not of the screen, but Find still
			// reaches them because it searches all descendants.
			menu._upgradeCostText = Text(menu._upgradeBtn.gameObject, "UpgradeCost", "");
			menu._purchaseCostText = Text(menu._purchaseBtn.gameObject, "PurchaseCost", "");
			menu._totalCoinText = Coins(screen);
			menu.btnLeaderboard = Items(screen, "BtnLeaderboard")[0].gameObject;
			menu.btnRate = Items(screen, "BtnRate")[0].gameObject;
		});
	}

	static GameObject GameArea()
	{
		return Host.Prefab("GameArea", screen =>
		{
			screen.AddComponent<GamePlayScreenHandler>();
			Items(screen, "BtnPause");
			// A and B carry InputButton, which Report also counts as buttons.
			Child(screen, "A", Vector3.zero).AddComponent<InputButton>()._button = ButtonName.A;
			Child(screen, "B", Vector3.zero).AddComponent<InputButton>()._button = ButtonName.B;
			GameObject bar = Child(screen, "BoostBar", Vector3.zero);
			bar.AddComponent<BoostDisplay>()._tankCountText = Text(screen, "Tanks", "");
			GUIText distance = Text(screen, "Distance", "");
			distance.gameObject.AddComponent<RideDisplay>()._closeCallText = Text(screen, "CloseCalls", "");
		});
	}

	static GameObject GamePause()
	{
		return Host.Prefab("GamePause", screen =>
		{
			GamePauseScreenHandler pause = screen.AddComponent<GamePauseScreenHandler>();
			Items(screen, "BtnResume", "BtnBack", "BtnRestart", "BtnMenu", "BtnCoinBuy", "BtnSetting");
			pause._objectiveHolder = Objective(screen, false);
			pause._skipBtn = Items(screen, "BtnSkipObjective")[0].gameObject;
			pause._rewardText = Text(screen, "Reward", "500");
			Coins(screen);
		});
	}

	static GameObject GameOver()
	{
		return Host.Prefab("GameOver", screen =>
		{
			GameOverScreenHandler over = screen.AddComponent<GameOverScreenHandler>();
			Items(screen, "BtnRestart", "BtnMenu", "BtnCoinBuy", "BtnSetting", "BtnMoreGames");
			over._objectiveHolder = Objective(screen, true);
			over._stamp = Text(screen, "Stamp", "COMPLETED").gameObject;
			// The stamp starts at scale zero, and Report skips any GUIText whose localScale.x is
			// 0, so the stamp is not reported until it is scaled up.
			over._stamp.transform.localScale = Vector3.zero;
			over._skipBtn = Items(screen, "BtnSkipObjective")[0].gameObject;
			over._travelDistanceText = Text(screen, "Distance", "");
			over._closeCallCountText = Text(screen, "CloseCalls", "");
			over._sessionCoinText = Text(screen, "Coins", "");
			over._scoerText = Text(screen, "Score", "");
			over._bestScoreText = Text(screen, "BestScore", "");
			over._totalCoinText = Coins(screen);
			over._rewardText = Text(screen, "Reward", "500");
			over.btnLeaderboard = Items(screen, "BtnLeaderboard")[0].gameObject;
			over.btnRate = Items(screen, "BtnRate")[0].gameObject;
		});
	}

	static GameObject SettingPage()
	{
		return Host.Prefab("SettingPage", screen =>
		{
			SettingScreenHandler settings = screen.AddComponent<SettingScreenHandler>();
			Items(screen, "BtnBack", "BtnSoundOn", "BtnSoundOff");
			settings._soundOn = Text(screen, "SoundOnIcon", "sound on").gameObject;
			settings._soundOff = Text(screen, "SoundOffIcon", "sound off").gameObject;
			// The fill bar and the slider share the position (0.5, 0.4), and Runner's drag command
			// puts the mouse at 0.4 of the screen height with x set to the given fraction of its
			// width.
			GameObject fill = Child(screen, "FillBar", new Vector3(0.5f, 0.4f, 0));
			fill.transform.localScale = new Vector3(0.4f, 0.05f, 1);
			settings._SilderBtn = Child(screen, "Slider", new Vector3(0.5f, 0.4f, 0)).AddComponent<OnTouch>();
			settings._SilderBtn._FillBar = fill.transform;
		});
	}

	static GameObject ShopPage()
	{
		return Host.Prefab("ShopPage", screen =>
		{
			ShopScreenHandler shop = screen.AddComponent<ShopScreenHandler>();
			// Purchase1 to Purchase4 pair with the Coins and Price texts of the same number,
			// stored at index number minus 1.
			Items(screen, "BtnBack", "Purchase1", "Purchase2", "Purchase3", "Purchase4");
			shop._coinsValueText = new GUIText[4];
			shop._currencyValueText = new GUIText[4];
			for (int i = 0; i < 4; i++)
			{
				shop._coinsValueText[i] = Text(screen, "Coins" + (i + 1), "");
				shop._currencyValueText[i] = Text(screen, "Price" + (i + 1), "");
			}
			// The shop's TotalCoins is a plain text without CoinDisplay, unlike the TotalCoins
			// built by Coins() on other screens.
			shop._totalCoinValue = Text(screen, "TotalCoins", "");
			shop._adText = Text(screen, "RemoveAds", "Any purchase removes the ads");
		});
	}

	/// <summary>The objective holder: its text shows the active mission; on GameOver it slides in.</summary>
	static GameObject Objective(GameObject screen, bool slidesIn)
	{
		// The holder is the GUIText object named "Objective", and MissionDisplay sits on it. When
		// slidesIn is true, MenuItemEntryAnim is given a start at x -1 and an end at x 0.5, both
		// at y 0.6.
		GameObject holder = Text(screen, "Objective", "").gameObject;
		holder.AddComponent<MissionDisplay>();
		if (slidesIn)
		{
			MenuItemEntryAnim entry = holder.AddComponent<MenuItemEntryAnim>();
			entry._StartPos = new Vector3(-1, 0.6f, 0);
			entry._EndPos = new Vector3(0.5f, 0.6f, 0);
		}
		return holder;
	}

	static GUIText Coins(GameObject screen)
	{
		// CoinDisplay writes the saved total in its Awake, so a handler that sets this text in
		// Start overrides it.
		GUIText coins = Text(screen, "TotalCoins", "");
		coins.gameObject.AddComponent<CoinDisplay>();
		return coins;
	}

	static GUIItem[] Items(GameObject screen, params string[] names)
	{
		// The returned items follow the order of names, which is why callers can take [0] for a
		// single name.
		GUIItem[] items = new GUIItem[names.Length];
		for (int i = 0; i < names.Length; i++)
			items[i] = Child(screen, names[i], Vector3.zero).AddComponent<GUIItem>();
		return items;
	}

	static GUIItemButton Button(GameObject screen, string name)
	{
		return Child(screen, name, Vector3.zero).AddComponent<GUIItemButton>();
	}

	static GUIText Text(GameObject screen, string name, string text)
	{
		GUIText label = Child(screen, name, Vector3.zero).AddComponent<GUIText>();
		label.text = text;
		return label;
	}

	static GameObject Child(GameObject parent, string name, Vector3 localPosition)
	{
		GameObject child = new GameObject(name);
		// The parent is set before localPosition; assigning parent afterwards keeps the world
		// position and would change the local offset.
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}
}
