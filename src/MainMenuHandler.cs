/*
 * Drives the main menu: on start it asks the external interface to initialise and show a top
 * banner, then shows the arrows, purchase or upgrade controls, costs and model for the bike stored
 * in PlayerData.BIKE. Button presses arrive through OnSelectedEvent, which acts only while the
 * inherited manager state is Settled. Browsing changes PlayerData.BIKE and reruns
 * EnableBikeSelectionBtn and EnableBike, while purchases and upgrades deduct coins through
 * ScoreHandler or open the shop screen when coins are short. Skipping an objective chains OutAnim,
 * InAnim and EnableAllButtons through animation callbacks, advancing the mission while buttons are
 * disabled.
 */
using UnityEngine;

/// <summary>
/// Main menu Call
/// </summary>
public class MainMenuHandler : GUIItemsManager
{
	#region Public Variables

	/// <summary>
	/// Panel that OutAnim slides out and InAnim slides back when an objective is skipped.
	/// </summary>
	public GameObject		_objectiveHolder;
	public GameObject 		_skipBtn;

	public GUIItemButton 	_nextBikeSelectionBtn, _prevBikeSelectionBtn;
	public GUIItemButton	_purchaseBtn , _upgradeBtn;

	/// <summary>
	/// Upgrade level indicators; EnableBikeSelectionBtn toggles only indexes 1 to 3, so the array
	/// needs at least four entries and index 0 is left as set in the scene.
	/// </summary>
	public GameObject[]		_upgradeBar;
	/// <summary>
	/// One model per bike, indexed by the integer value of BikeType; EnableBike leaves only the
	/// current one active.
	/// </summary>
	public GameObject[] 	_bike;

	public GUIText			_upgradeCostText;
	public GUIText			_purchaseCostText , _totalCoinText;
	public GUIText			_rewardText;
	
	public GameObject btnLeaderboard;
	public GameObject btnRate;
	#endregion

    void Start()
    {
		// Both startup requests pass a null callback, so no result comes back to this menu.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Initialize, string.Empty, null);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null);
		
		Init();
        EnableBikeSelectionBtn();
        EnableBike();
		
		// Sets the skip button and reward text from the mission state; it is called again after
		// every skip attempt.
		MissionsHandler.MH_Instance.DisableSkipBtn(_skipBtn , _rewardText);
		
		// Custom builds hide the leaderboard and rate buttons here and again in CustomConditions
		// 0.2 seconds later.
		if (ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
		{
			btnLeaderboard.SetActive(false);
			btnRate.SetActive(false);
		}
		
		// Invoke finds the method by its name string, so renaming CustomConditions would silently
		// stop this delayed call.
		Invoke("CustomConditions" , 0.2f);
    }
	
	/// <summary>
	/// Only the Custom case has an effect; the Free and Premium branches are empty.
	/// </summary>
	void CustomConditions()
	{
		switch (ExternalInterfaceHandler.Instance.BuildType)
		{
			case eEXTERNAL_Build_Type.Free:
				{
				}break;
				
			case eEXTERNAL_Build_Type.Premium:
				{
				}break;
				
			case eEXTERNAL_Build_Type.Custom:
				{
					btnLeaderboard.SetActive(false);
					btnRate.SetActive(false);
				}break;
		}
	}

    public override void OnSelectedEvent(GUIItem item)
    {
        // Any selection made while the manager is not Settled is ignored.
        if (meState == eGUI_ITEMS_MANAGER_STATE.Settled)
        {
                        
            switch (item.name)
            {
                case ("BtnPlay"):
                    {
                        SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                        
						// If the chosen bike is still locked, play falls back to Blitzer; both
						// branches then set GameArea as the last screen, start the game and load
						// GameArea.
						if (GameManager.GM_Instance.BPH_Instance._bikeProperty[(int)PlayerData.BIKE].BikeStatus == Status.Unlock)
                        {
                            ScreenData.LASTSELECTEDSCREEN = GameScreen.GameArea;
                            GameManager.GM_Instance.OnGameStart();
                           
                            _screenManager.LoadScreen("GameArea");
                        }
                        else
                        {
                            PlayerData.BIKE = BikeType.Blitzer;
                            ScreenData.LASTSELECTEDSCREEN = GameScreen.GameArea;
                            GameManager.GM_Instance.OnGameStart();
                           
                            _screenManager.LoadScreen("GameArea");
                        }
                    } break;

                case ("BtnCoinBuy"):
                    {
                        SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                        
                        // Each branch that opens another screen sets LASTSELECTEDSCREEN before
                        // loading it.
                        ScreenData.LASTSELECTEDSCREEN = GameScreen.MainMenu;                        
                        _screenManager.LoadScreen("ShopPage");
                    } break;

                case ("BtnSetting"):
                    {
                        SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                        ScreenData.LASTSELECTEDSCREEN = GameScreen.MainMenu;
                        _screenManager.LoadScreen("SettingPage");
                    } break;

                case ("BtnSkipObjective"):
                    {
                        SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                        // With enough coins the objective panel animates to the next mission and
                        // the skip cost is charged; otherwise the shop opens. For example, 100
                        // coins against a skip cost of 100 passes the >= test.
                        if (ScoreHandler.SH_Instance.TotalGameCoin >= PlayerData._objectiveSkipAmount)
                        {
                            ChangeMission();
                            ScoreHandler.SH_Instance.OnPurchase(PlayerData._objectiveSkipAmount);
                        }
                        else
                        {
                            ScreenData.LASTSELECTEDSCREEN = GameScreen.MainMenu;
                            _screenManager.LoadScreen("ShopPage");
                        }
						
						// Refreshes the skip button at once, while the mission counter advances
						// only later, inside InAnim.
						MissionsHandler.MH_Instance.DisableSkipBtn(_skipBtn , _rewardText);
                    }break;

                case ("BtnNext"):
                    {
                        SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                        // Steps to the next BikeType value; keeping it in range relies on
                        // EnableBikeSelectionBtn hiding the Next arrow at Beamer.
                        PlayerData.BIKE = PlayerData.BIKE + 1;
                        Debug.Log(PlayerData.BIKE);
                        EnableBikeSelectionBtn();

                        EnableBike();
                    } break;

                case ("BtnPrev"):
                    {
                        SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                        // Steps to the previous BikeType value; keeping it in range relies on
                        // EnableBikeSelectionBtn hiding the Prev arrow at Blitzer.
                        PlayerData.BIKE = PlayerData.BIKE - 1;
                        EnableBikeSelectionBtn();

                        EnableBike();
                    } break;

                case "BtnPurchase":
                    {
                        SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                        // The charge equals the purchase price, and a price equal to the coin
                        // total still succeeds.
                        int aCost = GameManager.GM_Instance.BPH_Instance.BikePurchaseCost(PlayerData.BIKE);
                        if (aCost <= ScoreHandler.SH_Instance.TotalGameCoin)
                        {
                            // Unlocks first, then EnableBikeSelectionBtn swaps Purchase for
                            // Upgrade and refreshes the cost texts before the coins are deducted.
                            GameManager.GM_Instance.BPH_Instance._bikeProperty[(int)PlayerData.BIKE].BikeStatus = Status.Unlock;
                            EnableBikeSelectionBtn();
                            ScoreHandler.SH_Instance.OnPurchase(aCost);
                        }
                        else
                        {
                            ScreenData.LASTSELECTEDSCREEN = GameScreen.MainMenu;
                            _screenManager.LoadScreen("ShopPage");
                        }
                    } break;

                case "BtnUpgrade":
                    {
                        SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                        // The cost depends on the bike and its current BoostUpgradeCount, read
                        // before the counters increase.
                        int aUpgradeCost = GameManager.GM_Instance.BPH_Instance.BikeUpgradeCost
                                        (PlayerData.BIKE, GameManager.GM_Instance.BPH_Instance._bikeProperty[(int)PlayerData.BIKE].BoostUpgradeCount);

                        if (aUpgradeCost <= ScoreHandler.SH_Instance.TotalGameCoin)
                        {
                            // Each upgrade adds one boost tank and one upgrade level; once the
                            // level reaches 4, EnableBikeSelectionBtn hides the Upgrade button.
                            GameManager.GM_Instance.BPH_Instance._bikeProperty[(int)PlayerData.BIKE].BoostTankCount++;
                            GameManager.GM_Instance.BPH_Instance._bikeProperty[(int)PlayerData.BIKE].BoostUpgradeCount++;
                            EnableBikeSelectionBtn();
                            ScoreHandler.SH_Instance.OnPurchase(aUpgradeCost);
                        }
                        else
                        {
                            ScreenData.LASTSELECTEDSCREEN = GameScreen.MainMenu;
                            _screenManager.LoadScreen("ShopPage");
                        }
                    } break;

                case "BtnMoreGames":
					{
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
						// ExternalCallback is passed here but does nothing with the result.
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.MoreGames, string.Empty, ExternalCallback);
					}break;
				case "BtnRate":
                    {
                        SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.DirectRateApplication, string.Empty, ExternalCallback);
                    } break;
				case "BtnLeaderboard":
					{
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score, string.Empty, ExternalCallback);
					}break;
				
            }
        }
    }
	
	/// <summary>
	/// Receives the results of the more-games, rate and leaderboard requests and ignores them.
	/// </summary>
	void ExternalCallback(eEXTERNAL_REQ_TYPE reqType, string requestedId, string receivedStatus)
	{
		
	}

    void Update()
    {
        // Escape sends an application quit request through the external interface, but only while
        // the menu is Settled.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (meState == eGUI_ITEMS_MANAGER_STATE.Settled) 
			{
				ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.ApplicationQuit, string.Empty, null);
			}
        }
    }

    void ChangeMission()
    {
        // Buttons stay disabled until the return move in InAnim calls EnableAllButtons.
        DisableAllButtons();
        OutAnim();
    }
	
    void OutAnim()
    {
        // Slides the objective panel 0.8 units along local x and passes InAnim as the final
        // argument, so the return move follows this one.
        Animations.Move(_objectiveHolder,
                        _objectiveHolder.transform.localPosition,
                        _objectiveHolder.transform.localPosition + new Vector3(0.8f, 0, 0),
                        0.5f, 0,
                        true, EaseEffect.linear, 0, false, false, InAnim);
    }

    void InAnim()
    {
		// The mission index advances while the panel is shifted aside, before it moves back by the
		// same 0.8 units.
		MissionsHandler.MH_Instance.CurrentActiveMission++;
            Animations.Move(_objectiveHolder,
                            _objectiveHolder.transform.localPosition,
                            _objectiveHolder.transform.localPosition - new Vector3(0.8f, 0, 0),
                            0.5f, 0,
                            true, EaseEffect.linear, 0, false, false, EnableAllButtons);
    }

    void EnableBikeSelectionBtn()
    {
		// Blitzer and Beamer act as the first and last bikes: at each end only the arrow pointing
		// out of range is hidden.
		if (PlayerData.BIKE == BikeType.Blitzer)
		{
			_prevBikeSelectionBtn.gameObject.SetActive(false);
		}
		else if (PlayerData.BIKE == BikeType.Beamer)
		{
			_nextBikeSelectionBtn.gameObject.SetActive(false);
		}
		else
		{
			_nextBikeSelectionBtn.gameObject.SetActive(true);
			_prevBikeSelectionBtn.gameObject.SetActive(true);
		}
		
		BikePropertyHandler aBPHInstance = GameManager.GM_Instance.BPH_Instance;
		
		// Locked bikes show Purchase and no upgrade bars; unlocked bikes show Upgrade and bars for
		// the levels below BoostUpgradeCount.
		if (aBPHInstance._bikeProperty[(int)PlayerData.BIKE].BikeStatus == Status.Lock)
		{
			Debug.Log(aBPHInstance._bikeProperty[(int)PlayerData.BIKE].BikeStatus + "     " + PlayerData.BIKE);
			_purchaseBtn.gameObject.SetActive(true);
			_upgradeBtn.gameObject.SetActive(false);
			
			for (int i = 1; i < 4; i++)
			{
				_upgradeBar[i].SetActive(false);
			}

		}
		else
		{
			Debug.Log(aBPHInstance._bikeProperty[(int)PlayerData.BIKE].BikeStatus + "     " + PlayerData.BIKE);
			_purchaseBtn.gameObject.SetActive(false);
			_upgradeBtn.gameObject.SetActive(true);
			int aCountUpgrade = aBPHInstance._bikeProperty[(int)PlayerData.BIKE].BoostUpgradeCount;

			// Bar i lights when i < BoostUpgradeCount; for example, a count of 3 lights bars 1 and
			// 2, and a count of 4 lights bars 1 to 3.
			for (int i = 1; i < 4; i++)
			{
				if (i < aCountUpgrade)
				{
					_upgradeBar[i].SetActive(true);
				}
				else
				{
					_upgradeBar[i].SetActive(false);
				}
			}
		}
		
		// Runs after both branches, so a count of 4 hides Upgrade whatever the lock state.
		if (aBPHInstance._bikeProperty[(int)PlayerData.BIKE].BoostUpgradeCount == 4)
		{
			_upgradeBtn.gameObject.SetActive(false);
		}
			
		// Both cost texts are refreshed for every bike, locked or not.
		DisplayUpgradeAmount(PlayerData.BIKE, aBPHInstance._bikeProperty[(int)PlayerData.BIKE].BoostUpgradeCount);
		DisplayBikeCost(PlayerData.BIKE);
	}
	
	void DisplayUpgradeAmount(BikeType bike, int upgradeCount)
    {
        int aCost = GameManager.GM_Instance.BPH_Instance.BikeUpgradeCost(bike, upgradeCount);
        // Concatenating with an empty string turns the int into its text.
        _upgradeCostText.text = ""+aCost;
    }
	
	void DisplayBikeCost(BikeType bike)
    {
        int aCost = GameManager.GM_Instance.BPH_Instance.BikePurchaseCost(bike);
        _purchaseCostText.text = ""+aCost;
    }

    void EnableBike()
    {
        // Afterwards exactly one model is active, provided the index of BIKE is inside the array.
        for (int i = 0; i < _bike.Length; i++)
        {
            if (i == (int)PlayerData.BIKE)
            {
                _bike[(int)PlayerData.BIKE].SetActive(true);
            }
            else
            {
                _bike[i].SetActive(false);
            }
        }
    }
}
