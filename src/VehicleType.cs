/// <summary>
/// Kind of AI vehicle prefab.
/// </summary>
public enum VehicleType
{
	Car,
	Bus,
	Truck,
	Van,
}
