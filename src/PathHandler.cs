using UnityEngine;

/// <summary>
/// Lays the road pieces end to end and moves the passed ones ahead during a ride. It also raises
/// the level with distance and tops up the traffic.
/// </summary>
public class PathHandler : MonoBehaviour
{
	/// <summary>
	/// The current level. GameManager sets it back to Easy for every ride.
	/// </summary>
	public static PathLevelType	_levelType	=	PathLevelType.Easy;

	/// <summary>
	/// The _path pieces.
	/// </summary>
	public	Transform[]	_pathPieces;
	/// <summary>
	/// The _piece length along z.
	/// </summary>
	public	float		_pieceLength		=	100;
	/// <summary>
	/// The distance of each level step.
	/// </summary>
	public	float		_levelDistance		=	1000;
	/// <summary>
	/// More traffic is placed once the bike is this close to the farthest vehicle.
	/// </summary>
	public	float		_trafficTopUpDistance	=	150;

	/// <summary>
	/// Lays the pieces end to end from z = 0: piece i at z = i*_pieceLength.
	/// </summary>
	public	void	Init()
	{
		for(int i=0; i<_pathPieces.Length; i++)
		{
			Vector3 position		=	_pathPieces[i].position;
			_pathPieces[i].position	=	new Vector3(position.x, position.y, i*_pieceLength);
		}
	}

	/// <summary>
	/// Lays the pieces back at the start.
	/// </summary>
	public	void	ResetPath()
	{
		Init();
	}

	/// <summary>
	/// Runs only while a ride is on.
	/// </summary>
	void	Update()
	{
		if(PlayerData.PLAYER == null || PlayerData.isGAMEOVER)
		{
			return;
		}

		float bikePosition	=	PlayerData.GetPlayerPosition;

		// A piece wholly behind the bike moves past the last one. For example, 3 pieces of 100
		// put the passed piece at z 0 onto z 300.
		for(int i=0; i<_pathPieces.Length; i++)
		{
			if(_pathPieces[i].position.z + _pieceLength < bikePosition)
			{
				_pathPieces[i].position	+=	new Vector3(0, 0, _pathPieces.Length*_pieceLength);
			}
		}

		// One level per _levelDistance, never lowered here and never past Hard.
		int level	=	Mathf.Min((int)(bikePosition/_levelDistance), (int)PathLevelType.Hard);
		if(level > (int)_levelType)
		{
			_levelType	=	(PathLevelType)level;
		}

		if(VehicleHandler._farthestVehiclePosition - bikePosition < _trafficTopUpDistance)
		{
			VehicleHandler vHInstance	=	GameManager.GM_Instance.VH_Instance;
			vHInstance.SearchFarthestVehiclePosition();
			vHInstance.SetRandomVehicleOnTrack();
		}
	}
}
