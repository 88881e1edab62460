using UnityEngine;

/// <summary>
/// Shows the active mission's objective on the objective holder's GUIText. The texts follow
/// MissionsHandler.CheckForObjectiveComplete case by case.
/// </summary>
public class MissionDisplay : MonoBehaviour {

	GUIText mObjectiveText;

	string[] mObjectives = {
		"Travel more than 100 m in one ride",
		"Travel 1000 m in total",
		"Complete 5 close calls in total",
		"Ride the Blitzer 10 times",
		"Complete 5 close calls within 1000 m",
		"Travel more than 1500 m in one ride on the Blitzer",
		"Finish a ride between 1001 m and 1500 m",
		"Play 10 rides",
		"Ride the Blitzer 20 times",
		"Travel more than 1000 m in one ride",
		"Complete 20 close calls in total",
		"Complete 10 close calls within 2000 m",
		"Ride the Blitzer 20 times",
		"Travel 5000 m in total",
		"Travel more than 1000 m in one ride",
		"Finish a ride between 2501 m and 3000 m",
		"Travel more than 4000 m in one ride on the Blitzer",
		"Play 20 rides",
		"Ride the Blitzer 40 times",
		"Travel more than 5000 m in one ride",
		"Travel 10000 m in total",
		"Ride the Roadster 40 times",
		"Complete 20 close calls within 4000 m",
		"Travel more than 10000 m in one ride on the Roadster",
		"Finish a ride between 5001 m and 5500 m",
		"Play 40 rides",
		"Ride the Roadster 60 times",
		"Travel more than 15000 m in one ride",
		"Travel 30000 m in total",
		"Complete 40 close calls in total",
		"Ride the Beamer 50 times",
		"Complete 30 close calls within 8000 m",
		"Travel more than 20000 m in one ride on the Beamer",
		"Finish a ride between 10001 m and 11000 m",
		"Play 50 rides",
		"Ride the Beamer 70 times",
		"Travel 50000 m in total",
		"Travel more than 20000 m in one ride",
		"Complete 50 close calls in total",
		"Ride the Roadster 100 times",
		"Complete 40 close calls within 12000 m",
		"Travel more than 50000 m in one ride on the Beamer",
		"Finish a ride between 30001 m and 35000 m",
		"Play 100 rides",
		"Ride the Roadster 100 times",
	};

	void Start () {
		mObjectiveText = GetComponent<GUIText>();
		MissionsHandler.MissionComplete += UpdateMission;
		UpdateMission(MissionsHandler.MH_Instance, MissionsHandler.MH_Instance.CurrentActiveMission);
	}

	void UpdateMission(MissionsHandler missionsHandler, int mission)
	{
		// No text past the last mission.
		mObjectiveText.text = mission < mObjectives.Length ? mObjectives[mission] : string.Empty;
	}

	void OnDestroy()
	{
		// Static events would otherwise keep calling this destroyed display.
		MissionsHandler.MissionComplete -= UpdateMission;
	}
}
