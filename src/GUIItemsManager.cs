using UnityEngine;
using RTS;

/// <summary>
/// The states a screen goes through; taps and Escape are acted on only while Settled.
/// </summary>
public enum eGUI_ITEMS_MANAGER_STATE
{
	Entering,
	Settled,
	Exiting,
}

/// <summary>
/// Base of the screen handlers: gives the screen's GUIItems their manager, plays the entry and
/// exit of its MenuItemEntryAnim items and tracks the screen state.
/// </summary>
public class GUIItemsManager : MonoBehaviour
{
	/// <summary>
	/// The ScreenManager that opened this screen.
	/// </summary>
	public ScreenManager	_screenManager;

	protected eGUI_ITEMS_MANAGER_STATE meState = eGUI_ITEMS_MANAGER_STATE.Entering;

	private GUIItem[]	mItems;
	private int			miAnimsLeft = 0;

	/// <summary>
	/// Collects the screen's items and plays the entry; the screen is Settled when every entry
	/// has finished, or at once when there is none.
	/// </summary>
	public void Init()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.Entering;
		mItems = GetComponentsInChildren<GUIItem>(true);
		for (int i = 0; i < mItems.Length; i++)
		{
			mItems[i].Manager = this;
		}

		MenuItemEntryAnim[] aAnims = GetComponentsInChildren<MenuItemEntryAnim>(true);
		miAnimsLeft = aAnims.Length;
		if (miAnimsLeft == 0)
		{
			EntryFinished();
			return;
		}

		for (int i = 0; i < aAnims.Length; i++)
		{
			aAnims[i].PlayEntry(OnEntryAnimDone);
		}
	}

	/// <summary>
	/// Leaves the screen: plays the exit, runs OnExitAnimationCompleted and destroys the screen.
	/// Started by ScreenManager.
	/// </summary>
	public void ExitScreen()
	{
		if (meState == eGUI_ITEMS_MANAGER_STATE.Exiting)
			return;

		meState = eGUI_ITEMS_MANAGER_STATE.Exiting;
		MenuItemEntryAnim[] aAnims = GetComponentsInChildren<MenuItemEntryAnim>(true);
		miAnimsLeft = aAnims.Length;
		if (miAnimsLeft == 0)
		{
			ExitFinished();
			return;
		}

		for (int i = 0; i < aAnims.Length; i++)
		{
			aAnims[i].PlayExit(OnExitAnimDone);
		}
	}

	/// <summary>
	/// Called with the tapped item.
	/// </summary>
	public virtual void OnSelectedEvent(GUIItem item)
	{
	}

	/// <summary>
	/// Called once the screen is Settled.
	/// </summary>
	public virtual void OnEntryAnimationCompleted()
	{
	}

	/// <summary>
	/// Called when the exit has finished, just before the screen is destroyed.
	/// </summary>
	public virtual void OnExitAnimationCompleted()
	{
	}

	/// <summary>
	/// Stops every item of the screen taking taps.
	/// </summary>
	public void DisableAllButtons()
	{
		SetItemsEnabled(false);
	}

	/// <summary>
	/// Lets every item of the screen take taps again.
	/// </summary>
	public void EnableAllButtons()
	{
		SetItemsEnabled(true);
	}

	private void SetItemsEnabled(bool status)
	{
		for (int i = 0; i < mItems.Length; i++)
		{
			mItems[i].enabled = status;
		}
	}

	private void OnEntryAnimDone()
	{
		// An entry cut short by the exit does not settle the screen.
		if (meState != eGUI_ITEMS_MANAGER_STATE.Entering)
			return;

		miAnimsLeft--;
		if (miAnimsLeft <= 0)
		{
			EntryFinished();
		}
	}

	private void EntryFinished()
	{
		meState = eGUI_ITEMS_MANAGER_STATE.Settled;
		OnEntryAnimationCompleted();
	}

	private void OnExitAnimDone()
	{
		miAnimsLeft--;
		if (miAnimsLeft <= 0)
		{
			ExitFinished();
		}
	}

	private void ExitFinished()
	{
		OnExitAnimationCompleted();
		Destroy(gameObject);
	}
}
