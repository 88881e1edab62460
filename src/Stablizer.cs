using UnityEngine;

/// <summary>
/// Holds the bike upright while enabled. Only the heading (y) is kept.
/// </summary>
public class Stablizer : MonoBehaviour
{
	static Stablizer	mSInstance	=	null;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void	Awake()
	{
		mSInstance	=	this;
	}

	/// <summary>
	/// Clears the pitch and roll each fixed step.
	/// </summary>
	void	FixedUpdate()
	{
		transform.eulerAngles	=	new Vector3(0, transform.eulerAngles.y, 0);
	}

	/// <summary>
	/// Gets the S_ instance, the last bike's stabilizer.
	/// </summary>
	/// <value>The S_ instance.</value>
	public static Stablizer	S_Instance
	{
		get
		{
			return mSInstance;
		}
	}
}
