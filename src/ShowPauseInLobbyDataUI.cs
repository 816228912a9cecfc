/*
 * Lobby pause window of message-box level built from the PauseInLobbyUI prefab; once loaded, it
 * hooks the close callback and syncs the shake, sound and joystick toggles to GameData before they
 * are first shown.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowPauseInLobbyDataUI : UILogicBase

{
	ShowPauseInLobbyData m_UIDev = null;

	internal NewLobbyUI m_aLobbyUI;

	public override void Init()
	{
		base.Init();
		m_eLevel = E_UIWindow_Level.E_UIWindow_Level_MsgBox;
		UI_PATH = "Prefer/UI/PauseInLobbyUI";
	}

	public override void InitLoadSucceeObj()
	{
		base.InitLoadSucceeObj();
		m_UIDev = m_UIObj.GetComponent<ShowPauseInLobbyData>();
		m_UIDev.OnCloseButtonEvent = OnCloseButtonEvent;
		m_UIDev.SetShakeButton();
		m_UIDev.SetSoundButton();
		m_UIDev.SetJoyStrickButton();
	}

	public override void OnUIOpen()
	{
		base.OnUIOpen();
	}

	public override void Close()
	{
		base.Close();
	}

	private void OnCloseButtonEvent()
	{
		Close();
	}
}
