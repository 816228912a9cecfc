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
    public Action SettingEvent;
    public Action<int> SelectModeEvent;
    public Action<int> SelectCopeSceneEvent;
    public Action HeroPageEvent;
    public List<MyToggle> m_ltToggles = new List<MyToggle>();
    public ToggleGroup m_aToggleGroup;
    public Text m_Tips;
    public Text m_aCopeSceneText;
    public Transform m_aChengJiuParent;
    List<ChengJiuItemCom> m_ltChengJiuItem = new List<ChengJiuItemCom>();
    // Start is called before the first frame update
    void Start()
    {

        for (int i = 0; i < m_ltToggles.Count; i++)
        {
            int nIndex = i;
            m_ltToggles[i].onValueChanged.AddListener(bOn =>
            {
                if (bOn)
                {
                    OnSelectToggleIndex(nIndex);
                }
            });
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

    public void OnSettingButton()
    {
        SettingEvent?.Invoke();
    }

    /// <summary>
    /// The battle page's mode buttons pass the T_CopeSceneType value.
    /// </summary>
    public void OnSelectModeButton(int nMode)
    {
        SelectModeEvent?.Invoke(nMode);
    }

    public void OnSelectCopeSceneButton(int nIndex)
    {
        SelectCopeSceneEvent?.Invoke(nIndex);
    }

    public void ShowCopeScene(string strName)
    {
        m_aCopeSceneText.text = strName;
    }

    /// <summary>
    /// Shows the page of the toggle that was turned on, and hides the others.
    /// </summary>
    void OnSelectToggleIndex(int nIndex)
    {
        m_eLobbyPage = m_ltToggles[nIndex].m_eLobbyPage;
        for (int i = 0; i < m_ltToggles.Count; i++)
        {
            m_ltToggles[i].m_aPage.SetActive(i == nIndex);
        }
        if (m_eLobbyPage == T_LobbyPage.E_Chengjiu)
        {
            ShowChengJiu();
        }
        else if (m_eLobbyPage == T_LobbyPage.E_Hero)
        {
            HeroPageEvent?.Invoke();
        }
    }

    /// <summary>
    /// Lists every achievement of the table in its sort order, the first time; later times redraw
    /// them from the save.
    /// </summary>
    void ShowChengJiu()
    {
        if (m_ltChengJiuItem.Count > 0)
        {
            m_ltChengJiuItem.ForEach(a => a.RefreshChengJiuStata());
            return;
        }
        SimpleJSON.JSONNode aAllChengJiu = Singleton<AllSkillData>.Instance.m_aAllChengJiuData;
        List<SimpleJSON.JSONNode> ltChengJiu = new List<SimpleJSON.JSONNode>();
        for (int i = 0; i < aAllChengJiu.Count; i++)
        {
            ltChengJiu.Add(aAllChengJiu[i]);
        }
        ltChengJiu.Sort((a, b) => int.Parse(a["sortnum"].Value).CompareTo(int.Parse(b["sortnum"].Value)));
        foreach (SimpleJSON.JSONNode a in ltChengJiu)
        {
            GameObject aItem = Singleton<ResouceLoadManager>.Instance.LoadObj("Prefer/UI/ChengJiuItem");
            aItem.name = "ChengJiu" + a["nSN"].Value;
            aItem.transform.SetParent(m_aChengJiuParent, false);
            ChengJiuItemCom aItemCom = aItem.GetComponent<ChengJiuItemCom>();
            aItemCom.SetData(int.Parse(a["nSN"].Value));
            m_ltChengJiuItem.Add(aItemCom);
        }
    }
}
