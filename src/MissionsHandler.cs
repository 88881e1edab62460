/*
 * Tracks which of 45 missions is active and decides whether a mission's goal is met. The active
 * mission number and the running objective totals (distance, close calls, and play counts overall
 * and per bike) are kept in PlayerPrefs, so they last between sessions. A shared instance reads
 * the mission number when the class is first used. Totals can only be written while the active
 * mission's flag in the objective table is set, and changing the mission clears them and raises
 * MissionComplete. CheckForObjectiveComplete compares either these stored totals or the live
 * ScoreHandler values of the current run against each mission's threshold.
 */
using UnityEngine;

public sealed class MissionsHandler
{
    /// <summary>
    /// Signature for MissionComplete: it receives the handler and the newly active mission number.
    /// </summary>
    public delegate void MissionsEventHandler (MissionsHandler missionsHandler, int val);


    /// <summary>
    /// Raised from the CurrentActiveMission setter without a null check, so at least one handler
    /// has to be subscribed before the mission is changed.
    /// </summary>
    public static event MissionsEventHandler MissionComplete;


    /// <summary>
    /// Used both as the index into mbTotalGamePlayObjective and as the case number in
    /// CheckForObjectiveComplete. It must stay within 0–44, or the total setters throw
    /// IndexOutOfRangeException.
    /// </summary>
    private int mCurrentMission;


    /// <summary>
    /// Holds one flag per mission, 45 in all, indexed by mission number. An entry is true exactly
    /// where the matching case in CheckForObjectiveComplete reads a stored total rather than live
    /// ScoreHandler values, so totals only accumulate during missions that judge them. For example,
    /// index 0 is false and case 0 checks the current run's distance, while index 1 is true and
    /// case 1 checks the stored distance total. To add a mission, extend this array and the switch
    /// together.
    /// </summary>
    private bool[] mbTotalGamePlayObjective = new bool[]{false, 
											true, 
											true, 
											true, 
											false, 
											false, 
											false, 
											true, 
											true, 
											false, 
											true, 
											false, 
											true, 
											true, 
											false, 
											false, 
											false, 
											true, 
											true, 
											false, 
											true, 
											true, 
											false, 
											false, 
											false, 
											true, 
											true, 
											false, 
											true, 
											true, 
											true, 
											false, 
											false, 
											false, 
											true, 
											true, 
											true, 
											false, 
											true, 
											true, 
											false, 
											false, 
											false, 
											true, 
											true};


    /// <summary>
    /// PlayerPrefs.GetInt returns 0 when the key is absent, so a fresh install starts on mission 0.
    /// </summary>
    public MissionsHandler ()
    {
        mCurrentMission = PlayerPrefs.GetInt ("CurrentActiveMission");
    }


    // singleton support
    private static MissionsHandler mMH_Instance = new MissionsHandler ();

    /// <summary>
    /// The instance is built by the static field initializer when the class is first touched, so
    /// its constructor's PlayerPrefs read happens at that moment.
    /// </summary>
    public static MissionsHandler MH_Instance {
        get {
            return mMH_Instance;
        }
    }



    public int CurrentActiveMission {
        get {
            return mCurrentMission;
        }
        // The order matters here. The new number is saved first, then all objective totals are
        // zeroed so the next mission counts from nothing, and only then is MissionComplete raised.
        // As a result, handlers already see the new mission and the cleared totals.
        set {
            mCurrentMission = value;
            PlayerPrefs.SetInt ("CurrentActiveMission", mCurrentMission);
            ResetObjectivePrefs ();
            MissionComplete (this, mCurrentMission);
        }
    }


    /// <summary>
    /// Holds the running distance across games, stored under ObjDistanceTravel.
    /// ScoreHandler.TotalDistanceTravel, by contrast, holds only the current run.
    /// </summary>
    public int TotalDistanceTravel {
        get {
            return PlayerPrefs.GetInt ("ObjDistanceTravel");
        }
        set {
            // Writes are silently dropped when the active mission's flag is false, so callers can
            // assign after every game without checking the mission. For example, on mission 0
            // assigning 500 leaves the stored value unchanged.
            if (mbTotalGamePlayObjective [mCurrentMission]) {
                PlayerPrefs.SetInt ("ObjDistanceTravel", value);
            }
        }
    }

    public int TotalCloseCall {
        get {
            return PlayerPrefs.GetInt ("ObjCloseCall");
        }
        set {
            if (mbTotalGamePlayObjective [mCurrentMission]) {
                PlayerPrefs.SetInt ("ObjCloseCall", value);
            }
        }
    }

    public int TotalPlayCount {
        get {
            return PlayerPrefs.GetInt ("ObjPlayCount");
        }
        set {
            if (mbTotalGamePlayObjective [mCurrentMission]) {
                PlayerPrefs.SetInt ("ObjPlayCount", value);
            }
        }
    }

    public int TotalPlayCountBlitzer {
        get {
            return PlayerPrefs.GetInt ("ObjPlayCountBlitzer");
        }
        set {
            // The per-bike counters also require PlayerData.BIKE to match when the assignment
            // happens, so a game on another bike leaves this count where it is.
            if (mbTotalGamePlayObjective [mCurrentMission] && PlayerData.BIKE == BikeType.Blitzer) {
                PlayerPrefs.SetInt ("ObjPlayCountBlitzer", value);
            }
        }
    }

    public int TotalPlayCountRoadster {
        get {
            return PlayerPrefs.GetInt ("ObjPlayCountRoadster");
        }
        set {
            Debug.Log ("dsfdsgds" + mCurrentMission + "dffgfdfgf" + mbTotalGamePlayObjective [mCurrentMission] + "  ggg" + PlayerPrefs.GetInt ("ObjCloseCall"));
            if (mbTotalGamePlayObjective [mCurrentMission] && PlayerData.BIKE == BikeType.Roadster) {
                Debug.Log (mCurrentMission + "dfdsfdfads");
                PlayerPrefs.SetInt ("ObjPlayCountRoadster", value);
            }
        }
    }

    public int TotalPlayCountBeamer {
        get {
            return PlayerPrefs.GetInt ("ObjPlayCountBeamer");
        }
        set {
            if (mbTotalGamePlayObjective [mCurrentMission] && PlayerData.BIKE == BikeType.Beamer) {
                PlayerPrefs.SetInt ("ObjPlayCountBeamer", value);
            }
        }
    }



    /// <summary>
    /// Zeroes all six stored totals. It writes PlayerPrefs directly, so it bypasses the
    /// mission-flag check that the setters apply.
    /// </summary>
    public void ResetObjectivePrefs ()
    {
        PlayerPrefs.SetInt ("ObjDistanceTravel", 0);
        PlayerPrefs.SetInt ("ObjCloseCall", 0);
        PlayerPrefs.SetInt ("ObjPlayCount", 0);
        PlayerPrefs.SetInt ("ObjPlayCountBlitzer", 0);
        PlayerPrefs.SetInt ("ObjPlayCountRoadster", 0);
        PlayerPrefs.SetInt ("ObjPlayCountBeamer", 0);
    }

    /// <summary>
    /// Returns true when the condition for mission objectiveNo holds right now. Any number outside
    /// 0–44 matches no case and yields false. Because it reads live values, cases based on
    /// ScoreHandler must be checked before that run's figures are changed.
    /// </summary>
    public bool CheckForObjectiveComplete (int objectiveNo)
    {

        bool flag = false;

        switch (objectiveNo) {
            case 0:
                // Single-run cases read ScoreHandler.SH_Instance, which holds only the current
                // game, and use a strict >. For example, a run of exactly 100 does not pass.
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 100) { // Travel 100 meters  
                    flag = true;
                }
                break;
            case 1:
                // Cumulative cases use the stored total with >=, so a stored 1000 passes.
                if (TotalDistanceTravel >= 1000) {
                    flag = true;
                }
                break;
            case 2:
                if (TotalCloseCall >= 5) {
                    flag = true;
                }
                break;
            case 3:
                // Play counts here include only games recorded while a flagged mission was active,
                // counted from the last mission change, which zeroed them.
                if (TotalPlayCountBlitzer >= 10) {
                    flag = true;
                }
                break;
            case 4:
                // Upper-bound cases reward a short run with many close calls. Distance 900 with 5
                // close calls passes, while 1001 with 8 fails because the distance limit stops at
                // 1000 inclusive.
                if (ScoreHandler.SH_Instance.TotalDistanceTravel <= 1000 && ScoreHandler.SH_Instance.CloseCalls >= 5) { // Travel only 1000 meters but complete 5 Close Calls
                    flag = true;
                }
                break;
            case 5:
                // Also requires PlayerData.BIKE to be Blitzer at the moment the check runs.
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 1500 && PlayerData.BIKE == BikeType.Blitzer) { // Travel 1500 meters in blitzer
                    flag = true;
                }
                break;
            case 6:
                // This window passes only for 1001 through 1500 inclusive; 1000 fails the strict
                // lower bound.
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 1000 && ScoreHandler.SH_Instance.TotalDistanceTravel <= 1500) { // Travel more than 1000 meters and less than 1500 meters 
                    flag = true;
                }
                break;
            case 7:
                if (TotalPlayCount >= 10) { // Game play count of 10 
                    flag = true;
                }
                break;
            case 8:
                if (TotalPlayCountBlitzer >= 20) { // Play game in Blitzer for 20 times
                    flag = true;
                }
                break;
            case 9:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 1000) { // Travel more than 1000 meters 
                    flag = true;
                }
                break;
            case 10:
                if (TotalCloseCall >= 20) { // Complete 20 Close Calls 
                    flag = true;
                }
                break;
            case 11:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel <= 2000 && ScoreHandler.SH_Instance.CloseCalls >= 10) { // Travel only up to 2000 meters and complete 10 Close Calls
                    flag = true;
                }
                break;
            case 12:
                if (TotalPlayCountBlitzer >= 20) { // Play game in Blitzer 20 times 
                    flag = true;
                }
                break;
            case 13:
                if (TotalDistanceTravel >= 5000) { // Total play Distance 5000 meters
                    flag = true;
                }
                break;
            case 14:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 1000) { // Travel more than 1000 meters 
                    flag = true;
                }
                break;
            case 15:
                // Same window pattern: 2501 through 3000 passes, while 2500 and 3001 fail.
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 2500 && ScoreHandler.SH_Instance.TotalDistanceTravel <= 3000) { // Travel more than 2500 meters but less than 3000 meters 
                    flag = true;
                }
                break;
            case 16:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 4000 && PlayerData.BIKE == BikeType.Blitzer) { // Travel 4000 meters in Blitzer
                    flag = true;
                }
                break;
            case 17:
                if (TotalPlayCount >= 20) { // Play 20 games 
                    flag = true;
                }
                break;
            case 18:
                if (TotalPlayCountBlitzer >= 40) { // Play 40 games in Blitzer
                    flag = true;
                }
                break;
            case 19:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 5000) { // Travel 5000 meters
                    flag = true;
                }
                break;
            case 20:
                if (TotalDistanceTravel >= 10000) { // Total play Distance 10000 meters
                    flag = true;
                }
                break;
            case 21:
                if (TotalPlayCountRoadster >= 40) { //Play game in Roadster for 40 times 
                    flag = true;
                }
                break;
            case 22:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel <= 4000 && ScoreHandler.SH_Instance.CloseCalls >= 20) { // Travel only 4000 meters and complete 20 Close Calls 
                    flag = true;
                }
                break;
            case 23:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 10000 && PlayerData.BIKE == BikeType.Roadster) { // Travel more than 10000 meters in Roadster 
                    flag = true;
                }
                break;
            case 24:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 5000 && ScoreHandler.SH_Instance.TotalDistanceTravel <= 5500) { // Travel more than 5000 meters but less than 5500 
                    flag = true;
                }
                break;
            case 25:
                if (TotalPlayCount >= 40) { // Total 40 games played
                    flag = true;
                }
                break;
            case 26:
                if (TotalPlayCountRoadster >= 60) { // Play game in Roadster for 60 times 
                    flag = true;
                }
                break;
            case 27:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 15000) { // Travel 15000 meters 
                    flag = true;
                }
                break;
            case 28:
                if (TotalDistanceTravel >= 30000) { // Total play Distance of 30000 meters
                    flag = true;
                }
                break;
            case 29:
                if (TotalCloseCall >= 40) { // Total 40 Close Call 
                    flag = true;
                }
                break;
            case 30:
                if (TotalPlayCountBeamer >= 50) { // Play game in Beamer for 50 times 
                    flag = true;
                }
                break;
            case 31:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel <= 8000 && ScoreHandler.SH_Instance.CloseCalls >= 30) { // Travel only 8000 meters and complete 30 Close Calls
                    flag = true;
                }
                break;
            case 32:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 20000 && PlayerData.BIKE == BikeType.Beamer) { // Travel more than 20000 meters in Beamer 
                    flag = true;
                }
                break;
            case 33:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 10000 && ScoreHandler.SH_Instance.TotalDistanceTravel <= 11000) { // Travel more than 10000 meters and less than 11000 meters
                    flag = true;
                }
                break;
            case 34:
                if (TotalPlayCount >= 50) { // Play 50 games 
                    flag = true;
                }
                break;
            case 35:
                if (TotalPlayCountBeamer >= 70) { // Play game in Beamer for 70 times 
                    flag = true;
                }
                break;
            case 36:
                if (TotalDistanceTravel >= 50000) { // Total Travel Distance 50000 meters
                    flag = true;
                }
                break;
            case 37:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 20000) { // Travel 20000, meters in a game play 
                    flag = true;
                }
                break;
            case 38:
                if (TotalCloseCall >= 50) { // Complete 50 Close Calls
                    flag = true;
                }
                break;
            case 39:
                if (TotalPlayCountRoadster >= 100) { // Play game in Roadster 100 times 
                    flag = true;
                }
                break;
            case 40:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel <= 12000 && ScoreHandler.SH_Instance.CloseCalls >= 40) { // Travel only 12000 meters and complete 40 Close Calls
                    flag = true;
                }
                break;
            case 41:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 50000 && PlayerData.BIKE == BikeType.Beamer) { // Travel more than 50000 meters in Beamer 
                    flag = true;
                }
                break;
            case 42:
                if (ScoreHandler.SH_Instance.TotalDistanceTravel > 30000 && ScoreHandler.SH_Instance.TotalDistanceTravel <= 35000) { // Travel more than 30000 meters and less than 35000 meters
                    flag = true;
                }
                break;
            case 43:
                if (TotalPlayCount >= 100) { // Play 100 games 
                    flag = true;
                }
                break;
            case 44:
                if (TotalPlayCountRoadster >= 100) { // Play game in Roadster 100 times 
                    flag = true;
                }
                break;

        }

        return flag;
    }

    public void DisableSkipBtn (GameObject btn, GUIText reward)
    {
        // 44 is the last index in both the table and the switch, so on the final mission the skip
        // button is hidden. The reward label reads "0", since string.Empty + 0 concatenates to
        // that text.
        if (mCurrentMission >= 44) {
            btn.SetActive (false);
            reward.text = string.Empty + 0;
        }
    }
}
