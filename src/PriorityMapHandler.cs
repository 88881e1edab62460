using UnityEngine;

/// <summary>
/// Priority map handler.
/// </summary>
public class PriorityMapHandler : MonoBehaviour 
{
	/// <summary>
	/// The _easy level vehicle priority.
	/// </summary>
	public	RotationDirection[]	_easyLevelVehiclePriority;
	
	/// <summary>
	/// The _easymedium level vehicle priority.
	/// </summary>
	public	RotationDirection[]	_easymediumLevelVehiclePriority;	
	/// <summary>
	/// The _medium level vehicle priority.
	/// </summary>
	public	RotationDirection[]	_mediumLevelVehiclePriority;

	/// <summary>
	/// The _medium hard level vehicle priority.
	/// </summary>
	public	RotationDirection[]	_mediumHardLevelVehiclePriority;

	/// <summary>
	/// The _hard level vehicle priority.
	/// </summary>
	public	RotationDirection[]	_hardLevelVehiclePriority;

	/// <summary>
	/// Returns the random vehicle.
	/// </summary>
	/// <returns>The random vehicle.</returns>
	/// <param name="pVehicleType">P vehicle type.</param>
	public RotationDirection		ReturnRandomVehicle(RotationDirection[] pVehicleType)
	{		
		// The integer Range excludes Length, so every index is reachable. Repeating an entry
		// raises its odds. An empty array throws, because Range(0,0) returns 0.
		return	pVehicleType[Random.Range(0,pVehicleType.Length)];
	}
}
