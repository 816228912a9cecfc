using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby window: it opens the lobby prefab and handles the events of its view.
/// </summary>
public class NewLobbyUI : UILogicBase
{
    NewLobbyUIDev m_UIDev;
    ShowPauseInLobbyDataUI m_aSettingUI;
    ShowLobbyPlayerDataUI m_aHeroDataUI;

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
        m_UIDev.SettingEvent = OnSettingEvent;
        m_UIDev.HeroPageEvent = OnHeroPageEvent;
        m_UIDev.SelectModeEvent = OnSelectModeEvent;
        m_UIDev.SelectCopeSceneEvent = OnSelectCopeSceneEvent;
        OnSelectModeEvent((int)PublicConst.m_eCurSceneType);
    }

    /// <summary>
    /// Choosing a mode chooses its first cope scene.
    /// </summary>
    void OnSelectModeEvent(int nMode)
    {
        PublicConst.m_eCurSceneType = (T_CopeSceneType)nMode;
        OnSelectCopeSceneEvent(0);
    }

    /// <summary>
    /// Sets the cope scene the battle will use, by its place among the chosen mode's cope scenes.
    /// </summary>
    void OnSelectCopeSceneEvent(int nIndex)
    {
        List<CopeSceneData> ltCopeScene = Singleton<AllSkillData>.Instance.GetCopeSceneDataByType(PublicConst.m_eCurSceneType);
        if (nIndex >= ltCopeScene.Count)
        {
            return;
        }
        PublicConst.m_nCurCopeSceneIndex = nIndex;
        PublicConst.m_aCurCopeScene = ltCopeScene[nIndex];
        m_UIDev.ShowCopeScene(PublicConst.m_aCurCopeScene.name);
    }

    void OnSettingEvent()
    {
        if (null == m_aSettingUI)
        {
            m_aSettingUI = new ShowPauseInLobbyDataUI();
            m_aSettingUI.m_aLobbyUI = this;
            m_aSettingUI.Init();
        }
        m_aSettingUI.Open();
    }

    /// <summary>
    /// The hero page shows the selected hero's stats.
    /// </summary>
    void OnHeroPageEvent()
    {
        if (null == m_aHeroDataUI)
        {
            m_aHeroDataUI = new ShowLobbyPlayerDataUI();
            m_aHeroDataUI.Init();
        }
        m_aHeroDataUI.Open();
    }

    void OnStartGameEvent()
    {
        Singleton<UIManager>.Instance.OnOpenLoading(true);
        GameObject.Find("SceneLogic").GetComponent<LobbySceneLogic>().ChangeSceneLogic<MainGameSceneLogic>();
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
