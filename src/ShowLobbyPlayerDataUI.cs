/*
 * Shows a message-box-level window from the ShowHeroDataUI prefab that refills the hero stats each
 * time it opens, and closes itself when its view reports a close click.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowLobbyPlayerDataUI : UILogicBase

{
	ShowLobbyPlayerParentDataDev m_UIDev = null;

	internal MainUI m_aMainUI;

	public override void Init()
	{
		base.Init();
		m_eLevel = E_UIWindow_Level.E_UIWindow_Level_MsgBox;
		UI_PATH = "Prefer/UI/ShowHeroDataUI";
	}

	public override void InitLoadSucceeObj()
	{
		base.InitLoadSucceeObj();
		m_UIDev = m_UIObj.GetComponent<ShowLobbyPlayerParentDataDev>();
		m_UIDev.OnCloseButtonEvent = OnCloseButtonEvent;
	}

	public override void OnUIOpen()
	{
		base.OnUIOpen();
		m_UIDev.ShowData();
	}

	private void OnCloseButtonEvent()
	{
		Close();
	}
}
