using UnityEngine;

/// <summary>
/// A tappable item of a screen. A tap (OnMouseDown then OnMouseUp) hands the item to its screen's
/// OnSelectedEvent while the item is enabled.
/// </summary>
public class GUIItem : MonoBehaviour
{
	private GUIItemsManager	mManager;
	private bool			mbPressed = false;

	/// <summary>
	/// The screen this item reports to; set by GUIItemsManager.Init.
	/// </summary>
	public GUIItemsManager Manager
	{
		get
		{
			return mManager;
		}
		set
		{
			mManager = value;
		}
	}

	// Protected rather than private so the messages are also found on subclasses such as
	// GUIItemButton.
	protected void OnMouseDown()
	{
		mbPressed = true;
	}

	protected void OnMouseUp()
	{
		// Only a release that follows a press counts, and a disabled item takes no taps.
		bool aPressed = mbPressed;
		mbPressed = false;
		if (aPressed && enabled && mManager != null)
		{
			mManager.OnSelectedEvent(this);
		}
	}
}
