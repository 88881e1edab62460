/*
 * Shows boost as this object's x-scale and the remaining tank count as text, updated through
 * static BoostHandler events that are subscribed in Start and removed in OnDestroy.
 */
using UnityEngine;

public class BoostDisplay : MonoBehaviour {

	Transform mtransBoostBar;
	float mfLocalScale;
	public GUIText _tankCountText;

	// Use this for initialization
	void Start () {
		mtransBoostBar = this.transform;
		// The starting width is kept so each update scales from it, not from the last update; a
		// scale of 0.5 gives half the starting width.
		mfLocalScale = mtransBoostBar.localScale.x;
		BoostHandler.UpdateBoost += UpdateBoostBar;
		BoostHandler.UpdateBoostTank += UpdateBoostMultiplier;
		_tankCountText.text = string.Empty + BoostHandler.BH_Instance.RemainingTankCount;
	}
	
	void UpdateBoostBar(BoostHandler boostHandler, float scale)
	{
		mtransBoostBar.localScale = new Vector3(mfLocalScale * scale, mtransBoostBar.localScale.y, 1);
	}

	void UpdateBoostMultiplier (BoostHandler boostHandler, float count) {
	

		// The count arrives as a float and is truncated to a whole number for display.
		_tankCountText.text = string.Empty + (int)count;
	}

	void OnDestroy()
	{
		// The events are static, so without this they would keep calling into a destroyed object.
		BoostHandler.UpdateBoost -= UpdateBoostBar;
		BoostHandler.UpdateBoostTank -= UpdateBoostMultiplier;
	}
}
