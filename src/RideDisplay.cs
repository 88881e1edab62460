using UnityEngine;

/// <summary>
/// Shows the ride's distance on its own GUIText and the close calls on _closeCallText.
/// </summary>
public class RideDisplay : MonoBehaviour {

	GUIText mDistanceText;
	public GUIText _closeCallText;

	void Start () {
		mDistanceText = GetComponent<GUIText>();
		ScoreHandler.DistanceTravel += UpdateDistance;
		ScoreHandler.CloseCall += UpdateCloseCall;
		mDistanceText.text = string.Empty + ScoreHandler.SH_Instance.TotalDistanceTravel;
		_closeCallText.text = string.Empty + ScoreHandler.SH_Instance.CloseCalls;
	}

	void UpdateDistance(ScoreHandler scoreHandler, int distance)
	{
		mDistanceText.text = string.Empty + distance;
	}

	void UpdateCloseCall(ScoreHandler scoreHandler, int count)
	{
		_closeCallText.text = string.Empty + count;
	}

	void OnDestroy()
	{
		// Static events would otherwise keep calling this destroyed display.
		ScoreHandler.DistanceTravel -= UpdateDistance;
		ScoreHandler.CloseCall -= UpdateCloseCall;
	}
}
