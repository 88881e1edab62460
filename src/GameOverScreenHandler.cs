/*
 * Runs the game-over screen. On Start it adds the run to the mission totals, banks the run's coins
 * and any objective reward, records the best score, and counts each figure up on screen in a
 * staggered sequence. If the active objective is complete, or the player pays to skip it, the
 * objective panel slides out, the mission index advances and the panel slides back. Buttons and
 * Escape are blocked during this swap. ScreenData.LASTSELECTEDSCREEN decides whether this is a
 * fresh arrival from gameplay; coming back from the shop or settings skips the crediting, the
 * mission totals and the animations.
 */
using UnityEngine;
using RTS;


public class GameOverScreenHandler : GUIItemsManager {
	
	public GameObject _objectiveHolder;
	public GameObject _stamp;
	public GameObject _skipBtn;
	public GUIText _travelDistanceText;
	public GUIText _closeCallCountText;
	public GUIText _sessionCoinText;
	public GUIText _scoerText;
	public GUIText _bestScoreText;
	public GUIText _totalCoinText;
	public GUIText _rewardText;
	
	private int miPreviousBestScore;
	private int miCoinsTillLastGame;
	private int miTotalCoins;
	private int miCoinsPerGame;
	private int miRewardAmount;
	private Vector3 mVec3ObjectiveHolderStartPosition;
	private bool mbDisableEscapeBtn;
	
	/// <summary>
	/// This is the start delay for the first count-up, and each later one starts 0.25 seconds after
	/// the one before. DonotPlayAnimation sets it to zero, and InAnim reads zero as animations
	/// skipped.
	/// </summary>
	private float mfDelay = 1.0f;
	private float mfAnimTime = 0.5f;

	public GameObject btnLeaderboard;
	public GameObject btnRate;

	// Use this for initialization
	void Start () {
	
		Init();
		 
		ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Activate;
		
		
		mVec3ObjectiveHolderStartPosition = _objectiveHolder.GetComponent<MenuItemEntryAnim>()._EndPos;
		SetObjectiveData();
		
		StoreValuesForDisplay();
		
		DisplayInfoText();
		
		// Arriving from the shop or settings shows the final values at once instead of counting
		// them up again.
		if(ScreenData.LASTSELECTEDSCREEN != GameScreen.GameArea)
		{
			DonotPlayAnimation();
		}
		
		MissionsHandler.MH_Instance.DisableSkipBtn(_skipBtn,_rewardText);
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Send_Score,string.Empty+ScoreHandler.SH_Instance.FinalScore(),null);


		if(ExternalInterfaceHandler.Instance.BuildType == eEXTERNAL_Build_Type.Custom)
		{
			btnLeaderboard.SetActive(false);
			btnRate.SetActive(false);
		}

			// The Custom-build hiding is applied again 0.2 seconds later in CustomConditions. Free
			// and Premium change nothing there.
			Invoke("CustomConditions",0.2f);


	}

	void CustomConditions()
	{

		
		switch(ExternalInterfaceHandler.Instance.BuildType)
		{
			case eEXTERNAL_Build_Type.Free:
				
				break;

			case eEXTERNAL_Build_Type.Premium:
				
				break;
			case eEXTERNAL_Build_Type.Custom:
				
				btnLeaderboard.SetActive(false);
				btnRate.SetActive(false);

				break;
			
		}
	}


	public override void OnSelectedEvent(GUIItem item)
	{
		// Any tap, settled or not, first finishes the count-ups, so the shown numbers are final.
		DonotPlayAnimation();

		if(meState==eGUI_ITEMS_MANAGER_STATE.Settled)
		{
			switch(item.name)
			{
				case "BtnMenu":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						GameManager.GM_Instance.OnGameRestart();
						_screenManager.LoadScreen("MainMenu");
						break;

				case "BtnRestart":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						// Marks the next arrival here as fresh from gameplay, so the following
						// game-over credits coins and counts up.
						ScreenData.LASTSELECTEDSCREEN = GameScreen.GameArea;
						GameManager.GM_Instance.OnGameRetry();
						_screenManager.LoadScreen("GameArea");
						break;
				
				case "BtnCoinBuy":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						// Leaving for the shop or settings sets GameOver, so coming back does not
						// credit coins or add mission totals a second time.
						ScreenData.LASTSELECTEDSCREEN = GameScreen.GameOver;
						_screenManager.LoadScreen("ShopPage");
						break;
				
				case "BtnSetting":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						ScreenData.LASTSELECTEDSCREEN = GameScreen.GameOver;
						_screenManager.LoadScreen("SettingPage");
						break;

				case "BtnSkipObjective":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						// Skipping costs _objectiveSkipAmount coins. A player who is short is sent
						// to the shop instead.
						if(ScoreHandler.SH_Instance.TotalGameCoin>=PlayerData._objectiveSkipAmount)
						{
							ScoreHandler.SH_Instance.OnPurchase(PlayerData._objectiveSkipAmount);
							_totalCoinText.text = string.Empty+ScoreHandler.SH_Instance.TotalGameCoin;

							// The skip swaps the objective with no stamp and no coin count-up,
							// because the coin text was just set directly.
							ChangeMission(0,false);
						}
						else
						{
							ScreenData.LASTSELECTEDSCREEN = GameScreen.GameOver;
							_screenManager.LoadScreen("ShopPage");
						}
						MissionsHandler.MH_Instance.DisableSkipBtn(_skipBtn,_rewardText);
						break;
				case "BtnMoreGames":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						break;
				

				case "BtnRate":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.DirectRateApplication,string.Empty,new ExternalInterfaceHandler.ReceivedCallBack(ExternalCallback));
						break;

				case "BtnLeaderboard":
						SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
						ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Score,string.Empty,new ExternalInterfaceHandler.ReceivedCallBack(ExternalCallback));
						break;

			}
		}
	}

	void ExternalCallback(eEXTERNAL_REQ_TYPE reqType,string requestedId, string receivedStatus)
	{
	}
	void Update()
	{
		
		// Escape acts like the menu button, but not while a mission swap has set the flag.
		if(Input.GetKeyDown(KeyCode.Escape) && meState == eGUI_ITEMS_MANAGER_STATE.Settled && !mbDisableEscapeBtn)
		{
			SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick,true);
			GameManager.GM_Instance.OnGameRestart();
			_screenManager.LoadScreen("MainMenu");
		}
	}
	
	/// <summary>
	/// The coin total is read before crediting, so the total count-up can start from it. For
	/// example, 1200 coins plus 80 earned plus a 500 objective reward count up to 1780.
	/// </summary>
	void StoreValuesForDisplay()
	{
		miCoinsTillLastGame = ScoreHandler.SH_Instance.TotalGameCoin;
		miPreviousBestScore = ScoreHandler.SH_Instance.BestScore;
		ScoreHandler.SH_Instance.BestScore = ScoreHandler.SH_Instance.FinalScore();
		miCoinsPerGame = ScoreHandler.SH_Instance.CoinsPerGame();
		
		if(MissionsHandler.MH_Instance.CheckForObjectiveComplete(MissionsHandler.MH_Instance.CurrentActiveMission))
		{
			miRewardAmount = 500;
		}
		
		
		
		// Only a fresh game-over credits coins, so coming back from another screen cannot pay
		// twice.
		if(ScreenData.LASTSELECTEDSCREEN==GameScreen.GameArea)
		{
			TotalGameCoin();
		}
		miTotalCoins = ScoreHandler.SH_Instance.TotalGameCoin;
		
	}
	
	void DisplayInfoText()
	{
		_travelDistanceText.text = string.Empty+ScoreHandler.SH_Instance.TotalDistanceTravel;
		_closeCallCountText.text = string.Empty+ScoreHandler.SH_Instance.CloseCalls;
		_scoerText.text = string.Empty+0;
		_sessionCoinText.text = string.Empty+0;
		_bestScoreText.text = string.Empty+miPreviousBestScore;
		_totalCoinText.text = string.Empty+miCoinsTillLastGame;
		TextAnimation();
	}
	
	void TextAnimation()
	{
		ScoreHandler sh = ScoreHandler.SH_Instance;
		
		// The timing is staggered from an mfDelay of 1.0. With a new best, score starts at 1.0,
		// best at 1.25, session coins at 1.5, total at 1.75 and the mission change at 2.0. Without
		// a new best, everything after score starts 0.25 earlier.
		Animations.IntValueUpdater(_scoerText.gameObject,0,sh.FinalScore(),mfAnimTime,mfDelay);
		
		
		mfDelay += 0.25f;
		if(miPreviousBestScore < sh.BestScore)
		{
			Animations.IntValueUpdater(_bestScoreText.gameObject,0,sh.BestScore,mfAnimTime,mfDelay);
			mfDelay += 0.25f;
		}
		
		Animations.IntValueUpdater(_sessionCoinText.gameObject,0,miCoinsPerGame,mfAnimTime,mfDelay);
		mfDelay += 0.25f;
		
		Animations.IntValueUpdater(_totalCoinText.gameObject,miCoinsTillLastGame,miTotalCoins,mfAnimTime,mfDelay);
		mfDelay += 0.25f;
		
		if(MissionsHandler.MH_Instance.CheckForObjectiveComplete(MissionsHandler.MH_Instance.CurrentActiveMission))
		{
			ChangeMission(mfDelay);
		}
	}
	
	void ChangeMission(float delay=0,bool textAnim = true)
	{
		DisableAllButtons();
		mbDisableEscapeBtn = true;
		OutAnim(delay,textAnim);
	}
	
	void OutAnim(float delay = 0,bool textAnim = true)
	{
		if(textAnim)
		{
			// The stamp pops in, then the total count-up runs from the credited total to the
			// current coin balance.
			Animations.Scale(_stamp,Vector3.zero,new Vector3(0.5f,0.5f,1),mfAnimTime,delay,EaseEffect.easeOutElastic);
			delay+=0.25f;
			
			
			Animations.IntValueUpdater(_totalCoinText.gameObject,miTotalCoins,ScoreHandler.SH_Instance.TotalGameCoin,mfAnimTime,mfDelay);
			delay += 0.25f;
		}
		 
		// Slides the panel 0.8 to the right and hands over to InAnim when the move ends.
		Animations.Move(_objectiveHolder,mVec3ObjectiveHolderStartPosition,mVec3ObjectiveHolderStartPosition + new Vector3(0.8f,0,0),mfAnimTime,delay,true,
		                EaseEffect.linear,0,false,false,InAnim);
	}
	
	void InAnim()
	{
		_stamp.transform.localScale = Vector3.zero;
		MissionsHandler.MH_Instance.CurrentActiveMission++;
		
		MissionsHandler.MH_Instance.DisableSkipBtn(_skipBtn,_rewardText);
		// A zero mfDelay means the animations were skipped, so the panel snaps back and input
		// returns at once instead of sliding.
		if(mfDelay>0)
		{
			Animations.Move(_objectiveHolder,_objectiveHolder.transform.localPosition,_objectiveHolder.transform.localPosition - new Vector3(0.8f,0,0),mfAnimTime,0,
				true,EaseEffect.linear,0,false,false,()=>{EnableAllButtons();mbDisableEscapeBtn = false;});
		}
		else
		{
			EnableAllButtons();
			mbDisableEscapeBtn = false;
			_objectiveHolder.transform.localPosition = _objectiveHolder.transform.localPosition - new Vector3(0.8f,0,0);
			
		}
	}
	
	void SetObjectiveData()
	{
		// Run totals feed the mission counters only on a fresh game-over and while the mission
		// index is below 44. Each bike's play count rises on every counted run.
		if(ScreenData.LASTSELECTEDSCREEN == GameScreen.GameArea && MissionsHandler.MH_Instance.CurrentActiveMission<44)
		{
			MissionsHandler.MH_Instance.TotalCloseCall += ScoreHandler.SH_Instance.CloseCalls;
			MissionsHandler.MH_Instance.TotalDistanceTravel += ScoreHandler.SH_Instance.TotalDistanceTravel;
			MissionsHandler.MH_Instance.TotalPlayCount++;
			MissionsHandler.MH_Instance.TotalPlayCountBlitzer++;
			MissionsHandler.MH_Instance.TotalPlayCountRoadster++;
			MissionsHandler.MH_Instance.TotalPlayCountBeamer++;
		}
	}
	
	void DonotPlayAnimation()
	{
		// Stops each running count-up, stamp and panel animation. mfDelay is then set to zero to
		// mark the screen as not animating for InAnim.
		Animations.StopAnimationWithCompletion(_scoerText.gameObject);
		Animations.StopAnimationWithCompletion(_bestScoreText.gameObject);
		Animations.StopAnimationWithCompletion(_sessionCoinText.gameObject);
		Animations.StopAnimationWithCompletion(_totalCoinText.gameObject);
		Animations.StopAnimationWithCompletion(_stamp);
		Animations.StopAnimationWithCompletion(_totalCoinText.gameObject);
		Animations.StopAnimationWithCompletion(_objectiveHolder);
		mfDelay = 0;
			
	}
	
	void TotalGameCoin()
	{

		
		ScoreHandler.SH_Instance.TotalGameCoin+=miCoinsPerGame+miRewardAmount;
		
		
	}

	public override void OnExitAnimationCompleted()
	{
		// A full-screen ad is requested once the screen's exit animation completes.
		ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_FullScreen_Ads,"3",null);
		
	}
}
