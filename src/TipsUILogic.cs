/*
 * Tip window logic at the loading window level. It subscribes to the centre-tip and
 * achievement-tip commands and forwards each command's text to the TipsUIDev on the loaded prefab.
 */
using UnityEngine;

public class TipsUILogic : UILogicBase
{
    public override void Init()
    {
        base.Init();
        m_eLevel = E_UIWindow_Level.E_UIWindow_Level_Loading;
        UI_PATH = "Prefer/UI/TipsUI";
    }

    /// <summary>
    /// Each listener added here is removed in RemoveListener with the same handler and command
    /// type.
    /// </summary>
    protected override void AddListener()
    {
        base.AddListener();
        Singleton<CommandManager>.Instance.VAddListener(OnHandle_MidTips, CommandType.CmdType_MidTips);
        Singleton<CommandManager>.Instance.VAddListener(OnHandle_ChengJiuTips, CommandType.CmdType_ChengJiuTips);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Singleton<CommandManager>.Instance.VRemoveListener(OnHandle_MidTips, CommandType.CmdType_MidTips);
        Singleton<CommandManager>.Instance.VRemoveListener(OnHandle_ChengJiuTips, CommandType.CmdType_ChengJiuTips);
    }

    void OnHandle_ChengJiuTips(IEngineCommandData cmd)
    {
        Cmd_ChengJiuTips realCmd = cmd as Cmd_ChengJiuTips;
        // Commands that arrive before the prefab has loaded are dropped.
        if(null!=m_UIDev)
        {
            m_UIDev.ShowChengJiuTips(realCmd.str);
        }
    }

    void OnHandle_MidTips(IEngineCommandData cmd)
    {
        Cmd_MidTips realCmd = cmd as Cmd_MidTips;
        if (null != m_UIDev)
        {
            m_UIDev.ShowMidTips(realCmd.str);
        }
    }

    TipsUIDev m_UIDev;
    public override void InitLoadSucceeObj()
    {
        base.InitLoadSucceeObj();
        m_UIDev = m_UIObj.GetComponent<TipsUIDev>();
    }
    public override void OnUIOpen()
    {
        base.OnUIOpen();
    }
}
