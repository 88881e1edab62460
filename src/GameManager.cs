/*
 * Keeps global player state in the static PlayerData and runs the game's lifecycle through the
 * GameManager singleton. GameManager caches its sibling handler components in Awake and exposes
 * them to other scripts. It then runs start, retry, pause, resume, game over and restart by
 * calling PlayerData and the handlers in a set order. Most PlayerData methods act on PLAYER and on
 * BikeController's instance, so both must exist before those methods run.
 */
using UnityEngine;

public static class PlayerData
{	
	public static Transform PLAYER = null;
	public static Vector3 PLAYERSTARTPOSITION =  Vector3.zero;
	public static Vector3 PLAYERVELOCITY;
	
	public static int _objectiveSkipAmount = 1000;
	public static float GetPlayerPosition
	{
		get
		{
			return PLAYER.position.z;
		}
	}

	public static float MAXFORWARDSPEED = 0;

	public static float MAXFORWARDSPEED_NORMAL = 0;
	public static float MAXFORWARDSPEED_BOOST = 0;
	public static bool isGAMEOVER = false;
	public static bool isGAMEPAUSE = false;

	// current bike type in game
	public static BikeType BIKE;

	public static void ResetPlayerData()
	{
		PLAYER.rigidbody.isKinematic = false;
		isGAMEOVER = false;
		PLAYER.position = PLAYERSTARTPOSITION;
		PLAYER.eulerAngles = Vector3.zero;
		// The speed caps are read again from the bike on each retry, and the normal cap is kept
		// beside the boost cap.
		MAXFORWARDSPEED = BikeController.BikeCon_Instance._maxForwardSpeed;
		MAXFORWARDSPEED_BOOST = BikeController.BikeCon_Instance._onBoostMaxForwardSpeed;
		MAXFORWARDSPEED_NORMAL = MAXFORWARDSPEED;
		PLAYERVELOCITY = Vector3.zero;
		PLAYER.rigidbody.centerOfMass = BikeController.BikeCon_Instance._centerOfMass.localPosition; 
		BikeController.BikeCon_Instance.EnablePlayer(true);
		BikeController.BikeCon_Instance.OnGameRetry();
	}
	
	public static void OnGameOver()
	{
		BikeController.BikeCon_Instance.OnGameOver();
		BikeController.BikeCon_Instance.MuteSound();
		BikeController.BikeCon_Instance.EnablePlayer(false);
		BikeController.BikeCon_Instance.enabled = false;
		Stablizer.S_Instance.enabled = false;
		// The centre of mass moves one unit up, and the rider's child bodies become
		// physics-driven, before the ragdoll is switched on.
		PLAYER.rigidbody.centerOfMass = new Vector3(0,1,0);
		AnimatorToRagdoll.ATR_Instance.SetChildRigidBodiesKinematic(false);
		RagDollHandler.RDH_Instance.EnableRagDoll();
	}
	
	public static void OnGamePause()
	{
		BikeController.BikeCon_Instance.MuteSound();
		// Velocity is saved before the body turns kinematic, so OnGameResume can hand it back.
		PLAYERVELOCITY = PLAYER.rigidbody.velocity;
		BikeController.BikeCon_Instance.enabled = false;
		Stablizer.S_Instance.enabled = false;
		PLAYER.rigidbody.isKinematic = true;
		
	}
	
	public static void OnGameResume()
	{
		// Resume restores physics only. The controller and stabilizer stay off until
		// EnableBikeController runs.
		PLAYER.rigidbody.isKinematic = false;
		PLAYER.rigidbody.velocity = PLAYERVELOCITY;
	}
	
	public static void EnableBikeController()
	{
		OnGameResume();
		BikeController.BikeCon_Instance.enabled = true;
		Stablizer.S_Instance.enabled = true;
		
	}
	
	public static void OnGameRestart()
	{
		isGAMEOVER = false;
		// Unlike ResetPlayerData, restart removes the bike object itself, so a new one must be
		// instantiated before PlayerData acts on PLAYER again.
		Object.Destroy(PLAYER.gameObject);
		
	}
}

public class GameManager : MonoBehaviour {

	// referance for other classes
	private static GameManager mGMInstance = null;
	private PathHandler mPHInstance;
	private PriorityMapHandler mPMapInstance;
	private AIVehiclePropertyHandler mAIVPHInstance;
	private VehicleHandler mVHInstance;
	private BikePropertyHandler mBPHInstance;
	
	public GameObject[] _bike;
	public GameObject[] _ragDoll;
	public SmoothFollow _gameplayCamera;
	public ScreenManager _screenManger;

	
	void Awake()
	{
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		mGMInstance = this;
		// The handlers come from this same GameObject. OnFirstTimeGameLaunch needs the bike
		// property handler cached before it runs.
		mPHInstance = GetComponent<PathHandler>();
		mPMapInstance = GetComponent<PriorityMapHandler>();
		mAIVPHInstance = GetComponent<AIVehiclePropertyHandler>();
		mVHInstance = GetComponent<VehicleHandler>();
		mBPHInstance = GetComponent<BikePropertyHandler>();
		
		OnFirstTimeGameLaunch();
		PH_Instance.Init();
		VH_Instance.Init();
		
		SoundEnable();
	}
	
	public static GameManager GM_Instance
	{
		get
		{
			return mGMInstance;
		}
	}

	public PathHandler PH_Instance
	{
		get
		{
			return mPHInstance;
		}
	}
	
	public PriorityMapHandler PMap_Instance
	{
		get
		{
			return mPMapInstance;
		}
	}
	
	public AIVehiclePropertyHandler AIVPH_Instance
	{
		get
		{
			return mAIVPHInstance;
		}
	}
	
	public VehicleHandler VH_Instance
	{
		get
		{
			return mVHInstance;
		}
	}
	
	public BikePropertyHandler BPH_Instance
	{
		get
		{
			return mBPHInstance;
		}
	}
	
	
	public void InitializeBike()
	{
			Instantiate(_bike[(int)PlayerData.BIKE]);
	}
	public void EnableGamePlayCamera(bool status)
	{
		_gameplayCamera.enabled = status;
	}
	/// <summary>
	/// Order matters here. The bike is spawned before its ragdoll, and BoostHandler.Reset reads the
	/// tank count of the bike chosen in PlayerData.BIKE.
	/// </summary>
	public void OnGameStart()
	{
		InitializeBike();
		RagDollHandler.RDH_Instance.CreateRagDoll(_ragDoll[(int)PlayerData.BIKE]);
		BoostHandler.BH_Instance.Reset();
		
		
		VH_Instance.SetRandomVehicleOnTrack();
		
		SmoothFollow.SF_Instance.StopCameraAnimation();
		SmoothFollow.SF_Instance.ResetCamera();
		EnableGamePlayCamera(true);
	}
	
	/// <summary>
	/// Retry reuses the existing bike. Input, score and path are cleared, the player goes back to
	/// the start, traffic is placed again and the camera re-targets PLAYER.
	/// </summary>
	public void OnGameRetry()
	{
		InputHandler.Instance.ResetButton();
		ScoreHandler.SH_Instance.Reset();
		PH_Instance.ResetPath();
		PlayerData.ResetPlayerData();
		
		PathHandler._levelType = PathLevelType.Easy;
		
		VH_Instance.ResetAIVehicle();
		VH_Instance.SetRandomVehicleOnTrack();
		
		BoostHandler.BH_Instance.Reset();

		SmoothFollow.SF_Instance._target = PlayerData.PLAYER;
		RagDollHandler.RDH_Instance.ResetRagDoll(GM_Instance._ragDoll[(int)PlayerData.BIKE]);

	}
	
	public void OnGamePause()
	{
		PlayerData.OnGamePause();
		VH_Instance.OnPause();
		
	}
	
	public void OnGameResume()
	{
		PlayerData.OnGameResume();
	}
	
	public void OnGameOver()
	{
		
		// The flag is set first, so GameOverTrigger ignores further hits while the crash sequence
		// runs.
		PlayerData.isGAMEOVER = true;
		PlayerData.OnGameOver();
		_screenManger.LoadScreen("GameOver");
	}
	
	/// <summary>
	/// Restart returns to the menu state: the bike is destroyed, the camera goes back to its
	/// animation and the gameplay camera is turned off.
	/// </summary>
	public void OnGameRestart()
	{
		InputHandler.Instance.ResetButton();
		ScoreHandler.SH_Instance.Reset();
		SmoothFollow.SF_Instance.ResetCamera();
		SmoothFollow.SF_Instance.StartCameraAnimation();
		_gameplayCamera.enabled = false;
		PH_Instance.ResetPath();
		PlayerData.OnGameRestart();
		
		PathHandler._levelType = PathLevelType.Easy;
		
		VH_Instance.ResetAIVehicle();
		
		BoostHandler.BH_Instance.Reset();
		
		RagDollHandler.RDH_Instance.ResetRagDoll(GM_Instance._ragDoll[(int)PlayerData.BIKE]);
	}
	
	public void EnableGameInstance()
	{
		PlayerData.EnableBikeController();
		VH_Instance.OnResume();
		
	}

	/// <summary>
	/// A missing FL key reads as 0, so this runs only while FL is 0. A sensitivity of 0.5 maps to
	/// 0.5 + 2 × 0.5 = 1.5, and the bike properties are initialised.
	/// </summary>
	private void OnFirstTimeGameLaunch()
	{		
		if(PlayerPrefs.GetInt("FL")==0)
		{
			Debug.Log("dfdsfdfsdf");
			PlayerPrefs.SetInt("FL",1);
			PlayerPrefs.SetFloat("senetivity",0.5f);
			InputHandler.Instance.accelerometerSensitivity	= 0.5f + 2*PlayerPrefs.GetFloat("senetivity");
			
			mBPHInstance.Init();
		}
	}
	
	/// <summary>
	/// A stored SoundEnable of 1 silences all audio. Any other value, including a missing key,
	/// plays at full volume.
	/// </summary>
	private void SoundEnable()
	{
		if(PlayerPrefs.GetInt("SoundEnable")==1)
			AudioListener.volume = 0;
		else
			AudioListener.volume = 1;
	}
}
