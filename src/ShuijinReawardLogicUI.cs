/*
 * Window logic for the crystal reward popup. SetData stores the reward list, gold and headline
 * before the popup opens. OnUIOpen passes them to ShuijinReawardUI.Init, and the popup's return
 * button is forwarded to OnRestButtonEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShuijinReawardLogicUI : UILogicBase
{
    public Action OnRestButtonEvent;
    List<int> ltRandomSkill;
    int nGoldNum;
    string m_strTopText;
    public override void Init()
    {
        base.Init();
        m_eLevel = E_UIWindow_Level.E_UIWindow_Level_MsgBox;
        UI_PATH = "Prefer/UI/ShuijinReawardUI";
    }
    ShuijinReawardUI m_UIDev;
    public override void InitLoadSucceeObj()
    {
        base.InitLoadSucceeObj();
        m_UIDev = m_UIObj.GetComponent<ShuijinReawardUI>();
        m_UIDev.ReturnLobbyEvent = OnRestButton;
    }

    void OnRestButton()
    {
        if (null != OnRestButtonEvent)
            OnRestButtonEvent();
    }

    public override void OnUIOpen()
    {
        base.OnUIOpen();
        m_UIDev.Init(ltRandomSkill, nGoldNum, m_strTopText);
    }

    public void SetData(List<int> _ltRandomSkill,int _nGoldNum, string str = "")
    {
        m_strTopText = str;
        nGoldNum = _nGoldNum;
        ltRandomSkill = _ltRandomSkill;
    }

    /// <summary>
    /// Because the list is cleared here, a later open without SetData makes the popup roll a random
    /// reward.
    /// </summary>
    public override void Close()
    {
        base.Close();
        ltRandomSkill = null;
        m_strTopText = "";
    }

}
