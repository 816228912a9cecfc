/*
 * Pause window built from the PauseUI prefab that pauses the game while it is shown. Opening sends
 * Cmd_PauseGame with nPause 1 before filling the stats, and every Close sends nPause -1 after
 * base.Close. Resume only closes the window; restart closes it first and then calls
 * MainUI.OnRestButton, so m_aMainUI must be set before that button is used.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowPlayerDataUI : UILogicBase

{
	ShowPlayerData m_UIDev = null;

	internal MainUI m_aMainUI;

	public override void Open()
	{
        Debug.Log("ShowPlayerDataUI Open ");
		base.Open();
	}
	public override void Init()
	{
		base.Init();
		m_eLevel = E_UIWindow_Level.E_UIWindow_Level_MsgBox;
		UI_PATH = "Prefer/UI/PauseUI";
	}

	public override void InitLoadSucceeObj()
	{
		base.InitLoadSucceeObj();
		m_UIDev = m_UIObj.GetComponent<ShowPlayerData>();
		m_UIDev.OnRestButtonEvent = OnRestButtonEvent;
		m_UIDev.OnResumeButtonEvent = OnResumeButtonEvent;
		// The toggle visuals are synced once after the prefab loads, not on each open.
		m_UIDev.SetShakeButton();
		m_UIDev.SetSoundButton();
        Debug.Log("InitLoadSucceeObj done");
	}

	public override void OnUIOpen()
	{
		base.OnUIOpen();
        Cmd_PauseGame cmd_PauseGame = new Cmd_PauseGame();
        cmd_PauseGame.nPause = 1;
        Singleton<CommandManager>.Instance.VTriggerCommand(cmd_PauseGame);
        m_UIDev.ShowData();
	}

	private void OnResumeButtonEvent()
	{
		Close();
	}

	private void OnRestButtonEvent()
	{
		Close();
		m_aMainUI.OnRestButton();
	}
	public override void Close()
	{
        Debug.Log("ShowPlayerDataUI Close");
		base.Close();
        Cmd_PauseGame cmd_PauseGame = new Cmd_PauseGame();
        cmd_PauseGame.nPause = -1;
        Singleton<CommandManager>.Instance.VTriggerCommand(cmd_PauseGame);
	}
}
