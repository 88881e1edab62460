using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, played from the start as a player would.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void Launch_SavesFirstLaunchDefaults_AndASecondLaunchKeepsThem()
	{
		Launch();
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(SleepTimeout.NeverSleep, UnityEngine.Screen.sleepTimeout);
		// The game saves under this spelling, so the key here must match it exactly.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("senetivity"));
		// The asserted pairs fit sensitivity = 2 × saved value + 0.5: 0.5 gives 1.5 here, 0.25
		// gives 1 after relaunch, and 0.75 gives 2 in the settings test.
		Assert.Equal(1.5f, InputHandler.Instance.accelerometerSensitivity);
		Assert.Equal(Status.Unlock, Bike(BikeType.Blitzer).BikeStatus);
		Assert.Equal(Status.Lock, Bike(BikeType.Beamer).BikeStatus);
		Assert.Equal(3, Bike(BikeType.Beamer).BoostTankCount);
		// Three road pieces 100 apart, starting at the origin.
		Assert.Equal(new[] { 0f, 100f, 200f }, GameManager.GM_Instance.PH_Instance._pathPieces.Select(p => p.position.z));
		Assert.Equal(7, StraightVehicles.Count);
		Assert.Equal("MainMenu", Screen);
		Assert.Equal("0", Text("TotalCoins"));
		Assert.Equal("Travel more than 100 m in one ride", Text("Objective"));
		Assert.True(Shown("MenuBlitzer"));
		Assert.Equal(1f, AudioListener.volume);

		Bike(BikeType.Roadster).BikeStatus = Status.Unlock;
		PlayerPrefs.SetFloat("senetivity", 0.25f);
		// A SoundEnable of 1 means muted, which is why the volume reads 0 after relaunch.
		PlayerPrefs.SetInt("SoundEnable", 1);
		PlayerPrefs.SetInt("TotalCoins", 700);
		// Relaunch must read these values back instead of restoring the first-launch defaults.
		Relaunch();
		Assert.Equal(Status.Unlock, Bike(BikeType.Roadster).BikeStatus);
		Assert.Equal(1f, InputHandler.Instance.accelerometerSensitivity);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Equal("700", Text("TotalCoins"));
	}

	[Fact]
	public void BikeSelection_StepsThroughTheBikes_HidingTheArrowAtEachEnd()
	{
		Launch();
		Assert.False(Shown("BtnPrev"));
		Assert.True(Shown("BtnUpgrade"));
		Assert.False(Shown("BtnPurchase"));
		// Blitzer is owned from the start, so it shows an upgrade price and no purchase price.
		Assert.Equal("1000", Text("UpgradeCost"));
		Assert.False(Shown("PurchaseCost"));
		Assert.False(Shown("Bar1"));
		Do("tap BtnNext");
		Assert.Equal(BikeType.Roadster, PlayerData.BIKE);
		Assert.True(Shown("MenuRoadster"));
		Assert.False(Shown("MenuBlitzer"));
		Assert.True(Shown("BtnPurchase"));
		Assert.False(Shown("BtnUpgrade"));
		Assert.Equal("5000", Text("PurchaseCost"));
		Assert.False(Shown("UpgradeCost"));
		Do("tap BtnNext");
		Assert.True(Shown("MenuBeamer"));
		Assert.False(Shown("BtnNext"));
		// Two steps back from Beamer land on Blitzer, the first bike, and its back arrow hides.
		Do("tap BtnPrev", "tap BtnPrev");
		Assert.Equal(BikeType.Blitzer, PlayerData.BIKE);
		Assert.False(Shown("BtnPrev"));
	}

	[Fact]
	public void BuyABike_UnlocksAndCharges_OrOpensTheShop()
	{
		// Exactly Roadster's price. The 0 left over means the Beamer purchase that follows can't
		// be paid and opens the shop instead.
		PlayerPrefs.SetInt("TotalCoins", 5000);
		Launch();
		Do("tap BtnNext", "tap BtnPurchase");
		Assert.Equal(Status.Unlock, Bike(BikeType.Roadster).BikeStatus);
		Assert.Equal(0, Score.TotalGameCoin);
		Assert.Equal("0", Text("TotalCoins"));
		Assert.True(Shown("BtnUpgrade"));
		Do("tap BtnNext", "tap BtnPurchase", "wait 1");
		Assert.Equal("ShopPage", Screen);
		Assert.Equal(Status.Lock, Bike(BikeType.Beamer).BikeStatus);
		Assert.Equal(0, Score.TotalGameCoin);
	}

	[Fact]
	public void UpgradeBoost_AddsATankABarAndThePrice_UntilFour()
	{
		// 6500 pays upgrades of 1000, 2000 and 3000, leaving the 500 asserted below. The count
		// goes from 1 to 4, and then the button hides.
		PlayerPrefs.SetInt("TotalCoins", 6500);
		Launch();
		Do("tap BtnUpgrade");
		Assert.Equal(2, Bike(BikeType.Blitzer).BoostTankCount);
		Assert.True(Shown("Bar1"));
		Assert.False(Shown("Bar2"));
		Assert.Equal("2000", Text("UpgradeCost"));
		Do("tap BtnUpgrade", "tap BtnUpgrade");
		Assert.Equal(4, Bike(BikeType.Blitzer).BoostUpgradeCount);
		Assert.True(Shown("Bar3"));
		Assert.False(Shown("BtnUpgrade"));
		Assert.Equal(500, Score.TotalGameCoin);
		Relaunch();
		// Set after relaunch and read again by stepping away and back. At count 2 the next upgrade
		// costs 2000, more than the 500 left, so the shop opens.
		PlayerPrefs.SetInt("BoostUpgradeBlitzer", 2);
		Do("tap BtnNext", "tap BtnPrev", "tap BtnUpgrade", "wait 1");
		Assert.Equal("ShopPage", Screen);
		Assert.Equal(2, Bike(BikeType.Blitzer).BoostUpgradeCount);
	}

	[Fact]
	public void SkipAMission_Charges1000_AndSlidesTheNextOneIn()
	{
		PlayerPrefs.SetInt("TotalCoins", 1000);
		PlayerPrefs.SetInt("ObjCloseCall", 3);
		Launch();
		// 1.5 s lets the next mission slide in before its text is read. The skip also clears the
		// saved close-call count of 3.
		Do("tap BtnSkipObjective", "wait 1.5");
		Assert.Equal(1, MissionsHandler.MH_Instance.CurrentActiveMission);
		Assert.Equal("Travel 1000 m in total", Text("Objective"));
		Assert.Equal("0", Text("TotalCoins"));
		Assert.Equal(0, MissionsHandler.MH_Instance.TotalCloseCall);
		// With 0 coins left, the second skip can't be paid: the shop opens and the mission stays
		// at 1.
		Do("tap BtnSkipObjective", "wait 1");
		Assert.Equal("ShopPage", Screen);
		Assert.Equal(1, MissionsHandler.MH_Instance.CurrentActiveMission);

		// An index with no mission behind it: the skip button hides and the reward reads 0.
		PlayerPrefs.SetInt("CurrentActiveMission", 44);
		Relaunch();
		Assert.False(Shown("BtnSkipObjective"));
		Assert.Equal("0", Text("Reward"));
	}

	[Fact]
	public void Play_FallsBackToBlitzer_AndSetsUpTheRide()
	{
		Launch();
		Do("tap BtnNext");
		// The touch alone, before any frame runs.
		Game.Find("BtnPlay").SendMessage("OnMouseDown");
		Game.Find("BtnPlay").SendMessage("OnMouseUp");
		// Roadster is still locked, so Play falls back to Blitzer.
		Assert.Equal(BikeType.Blitzer, PlayerData.BIKE);
		Assert.Equal("Blitzer(Clone)", PlayerData.PLAYER.name);
		Assert.Equal("BlitzerRider(Clone)", AnimatorToRagdoll.ATR_Instance.name);
		Assert.Equal(1, BoostHandler.BH_Instance.RemainingTankCount);
		var placed = StraightVehicles.Where(v => v.Status == VehicleStatus.Busy).ToList();
		Assert.NotEmpty(placed);
		Assert.All(placed, v => Assert.True(v.transform.position.z > 30));
		Assert.True(SmoothFollow.SF_Instance.enabled);
		Assert.Same(PlayerData.PLAYER, SmoothFollow.SF_Instance._target);
		// The screen change and the banner request come only after some frames have run.
		Game.Wait(0.5f);
		Assert.Equal("GameArea", Screen);
		Assert.Contains("Show_Banner_Bottom_Ads -> true", PhonePlatform.Requests);
	}

	[Fact]
	public void Ride_SpeedsUpBoostsSteersAndShowsItsDistance()
	{
		Launch();
		Ride();
		ClearRoad();
		BikeController bike = BikeController.BikeCon_Instance;
		Do("hold B");
		// Holding B keeps the rear motor at 0, and releasing it restores 80.
		Assert.Equal(0, bike._wheelColliderRear.motorTorque);
		Do("release B");
		Assert.Equal(80, bike._wheelColliderRear.motorTorque);
		Game.Wait(3);
		Assert.InRange(bike.CurrentSpeed, 140, 160);
		Assert.Equal(((int)Distance).ToString(), Text("Distance"));
		// Pitch is speed / 150 + 1, so 150 gives 2.
		Assert.Equal(bike.CurrentSpeed / 150 + 1, bike.audio.pitch, 3);
		Do("hold A", "wait 1");
		Assert.InRange(bike.CurrentSpeed, 180, 250);
		// One second of boost leaves the bar between 0.7 and 0.8, and the bar's x scale follows
		// that value.
		Assert.InRange(BoostHandler.BH_Instance.BoostDecreaseHandling, 0.7f, 0.8f);
		Assert.Equal(BoostHandler.BH_Instance.BoostDecreaseHandling, Game.Find("BoostBar").transform.localScale.x, 3);
		Do("release A", "wait 1");
		Assert.Equal(PlayerData.MAXFORWARDSPEED_NORMAL, PlayerData.MAXFORWARDSPEED);
		Assert.True(BoostHandler.BH_Instance.BoostIncreaseHandling > 0.8f);
		Do("tilt 0.5", "wait 0.5");
		Assert.True(PlayerData.PLAYER.position.x > 1);
	}

	[Fact]
	public void Traffic_IsPlacedAheadInLanes_ChangesLane_AndIsReusedAsTheRoadMovesOn()
	{
		Launch();
		Ride();
		var left = Vehicles("Left");
		// Left-turning traffic starts in the lane between x -5 and -4. No one-way traffic is
		// placed on this road.
		Assert.All(left.Where(v => v.Status == VehicleStatus.Busy), v => Assert.InRange(v.transform.position.x, -5, -4));
		Assert.DoesNotContain(Vehicles("UniDir"), v => v.Status == VehicleStatus.Busy);
		AIVehicleMovementHandler seen = left.First(v => v.Status == VehicleStatus.Busy);
		// Put 60 ahead of the bike, where after 0.6 s it has begun its turn and shows its
		// indicator.
		seen.transform.root.position = new Vector3(-4.5f, 0, Distance + 60);
		Game.Wait(0.6f);
		Assert.True(seen.transform.root.eulerAngles.y > 0);
		Assert.True(seen._indicator.renderer.enabled);

		// Steps of 40, each with a zero-length frame, at x 20 clear of the lanes. This way the
		// road is checked after every step instead of being jumped past in one move.
		for (float z = Distance; z < 2500; z += 40)
		{
			PlayerData.PLAYER.position = new Vector3(20, 0, z);
			Game.Wait(0);
		}
		Game.Wait(0.5f);
		Assert.Equal(PathLevelType.Medium, PathHandler._levelType);
		// With pieces 100 long, every piece must end at or beyond 2500.
		Assert.All(GameManager.GM_Instance.PH_Instance._pathPieces, p => Assert.True(p.position.z + 100 >= 2500));
		Assert.All(left.Concat(StraightVehicles).Where(v => v.Status == VehicleStatus.Busy), v => Assert.True(v.transform.position.z > 2450));
		Assert.Contains(StraightVehicles, v => v.Status == VehicleStatus.Busy);
	}

	[Fact]
	public void CloseCall_CountsAndSoundsWhenPassingBesideAVehicle()
	{
		Launch();
		Ride();
		ClearRoad();
		Game.Wait(2);
		// This placement passes beside the bike and counts as a close call. The 0 placement in the
		// crash test is hit.
		PlaceVehicle(2.1f, 15);
		Game.Wait(2);
		Assert.Equal("GameArea", Screen);
		Assert.Equal(1, Score.CloseCalls);
		Assert.Equal("1", Text("CloseCalls"));
		Assert.Same(SounndHandler.SH_Instance._closeCall, SounndHandler.SH_Instance.audio.clip);
	}

	[Fact]
	public void Crash_BrakesHidesTheRiderThrowsTheRagdoll_AndOpensGameOver()
	{
		Launch();
		Ride();
		ClearRoad();
		Game.Wait(2);
		PlaceVehicle(0, 15);
		Game.Wait(0.8f);
		BikeController bike = BikeController.BikeCon_Instance;
		Assert.True(PlayerData.isGAMEOVER);
		Assert.Same(SounndHandler.SH_Instance._bikeCrashed, SounndHandler.SH_Instance.audio.clip);
		// A crash sets the front brake to 100.
		Assert.Equal(100, bike._wheelColliderFront.brakeTorque);
		Assert.False(bike._playerSkin.enabled);
		Transform body = AnimatorToRagdoll.ATR_Instance.transform.FindChild("Body");
		Assert.True(AnimatorToRagdoll.ATR_Instance.transform.FindChild("rider").renderer.enabled);
		Assert.False(body.rigidbody.isKinematic);
		Assert.True(body.rigidbody.velocity.z > 5);
		Assert.Same(body, SmoothFollow.SF_Instance._target);
		Assert.Equal("GameOver", Screen);
		// A sensor zone reaching the crashed bike counts nothing.
		PlaceVehicle(2.1f, 0);
		Game.Wait(0.2f);
		Assert.Equal(0, Score.CloseCalls);
	}

	[Fact]
	public void GameOver_ShowsTheRunPaysTheMission_AndRestartsOrGoesToTheMenu()
	{
		PlayerPrefs.SetInt("TotalCoins", 100);
		Launch();
		Ride();
		ClearRoad();
		Game.Wait(4);
		PlaceVehicle(0, 15);
		Game.Wait(1);
		Assert.Equal("GameOver", Screen);
		// Coins aren't paid yet at this point. The 4 s below let the totals settle.
		Assert.Equal("100", Text("TotalCoins"));
		Game.Wait(4);
		// Riding straight into a vehicle is no close call.
		int score = Score.TotalDistanceTravel;
		Assert.Equal("0", Text("CloseCalls"));
		Assert.Equal(score.ToString(), Text("Score"));
		Assert.Equal(score.ToString(), Text("BestScore"));
		Assert.Equal((score / 10).ToString(), Text("Coins"));
		// 100 starting coins, plus one coin per whole 10 m (437 m gives 43), plus 500 for
		// finishing the first mission.
		Assert.Equal((100 + score / 10 + 500).ToString(), Text("TotalCoins"));
		Assert.Equal("Travel 1000 m in total", Text("Objective"));
		Assert.Contains("Send_Score " + score + " -> true", PhonePlatform.Requests);
		Do("tap BtnRestart", "wait 1");
		Assert.Equal("GameArea", Screen);
		// Restart puts the bike back near the start.
		Assert.InRange(Distance, 1, 30);
		Assert.Equal(0, Score.CloseCalls);
		Assert.Contains("Show_FullScreen_Ads 3 -> true", PhonePlatform.Requests);
		ClearRoad();
		PlaceVehicle(2.1f, 15);
		Game.Wait(1);
		PlaceVehicle(0, 15);
		Game.Wait(4);
		Assert.Equal("GameOver", Screen);
		Assert.Equal("1", Text("CloseCalls"));
		// One close call adds 10 to the distance score.
		Assert.Equal((Score.TotalDistanceTravel + 10).ToString(), Text("Score"));
		// Mission 1 counts over rides, from this one on.
		MissionsHandler missions = MissionsHandler.MH_Instance;
		Assert.Equal((Score.TotalDistanceTravel, 1, 1, 1), (missions.TotalDistanceTravel, missions.TotalCloseCall, missions.TotalPlayCount, missions.TotalPlayCountBlitzer));
		Do("tap BtnMenu", "wait 1");
		Assert.Equal("MainMenu", Screen);
		Assert.True(PlayerData.PLAYER == null);
	}

	[Fact]
	public void Pause_FreezesTheRide_AndEachWayOutWorks()
	{
		Launch();
		Ride();
		// One vehicle of each kind is on the track. The left-turning one is put 60 ahead, so it is
		// mid-turn when the game pauses.
		var placed = new[] { "Straight", "Left", "Right", "UniDir" }.Select(kind => Vehicles(kind)[0]).ToList();
		placed.ForEach(v => v.SetPositionOnTrack(1));
		Transform turning = placed[1].transform.root;
		turning.position = new Vector3(-4.5f, 0, Distance + 60);
		Game.Wait(1);
		Do("tap BtnPause", "wait 1");
		float paused = Distance, angle = turning.eulerAngles.y;
		Assert.Equal("GamePause", Screen);
		Assert.True(PlayerData.PLAYER.rigidbody.isKinematic);
		Assert.All(placed, v => Assert.False(v.enabled));
		Do("wait 1");
		Assert.Equal(paused, Distance);
		// Part way into its turn, and held there while paused.
		Assert.InRange(angle, 0.1f, 6.9f);
		Assert.Equal(angle, turning.eulerAngles.y);
		// Each screen opened from pause, whether left by tap or by Escape, returns to the pause
		// screen.
		Do("tap BtnCoinBuy", "wait 1", "tap BtnBack", "wait 1");
		Assert.Equal("GamePause", Screen);
		Do("tap BtnSetting", "wait 1", "key Escape", "wait 1");
		Assert.Equal("GamePause", Screen);
		Do("tap BtnBack", "wait 1", "tap BtnPause", "wait 1");
		Assert.Equal("GamePause", Screen);
		Do("tap BtnResume", "wait 0.1");
		Assert.InRange(BikeController.BikeCon_Instance.CurrentSpeed, 60, 160);
		Assert.True(Distance > paused);
		Do("key Escape", "wait 1");
		Assert.Equal("GamePause", Screen);
		// Escape toggles: this pair resumes the ride and pauses it again before the restart.
		Do("key Escape", "wait 1", "key Escape", "wait 1", "tap BtnRestart", "wait 0.5");
		Assert.Equal("GameArea", Screen);
		Assert.InRange(Distance, 0.1f, 20);
		Do("tap BtnPause", "wait 1", "tap BtnMenu", "wait 1");
		Assert.Equal("MainMenu", Screen);
		Assert.Contains("Show_FullScreen_Ads 2 -> true", PhonePlatform.Requests);
	}

	[Fact]
	public void Settings_SaveSoundAndSensitivity_AndReturnToTheScreenThatOpenedThem()
	{
		Launch();
		Do("tap BtnSetting", "wait 1", "tap BtnSoundOff");
		Assert.Equal(1, PlayerPrefs.GetInt("SoundEnable"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Shown("SoundOffIcon"));
		Assert.False(Shown("SoundOnIcon"));
		Do("tap BtnSoundOn", "drag Slider 0.6", "tap BtnBack", "wait 1");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("senetivity"), 3);
		Assert.Equal(2f, InputHandler.Instance.accelerometerSensitivity, 3);
		Assert.Equal("MainMenu", Screen);
		// Escape from settings returns to the screen that opened them.
		Do("tap BtnSetting", "wait 1", "key Escape", "wait 1");
		Assert.Equal("MainMenu", Screen);
	}

	[Fact]
	public void Shop_ShowsThePacks_AndAnUnpaidPurchaseChangesNothing()
	{
		PlayerPrefs.SetInt("TotalCoins", 300);
		Launch();
		Do("tap BtnCoinBuy", "wait 1");
		Assert.Equal(new[] { "2000", "5000", "12000", "20000" }, new[] { 1, 2, 3, 4 }.Select(i => Text("Coins" + i)));
		Assert.Equal("$0.99", Text("Price1"));
		Assert.Equal("300", Text("TotalCoins"));
		Do("tap Purchase1");
		// The platform answers false, so no coins are added.
		Assert.Contains("InAppConsumable 1 -> false", PhonePlatform.Requests);
		Assert.Equal(300, Score.TotalGameCoin);
		Assert.NotEqual("", Text("RemoveAds"));
		Do("key Escape", "wait 1");
		Assert.Equal("MainMenu", Screen);
	}

	[Fact]
	public void PlatformRequests_ReachThePlatform_AndACustomBuildHidesLeaderboardAndRate()
	{
		Launch();
		Assert.Equal(new[] { "Initialize -> true", "Show_Banner_Top_Ads -> true" }, PhonePlatform.Requests);
		Do("tap BtnRate", "tap BtnMoreGames", "tap BtnLeaderboard");
		// The first two requests are the ones sent at launch. Show_Score comes back with an empty
		// result.
		Assert.Equal(new[] { "DirectRateApplication -> true", "MoreGames -> true", "Show_Score -> " }, PhonePlatform.Requests.Skip(2));
		Do("key Escape");
		// Escape on the main menu quits.
		Assert.Equal("ApplicationQuit -> true", PhonePlatform.Requests.Last());
		Assert.True(Game.Quit);

		// Clears the run so the custom build launches fresh.
		ResetRun();
		ExternalInterfaceHandler.Instance.BuildType = eEXTERNAL_Build_Type.Custom;
		Launch();
		Assert.False(Shown("BtnLeaderboard"));
		Assert.False(Shown("BtnRate"));
		Assert.True(Shown("BtnMoreGames"));
	}

	[Fact]
	public void ScrollingMenu_LoadsTheChosenLevelAreaThroughTheScreenManagerObject()
	{
		Host.BeginScene();
		GameObject levels = Host.Prefab("Levels", screen =>
		{
			screen.AddComponent<Scrolling>();
			GameObject item = new GameObject("LevelArea4");
			item.transform.parent = screen.transform;
			item.AddComponent<GUIItem>();
		});
		GameObject home = Host.Prefab("Home", screen => screen.AddComponent<GUIItemsManager>());
		GameObject area = Host.Prefab("LevelArea1", screen => screen.AddComponent<GUIItemsManager>());
		GameObject area4 = Host.Prefab("LevelArea4", screen => screen.AddComponent<GUIItemsManager>());
		ScreenManager menu = new GameObject("LevelMenu").AddComponent<ScreenManager>();
		menu._screens = new[] { levels };
		ScreenManager main = new GameObject("ScreenManager").AddComponent<ScreenManager>();
		main._screens = new[] { home, area, area4 };
		Host.EndScene();
		Host.Frame(0.1f);
		// The Levels screen belongs to the LevelMenu manager, and its child item is the one
		// tapped.
		GameObject item4 = menu.CurrentScreen.transform.FindChild("LevelArea4").gameObject;
		item4.SendMessage("OnMouseDown");
		item4.SendMessage("OnMouseUp");
		// The tap loads the area on the object named ScreenManager and closes the menu's own
		// screen.
		Assert.Equal("LevelArea4", main.CurrentScreenName);
		Assert.Null(menu.CurrentScreen);
		// The closed screen's clone goes only after a further frame.
		Host.Frame(0.1f);
		Assert.Null(GameObject.Find("Levels(Clone)"));
	}

	[Fact]
	public void ComponentsOutsideTheScene_WorkWhereASceneWouldPutThem()
	{
		GameObject car = new GameObject("Car");
		Rigidbody body = car.AddComponent<Rigidbody>();
		CarController controller = car.AddComponent<CarController>();
		controller._centerOfMass = car.transform;
		WheelCollider[] wheels = new WheelCollider[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject wheel = new GameObject("Wheel" + i);
			wheel.transform.parent = car.transform;
			wheels[i] = wheel.AddComponent<WheelCollider>();
		}
		controller._wheelColliderFL = wheels[0];
		controller._wheelColliderFR = wheels[1];
		controller._wheelColliderRL = wheels[2];
		controller._wheelColliderRR = wheels[3];
		controller._maxForwardSpeed = 20;
		// 120 frames of 1/60 s make two seconds of driving.
		for (int i = 0; i < 120; i++)
			Host.Frame(1 / 60f);
		Assert.True(car.transform.position.z > 5);
		// 20 / 3.6 ≈ 5.6 turns a top speed of 20 km/h into m/s, with 3 of slack above it.
		Assert.InRange(body.velocity.magnitude, 4, 20 / 3.6f + 3);
		Input.acceleration = new Vector3(0.2f, 0, 0);
		Host.Frame(1 / 60f);
		// Front-left steer is 30 times the input's rotation.
		Assert.Equal(30 * InputHandler.Instance.GetButtonRotation(), wheels[0].steerAngle, 3);

		CCBikeMovementHandler ccBike = new GameObject("CCBike").AddComponent<CCBikeMovementHandler>();
		ccBike._player = ccBike.GetComponent<CharacterController>();
		Host.Frame(0.5f);
		// Half a second moves it 75, which is 150 per second.
		Assert.Equal(75, ccBike.transform.position.z, 3);
		Assert.Equal(1, ccBike.transform.eulerAngles.y, 3);

		Rigidbody limited = new GameObject("Limited").AddComponent<Rigidbody>();
		limited.gameObject.AddComponent<SpeedLimiter>();
		limited.velocity = new Vector3(0, 0, 100);
		Host.Frame(0.01f);
		// A body sent at 100 drops to about 60 within one 0.01 s frame, with drag 1. At 35 the
		// drag becomes 0.32.
		Assert.InRange(limited.velocity.magnitude, 59, 60);
		Assert.Equal(1, limited.drag);
		limited.velocity = new Vector3(0, 0, 35);
		Host.Frame(0.01f);
		Assert.Equal(0.32f, limited.drag, 2);

		Material material = new Material("Indicator");
		new GameObject("Indicator").AddComponent<IndicatorTiling>()._sharedMat = material;
		Light light = new GameObject("Light").AddComponent<Light>();
		light.gameObject.AddComponent<ShadowQualitySetting>();
		new GameObject("Test").AddComponent<test>();
		int shown = 0;
		ScoreHandler.DistanceTravel += (s, d) => shown = d;
		Host.Frame(0.25f);
		Host.Frame(0.25f);
		Assert.Equal(0.75f, material.GetTextureOffset("_MainTex").x, 3);
		Assert.Equal(LightShadows.None, light.shadows);
		Assert.Equal(10, shown);

		CRegister.Instance.AddToDictionary("key", 5);
		Assert.Equal(5, CRegister.Instance.GetFromDictionary("key"));
		CRegister.Instance.RemoveFromDictionary("key");
		// A removed key reads back as null.
		Assert.Null(CRegister.Instance.GetFromDictionary("key"));
	}
}
