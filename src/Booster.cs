/*
 * Moves the shared BoostHandler fill toward 0 or 1 at a rate set per bike. Each call is scaled by
 * Time.deltaTime, so one call moves the fill by one frame's worth.
 */
using UnityEngine;

public class Booster : MonoBehaviour {
	private static Booster mInstance = null;
	
	private float mfBoostFillTime;
	private float mfBoostEmptyTime;
	
	void Awake()
	{
		mInstance = this;
	}
	void Start()
	{

		// The rates are per second. An increase time of 4 gives 0.25, so an empty tank fills after
		// 4 seconds of per-frame calls.
		mfBoostFillTime = 1.0f/GameManager.GM_Instance.BPH_Instance._bikeProperty[(int)PlayerData.BIKE]._boostIncreaseTime;
		mfBoostEmptyTime = 1.0f/GameManager.GM_Instance.BPH_Instance._bikeProperty[(int)PlayerData.BIKE]._boostDecreaseTime;
		

	}
	public void DecreaseBoost()
	{
		BoostHandler.BH_Instance.BoostDecreaseHandling = Mathf.MoveTowards(BoostHandler.BH_Instance.BoostDecreaseHandling,0,mfBoostEmptyTime*Time.deltaTime);
		
	}

	public void IncreaseBoost()
	{		
		BoostHandler.BH_Instance.BoostIncreaseHandling = Mathf.MoveTowards(BoostHandler.BH_Instance.BoostIncreaseHandling,1,mfBoostFillTime*Time.deltaTime);
	}

	public static Booster B_Instance
	{
		get
		{
			return mInstance;
		}
	}
}
