/*
 * Runs the in-game screen. On start it records GameArea as the last screen, enables the game
 * instance and turns off background full-screen ads. The pause button and the Escape key both
 * pause the game and then load the GamePause screen. The end of the entry animation shows the
 * bottom banner ad, and the end of the exit animation shows the top one.
 */
using UnityEngine;

public class GamePlayScreenHandler : GUIItemsManager
{
    private void Start()
    {
        Init();
        // The settings and shop back buttons load the screen named by this value, so they lead
        // back to the game area.
        ScreenData.LASTSELECTEDSCREEN = GameScreen.GameArea;
        GameManager.GM_Instance.EnableGameInstance();
        ExternalInterfaceHandler.Instance.ExternalBackGroundAds = eEXTERNAL_BackGround_FullAds.Deactivate;
      
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;

        switch (item.name)
        {
            case "BtnPause":
                GameManager.GM_Instance.OnGamePause();
                _screenManager.LoadScreen("GamePause");
                break;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
                return;
            {
                GameManager.GM_Instance.OnGamePause(); 
                _screenManager.LoadScreen("GamePause");
            }
        }
    }

    public override void OnEntryAnimationCompleted()
    {
        Debug.Log("Show Bottom Banner Ads....");
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Bottom_Ads, string.Empty, null);
    }

    public override void OnExitAnimationCompleted()
    {
        Debug.Log("Show Top Banner Ads....");      
        ExternalInterfaceHandler.Instance.SendRequest(eEXTERNAL_REQ_TYPE.Show_Banner_Top_Ads, string.Empty, null); 
    }
}
