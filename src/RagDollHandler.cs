using UnityEngine;

/// <summary>
/// Rag doll handler.
/// </summary>
public sealed class RagDollHandler
{
	GameObject				mRagDoll;
	GameObject				mrider;
	Rigidbody				rig;
	SkinnedMeshRenderer		mSkinnedMeshRenderer;
	
	/// <summary>
	/// Created eagerly. This is a plain class, not a component, so it has no scene lifetime of its
	/// own.
	/// </summary>
	static RagDollHandler	mRDH_Instance	=	new RagDollHandler();
	
	/// <summary>
	/// Gets the RD H_ instance.
	/// </summary>
	/// <value>The RD H_ instance.</value>
	public static	RagDollHandler	RDH_Instance
	{
		get
		{
			return mRDH_Instance;
		}
	}

	/// <summary>
	/// Creates the ragdoll.
	/// </summary>
	/// <param name="ragDoll">Rag doll.</param>
	public	void	CreateRagDoll(GameObject ragDoll)
	{		
		mRagDoll						=	UnityEngine.Object.Instantiate(ragDoll) as GameObject;
		// The ragdoll prefab must have a child "rider" with a SkinnedMeshRenderer and a child
		// "Body" with a Rigidbody.
		mrider							=	mRagDoll.transform.FindChild("rider").gameObject;
		rig								=	mRagDoll.transform.FindChild("Body").rigidbody;
 		mSkinnedMeshRenderer			=	mrider.GetComponent<SkinnedMeshRenderer>();
	}

	/// <summary>
	/// Enables the rag doll.
	/// </summary>
	public	void	EnableRagDoll()
	{
		mRagDoll.transform.position 	=	PlayerData.PLAYER.position;
		mSkinnedMeshRenderer.enabled	=	true;
		SmoothFollow.SF_Instance._target=	rig.transform;
		// The push scales with bike speed. Example: speed 100 gives (0, 12000, 40000) applied at
		// the body's own position.
		rig.AddForceAtPosition(new Vector3(0,0.3f,1)*400*BikeController.BikeCon_Instance.CurrentSpeed, rig.position);
	}

	/// <summary>
	/// Resets the ragdoll.
	/// </summary>
	/// <param name="ragDoll">Rag doll.</param>
	public	void	ResetRagDoll(GameObject ragDoll)
	{		
		// Destroy takes effect at the end of the frame, while the replacement is created at once.
		UnityEngine.Object.Destroy(mRagDoll);
		CreateRagDoll(ragDoll);
	}
}
