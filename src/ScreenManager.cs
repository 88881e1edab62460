using UnityEngine;

/// <summary>
/// Opens the game's screens by name from _screens, one at a time; the first opens on Start.
/// </summary>
public class ScreenManager : MonoBehaviour
{
	/// <summary>
	/// Screen prefabs, found by their name (MainMenu, GameArea, GamePause, GameOver,
	/// SettingPage, ShopPage).
	/// </summary>
	public GameObject[]	_screens;

	private GameObject	mCurrentScreen;
	private string		mstrCurrentScreenName;

	/// <summary>
	/// The open screen, or null when none is open.
	/// </summary>
	public GameObject CurrentScreen
	{
		get
		{
			return mCurrentScreen;
		}
	}

	/// <summary>
	/// Name of the open screen, or null when none is open.
	/// </summary>
	public string CurrentScreenName
	{
		get
		{
			return mstrCurrentScreenName;
		}
	}

	private void Start()
	{
		LoadScreen(_screens[0].name);
	}

	/// <summary>
	/// Starts the exit of the open screen and opens the named one at once, so that its Start runs
	/// before the next Update.
	/// </summary>
	public void LoadScreen(string name)
	{
		closeScreenManager();
		for (int i = 0; i < _screens.Length; i++)
		{
			if (_screens[i].name == name)
			{
				mCurrentScreen = Instantiate(_screens[i]) as GameObject;
				mCurrentScreen.GetComponent<GUIItemsManager>()._screenManager = this;
				mstrCurrentScreenName = name;
			}
		}
	}

	/// <summary>
	/// Exits the open screen and opens none.
	/// </summary>
	public void closeScreenManager()
	{
		if (mCurrentScreen != null)
		{
			mCurrentScreen.GetComponent<GUIItemsManager>().ExitScreen();
		}
		mCurrentScreen = null;
		mstrCurrentScreenName = null;
	}
}
