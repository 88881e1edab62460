using UnityEngine;

/// <summary>
/// Shows the saved coin total on its own GUIText. It writes the total on Awake, so a screen handler
/// that writes or counts up the same text in its Start has the last word.
/// </summary>
public class CoinDisplay : MonoBehaviour {

	GUIText mCoinText;

	void Awake () {
		mCoinText = GetComponent<GUIText>();
		ScoreHandler.NumberOfCoins += UpdateCoins;
		mCoinText.text = string.Empty + ScoreHandler.SH_Instance.TotalGameCoin;
	}

	void UpdateCoins(ScoreHandler scoreHandler, int coins)
	{
		mCoinText.text = string.Empty + coins;
	}

	void OnDestroy()
	{
		// Static events would otherwise keep calling this destroyed display.
		ScoreHandler.NumberOfCoins -= UpdateCoins;
	}
}
