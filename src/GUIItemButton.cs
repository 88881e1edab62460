/// <summary>
/// A button on a screen; taps work as for any GUIItem.
/// </summary>
public class GUIItemButton : GUIItem
{
}
