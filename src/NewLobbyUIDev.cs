using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NewLobbyUIDev : MonoBehaviour
{
    public enum T_LobbyPage
    {
        E_Skill,
        E_Pet,
        E_Hero,
        E_Battle,
        E_Chengjiu,
        E_Task,
        E_Shop,
    }
    /// <summary>
    /// The lobby starts on the battle page.
    /// </summary>
    T_LobbyPage m_eLobbyPage = T_LobbyPage.E_Battle;
    public Action StartGameEvent;
    public List<MyToggle> m_ltToggles = new List<MyToggle>();
    public ToggleGroup m_aToggleGroup;
    public Text m_Tips;
    // Start is called before the first frame update
    void Start()
    {

        for (int i = 0; i < m_ltToggles.Count; i++)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// The start button's handler.
    /// </summary>
    public void OnStartGameButton()
    {
        StartGameEvent?.Invoke();
    }

    void OnSelectToggleIndex(int nIndex)
    {

    }
}
