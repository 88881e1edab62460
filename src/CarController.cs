/*
 * Drives a four-wheel car from InputHandler. Each frame it measures speed from the front-left
 * wheel, powers the rear wheels below top speed, brakes them at or above it, and steers the front
 * wheels.
 */
using UnityEngine;


public class CarController : MonoBehaviour {
	
	public Transform _centerOfMass;
	
	public WheelCollider _wheelColliderFL;
	public WheelCollider _wheelColliderFR;
	public WheelCollider _wheelColliderRL;
	public WheelCollider _wheelColliderRR;
	
	[SerializeField]
	float m_f_CarSpeed;
	[SerializeField]
	float m_f_speeedFactor;
	
	public float _maxForwardSpeed = 100;
	public float _maxReverseSpeed = 20;
	public float _accelerationValue = 30;
	public float _maxSteerAngle = 30;
	
	// Use this for initialization
	void Start () {
		// Wheel circumference in metres, times 60 and divided by 1000, turns rpm into km/h. With
		// radius 0.5 the factor is about 0.1885, so 500 rpm reads as 94.
		m_f_speeedFactor = Mathf.PI * 2 *_wheelColliderRL.radius*60/1000;
		rigidbody.centerOfMass = _centerOfMass.localPosition;
	}
	// Update is called once per frame
	void Update () 
	{
		m_f_CarSpeed = Mathf.Round( m_f_speeedFactor*(_wheelColliderFL.rpm));
		CarMovement();
	}
	
	void CarMovement()
	{
		if(m_f_CarSpeed<_maxForwardSpeed)
		{
			_wheelColliderRL.motorTorque = _accelerationValue*InputHandler.Instance.GetButtonSpeed();
			_wheelColliderRR.motorTorque = _accelerationValue*InputHandler.Instance.GetButtonSpeed();
			_wheelColliderRL.brakeTorque = 0;
			_wheelColliderRR.brakeTorque = 0;
		}
		else
		{
			_wheelColliderRL.motorTorque = 0;
			_wheelColliderRR.motorTorque = 0;
			// At or above top speed, a fixed brake torque of 10 replaces the drive.
			_wheelColliderRL.brakeTorque = 10;
			_wheelColliderRR.brakeTorque = 10;
		}
		
		_wheelColliderFL.steerAngle = _maxSteerAngle*InputHandler.Instance.GetButtonRotation();
		_wheelColliderFR.steerAngle = _maxSteerAngle*InputHandler.Instance.GetButtonRotation();
		
	}
}
