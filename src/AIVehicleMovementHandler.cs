/*
 * Drives one pooled AI traffic vehicle, which stays disabled with its collider off until
 * SetPositionOnTrack places it ahead of the farthest spawned vehicle and marks it Busy. Initialize
 * must run first, because it caches the root transform that Update, SetPositionOnTrack and
 * PauseAnimation move and animate. It also stores the lane, speed and direction that
 * ResetVehicleStatus later restores. While enabled, Update moves the root forward and, once a
 * camera has seen the vehicle, starts a single yaw tween for turning vehicles. When the vehicle
 * leaves view behind the player, it frees itself for reuse.
 */
using UnityEngine;

/// <summary>
/// Ai vehicle movement handler.
/// </summary>
public class AIVehicleMovementHandler : MonoBehaviour 
{
	/// <summary>
	/// The _indicator.
	/// </summary>
	public Transform _indicator;
	
	/// <summary>
	/// Chooses the x range and turn settings in SetPositionOnTrack; ResetVehicleStatus restores it
	/// from mlanetypeStored.
	/// </summary>
	private Lane	mlanetype;

	/// <summary>
	/// Free marks the vehicle as available to VehicleHandler; SetPositionOnTrack sets Busy.
	/// </summary>
	[SerializeField]
	private	VehicleStatus	status	=	VehicleStatus.Free;

	/// <summary>
	///  Vehicle Status Property.
	/// </summary>
	public	VehicleStatus	Status
	{
		get				
		{
			return	status;
		}
		set				
		{						
			status	=	value;

		}
	}

	private Rigidbody mrigAIVehicle;
	private Transform mtransAIVehicle;
	private float	  mfspeed;
	/// <summary>
	/// Turn settings rolled per lane by SetPositionOnTrack and passed to Animations.Rotate in
	/// Update; the angle is in degrees of yaw.
	/// </summary>
	private float	  mfrotationSpeed	=	0;
	private float	  mfrotationAngle	=	0;
	private float	  mfRotationDelay	=	0;
	private	RotationDirection	mrotationDirection;
	/// <summary>
	/// Set by OnBecameVisible and cleared by Update as soon as the tween starts, so the turn is
	/// launched once per visibility.
	/// </summary>
	private bool	  mbRotateVehicle	=	false;	

	private Collider mColVehicleCollider;

	//To store values for reset
	private	float	mfspeedStored		=	0;
	private	RotationDirection mrotationDirectionStored;
	private Lane	mlanetypeStored;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void	Awake()
	{
		// Cached here because Start, the visibility callbacks, SetPositionOnTrack and
		// ResetVehicleStatus all toggle it.
		mColVehicleCollider	=	gameObject.GetComponent<Collider>();
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	private	void	Start()
	{		
		//initially disable ai vehicle instance until vehicle get settle at the middle track
		enabled	=	false;
		// Start runs once before the object's first frame, so a placement made before Start has
		// run would be switched off again here.
		mColVehicleCollider.enabled	=	false;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	private void	Update	()
	{
		// Moves the whole root along its own forward axis at a fixed 20 units per second; the
		// Time.deltaTime scaling keeps the distance independent of frame rate.
		mtransAIVehicle.Translate(Vector3.forward	*	20	*	Time.deltaTime);
		
		// Straight vehicles never turn; for all others the flag gate fires the tween once.
		if(mrotationDirection!=RotationDirection.Straight	&& mbRotateVehicle)
		{
			mbRotateVehicle	=	false;
			// Tweens the root toward a yaw of mfrotationAngle with a linear ease, using the rolled
			// speed and delay; the callback hides the indicator when the turn completes.
			Animations.Rotate(mtransAIVehicle.gameObject, Vector3.zero, new Vector3(0,mfrotationAngle,0), mfrotationSpeed, mfRotationDelay, EaseEffect.linear, 0, false, true, ()=>{
				_indicator.renderer.enabled	=	false;
			});
		}
	}

	/// <summary>
	/// Raises the became visible event.
	/// </summary>
	private	void	OnBecameVisible()
	{
		// Seen by any camera: arms the turn and enables collision.
		mbRotateVehicle				=	true;
		mColVehicleCollider.enabled	=	true;
	}

	/// <summary>
	/// Raises the became invisible event.
	/// </summary>
	private	void	OnBecameInvisible()
	{
		// Disarms the turn even when the vehicle stays Busy, so a vehicle that becomes visible
		// again re-arms it through OnBecameVisible.
		mbRotateVehicle	=	false;
		if(PlayerData.PLAYER!=null)
		{
			// Frees only vehicles that went out of view behind the player, for example player z
			// 150 and vehicle z 140; a vehicle hidden ahead stays Busy and enabled.
			if(PlayerData.GetPlayerPosition	>	transform.position.z)
			{				
				mColVehicleCollider.enabled	=	false;
				status	=	VehicleStatus.Free;
				enabled	=	false;
			}
		}
	}

	/// <summary>
	/// Initialize the specified lane, speed and rdir.
	/// </summary>
	/// <param name="lane">Lane.</param>
	/// <param name="speed">Speed.</param>
	/// <param name="rdir">Rdir.</param>
	public	void	Initialize(Lane lane, float speed, RotationDirection rdir)
	{
		status				=	VehicleStatus.Free;
		// The handler sits on a child object, so movement and tweens target the prefab root so
		// that the whole vehicle moves.
		mtransAIVehicle		=	transform.root;
		mrigAIVehicle		=	mtransAIVehicle.rigidbody;
		mlanetype			=	lane;
		mfspeed				=	speed;
		mrotationDirection	=	rdir;

		// Snapshot of the configuration, for ResetVehicleStatus.
		mlanetypeStored			=	mlanetype;
		mfspeedStored			=	mfspeed;
		mrotationDirectionStored=	mrotationDirection;
	}

	/// <summary>
	/// Sets the position on track.
	/// </summary>
	/// <param name="vehicleCount">Vehicle count.</param>
	public	void	SetPositionOnTrack(int vehicleCount)
	{
		// Enabled so that Update moves the vehicle; Busy keeps VehicleHandler from picking it
		// again.
		enabled						=	true;
		mColVehicleCollider.enabled	=	true;		
		status						=	VehicleStatus.Busy;

		switch(mlanetype)
		{
			case Lane.Middle:
				// The vehicle goes gap×count beyond the shared farthest z, which then advances by
				// the same amount. With gap 12 from 30, counts 1, 2 and 3 give z 42, 66 and 102.
				mtransAIVehicle.position		=	new Vector3(UnityEngine.Random.Range(-1.1f,1.1f), 0, VehicleHandler._farthestVehiclePosition+(VehicleHandler._gapBetweenVehicle*vehicleCount));
				VehicleHandler._farthestVehiclePosition	+=	VehicleHandler._gapBetweenVehicle*vehicleCount;
				mfrotationSpeed	=	UnityEngine.Random.Range(1f,2f);
				// The integer Random.Range excludes its maximum, so this is a coin flip, and the
				// angle below is ±4 or ±5 with the indicator flipped 180° for negative.
				if(UnityEngine.Random.Range(0,2)==0)
				{
					mfrotationAngle	=	-(UnityEngine.Random.Range(4,6));
					_indicator.localEulerAngles		=	new Vector3(0,0,180);
				}
				else
				{
					mfrotationAngle	=	(UnityEngine.Random.Range(4,6));
					_indicator.localEulerAngles		=	new Vector3(0,0,0);
				}
				mfRotationDelay	=	UnityEngine.Random.Range(0f,0.5f);
				break;
			// Left lane: x between -5 and -4, and a positive yaw of 7, 8 or 9 degrees.
			case Lane.Left:
				mtransAIVehicle.position		=	new Vector3(UnityEngine.Random.Range(-5f,-4f), 0, VehicleHandler._farthestVehiclePosition+(VehicleHandler._gapBetweenVehicle*vehicleCount));
				VehicleHandler._farthestVehiclePosition	+=	VehicleHandler._gapBetweenVehicle*vehicleCount;
				mfrotationSpeed	=	UnityEngine.Random.Range(2f,3f);
				mfrotationAngle	=	(UnityEngine.Random.Range(7,10));
				mfRotationDelay	=	UnityEngine.Random.Range(0f,0.5f);
				break;
			// Right lane mirrors the left one, with a negative yaw of -7 to -9 degrees.
			case Lane.Right:
				mtransAIVehicle.position		=	new Vector3(UnityEngine.Random.Range(5f,4f), 0, VehicleHandler._farthestVehiclePosition+(VehicleHandler._gapBetweenVehicle*vehicleCount));
				VehicleHandler._farthestVehiclePosition	+=	VehicleHandler._gapBetweenVehicle*vehicleCount;
				mfrotationSpeed	=	UnityEngine.Random.Range(2f,3f);
				mfrotationAngle	=	-(UnityEngine.Random.Range(7,10));
				mfRotationDelay	=	UnityEngine.Random.Range(0f,0.5f);
				break;
		}

		// Re-derives the indicator from the sign of the angle rolled above.
		SetIndicator();
	}
	
	/// <summary>
	/// Sets the indicator.
	/// </summary>
	private void	SetIndicator()
	{
		// Straight vehicles, and an angle of 0 (a lane none of the cases matched), hide the
		// indicator.
		if(mfrotationAngle>0 && mrotationDirection!=RotationDirection.Straight)
		{
			_indicator.localEulerAngles		=	new Vector3(0,0,0);
			_indicator.renderer.enabled		=	true;
		}
		else if(mfrotationAngle<0	&& mrotationDirection!=RotationDirection.Straight)
		{
			_indicator.localEulerAngles		=	new Vector3(0,0,180);
			_indicator.renderer.enabled		=	true;
		}
		else
		{
			_indicator.renderer.enabled		=	false;
		}
	}

	/// <summary>
	/// Resets the vehicle status.
	/// </summary>
	public	void	ResetVehicleStatus()
	{
		// Returns the vehicle to its idle pool state. It restores the snapshot from Initialize and
		// stops any tween on this object.
		enabled						=	false;
		mColVehicleCollider.enabled	=	false;
		mbRotateVehicle				=	false;
		status						=	VehicleStatus.Free;
		mlanetype					=	mlanetypeStored;
		mfspeed						=	mfspeedStored;
		mrotationDirection			=	mrotationDirectionStored;
		Animations.StopAnimation(gameObject);
	}

	/// <summary>
	/// Pauses the animation.
	/// </summary>
	/// <param name="status">If set to <c>true</c> status.</param>
	public	void	PauseAnimation(bool status)
	{
		// true pauses the root's tween; false resumes it.
		if(status)
		{
			Animations.PauseAnimation(mtransAIVehicle.gameObject);
		}
		else
		{
			Animations.ResumeAnimation(mtransAIVehicle.gameObject);
		}
	}
}

/// <summary>
/// Vehicle property.
/// </summary>
[System.Serializable]
public class VehicleProperty
{
	public	string	_name			=	"Vehicle";
	public	float	_speed;
	public	RotationDirection _rotationDirection;
	public	Lane	_lane;
}

/// <summary>
/// Vehicle.
/// </summary>
[System.Serializable]
public class Vehicle
{	
	public	VehicleType			_vehicleType;
	public	GameObject			_vehiclePrefab;	
	public	VehicleProperty[]	VehicleInstance;
}
