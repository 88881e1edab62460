using UnityEngine;

/// <summary>
/// AI vehicle property handler.
/// </summary>
public class AIVehiclePropertyHandler : MonoBehaviour 
{
	/// <summary>
	/// The _vehicle.
	/// </summary>
	public	Vehicle[] _vehicle;
}
