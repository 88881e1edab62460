/*
 * Shows a sound toggle and mutes or unmutes the game through the "SoundEnable" preference, where a
 * stored 1 means muted. Back and Escape both play a click and load the screen named by
 * ScreenData.LASTSELECTEDSCREEN.
 */
using UnityEngine;

public class SettingScreenHandler : GUIItemsManager
{
   

    public GameObject _soundOn;
    public GameObject _soundOff;
    public OnTouch _SilderBtn;

    private void Start()
    {
        Init();
        // Applies the saved preference at once, so the volume and the toggle icons match it before
        // any tap.
        SoundEnable();
    }

    public override void OnSelectedEvent(GUIItem item)
    {
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;

        switch (item.name)
        {
            case "BtnBack":
                SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                // Concatenating with an empty string turns the enum into its name, such as
                // "GameArea", which is the form LoadScreen takes.
                _screenManager.LoadScreen(""+ScreenData.LASTSELECTEDSCREEN);
                break;

            case "BtnSoundOn":
                PlayerPrefs.SetInt("SoundEnable", 0);
                SoundEnable();
                break;

            case "BtnSoundOff":
                PlayerPrefs.SetInt("SoundEnable", 1);
                SoundEnable();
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
                SounndHandler.SH_Instance.PlayAudio(SounndHandler.SH_Instance._btnClick, true);
                _screenManager.LoadScreen(""+ScreenData.LASTSELECTEDSCREEN);
            }
        }
    }

    void SoundEnable()
    {
        // An unset key reads as 0, so sound starts on by default; only 1 mutes, by setting the
        // global listener volume to 0 and showing the off icon.
        if (PlayerPrefs.GetInt("SoundEnable") == 1)
        {
            AudioListener.volume =0;
          
            _soundOn.SetActive(false);
            _soundOff.SetActive(true);
        }
        else
        {
            AudioListener.volume = 1;

            _soundOn.SetActive(true);
            _soundOff.SetActive(false);
            
        }
    }

    public override void OnEntryAnimationCompleted()
    {
        _SilderBtn.OnEntryAnimComplete();
    }
}
