using UnityEngine;

/// <summary>
/// Singleton for the ride's input: phone tilt steers, A held boosts and B held cuts the throttle.
/// </summary>
public sealed class InputHandler
{
	/// <summary>
	/// Tilt multiplier, 0.5 plus twice the saved slider fraction, so 0.5 to 2.5.
	/// </summary>
	public float accelerometerSensitivity	=	0.5f + 2*PlayerPrefs.GetFloat("senetivity");

	// Held state per ButtonName.
	private bool[] mbButtonHeld	=	new bool[2];

	private static readonly InputHandler mInstance = new InputHandler();

	public static InputHandler Instance
	{
		get
		{
			return mInstance;
		}
	}

	/// <summary>
	/// Steering from -1 to 1: the sideways tilt times the sensitivity.
	/// </summary>
	public float GetButtonRotation()
	{
		return Mathf.Clamp(Input.acceleration.x*accelerometerSensitivity, -1, 1);
	}

	public void SetButton(ButtonName button, bool held)
	{
		mbButtonHeld[(int)button]	=	held;
	}

	public bool GetButtonSpeedUp()
	{
		return mbButtonHeld[(int)ButtonName.A];
	}

	public bool GetButtonSpeedDown()
	{
		return mbButtonHeld[(int)ButtonName.B];
	}

	/// <summary>
	/// Throttle scale: 1, as the bike rides by itself, and 0 while B is held.
	/// </summary>
	public float GetButtonSpeed()
	{
		return GetButtonSpeedDown()?0:1;
	}

	/// <summary>
	/// Releases both buttons.
	/// </summary>
	public void ResetButton()
	{
		mbButtonHeld[(int)ButtonName.A]	=	false;
		mbButtonHeld[(int)ButtonName.B]	=	false;
	}
}

/// <summary>
/// An on-screen button held while pressed. It sits on the GameArea's A and B objects.
/// </summary>
public class InputButton : MonoBehaviour
{
	public ButtonName _button;

	void OnMouseDown()
	{
		InputHandler.Instance.SetButton(_button, true);
	}

	void OnMouseUp()
	{
		InputHandler.Instance.SetButton(_button, false);
	}
}
