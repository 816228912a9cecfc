/*
 * Controller for a menu-level window. It loads the TaFangSelectHero prefab and sends the view's
 * hero, skill and buff choices on to MainUI. Callers store data with SetHeroData or SetSkillData
 * before opening. Whichever of the two was called last sets bShowHero, and OnUIOpen uses that flag
 * to choose which panel to show. Opening triggers a Cmd_PauseGame with nPause 1, and Close
 * triggers one with -1.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using static MyTools;

#region 塔防选择英雄界面逻辑            
/// <summary>
/// 塔防选择英雄界面逻辑            
/// </summary>  

internal class TaFangSelectHeroLogicUI : UILogicBase
{
    TaFangSelectHeroDev m_UIDev;
    /// <summary>
    /// Must be assigned before any choice arrives. Otherwise the three forwarders throw a
    /// NullReferenceException.
    /// </summary>
    public MainUI m_aMainUI;

    public List<int> ltHeroSelectSN;
    List<int> ltSelectSkillSN;
    List<BuffDataBase> ltBuffDataBase;

    bool bShowHero;
    int nLayer;

    #region UI初始化            
    /// <summary>
    /// 脚本加载时初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        m_eLevel = E_UIWindow_Level.E_UIWindow_Level_Menu;
        UI_PATH = "Prefer/UI/TaFangSelectHero";
    }
    /// <summary>
    /// UI加载           
    /// </summary>
    public override void InitLoadSucceeObj()
    {
        base.InitLoadSucceeObj();
        //得到UI预设体上的UI脚本 m_UIDev
        m_UIDev = m_UIObj.GetComponent<TaFangSelectHeroDev>();
        m_UIDev.OnSelectEvent = OnSelectEvent;
        m_UIDev.OnSelectSkillEvent = OnSelectSkillEventFun;
        m_UIDev.SelectBuffCallBack = SelectBuffCallBackFun;
    }

    private void SelectBuffCallBackFun(int nHeroID, BuffDataBase aBuffData)
    {
        this.m_aMainUI.TaFangSelectBuffCallBackFun(nHeroID, aBuffData);
    }

    private void OnSelectSkillEventFun(int nHeroID, List<int> ltSkillSN)
    {
        this.m_aMainUI.TaFangOnSelectSkillEventFun(nHeroID, ltSkillSN);
    }

    private void OnSelectEvent(int nHeroSN)
    {
        this.m_aMainUI.TaFangOnSelectHero(nHeroSN);
    }

    public void SetHeroData(List<int> _ltSelectSN, int _nLayer)
    {
        this.bShowHero = true;
        // The caller's list is stored as-is, not copied, so later changes to it show up when the
        // window opens.
        this.ltHeroSelectSN = _ltSelectSN;
        this.nLayer = _nLayer;
    }

    public void SetSkillData(List<int> _ltSelectSkillSN, List<BuffDataBase> _ltBuffDataBase, int _nLayer)
    {
        this.bShowHero = false;
        this.ltSelectSkillSN = _ltSelectSkillSN;
        this.ltBuffDataBase = _ltBuffDataBase;
        this.nLayer = _nLayer;
    }
    #endregion
    #region 生命周期            
    /// <summary>
    /// 界面打开时            
    /// </summary>
    public override void OnUIOpen()
    {
        base.OnUIOpen();

        Debug.Log("TaFangSelectHeroLogicUI Open");

        // If neither setter has run, bShowHero is false and the skill panel opens with null lists.
        if (bShowHero)
        {
            m_UIDev.ShowHero(ltHeroSelectSN, nLayer);
        }
        else
        {
            m_UIDev.ShowSkill(ltSelectSkillSN, ltBuffDataBase, nLayer);
        }

        //暂停游戏
        Cmd_PauseGame aCmd_PauseGame = new Cmd_PauseGame();
        // 1 pauses the game here, and Close sends -1 to resume it.
        aCmd_PauseGame.nPause = 1;
        Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_PauseGame);
    }

    public override void Close()
    {
        // Resume is sent after base.Close, whether or not OnUIOpen ran before.
        base.Close();

        //恢复游戏
        Cmd_PauseGame aCmd_PauseGame = new Cmd_PauseGame();
        aCmd_PauseGame.nPause = -1;
        Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_PauseGame);
    }
    #endregion
}

#endregion
