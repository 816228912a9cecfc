using UnityEngine;

/// <summary>
/// The lobby window: it opens the lobby prefab and handles the events of its view.
/// </summary>
public class NewLobbyUI : UILogicBase
{
    NewLobbyUIDev m_UIDev;

    public override void Init()
    {
        base.Init();
        m_eLevel = E_UIWindow_Level.E_UIWindow_Level_Menu;
        UI_PATH = "Prefer/UI/NewLobbyUI";
    }

    public override void InitLoadSucceeObj()
    {
        base.InitLoadSucceeObj();
        m_UIDev = m_UIObj.GetComponent<NewLobbyUIDev>();
        m_UIDev.StartGameEvent = OnStartGameEvent;
    }

    void OnStartGameEvent()
    {
        Debug.Log("StartGame " + PublicConst.m_eCurSceneType + " " + PublicConst.m_nCurCopeSceneIndex);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
