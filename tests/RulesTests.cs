/*
 * Tests the rules behind missions, boost tanks, steering, best score, coin packs, skip charges and
 * per-ride resets. Rule tests set handler properties and PlayerPrefs directly and read them back.
 * Scene tests drive the game with Launch, Ride and Do (taps, tilts, key presses, waits), then
 * check Screen, Text and handler state. Tests that touch mission counters or mission changes call
 * Listen first so the static events have a subscriber.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the game's jobs rest on.</summary>
public class RulesTests : GameTest
{
	/// <summary>
	/// Each read fetches the singleton anew rather than caching it, so an instance created by a
	/// later Launch is the one used.
	/// </summary>
	static MissionsHandler Missions { get { return MissionsHandler.MH_Instance; } }
	static BoostHandler Boost { get { return BoostHandler.BH_Instance; } }

	/// <summary>Outside the scene nothing listens to the unguarded events; give them a listener.</summary>
	static void Listen()
	{
		ScoreHandler.DistanceTravel += (s, v) => { };
		ScoreHandler.CloseCall += (s, v) => { };
		ScoreHandler.NumberOfCoins += (s, v) => { };
		MissionsHandler.MissionComplete += (s, v) => { };
	}

	/// <summary>
	/// Unity's GetInt returns 0 for a missing key, so a cleared counter and a key never written
	/// read alike.
	/// </summary>
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	/// <summary>Rides, then pauses or crashes, and lets the screen settle.</summary>
	void OpenSkipScreen(string from)
	{
		Launch();
		Ride();
		if (from == "GamePause")
			Do("tap BtnPause");
		else
			Crash();
		// Any value other than "GamePause" takes the crash branch, so the Screen check can pass
		// there only when from is "GameOver".
		Do("wait 3");
		Assert.Equal(from, Screen);
	}

	void Crash()
	{
		Game.Wait(1);
		// With 0 as the first argument the vehicle ends the ride; the close-call test uses 2.0
		// instead and the ride goes on.
		PlaceVehicle(0, 20);
		Game.Wait(2);
		Assert.Equal("GameOver", Screen);
	}

	// 1. Missions

	[Theory]
	[InlineData(0, 100, 0, BikeType.Blitzer, 0, false)]
	[InlineData(0, 101, 0, BikeType.Blitzer, 0, true)]
	[InlineData(1, 0, 0, BikeType.Blitzer, 1000, true)]
	[InlineData(1, 5000, 0, BikeType.Blitzer, 999, false)]
	[InlineData(4, 900, 6, BikeType.Blitzer, 0, true)]
	[InlineData(4, 1001, 6, BikeType.Blitzer, 0, false)]
	[InlineData(5, 1600, 0, BikeType.Roadster, 0, false)]
	[InlineData(5, 1600, 0, BikeType.Blitzer, 0, true)]
	[InlineData(6, 1000, 0, BikeType.Blitzer, 0, false)]
	[InlineData(6, 1001, 0, BikeType.Blitzer, 0, true)]
	[InlineData(6, 1500, 0, BikeType.Blitzer, 0, true)]
	[InlineData(6, 1501, 0, BikeType.Blitzer, 0, false)]
	[InlineData(45, 60000, 50, BikeType.Beamer, 60000, false)]
	public void ObjectiveIsJudgedOnItsBoundsAndBike(int mission, int metres, int closeCalls, BikeType bike, int lifetimeMetres, bool met)
	{
		Listen();
		Score.TotalDistanceTravel = metres;
		Score.CloseCalls = closeCalls;
		PlayerData.BIKE = bike;
		PlayerPrefs.SetInt("ObjDistanceTravel", lifetimeMetres);
		// Mission 0 needs more than 100 m in one ride (100 fails, 101 passes). Mission 1 reads the
		// lifetime ObjDistanceTravel pref: 1000 passes, 999 fails even with 5000 in the ride.
		// Mission 4 with 6 close calls passes at 900 m but not 1001. Mission 6 passes only from
		// 1001 to 1500 m. Mission 5 at 1600 m passes on Blitzer, not Roadster. Mission 45 fails
		// even with high values.
		Assert.Equal(met, Missions.CheckForObjectiveComplete(mission));
	}

	[Fact]
	public void LifetimeCountersOnlyCountTowardALifetimeMissionAndTheRiddenBike()
	{
		Listen();
		// Mission 0 is judged on one ride: lifetime writes are dropped.
		Missions.TotalDistanceTravel = 500;
		Missions.TotalCloseCall = 5;
		Missions.TotalPlayCount = 1;
		Missions.TotalPlayCountBlitzer = 1;
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { Missions.TotalDistanceTravel, Missions.TotalCloseCall, Missions.TotalPlayCount, Missions.TotalPlayCountBlitzer });

		// Moving to mission 1 lets the same writes land in the Obj* prefs.
		Missions.CurrentActiveMission = 1;
		Missions.TotalDistanceTravel = 500;
		Missions.TotalCloseCall = 5;
		Missions.TotalPlayCount = 1;
		Assert.Equal(new[] { 500, 5, 1 }, new[] { Pref("ObjDistanceTravel"), Pref("ObjCloseCall"), Pref("ObjPlayCount") });

		// Per-bike counters count only plays on that bike.
		Missions.TotalPlayCountBlitzer = 3;
		Missions.TotalPlayCountRoadster = 3;
		Missions.TotalPlayCountBeamer = 3;
		Assert.Equal(new[] { 3, 0, 0 }, new[] { Missions.TotalPlayCountBlitzer, Missions.TotalPlayCountRoadster, Missions.TotalPlayCountBeamer });
		// After the switch to Roadster, the Blitzer write of 9 is dropped (it stays 3), Roadster
		// takes 4 and Beamer stays 0.
		PlayerData.BIKE = BikeType.Roadster;
		Missions.TotalPlayCountRoadster = 4;
		Missions.TotalPlayCountBlitzer = 9;
		Assert.Equal(new[] { 3, 4, 0 }, new[] { Missions.TotalPlayCountBlitzer, Missions.TotalPlayCountRoadster, Missions.TotalPlayCountBeamer });
	}

	[Fact]
	public void NewMissionIsSavedAndStartsItsCountersFromNothing()
	{
		Listen();
		// Mission 2 keeps the close-call write of 4, so the move to 3 has something to clear.
		Missions.CurrentActiveMission = 2;
		Missions.TotalCloseCall = 4;
		PlayerPrefs.SetInt("ObjPlayCountBeamer", 7);
		PlayerPrefs.SetInt("ObjPlayCountRoadster", 7);
		string atEvent = null;
		// Reads storage while the event runs. "3 3 0" shows the event value is the new mission,
		// and that the save and the counter reset both happen before MissionComplete is raised.
		MissionsHandler.MissionComplete += (s, v) => atEvent = v + " " + Pref("CurrentActiveMission") + " " + Pref("ObjCloseCall");

		Missions.CurrentActiveMission = 3;

		Assert.Equal("3 3 0", atEvent);
		// A fresh handler reads the mission back from storage.
		Assert.Equal(3, new MissionsHandler().CurrentActiveMission);
		// The Roadster and Beamer prefs were written directly, so this shows all six keys are
		// cleared, not only those the handler wrote.
		foreach (string key in new[] { "ObjDistanceTravel", "ObjCloseCall", "ObjPlayCount", "ObjPlayCountBlitzer", "ObjPlayCountRoadster", "ObjPlayCountBeamer" })
			Assert.Equal(0, Pref(key));
	}

	// 2. Boost tanks

	[Fact]
	public void BoostTanksRollOverBothWaysAndOnlyTheLastEmptyTankIsEmpty()
	{
		Launch();
		Ride();
		ClearRoad();
		Bike(BikeType.Blitzer).BoostTankCount = 3;
		// Reset takes the tank count from the bike just set to 3.
		Boost.Reset();
		Assert.Equal(3, Boost.RemainingTankCount);

		// Emptying a tank rolls over: 3 becomes 2 with the level back at 1, then 1 with level 1.
		// The third emptying leaves 1 tank at level 0. Only then does IsBoostTankEmpty turn true.
		Boost.BoostDecreaseHandling = 0;
		Assert.Equal((2, 1f), (Boost.RemainingTankCount, Boost.BoostDecreaseHandling));
		Boost.BoostDecreaseHandling = 0;
		Assert.False(Boost.IsBoostTankEmpty());
		Boost.BoostDecreaseHandling = 0;
		Assert.Equal((1, 0f), (Boost.RemainingTankCount, Boost.BoostDecreaseHandling));
		Assert.True(Boost.IsBoostTankEmpty());

		// Filling rolls over the other way: 1 at 0.5, then 2 at 0, then 3 at 0. At 3 tanks a
		// further fill raises the level to 1 instead of adding a tank.
		Boost.BoostIncreaseHandling = 0.5f;
		Assert.Equal((1, 0.5f), (Boost.RemainingTankCount, Boost.BoostIncreaseHandling));
		Assert.False(Boost.IsBoostTankEmpty());
		Boost.BoostIncreaseHandling = 1;
		Assert.Equal((2, 0f), (Boost.RemainingTankCount, Boost.BoostIncreaseHandling));
		Assert.False(Boost.IsBoostTankEmpty());
		Boost.BoostIncreaseHandling = 1;
		Boost.BoostIncreaseHandling = 1;
		Assert.Equal((3, 1f), (Boost.RemainingTankCount, Boost.BoostIncreaseHandling));
		Assert.Equal("3", Text("Tanks"));
	}

	// 3. Bike controller

	[Fact]
	public void FullTiltSteersLessAsTheBikeGoesFaster()
	{
		Launch();
		Do("tap BtnPlay");
		ClearRoad();
		WheelCollider front = BikeController.BikeCon_Instance._wheelColliderFront;
		// Slow (below 30 km/h), middle (the formula above 2) and top speed (the formula below 2).
		float[] waits = { 0.2f, 0.4f, 2f }, low = { 1, 31, 150 }, high = { 29, 68, 151 };
		for (int i = 0; i < waits.Length; i++)
		{
			Game.Wait(waits[i]);
			Do("tilt 1");
			float speed = BikeController.BikeCon_Instance.CurrentSpeed;
			Assert.InRange(speed, low[i], high[i]);
			// Below 30 km/h the angle is 5. Above that it is max(2, (205 - speed) / speed): 31
			// gives 174 / 31 ≈ 5.61, 68 gives 137 / 68 ≈ 2.01, and 150 gives 55 / 150 ≈ 0.37,
			// which clamps to 2. It is compared to 4 decimal places.
			Assert.Equal(speed < 30 ? 5 : Mathf.Max(2, (205 - speed) / speed), front.steerAngle, 4);
			// Levelling the tilt between passes keeps each reading separate.
			Do("tilt 0");
		}
	}

	[Fact]
	public void BoostRaisesTheTopSpeedOnlyWhileATankLasts()
	{
		Launch();
		Ride();
		ClearRoad();
		// Holding A after 1.5 s of riding raises the cap from 150 to 250, and within a second the
		// bike passes 150.
		Do("wait 1.5", "hold A", "wait 1");
		Assert.Equal(250, PlayerData.MAXFORWARDSPEED);
		Assert.True(BikeController.BikeCon_Instance.CurrentSpeed > 150);

		// After 3.5 s more of boosting the last tank is empty and the cap is back to 150.
		Do("wait 3.5");
		Assert.True(Boost.IsBoostTankEmpty());
		Assert.Equal(150, PlayerData.MAXFORWARDSPEED);
		Do("wait 1");
		Assert.Equal(0f, Boost.BoostDecreaseHandling);
	}

	// 4. Score

	[Fact]
	public void BestScoreOnlyRises()
	{
		Score.BestScore = 500;
		Assert.Equal(500, Pref("BestScore"));
		// Writes 7 to the pref behind the property's back. The later 300 and 500 leave it at 7, so
		// the property compares against its own value, not the pref, and only a strictly higher
		// score (501) is saved.
		PlayerPrefs.SetInt("BestScore", 7);
		Score.BestScore = 300;
		Score.BestScore = 500;
		Assert.Equal(500, Score.BestScore);
		Assert.Equal(7, Pref("BestScore"));
		Score.BestScore = 501;
		Assert.Equal((501, 501), (Score.BestScore, Pref("BestScore")));
	}

	// 5. Shop

	[Theory]
	[InlineData(1, 2000)]
	[InlineData(2, 5000)]
	[InlineData(3, 12000)]
	[InlineData(4, 20000)]
	public void APackPaysWhenTheStoreSaysPaid(int pack, int added)
	{
		PlayerPrefs.SetInt("TotalCoins", 100);
		Launch();
		Do("tap BtnCoinBuy", "wait 1");
		// The RemoveAds text shows before buying; any paid pack clears it and sets the pref to 1.
		Assert.NotEqual(string.Empty, Text("RemoveAds"));
		PhonePlatform.SetStoreAnswersPaid(true);

		// Packs 1 to 4 add 2000, 5000, 12000 and 20000 coins.
		Do("tap Purchase" + pack, "wait 0.5");

		Assert.Equal(100 + added, Score.TotalGameCoin);
		Assert.Equal((100 + added).ToString(), Text("TotalCoins"));
		Assert.Equal(string.Empty, Text("RemoveAds"));
		Assert.Equal(1, Pref("RemoveAds"));
	}

	[Fact]
	public void StoreAnswersThatAreNoCoinPackChangeNoCoins()
	{
		PlayerPrefs.SetInt("TotalCoins", 100);
		Launch();
		Do("tap BtnCoinBuy", "wait 1");
		// Non-consumable ids 1 to 3, consumable id 5 and a Send_Score answer all leave the balance
		// at 100.
		foreach (string id in new[] { "1", "2", "3" })
			ShopHandler.SH_Instance.InAppPurchase(eEXTERNAL_REQ_TYPE.InAppNonConsumable, id, "true");
		ShopHandler.SH_Instance.InAppPurchase(eEXTERNAL_REQ_TYPE.InAppConsumable, "5", "true");
		ShopHandler.SH_Instance.InAppPurchase(eEXTERNAL_REQ_TYPE.Send_Score, "1", "true");
		Assert.Equal(100, Score.TotalGameCoin);
		Assert.Equal("100", Text("TotalCoins"));
	}

	// 6. Skip charges

	[Theory]
	[InlineData("GamePause", 999)]
	[InlineData("GameOver", 500)]
	public void SkipWithTooFewCoinsOpensTheShopAndChargesNothing(string from, int coins)
	{
		// The crash case starts lower because a finished ride pays coins; either way the balance
		// stays under the 1000 price.
		PlayerPrefs.SetInt("TotalCoins", coins);
		OpenSkipScreen(from);
		int before = Score.TotalGameCoin;
		Assert.True(before < 1000);

		Do("tap BtnSkipObjective", "wait 1.5");

		Assert.Equal("ShopPage", Screen);
		Assert.Equal(before, Score.TotalGameCoin);
		// A skip refused for lack of coins leaves the mission at 0.
		Assert.Equal(0, Missions.CurrentActiveMission);
	}

	[Theory]
	[InlineData("GamePause")]
	[InlineData("GameOver")]
	public void SkipWithExactlyAThousandChargesItAndMovesOn(string from)
	{
		OpenSkipScreen(from);
		Assert.Equal(0, Missions.CurrentActiveMission);
		// Exactly the price, with a finished ride already paid.
		PlayerPrefs.SetInt("TotalCoins", 1000);

		Do("tap BtnSkipObjective", "wait 1.5");

		Assert.Equal(from, Screen);
		// The price is 1000, so a balance equal to it is enough and leaves exactly 0.
		Assert.Equal(0, Score.TotalGameCoin);
		Assert.Equal("0", Text("TotalCoins"));
		Assert.Equal(1, Missions.CurrentActiveMission);
		Assert.Equal(1, Pref("CurrentActiveMission"));
		// Escape works again once the next mission is in.
		Do("key Escape", "wait 1");
		Assert.NotEqual(from, Screen);
	}

	// 7. The two mended slips

	[Fact]
	public void CloseCallsDoNotCarryIntoTheNextRide()
	{
		Launch();
		Ride();
		ClearRoad();
		Game.Wait(1);
		// At 2.0 the vehicle passes without a crash and counts one close call.
		PlaceVehicle(2.0f, 20);
		Game.Wait(2);
		Assert.Equal("GameArea", Screen);
		Assert.Equal(1, Score.CloseCalls);
		Crash();
		// Back to the menu and into a new ride; the counter and its HUD text must both restart at
		// 0.
		Do("wait 3", "tap BtnMenu", "wait 1", "tap BtnPlay", "wait 0.5");
		Assert.Equal("GameArea", Screen);
		Assert.Equal(0, Score.CloseCalls);
		Assert.Equal("0", Text("CloseCalls"));
	}

	[Theory]
	[InlineData("MainMenu")]
	[InlineData("GamePause")]
	public void ARideIsPaidAfterASettingsDetour(string from)
	{
		PlayerPrefs.SetInt("TotalCoins", 40);
		Launch();
		if (from == "MainMenu")
			Do("tap BtnSetting", "wait 1", "tap BtnBack", "wait 1");
		Ride();
		if (from == "GamePause")
			Do("wait 1", "tap BtnPause", "wait 1", "tap BtnSetting", "wait 1", "tap BtnBack", "wait 1", "tap BtnResume");
		Assert.Equal("GameArea", Screen);
		Do("wait 1");
		Crash();
		Do("wait 4");
		// Score is the metres plus 10 per close call; the payout is score / 10 in integer
		// division, plus 500 from mission 0 above 100 m. For example, 250 m and 1 close call give
		// 260, so 40 + 26 + 500 = 566.
		int score = Score.TotalDistanceTravel + 10 * Score.CloseCalls;
		// Mission 0 pays 500 for more than 100 m in the ride.
		int reward = Score.TotalDistanceTravel > 100 ? 500 : 0;
		Assert.True(score >= 10);
		Assert.Equal(40 + score / 10 + reward, Score.TotalGameCoin);
	}
}
