using UnityEngine;

/// <summary>
/// Sits on the ragdoll's root and switches the physics of every body below it.
/// </summary>
public class AnimatorToRagdoll : MonoBehaviour
{
	static AnimatorToRagdoll	mATRInstance	=	null;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void	Awake()
	{
		mATRInstance	=	this;
	}

	/// <summary>
	/// Gets the AT r_ instance, the last created ragdoll.
	/// </summary>
	/// <value>The AT r_ instance.</value>
	public static AnimatorToRagdoll	ATR_Instance
	{
		get
		{
			return mATRInstance;
		}
	}

	/// <summary>
	/// Sets isKinematic on every Rigidbody below this object, inactive ones included.
	/// </summary>
	/// <param name="status">If set to <c>true</c> the bodies are kinematic.</param>
	public	void	SetChildRigidBodiesKinematic(bool status)
	{
		Rigidbody[] rigidBodies	=	GetComponentsInChildren<Rigidbody>(true);
		for(int i=0; i<rigidBodies.Length; i++)
		{
			rigidBodies[i].isKinematic	=	status;
		}
	}
}
