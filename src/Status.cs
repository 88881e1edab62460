/// <summary>
/// Bike lock status, saved as a whole number. Lock is 0, so an unsaved bike reads locked.
/// </summary>
public enum Status
{
	Lock	=	0,
	Unlock	=	1,
}
