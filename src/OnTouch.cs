/*
 * Sensitivity slider: while pressed, the handle follows the pointer along x, clamped to the fill
 * bar's extent. On disable the offset is saved as a fraction of the bar width and turned into the
 * input handler's accelerometer sensitivity. OnEntryAnimComplete must run first to set the limits
 * and restore the saved position.
 */
using UnityEngine;

public class OnTouch : MonoBehaviour 
{
	#region Public Variables
	
	public Transform _FillBar;
	
	#endregion
	#region Private Variables
	private Vector3 mStartPos = Vector3.zero;
	private Vector3 mStartScale = Vector3.zero;
	
	private 		bool	mbMouseDown = false;
	
	private string PlayerPrefKey = "senetivity";
	
	private Vector3 mFillBarStartPos;
	private Vector3 mFillBarStartScale;
	
	private float mfXMinLimit , mfXMaxLimit;
	
	private float mfDifference;
	
	#endregion
	
	void	 OnMouseDown()
	{
		mbMouseDown = true;
	}
	
	void OnMouseUp()
	{
		mbMouseDown = false;
	}
	
	public void OnEntryAnimComplete()
	{
		mfDifference = 0;
		mFillBarStartPos 	= _FillBar.position;
		mFillBarStartScale = _FillBar.localScale;
		mStartScale = this.transform.localScale;
		// The limits span the bar's width around its centre; for example, x 0 and scale 1 give
		// -0.5 to 0.5.
		mfXMinLimit = _FillBar.position.x - _FillBar.localScale.x/2;
		mfXMaxLimit = _FillBar.position.x + _FillBar.localScale.x/2;
		mfDifference = (PlayerPrefs.GetFloat(PlayerPrefKey) * mFillBarStartScale.x);
		this.transform.position = new Vector3(mfXMinLimit + mfDifference, transform.position.y, transform.position.z);
		mStartPos = this.transform.position;
	}
	
	void Update()
	{
		if (mbMouseDown == false)
			return;
		
		// Pointer x is divided by the screen width before it is clamped to the bar limits.
		Vector3	aMousePos = new Vector3(Input.mousePosition.x / Screen.width , Input.mousePosition.y / Screen.height , mStartPos.z);
		
		this.transform.position = new Vector3(Mathf.Clamp(aMousePos.x, mfXMinLimit, mfXMaxLimit) , mStartPos.y , aMousePos.z);
		
		mfDifference = Mathf.Abs(this.transform.position.x - mfXMinLimit);
	}
	
	void OnDisable()
	{
	
		float ans = mfDifference / mFillBarStartScale.x;
		PlayerPrefs.SetFloat(PlayerPrefKey, ans);
		// A saved fraction of 0 gives 0.5, and 1 gives 2.5.
		InputHandler.Instance.accelerometerSensitivity = 0.5f + (2*PlayerPrefs.GetFloat(PlayerPrefKey));
	}
}
