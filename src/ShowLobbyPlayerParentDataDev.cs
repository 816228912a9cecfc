/*
 * View component that tells its ShowLobbyPlayerData child to show the hero in
 * GameData.SelectHeroSN, and passes close clicks on to a callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShowLobbyPlayerParentDataDev : MonoBehaviour
{
	public System.Action OnCloseButtonEvent;

	public ShowLobbyPlayerData m_aShowLobbyPlayerData;

	internal void ShowData()
	{
		m_aShowLobbyPlayerData.ShowData(Singleton<GameData>.Instance.SelectHeroSN);
	}

	public void OnCloseButton()
	{
		OnCloseButtonEvent?.Invoke();
	}
}
