/*
 * Counts a close call and plays its sound whenever something enters this trigger before game over.
 */
using UnityEngine;

/// <summary>
/// Vehicle sensor.
/// </summary>
public class VehicleSensor : MonoBehaviour 
{
	private void	OnTriggerEnter()
	{
		if(!PlayerData.isGAMEOVER)
		{
			ScoreHandler.SH_Instance.CloseCalls++;
			SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._closeCall,true);
		}
	}
}
