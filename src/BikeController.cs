using UnityEngine;

/// <summary>
/// Bike controller.
/// </summary>
public class BikeController : MonoBehaviour
{
	[SerializeField]
	private	float		m_f_Speed;
	[SerializeField]
	private	float		m_f_speeedFactor;
	
	private Transform	mtransBike;
	
	/// <summary>
	/// Set in Awake. If several bikes exist, the last one to wake wins.
	/// </summary>
	static BikeController mBikeConInstance = null;
	
	/// <summary>
	/// The _player skin.
	/// </summary>
	public	Renderer	_playerSkin;
	/// <summary>
	/// The _center of mass.
	/// </summary>
	public	Transform	_centerOfMass;
	
	/// <summary>
	/// The _wheel collider rear.
	/// </summary>
	public WheelCollider _wheelColliderRear;
	/// <summary>
	/// The _wheel collider front.
	/// </summary>
	public WheelCollider _wheelColliderFront;	
	/// <summary>
	/// The _acceleration value.
	/// </summary>
	public float	_accelerationValue	=	80f;
	/// <summary>
	/// The _max forward speed.
	/// </summary>
	public float	_maxForwardSpeed	=	150f;
	/// <summary>
	/// The _max steer angle.
	/// </summary>
	public float	_maxSteerAngle		=	5f;
	/// <summary>
	/// The _on boost max forward speed.
	/// </summary>
	public	float	_onBoostMaxForwardSpeed	=	250;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void	Awake()
	{
		mBikeConInstance			=	this;
		// Set in Awake so other scripts' Start methods and AI visibility callbacks can read the
		// player transform.
		PlayerData.PLAYER			=	transform;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void	Start()
	{
		// rpm times circumference gives metres per minute, and ×0.06 (60/1000) converts that to
		// km/h. Example: radius 0.3 gives a factor of about 0.113, so 1000 rpm ≈ 113.
		m_f_speeedFactor			=	2*Mathf.PI*_wheelColliderRear.radius*0.06f;
		rigidbody.centerOfMass		=	_centerOfMass.localPosition;	
		PlayerData.MAXFORWARDSPEED	=	_maxForwardSpeed;
		// The normal cap is kept apart so boost handling can restore it every frame.
		PlayerData.MAXFORWARDSPEED_NORMAL=	PlayerData.MAXFORWARDSPEED;
		PlayerData.MAXFORWARDSPEED_BOOST=	_onBoostMaxForwardSpeed;
		PlayerData.PLAYERSTARTPOSITION=	PlayerData.PLAYER.position;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void	Update () 
	{
		m_f_Speed					=	Mathf.Round(m_f_speeedFactor*_wheelColliderFront.rpm);
	
		// Boost runs first so the cap it sets applies to this frame's torque.
		BikeBoostHandling();
		BikeMovement();
	}

	/// <summary>
	/// Raises the late update event.
	/// </summary>
	private void 	LateUpdate() 
	{
		// Runs in LateUpdate, after this frame's movement.
		ScoreHandler.SH_Instance.TotalDistanceTravel	=	(int)PlayerData.GetPlayerPosition;

		PlaySound(m_f_Speed);
	}

	/// <summary>
	/// Bikes the movement.
	/// </summary>
	void	BikeMovement()
	{
		InputHandler	IHInstance	=	InputHandler.Instance;
		float speedScale			=	IHInstance.GetButtonSpeed();
		
		// Drive below the cap. At or above it, apply a light brake to bleed speed off.
		if(m_f_Speed < PlayerData.MAXFORWARDSPEED)
		{
			_wheelColliderRear.motorTorque	=	_accelerationValue*speedScale;
			_wheelColliderRear.brakeTorque	=	0;
		}
		else
		{
			_wheelColliderRear.motorTorque	=	0;
			_wheelColliderRear.brakeTorque	=	10;
		}				
		
		_wheelColliderFront.steerAngle	=	SteerAngle()*IHInstance.GetButtonRotation();
	}

	/// <summary>
	/// Bikes the boost handling.
	/// </summary>
	private	void	BikeBoostHandling()
	{
		Booster		bInstance	=	Booster.B_Instance;
		InputHandler IHInstance	=	InputHandler.Instance;
		
		// Boost drains the tank and raises the cap only while the button is held and the tank has
		// boost. Holding the button with an empty tank neither drains nor refills.
		if(IHInstance.GetButtonSpeedUp() && !BoostHandler.BH_Instance.IsBoostTankEmpty())
		{			
			bInstance.DecreaseBoost();
			PlayerData.MAXFORWARDSPEED			=	PlayerData.MAXFORWARDSPEED_BOOST;
		}
		else
		{		
			PlayerData.MAXFORWARDSPEED			=	PlayerData.MAXFORWARDSPEED_NORMAL;
			
			if(!IHInstance.GetButtonSpeedUp())
			{							
				bInstance.IncreaseBoost();
			}
		}
	}

	/// <summary>
	/// Raises the game over event.
	/// </summary>
	public void OnGameOver()
	{
		_wheelColliderRear.brakeTorque	=	100;
		_wheelColliderFront.brakeTorque	=	100;
		_wheelColliderRear.motorTorque	=	0;
		_wheelColliderFront.motorTorque	=	0;
	}

	/// <summary>
	/// Raises the game retry event.
	/// </summary>
	public	void OnGameRetry()
	{
		_wheelColliderRear.brakeTorque	=	0;
		_wheelColliderFront.brakeTorque	=	0;
		_wheelColliderRear.motorTorque	=	0;
		_wheelColliderFront.motorTorque	=	0;		
		_wheelColliderFront.steerAngle	=	0;
	}
	
	/// <summary>
	/// Steers the angle.
	/// </summary>
	/// <returns>The angle.</returns>
	float SteerAngle()
	{
		float speed			=	m_f_Speed;
		// Below 30 the angle is a fixed 5. Above that it is (205 − speed)/speed with a floor of 2.
		// Example: 50 gives 3.1, and from about 68.3 upward it stays at 2.
		float steerAngle	=	5f;
		
		if(speed < 30)
		{
			steerAngle	=	5;
		}
		else
		{
			steerAngle	=	((200-speed)+5)/speed;			
			if(steerAngle	<	2)
			{
				steerAngle	=	2;
			}
		}
		return	steerAngle;
	}
	
	/// <summary>
	/// Gets the current speed.
	/// </summary>
	/// <value>The current speed.</value>
	public	float	CurrentSpeed
	{
		get
		{
			return m_f_Speed;
		}
	}
	
	/// <summary>
	/// Gets the bike con_ instance.
	/// </summary>
	/// <value>The bike con_ instance.</value>
	public static BikeController BikeCon_Instance
	{
		get
		{
			return mBikeConInstance;
		}	
	}

	/// <summary>
	/// Enables the player.
	/// </summary>
	/// <param name="status">If set to <c>true</c> status.</param>
	public	void	EnablePlayer(bool status)
	{
		_playerSkin.enabled	=	status;
	}

	private void PlaySound(float speed)
	{		
		// Pitch is 1 at rest and 2 at the normal cap. Boost can exceed that: 250/150 + 1 ≈ 2.67.
		audio.pitch				=	(speed/_maxForwardSpeed)+1;
	}

	public void	MuteSound()
	{
		audio.pitch				=	0;
	}
}

/// <summary>
/// Bike property.
/// </summary>
[System.Serializable]
public class	BikeProperty
{
	[SerializeField]
	private		BikeType	_type;
	/// <summary>
	/// The _bike lock status.
	/// </summary>
	public	Status			_bikeLockStatus;

	/// <summary>
	/// Gets the boost tank count.
	/// </summary>
	/// <value>The boost tank count.</value>
	public	int				BoostTankCount
	{
		get
		{
			// Keys are per bike type. GetInt returns 0 when a key is missing, so BikeStatus then
			// reads as enum value 0.
			return PlayerPrefs.GetInt("Boost"+_type);
		}
		set
		{
			PlayerPrefs.SetInt("Boost"+_type, value);
		}
	}

	/// <summary>
	/// Gets the boost upgrade count.
	/// </summary>
	/// <value>The boost upgrade count.</value>
	public	int				BoostUpgradeCount
	{
		get
		{
			return PlayerPrefs.GetInt("BoostUpgrade"+_type);
		}
		set
		{
			PlayerPrefs.SetInt("BoostUpgrade"+_type, value);
		}
	}

	/// <summary>
	/// Gets the bike status.
	/// </summary>
	/// <value>The bike status.</value>
	public	Status			BikeStatus																							
	{
		get
		{			
			return (Status)PlayerPrefs.GetInt("BikeStatus"+_type);
		}
		set
		{
			PlayerPrefs.SetInt("BikeStatus"+_type, (int)value);
		}
	}

	public	int				_tankCount;

	public	float			_boostDecreaseTime;
	public	float			_boostIncreaseTime;
}
