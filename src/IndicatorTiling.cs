using UnityEngine;

/// <summary>
/// Indicator tiling.
/// </summary>
public class IndicatorTiling : MonoBehaviour 
{
	/// <summary>
	/// The _shared mat.
	/// </summary>
	public	Material _sharedMat;

	private	float xOffSet	=	0;
   
	/// <summary>
	/// Update this instance.
	/// </summary>
	void	Update () 
	{
		// The offset runs from 1 down to 0 once per second and wraps. The material is shared, so
		// every user of it scrolls in step.
		_sharedMat.SetTextureOffset("_MainTex", new Vector2(1-xOffSet, 0));
		xOffSet	+=	Time.deltaTime;
		if(xOffSet	>=	1)
		{
			xOffSet	=	0;
		}
	}
}
