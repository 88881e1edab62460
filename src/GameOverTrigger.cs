/*
 * Any collider entering this trigger crashes the player once, guarded by isGAMEOVER.
 */
using UnityEngine;

public class GameOverTrigger : MonoBehaviour {
	void OnTriggerEnter()
	{
		if(!PlayerData.isGAMEOVER)
		{
			SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._bikeCrashed,true);
			GameManager.GM_Instance.OnGameOver();
		}
	}
}
