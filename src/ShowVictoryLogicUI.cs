/*
 * End-of-run screen from the EndUI prefab. Callers set bVictory, nLayer and the reward fields
 * before opening, and OnUIOpen shows either the victory view, with gold, ranking, bRealV, layer
 * and the player's map item data, or the death view, with only the layer. Returning to the lobby
 * closes the window and then calls MainUI.OnRestButton.
 */
using UnityEngine;
using UnityEngine.UI;
public class ShowVictoryLogicUI : UILogicBase

{
	ShowVictoryUI m_UIDev = null;
	public MainUI m_aMainUI;

	public int nLayer;
	public bool bVictory;
	public int nPaiMing;
	internal int nGoldNum;
	public bool bRealV;

	public override void Init()
	{
		base.Init();
		m_eLevel = E_UIWindow_Level.E_UIWindow_Level_Menu;
		UI_PATH = "Prefer/UI/EndUI";
	}

	public override void InitLoadSucceeObj()
	{
		base.InitLoadSucceeObj();
		m_UIDev = m_UIObj.GetComponent<ShowVictoryUI>();
		m_UIDev.ReturnLobbyEvent=OnRestButton;
	}

	public override void OnUIOpen()
	{
		base.OnUIOpen();

		if (bVictory)
		{
			m_UIDev.DoShowPlayerVictory(nGoldNum, nPaiMing, bRealV, nLayer, Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);
		}
		else
		{
			m_UIDev.DoShowPlayerDie(nLayer);
		}
	}
	private void OnRestButton()
	{
		Close();
		m_aMainUI.OnRestButton();
	}
	public override void Close()
	{
		base.Close();
	}
}
