/*
 * Runs the pause screen. The player can resume, restart or leave for the menu, shop or settings,
 * or pay coins to skip the current objective. A skip slides the objective panel out and back while
 * the mission index advances.
 */
using UnityEngine;
using RTS;
public class GamePauseScreenHandler : GUIItemsManager {
	
	public GameObject _objectiveHolder;
	public GameObject _skipBtn;
	public GUIText _rewardText;
	
	/// <summary>
	/// Only Menu and Restart set this, so OnExitAnimationCompleted requests an ad only after those
	/// choices.
	/// </summary>
	private string ButtonName;
	// Use this for initialization
	void Start ()
	{
		Init();
		// Back rides on, also after a Shop or Settings detour set GamePause here.
		ScreenData.LASTSELECTEDSCREEN = GameScreen.GameArea;
	
		MissionsHandler.MH_Instance.DisableSkipBtn(_skipBtn,_rewardText);
		
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
	}
	
	
	
	public override void OnSelectedEvent(GUIItem item)
	{
		if(meState==eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			switch(item.name)
			{
				case "BtnMenu":
						ButtonName = item.name;
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						GameManager.GM_Instance.OnGameRestart();
						_screenManager.LoadScreen("MainMenu");
						break;
				case "BtnBack":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						// Loads the screen named after LASTSELECTEDSCREEN, which Start set to
						// GameArea, so Back resumes play.
						_screenManager.LoadScreen(string.Empty+ScreenData.LASTSELECTEDSCREEN);
						break;
				case "BtnCoinBuy":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						// Shop and Settings mark GamePause, so they return here.
						ScreenData.LASTSELECTEDSCREEN = GameScreen.GamePause;
						_screenManager.LoadScreen("ShopPage");
						break;
				
				case "BtnSetting":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						ScreenData.LASTSELECTEDSCREEN = GameScreen.GamePause;
						_screenManager.LoadScreen("SettingPage");
						break;

				case "BtnResume":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						_screenManager.LoadScreen("GameArea");
						break;
				case "BtnRestart":	
						ButtonName = item.name;
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						// Restart resets the run before the game area loads, unlike Resume, which
						// loads it as it stands.
						GameManager.GM_Instance.OnGameRetry();
						_screenManager.LoadScreen("GameArea");
						break;
				case "BtnSkipObjective":	
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						
						// With enough coins, the skip is paid and the objective panel swaps.
						// Otherwise the shop opens and later returns here.
						if(ScoreHandler.SH_Instance.TotalGameCoin>=PlayerData._objectiveSkipAmount)
						{
							ScoreHandler.SH_Instance.OnPurchase(PlayerData._objectiveSkipAmount);
							ChangeMission();
						}
						else
						{
							ScreenData.LASTSELECTEDSCREEN = GameScreen.GamePause;
							_screenManager.LoadScreen("ShopPage");
						}
						MissionsHandler.MH_Instance.DisableSkipBtn(_skipBtn,_rewardText);
						break;
			}
		}
	}
	
	void Update()
	{
		// Escape resumes play when the screen is settled.
		if(Input.GetKeyDown(KeyCode.Escape) && meState == eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
			_screenManager.LoadScreen("GameArea");
		}
	}
	
	/// <summary>
	/// Buttons stay disabled from here until the panel's return slide calls EnableAllButtons.
	/// </summary>
	void ChangeMission()
	{
		DisableAllButtons();
		OutAnim();
	}
	
	void OutAnim()
	{
		Animations.Move(_objectiveHolder,_objectiveHolder.transform.localPosition,_objectiveHolder.transform.localPosition + new Vector3(0.8f,0,0),0.5f,0,
			true,EaseEffect.linear,0,false,false,InAnim);
	}
	
	void InAnim()
	{
		// The mission advances while the panel is off to the side, then the panel slides 0.8 back.
		MissionsHandler.MH_Instance.CurrentActiveMission++;
		Animations.Move(_objectiveHolder,_objectiveHolder.transform.localPosition,_objectiveHolder.transform.localPosition - new Vector3(0.8f,0,0),0.5f,0,
			true,EaseEffect.linear,0,false,false,EnableAllButtons);
	}
	
	public override void OnExitAnimationCompleted()
	{
		if(ButtonName == "BtnMenu" || ButtonName == "BtnRestart")
		{
			ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"2",null);
			
		}
	}
}
