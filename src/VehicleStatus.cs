/// <summary>
/// Whether an AI vehicle is free to be placed on the track or already in use.
/// </summary>
public enum VehicleStatus
{
	Free,
	Busy,
}
