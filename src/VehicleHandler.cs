/*
 * Pools AI traffic and places it ahead of the player. Init must run first: it fetches the priority
 * map and property handler from GameManager, then instantiates one prefab copy per VehicleProperty
 * and sorts the copies into four pools by rotation direction. SetRandomVehicleOnTrack sets a
 * vehicle count from the level and draws a direction per slot from that level's priority array. It
 * places a Free vehicle from the matching pool, which advances the static
 * _farthestVehiclePosition. Placed vehicles are recorded so SearchFarthestVehiclePosition can
 * rebase the spawn point; reset, pause and resume act on every pooled vehicle.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Vehicle handler.
/// </summary>
public class VehicleHandler : MonoBehaviour 
{
	PriorityMapHandler	mPMapInstance;	
	AIVehiclePropertyHandler	mAIVPHInstance;
	
	/// <summary>
	/// Each transform list is paired index by index with the instance list of the same direction:
	/// the transform is the spawned prefab root and the instance is the handler on its "Vehicle"
	/// child.
	/// </summary>
	List<Transform>	mtransStraightMovingVehicle	=	new List<Transform>();
	List<Transform>	mtransLeftMovingVehicle		=	new List<Transform>();
	List<Transform> mtransRightMovingVehicle	=	new List<Transform>(); 
	List<Transform> mtransUniDirMovingVehicle	=	new List<Transform>();

	List<AIVehicleMovementHandler>	mInstanceStraightMovingVehicle	=	new List<AIVehicleMovementHandler>();
	List<AIVehicleMovementHandler>	mInstanceLeftMovingVehicle		=	new List<AIVehicleMovementHandler>();
	List<AIVehicleMovementHandler> mInstanceRightMovingVehicle		=	new List<AIVehicleMovementHandler>(); 
	List<AIVehicleMovementHandler> mInstanceUniDirMovingVehicle		=	new List<AIVehicleMovementHandler>();

	/// <summary>
	/// Vehicles placed since the last SearchFarthestVehiclePosition; these are the handlers' own
	/// transforms, not the roots.
	/// </summary>
	List<Transform> mtransLastUsedVehicles			=	new List<Transform>(); 
	List<AIVehicleMovementHandler> mInstanceLastUsedVehicles		=	new List<AIVehicleMovementHandler>();

	/// <summary>
	/// Shared with AIVehicleMovementHandler, which reads it and advances it on each placement;
	/// ResetAIVehicle restores 30.
	/// </summary>
	public static float _farthestVehiclePosition	=	30;
	public static float _gapBetweenVehicle			=	12;
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	public	void	Init()
	{
		mPMapInstance	=	GameManager.GM_Instance.PMap_Instance;
		mAIVPHInstance	=	GameManager.GM_Instance.AIVPH_Instance;
		InitializeVehicle();
	}

	/// <summary>
	/// Initializes the vehicle.
	/// </summary>
	private	void	InitializeVehicle()
	{
		AIVehicleMovementHandler	AMI	=	null;
		Vehicle[] vehicle	=	mAIVPHInstance._vehicle;
		// Spawns one instance per property entry; two types with 3 and 2 entries give 5 pooled
		// vehicles.
		for(int v=0;	v	<	vehicle.Length; v++)
		{
			GameObject prefab		=	vehicle[v]._vehiclePrefab;
			VehicleProperty[] vp	=	vehicle[v].VehicleInstance;			

			for(int i=0;i<vp.Length;i++)
			{
				GameObject aiVehicle	=	Instantiate(prefab) as GameObject;
				switch(vp[i]._rotationDirection)
				{
					case RotationDirection.Straight:
						mtransStraightMovingVehicle.Add(aiVehicle.transform);
						// Initialize runs immediately, so the handler has its root transform and
						// stored config before it can be placed.
						AMI	=	aiVehicle.transform.FindChild("Vehicle").GetComponent<AIVehicleMovementHandler>();
						mInstanceStraightMovingVehicle.Add(AMI);
						AMI.Initialize(vp[i]._lane, vp[i]._speed, vp[i]._rotationDirection);
						break;
					case RotationDirection.Left:
						mtransLeftMovingVehicle.Add(aiVehicle.transform);
						AMI	=	aiVehicle.transform.FindChild("Vehicle").GetComponent<AIVehicleMovementHandler>();
						mInstanceLeftMovingVehicle.Add(AMI);
						AMI.Initialize(vp[i]._lane, vp[i]._speed, vp[i]._rotationDirection);
						break;
					case RotationDirection.Right:
						mtransRightMovingVehicle.Add(aiVehicle.transform);
						AMI	=	aiVehicle.transform.FindChild("Vehicle").GetComponent<AIVehicleMovementHandler>();
						mInstanceRightMovingVehicle.Add(AMI);
						AMI.Initialize(vp[i]._lane, vp[i]._speed, vp[i]._rotationDirection);
						break;
					case RotationDirection.UniDir:
						mtransUniDirMovingVehicle.Add(aiVehicle.transform);
						AMI	=	aiVehicle.transform.FindChild("Vehicle").GetComponent<AIVehicleMovementHandler>();
						mInstanceUniDirMovingVehicle.Add(AMI);
						AMI.Initialize(vp[i]._lane, vp[i]._speed, vp[i]._rotationDirection);
						break;
				}
			}
		}
	}

	/// <summary>
	/// Sets the random vehicle on track.
	/// </summary>
	public	void	SetRandomVehicleOnTrack()
	{
		// Easy places 8 vehicles, EasyMedium 12 and every harder level 15; unlisted levels place
		// none.
		PriorityMapHandler pMInstance	=	GameManager.GM_Instance.PMap_Instance;
		switch(PathHandler._levelType)
		{
		case PathLevelType.Easy:
			FindRandomVehicle(8, pMInstance, pMInstance._easyLevelVehiclePriority);
			break;
		case PathLevelType.EasyMedium:
			FindRandomVehicle(12, pMInstance, pMInstance._easymediumLevelVehiclePriority);
			break;
		case PathLevelType.Medium:
			FindRandomVehicle(15, pMInstance, pMInstance._mediumLevelVehiclePriority);
			break;
		case PathLevelType.MediumHard:
			FindRandomVehicle(15, pMInstance, pMInstance._mediumHardLevelVehiclePriority);
			break;
		case PathLevelType.Hard:
			FindRandomVehicle(15, pMInstance, pMInstance._hardLevelVehiclePriority);
			break;
		default:
			break;
		}	
	}	
	
	/// <summary>
	/// Finds the random vehicle.
	/// </summary>
	/// <param name="vehicleOnTrack">Vehicle on track.</param>
	/// <param name="instance">Instance.</param>
	/// <param name="levelVehiclePriority">Level vehicle priority.</param>
	private	void	FindRandomVehicle(int vehicleOnTrack, PriorityMapHandler instance, RotationDirection[] levelVehiclePriority)
	{
		// The slot index starts at 1 and is passed as the placement count, so spacing grows along
		// the batch: 8 Easy slots span 12×(1+…+8) = 432 units past the start.
		for(int i=1; i<=vehicleOnTrack; i++)
		{
			// Repeated entries weight the draw: [Straight, Straight, Left] gives Straight a 2/3
			// chance.
			RotationDirection	randomVehicle	=	instance.ReturnRandomVehicle(levelVehiclePriority);
			switch(randomVehicle)
			{
				case	RotationDirection.Straight:
					SetVehiclePosition(mInstanceStraightMovingVehicle, i);
					break;
				case	RotationDirection.Left:
					SetVehiclePosition(mInstanceLeftMovingVehicle, i);
					break;
				case	RotationDirection.Right:
					SetVehiclePosition(mInstanceRightMovingVehicle, i);
					break;
				case	RotationDirection.UniDir:
					SetVehiclePosition(mInstanceUniDirMovingVehicle, i);
					break;
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Each direction that appears in a priority array needs at least one pooled vehicle, since an
	/// empty list is still indexed here.
	/// </summary>
	private void	SetVehiclePosition(List<AIVehicleMovementHandler> vehicleMovementHandler, int count)
	{
		int maxRandomValue			=	vehicleMovementHandler.Count;
		// The integer range excludes its maximum, giving an index from 0 to Count-1.
		int randomValue				=	Random.Range(0,maxRandomValue);

		// Reclaims a Busy vehicle that is behind the player and disabled, such as one stopped by
		// OnPause, which OnBecameInvisible never freed.
		if(vehicleMovementHandler[randomValue].Status == VehicleStatus.Busy)
		{
		    if(vehicleMovementHandler[randomValue].transform.position.z	<	PlayerData.GetPlayerPosition	&&	vehicleMovementHandler[randomValue].enabled == false)
			{
				vehicleMovementHandler[randomValue].Status	=	VehicleStatus.Free;
			}
		}		

		// If the drawn vehicle is still busy, the first Free one in the list is used instead; if
		// none is Free, the slot stays empty.
		if(vehicleMovementHandler[randomValue].Status == VehicleStatus.Free)
		{
			vehicleMovementHandler[randomValue].SetPositionOnTrack(count);
			mtransLastUsedVehicles.Add(vehicleMovementHandler[randomValue].transform);
			mInstanceLastUsedVehicles.Add(vehicleMovementHandler[randomValue]);
		}
		else
		{
			for(int i	=	0;	i<maxRandomValue;	i++)
			{
				if(vehicleMovementHandler[i].Status == VehicleStatus.Free)
				{
					vehicleMovementHandler[i].SetPositionOnTrack(count);
					mtransLastUsedVehicles.Add(vehicleMovementHandler[i].transform);
					mInstanceLastUsedVehicles.Add(vehicleMovementHandler[i]);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Searchs the farthest vehicle position.
	/// </summary>
	public	void	SearchFarthestVehiclePosition()
	{
		// With no placements since the last call, the spawn point is left unchanged.
		int nVehicleCount					=	mtransLastUsedVehicles.Count;
		if(nVehicleCount	>	0)
		{
			// Takes the largest z among the vehicles just placed, then raises it to the player's z
			// if the player is further ahead. With a max of 402 and the player at 450, the next
			// batch starts from 450.
			float farthestPosition				=	mtransLastUsedVehicles[0].position.z;
			for(int t=1; t<nVehicleCount; t++)
			{
				if(farthestPosition	<	mtransLastUsedVehicles[t].position.z)
				{
					farthestPosition	=	mtransLastUsedVehicles[t].position.z;
				}	
			}	
			_farthestVehiclePosition	=	farthestPosition;

			farthestPosition					=	PlayerData.GetPlayerPosition;
			if(farthestPosition	>	_farthestVehiclePosition)
			{
				_farthestVehiclePosition	=	farthestPosition;
			}
			// Clearing here means SetUsedVehicleMovementEnable affects nothing until the next
			// placement.
			mtransLastUsedVehicles.Clear();
			mInstanceLastUsedVehicles.Clear();
		}
	}
	
	/// <summary>
	/// Resets the AI vehicle.
	/// </summary>
	public	void	ResetAIVehicle()
	{
		// Parks every vehicle at z -500, behind the start, and returns each to Free.
		_farthestVehiclePosition							=	30;
		mtransLastUsedVehicles.Clear();
		mInstanceLastUsedVehicles.Clear();
		for(int i=0;	i<mtransStraightMovingVehicle.Count;	i++)
		{
			mtransStraightMovingVehicle[i].position		=	new Vector3(0,0,-500);
			mInstanceStraightMovingVehicle[i].ResetVehicleStatus();
		}

		for(int i=0;	i<mtransLeftMovingVehicle.Count;	i++)
		{
			mtransLeftMovingVehicle[i].position			=	new Vector3(0,0,-500);
			mInstanceLeftMovingVehicle[i].ResetVehicleStatus();
		}

		for(int i=0;	i<mtransRightMovingVehicle.Count;	i++)
		{
			mtransRightMovingVehicle[i].position		=	new Vector3(0,0,-500);
			mInstanceRightMovingVehicle[i].ResetVehicleStatus();
		}

		for(int i=0;	i<mtransUniDirMovingVehicle.Count;	i++)
		{
			mtransUniDirMovingVehicle[i].position	=	new Vector3(0,0,-500);
			mInstanceUniDirMovingVehicle[i].ResetVehicleStatus();
		}
	}

	/// <summary>
	/// Raises the pause event.
	/// </summary>
	public	void	OnPause()
	{
		// Stops Update and pauses the tween on every pooled vehicle, including idle ones.
		for(int i=0;	i<mInstanceStraightMovingVehicle.Count;	i++)
		{
			mInstanceStraightMovingVehicle[i].enabled	=	false;
			mInstanceStraightMovingVehicle[i].PauseAnimation(true);
		}
		
		for(int i=0;	i<mInstanceLeftMovingVehicle.Count;	i++)
		{
			mInstanceLeftMovingVehicle[i].enabled	=	false;
			mInstanceLeftMovingVehicle[i].PauseAnimation(true);
		}
		
		for(int i=0;	i<mInstanceRightMovingVehicle.Count;	i++)
		{
			mInstanceRightMovingVehicle[i].enabled	=	false;
			mInstanceRightMovingVehicle[i].PauseAnimation(true);
		}
		
		for(int i=0;	i<mInstanceUniDirMovingVehicle.Count;	i++)
		{
			mInstanceUniDirMovingVehicle[i].enabled	=	false;
			mInstanceUniDirMovingVehicle[i].PauseAnimation(true);
		}
	}

	/// <summary>
	/// Raises the resume event.
	/// </summary>
	public	void	OnResume()
	{
		for(int i=0;	i<mInstanceStraightMovingVehicle.Count;	i++)
		{
			// Only vehicles ahead of the player resume; the rest stay disabled, and
			// SetVehiclePosition may reclaim them later.
			if(mInstanceStraightMovingVehicle[i].transform.position.z	>	PlayerData.GetPlayerPosition)
			{
				mInstanceStraightMovingVehicle[i].enabled	=	true;
				mInstanceStraightMovingVehicle[i].PauseAnimation(false);
			}
		}
		
		for(int i=0;	i<mInstanceLeftMovingVehicle.Count;	i++)
		{
			if(mInstanceLeftMovingVehicle[i].transform.position.z	>	PlayerData.GetPlayerPosition)
			{
				mInstanceLeftMovingVehicle[i].enabled	=	true;
				mInstanceLeftMovingVehicle[i].PauseAnimation(false);
			}
		}
		
		for(int i=0;	i<mInstanceRightMovingVehicle.Count;	i++)
		{
			if(mInstanceRightMovingVehicle[i].transform.position.z	>	PlayerData.GetPlayerPosition)
			{
				mInstanceRightMovingVehicle[i].enabled	=	true;
				mInstanceRightMovingVehicle[i].PauseAnimation(false);
			}
		}
		
		for(int i=0;	i<mInstanceUniDirMovingVehicle.Count;	i++)
		{
			if(mInstanceUniDirMovingVehicle[i].transform.position.z	>	PlayerData.GetPlayerPosition)
			{
				mInstanceUniDirMovingVehicle[i].enabled	=	true;
				mInstanceUniDirMovingVehicle[i].PauseAnimation(false);
			}
		}
	}
	
	/// <summary>
	/// Sets the used vehicle movement enable.
	/// </summary>
	/// <param name="status">If set to <c>true</c> status.</param>
	public	void	SetUsedVehicleMovementEnable(bool status)
	{		
		// Affects only vehicles placed since the last SearchFarthestVehiclePosition.
		for(int i=0; i<mInstanceLastUsedVehicles.Count;	i++)
		{
			mInstanceLastUsedVehicles[i].enabled	=	status;
		}
	}
}
