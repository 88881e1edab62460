/*
 * Tracks the player's boost as a count of tanks plus the fill of the current tank, from 0 to 1, in
 * one shared instance. Booster writes the fill through the two setters each frame. Crossing 0 or 1
 * moves a tank and raises UpdateBoostTank, and every write raises UpdateBoost with the new fill.
 * Reset must run before use, because the counts start at zero.
 */
using UnityEngine;

public sealed class BoostHandler
{
	public delegate void BoostHandlerEvent(BoostHandler boostHandler,float boost);
	public static event BoostHandlerEvent UpdateBoost;
	public static event BoostHandlerEvent UpdateBoostTank;
	
	public float BoostDecreaseHandling
	{
		set
		{
			mfboostRemaining = value;
			// With 3 tanks, draining to 0 drops the count to 2 and refills the fill to 1. On the
			// last tank the fill stays at 0.
			if( mfboostRemaining <= 0 && miBoostMultiplier > 1)
			{
				miBoostMultiplier -- ;
				mfboostRemaining = 1;
				UpdateBoostTank ( this,miBoostMultiplier);
			}
				UpdateBoost ( this, mfboostRemaining);
		}
		get
		{
			// get function call irrespective of tank count
			return mfboostRemaining;
		}
	}
	
	public float BoostIncreaseHandling
	{
		set
		{
			mfboostRemaining = value;
			// A refill only gives back tanks lost since Reset, because the maximum equals the
			// starting count. The regained tank then fills again from 0.
			if( mfboostRemaining >= 1 && miBoostMultiplier > 0 && miBoostMultiplier < miMaxBoostMultiplier  )
			{
				miBoostMultiplier ++ ;
				mfboostRemaining = 0;
				UpdateBoostTank ( this, miBoostMultiplier);
			}
				UpdateBoost ( this, mfboostRemaining);
		}
		get
		{
			// get function call irrespective of tank count
			return mfboostRemaining;
		}
	}
	// is boost tank empty or not
	public bool IsBoostTankEmpty()
	{
		return miBoostMultiplier==1 && mfboostRemaining==0;
	}
	
	// reset boos parameter at gameretry
	public void Reset()
	{
		mfboostRemaining = 1;
		miBoostMultiplier = GameManager.GM_Instance.BPH_Instance._bikeProperty[(int)PlayerData.BIKE].BoostTankCount;
		miMaxBoostMultiplier = miBoostMultiplier;
		
	}
	private static readonly BoostHandler mInstance = new BoostHandler();

	public static BoostHandler BH_Instance
	{
		get
		{
			return mInstance;
		}
	}
	
	public int RemainingTankCount
	{
		get 
		{
			return miBoostMultiplier;
		}
	}
	
	
	private int miBoostMultiplier;
	private int miMaxBoostMultiplier;
	private float mfboostRemaining;
}
