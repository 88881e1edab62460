/*
 * Shows the coin shop. On start it fills package and price labels through ShopHandler, shows the
 * player's total coins and subscribes to ShopHandler's static buy and remove-ads events. Each
 * Purchase button sends a consumable in-app request carrying its package number. The event
 * handlers refresh the coin total and hide the ad offer, and OnDestroy unsubscribes them.
 */
using UnityEngine;

public class ShopScreenHandler : GUIItemsManager
{

    public GUIText[] _coinsValueText;
    public GUIText[] _currencyValueText;
    public GUIText _totalCoinValue;
    public GUIText _adText;

    void Awake()
    {
        // The ad offer text is hidden if ads were already removed, or if the build type is not
        // Full.
        if (PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            _adText.text = string.Empty;
        }

        if (ExternalInterfaceHandler.Instance.BuildType != eEXTERNAL_Build_Type.Full)
        {
           _adText.text = string.Empty;
        }
    }

    void Start()
    {
        // These events are static, so this screen keeps receiving them until OnDestroy removes the
        // handlers.
        ShopHandler.OnBuyCoins += new ShopHandler.ShopEventHandler(OnShopButtonClick);
        ShopHandler.OnRemoveAds += new ShopHandler.ShopEventHandler(OnRemoveAds);
        ShopHandler.SH_Instance.CoinsValue(_coinsValueText);
        ShopHandler.SH_Instance.CurrencyValue(_currencyValueText);
        _totalCoinValue.text = string.Empty + ScoreHandler.SH_Instance.TotalGameCoin;
        Init();
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        // Taps are ignored unless the manager state is Settled.
        if (this.meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;
        Debug.Log(item.name);
        switch (item.name)
        {
            case "BtnBack":
                SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                _screenManager.LoadScreen("" + ScreenData.LASTSELECTEDSCREEN);
                break;

            case "Purchase1":
                SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                // The request id is the package number as a string, "1" to "4" across the four
                // buttons; the result is handed to ShopHandler.InAppPurchase, not to this screen.
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "1",
                 new ExternalInterfaceHandler.ReceivedCallBack(ShopHandler.SH_Instance.InAppPurchase));
                break;

            case "Purchase2":
                SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "2",
                 new ExternalInterfaceHandler.ReceivedCallBack(ShopHandler.SH_Instance.InAppPurchase));
                break;

            case "Purchase3":
                SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "3",
                 new ExternalInterfaceHandler.ReceivedCallBack(ShopHandler.SH_Instance.InAppPurchase));
                break;

            case "Purchase4":
                SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.InAppConsumable, "4",
                 new ExternalInterfaceHandler.ReceivedCallBack(ShopHandler.SH_Instance.InAppPurchase));
                break;
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (this.meState != eGUI_ITEMS_MANAGER_STATE.Settled)
                return;

            SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
            _screenManager.LoadScreen("" + ScreenData.LASTSELECTEDSCREEN);
        }
    }

    void OnShopButtonClick(ShopHandler shopHandler, int count)
    {
        // The label shows count as given, replacing the old total rather than adding to it.
        _totalCoinValue.text = string.Empty + count;
    }

    void OnRemoveAds(ShopHandler shopHandler, int count)
    {
        // Saves count under "RemoveAds"; on a later visit, Awake hides the ad text when this reads
        // 1.
        PlayerPrefs.SetInt("RemoveAds", count);
        _adText.text = string.Empty;
    }

    void OnDestroy()
    {
        // A new delegate for the same method and instance matches the one added in Start, so
        // removing it takes this screen off the static events.
        ShopHandler.OnBuyCoins -= new ShopHandler.ShopEventHandler(OnShopButtonClick);
        ShopHandler.OnRemoveAds -= new ShopHandler.ShopEventHandler(OnRemoveAds);
    }
}
