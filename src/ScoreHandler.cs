/*
 * Holds the scores of the current run (distance, close calls, reward coins) together with the
 * saved coin total and best score, shared through one static instance. Assigning distance or close
 * calls raises the matching static event, and OnPurchase raises NumberOfCoins. These events are
 * invoked without null checks, so each needs a subscriber before those members are used.
 */
using UnityEngine;

public sealed class ScoreHandler
{
    public delegate void DistanceTravelEventHandler (ScoreHandler scoreHandler, int val);

    private int miDistanceTravel;
    private int miCoins;
    private int miCloseCallCount;
    private int miFinalScore;
    private int miBestScore;

    private int miRewardCoin;

    public static event DistanceTravelEventHandler DistanceTravel;
    public static event DistanceTravelEventHandler NumberOfCoins;

    public static event DistanceTravelEventHandler CloseCall;

    public ScoreHandler ()
    {
        miDistanceTravel = 0;
        miCoins = PlayerPrefs.GetInt ("TotalCoins");
        miBestScore = PlayerPrefs.GetInt ("BestScore");
    }

    // returns coins per game play
    public int CoinsPerGame ()
    {
        // Uses miFinalScore as last computed by FinalScore, so call FinalScore first. It uses
        // integer division: a score of 280 gives 28 coins.
        return miFinalScore / 10;
    }

    // public properties
    public int TotalGameCoin {
        get { return PlayerPrefs.GetInt ("TotalCoins"); }
        set { PlayerPrefs.SetInt ("TotalCoins", value); }
    }


    public int RewardCoin {
        get { return miRewardCoin; }
        set { miRewardCoin = value; }
    }




    public int FinalScore ()
    {
        // Each close call is worth ten distance units. Distance 250 with 3 close calls gives 250 +
        // 30 = 280, and that value is also cached for CoinsPerGame.
        this.miFinalScore = this.miDistanceTravel + (this.miCloseCallCount * 10);
        return this.miFinalScore;
    }

    // singleton support
    private static readonly ScoreHandler mSHInstance = new ScoreHandler ();

    public static ScoreHandler SH_Instance {
        get { return mSHInstance; }
    }

    // distance travel of score handler
    public int TotalDistanceTravel {
        get { return this.miDistanceTravel; }
        set { this.miDistanceTravel = value; DistanceTravel (this, this.miDistanceTravel); }
    }

    public void OnPurchase (int cost)
    {
        this.TotalGameCoin = this.TotalGameCoin - cost;
        NumberOfCoins (this, this.TotalGameCoin);
    }

    // close call of score handler
    public int CloseCalls {
        get { return miCloseCallCount; }
        set { miCloseCallCount = value; CloseCall (this, miCloseCallCount); }
    }

    public void Reset ()
    {
        // Only close calls and reward coins are cleared, and no CloseCall event fires because the
        // field is written directly. Distance keeps its value until TotalDistanceTravel is
        // assigned.
        miCloseCallCount = 0;
        miRewardCoin = 0;
    }

    public int BestScore {
        get { return miBestScore; }
        set {

            // Only a higher value is kept and saved, so assigning every final score leaves the
            // maximum.
            if (miBestScore < value) {
                miBestScore = value;
                PlayerPrefs.SetInt ("BestScore", miBestScore);
            }
        }
    }

}
