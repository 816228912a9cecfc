/*
 * Stores the current and drawn skills from SetData, then hands them to the view when the window
 * opens. Opening sends a pause command with 1 and Close sends one with -1, so the two pair up. A
 * pick or skip comes back through OnSelectEvent, which applies any pick and then closes.
 */
using System.Collections.Generic;

/// <summary>
/// The window of the brawl's skill swap. The battle waits while it is open; the pick goes to the
/// hero's skills.
/// </summary>
public class DaLuanDouSelectSkillUI : UILogicBase
{
    DaLuanDouSelectSkillDev m_UIDev;
    List<int> ltCurSkillSN;
    List<int> ltSkillSN;
    bool bKill;

    public override void Init()
    {
        base.Init();
        m_eLevel = E_UIWindow_Level.E_UIWindow_Level_PopUI;
        UI_PATH = "Prefer/UI/DaLuanDouSelectSkillUI";
    }

    public override void InitLoadSucceeObj()
    {
        base.InitLoadSucceeObj();
        m_UIDev = m_UIObj.GetComponent<DaLuanDouSelectSkillDev>();
        // Hooked once the prefab is loaded, before the view can raise it.
        m_UIDev.OnSelectEvent = OnSelectEvent;
    }

    public void SetData(List<int> _ltCurSkillSN, List<int> _ltSkillSN, bool _bKill)
    {
        ltCurSkillSN = _ltCurSkillSN;
        ltSkillSN = _ltSkillSN;
        bKill = _bKill;
    }

    public override void OnUIOpen()
    {
        base.OnUIOpen();
        // These are the values stored by SetData, so SetData has to be called before the window
        // opens.
        m_UIDev.SetData(ltCurSkillSN, ltSkillSN, bKill);
        Cmd_PauseGame aCmd = new Cmd_PauseGame();
        aCmd.nPause = 1;
        Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
    }

    void OnSelectEvent(List<int> ltSN)
    {
        if (null != ltSN)
            Singleton<PlayerManager>.Instance.PlayerControlCom.RefreshSkill(ltSN);
        Close();
    }

    public override void Close()
    {
        base.Close();
        Cmd_PauseGame aCmd = new Cmd_PauseGame();
        aCmd.nPause = -1;
        Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
    }
}
