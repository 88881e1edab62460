/*
 * Credits coin packs and announces shop results through a single shared instance. InAppPurchase
 * receives a purchase callback and passes each successful consumable with id "1" to "4" to OnShop.
 * OnShop adds the matching pack to ScoreHandler's coin total, then raises OnBuyCoins with the new
 * total and OnRemoveAds with 1. CoinsValue and CurrencyValue fill four labels each with the pack
 * sizes and prices, in pack order.
 */
using UnityEngine;

/// <summary>
/// Shop handler.
/// </summary>
public sealed class ShopHandler  
{
	/// <summary>
	/// Shop event handler.
	/// </summary>
	public delegate void 		ShopEventHandler(ShopHandler shopHandler, int val);
	/// <summary>
	/// The On buy coins.
	/// </summary>
	public	static ShopEventHandler		OnBuyCoins;
	/// <summary>
	/// The On remove ads.
	/// </summary>
	public	static ShopEventHandler		OnRemoveAds;

	/// <summary>
	/// Pack sizes for shop counts 1 to 4, at indices 0 to 3.
	/// </summary>
	int[] miCoinsValue	=	{2000,5000,12000,20000};

	static ShopHandler	mSH_Instance	=	new ShopHandler();
	/// <summary>
	/// Gets the SH_ instance.
	/// </summary>
	/// <value>The SH_ instance.</value>
	public	static	ShopHandler		SH_Instance		
	{
		get
		{
			return	mSH_Instance;
		}
	}

	/// <summary>
	/// Raises the shop event.
	/// </summary>
	/// <param name="count">Count.</param>
	public void OnShop(int count)
	{
		// For example, count 3 adds 12000 coins; any count outside 1 to 4 changes nothing.
		switch(count)
		{
		case 1:
			ScoreHandler.SH_Instance.TotalGameCoin	+=	miCoinsValue[0];
			// Both static events are invoked without a null check, so each needs a handler
			// attached before a purchase arrives.
			OnBuyCoins(this, ScoreHandler.SH_Instance.TotalGameCoin);
			OnRemoveAds(this, 1);
			break;
		case 2:
			ScoreHandler.SH_Instance.TotalGameCoin	+=	miCoinsValue[1];
			OnBuyCoins(this, ScoreHandler.SH_Instance.TotalGameCoin);
			OnRemoveAds(this, 1);
			break;
		case 3:
			ScoreHandler.SH_Instance.TotalGameCoin	+=	miCoinsValue[2];
			OnBuyCoins(this, ScoreHandler.SH_Instance.TotalGameCoin);
			OnRemoveAds(this, 1);
			break;
		case 4:
			ScoreHandler.SH_Instance.TotalGameCoin	+=	miCoinsValue[3];
			OnBuyCoins(this, ScoreHandler.SH_Instance.TotalGameCoin);
			OnRemoveAds(this, 1);
			break;
		}
	}

	/// <summary>
	/// Coins the value.
	/// </summary>
	/// <param name="coinValueText">Coin value text.</param>
	public	void	CoinsValue(GUIText[] coinValueText)
	{
		// The array needs at least four labels.
		coinValueText[0].text	=	string.Empty+miCoinsValue[0];
		coinValueText[1].text	=	string.Empty+miCoinsValue[1];
		coinValueText[2].text	=	string.Empty+miCoinsValue[2];
		coinValueText[3].text	=	string.Empty+miCoinsValue[3];
	}

	/// <summary>
	/// Currencies the value.
	/// </summary>
	/// <param name="currencyValueText">Currency value text.</param>
	public	void	CurrencyValue(GUIText[] currencyValueText)
	{
		// The prices are fixed text shown in the same order as the packs in CoinsValue.
		currencyValueText[0].text	=	"$"+0.99;
		currencyValueText[1].text	=	"$"+1.99;
		currencyValueText[2].text	=	"$"+3.99;
		currencyValueText[3].text	=	"$"+5.99;
	}

	public	void	InAppPurchase(eEXTERNAL_REQ_TYPE	reqType, string requestedId, string receivedStatus)
	{
		UnityEngine.Debug.Log("InAppPurchase()....."+"Data Received..."+receivedStatus);

		switch(reqType)
		{
			// Only the exact string "true" counts as success; any other status is ignored.
			case eEXTERNAL_REQ_TYPE.InAppConsumable:
				if(receivedStatus	==	"true")
				{
					switch(requestedId)
					{
						case "1":
							OnShop(1);
							break;
						case "2":
							OnShop(2);
							break;
						case "3":
							OnShop(3);
							break;
						case "4":
							OnShop(4);
							break;
					}
				}
				else
				{				
				}
				break;

			// Non-consumable results are only logged and change no state.
			case eEXTERNAL_REQ_TYPE.InAppNonConsumable:
				if(receivedStatus == "true")
				{	
					switch(requestedId)
					{
						case "1":
							Debug.Log("InAppNonConsumable: Request 1 completed");
							break;
						
						case "2":
							Debug.Log("InAppNonConsumable: Request 1 completed");
							break;

						case "3":							
							break;
					}
				}
				else
				{				
				}				
				break;

			// Any other request type is logged as invalid.
			default:
				UnityEngine.Debug.Log("InAppPurchase()....Invalid received Data");
				break;
		}
	}
}
