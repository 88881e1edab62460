using UnityEngine;

/// <summary>
/// Holds the bikes' properties and prices. Every array is indexed by BikeType.
/// </summary>
public class BikePropertyHandler : MonoBehaviour
{
	/// <summary>
	/// The _bike property, one per bike in BikeType order.
	/// </summary>
	public	BikeProperty[]	_bikeProperty;

	int[]	miPurchaseCost		=	{0,5000,10000};
	int[]	miUpgradeBaseCost	=	{1000,1500,2000};

	/// <summary>
	/// Saves each bike's defaults: its lock status, its tank count and an upgrade count of 1.
	/// GameManager calls it on the first launch only.
	/// </summary>
	public	void	Init()
	{
		for(int i=0; i<_bikeProperty.Length; i++)
		{
			_bikeProperty[i].BikeStatus			=	_bikeProperty[i]._bikeLockStatus;
			_bikeProperty[i].BoostTankCount		=	_bikeProperty[i]._tankCount;
			_bikeProperty[i].BoostUpgradeCount	=	1;
		}
	}

	/// <summary>
	/// Bikes the purchase cost.
	/// </summary>
	/// <returns>The purchase cost.</returns>
	/// <param name="bike">Bike.</param>
	public	int		BikePurchaseCost(BikeType bike)
	{
		return	miPurchaseCost[(int)bike];
	}

	/// <summary>
	/// The next upgrade's price: the bike's base price times upgradeCount, so it rises with each
	/// upgrade. For example, the Roadster at count 2 costs 3000.
	/// </summary>
	/// <returns>The upgrade cost.</returns>
	/// <param name="bike">Bike.</param>
	/// <param name="upgradeCount">Current upgrade count.</param>
	public	int		BikeUpgradeCost(BikeType bike, int upgradeCount)
	{
		return	miUpgradeBaseCost[(int)bike]*upgradeCount;
	}
}
