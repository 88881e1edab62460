/*
 * Turns a selection in a scrolling, paging item list into loading a level-area screen. Start runs
 * the inherited scroll setup and looks up the ScreenManager object by name. When an item is chosen
 * while the list is settled, OnSelectedEvent closes the inherited screen manager and then asks the
 * ScreenManager component to load a screen named after the item.
 */
using UnityEngine;

public class Scrolling : ScrollAndPaging {
    /// <summary>
    /// Found by name in Start and read only in OnSelectedEvent, so a selection before Start has run
    /// would find it unset.
    /// </summary>
    GameObject _screenManagerObj;
    void Awake() {

    }

    // Use this for initialization
    void Start() {
        // Base scroll setup runs before the lookup; nothing in Start depends on the lookup result.
        InitScroll();
        _screenManagerObj = GameObject.Find("ScreenManager");

    }

    public void OnSubScreenSelectedEvent(GUIItem item) {
        Debug.Log(item.name + "here");
        if (meState != eGUI_ITEMS_MANAGER_STATE.Settled)
            return;

    }

    /// <summary>
    /// Selections are ignored while the list is not in the Settled state or while the inherited
    /// _screenManager is null.
    /// </summary>
    public override void OnSelectedEvent(GUIItem item) {
        if (meState==eGUI_ITEMS_MANAGER_STATE.Settled){
            if(_screenManager != null){
                // An item named "LevelArea3", for example, logs "LevelArea3", closes the current
                // manager, then loads screen "LevelArea3"; any other name does nothing.
                if (item.name == "LevelArea1"){
                    Debug.Log("LevelArea1");
                    _screenManager.closeScreenManager();
                    _screenManagerObj.GetComponent<ScreenManager>().LoadScreen("LevelArea1");
                } 
                else if (item.name == "LevelArea2"){
                    Debug.Log("LevelArea2");
                    _screenManager.closeScreenManager();
                    _screenManagerObj.GetComponent<ScreenManager>().LoadScreen("LevelArea2");
                }
                else if (item.name == "LevelArea3"){
                    Debug.Log("LevelArea3");
                    _screenManager.closeScreenManager();
                    _screenManagerObj.GetComponent<ScreenManager>().LoadScreen("LevelArea3");
                }
                else if (item.name == "LevelArea4"){
                    Debug.Log("LevelArea4");
                    _screenManager.closeScreenManager();
                    _screenManagerObj.GetComponent<ScreenManager>().LoadScreen("LevelArea4");
                }
                else if (item.name == "LevelArea5"){
                    Debug.Log("LevelArea5");
                    _screenManager.closeScreenManager();
                    _screenManagerObj.GetComponent<ScreenManager>().LoadScreen("LevelArea5");
                }
                else if (item.name == "LevelArea6"){
                    Debug.Log("LevelArea6");
                    _screenManager.closeScreenManager();
                    _screenManagerObj.GetComponent<ScreenManager>().LoadScreen("LevelArea6");
                }
                
            }
        }
    }
}
