using UnityEngine;

/// <summary>
/// Vehicle sensor.
/// </summary>
public class VehicleSensor : MonoBehaviour 
{
	private void	OnTriggerEnter()
	{
		Debug.Log("mmmmmmmmmmmmmmm");
	}
}
