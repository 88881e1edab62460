/// <summary>
/// Screen base for scrolling menus.
/// </summary>
public class ScrollAndPaging : GUIItemsManager
{
	/// <summary>
	/// Sets the scrolling screen up the same way Init does for other screens.
	/// </summary>
	public void InitScroll()
	{
		Init();
	}
}
