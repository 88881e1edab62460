using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class CCBikeMovementHandler : MonoBehaviour {

	
	public CharacterController _player;
	public float _maxForwardSpeed = 150.0f;
	public float _maxSteerAngle = 30.0f; 
	public float _onBoostMaxForwardSpeed  = 250;
	
	void Awake ()
	{		
		PlayerData.PLAYER = this.transform;
	}
	
	// Use this for initialization
	void Start () 
	{
		// setting the ccbike max speeds
		PlayerData.MAXFORWARDSPEED = this._maxForwardSpeed;
		PlayerData.MAXFORWARDSPEED_NORMAL = PlayerData.MAXFORWARDSPEED;
		PlayerData.MAXFORWARDSPEED_BOOST = this._onBoostMaxForwardSpeed;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The boost cap is used when GetButtonSpeedDown reports true, and the normal cap when
		// GetButtonSpeedUp does. Otherwise the previous cap stays in force.
		if (InputHandler.Instance.GetButtonSpeedDown ())
		{
		    PlayerData.MAXFORWARDSPEED = PlayerData.MAXFORWARDSPEED_BOOST;
		}
		else if(InputHandler.Instance.GetButtonSpeedUp())
		{
			PlayerData.MAXFORWARDSPEED = PlayerData.MAXFORWARDSPEED_NORMAL;
		}
		
		BikeMovement ();
	}
	
	
	void BikeMovement()
	{
		// get ref to input handler and get rotation direction
		InputHandler _input =InputHandler.Instance;
		
		// Forward in world space, taken from the facing set on the previous frame.
		Vector3 dir = PlayerData.PLAYER.TransformDirection(Vector3.forward);
		
	    // get player's current speed	
		float speed = PlayerData.MAXFORWARDSPEED;

		// set simple move
		_player.SimpleMove(dir * speed);
		
	    // The rotation is set absolutely each frame, not accumulated. With input r and the default
	    // 30° limit, yaw is 10·r and roll is -30·r. At r = 1 that gives 10° and -30°.
	    PlayerData.PLAYER.eulerAngles = new Vector3(0,10 *_input.GetButtonRotation(), -_maxSteerAngle * _input.GetButtonRotation());
        

	}
}
