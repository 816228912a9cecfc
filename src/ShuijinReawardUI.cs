/*
 * Shows a crystal reward, using a ShowVictoryUI as its item list. Init either takes a supplied
 * reward list and only counts it for display, or, given a null list, rolls fifteen random rewards,
 * grants them and displays them. On both paths the SN-to-count map is rebuilt and handed to
 * ShowVictoryUI.SetData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShuijinReawardUI : MonoBehaviour
{
    List<int> ltRandomSkill = new List<int>();
    public GameObject m_aBaoxiang;
    public ShowVictoryUI m_aShowVictoryUI;
    public Action ReturnLobbyEvent;
    /// <summary>
    /// Maps SN to count. A gold entry holds nGoldNum for each time gold appears in the list; other
    /// entries hold one per appearance.
    /// </summary>
    public Dictionary<int, int> m_amapItemData = new Dictionary<int, int>();
    int nGoldNum;
    public Text m_aTopText;
    public void ShowShowVictoryUI()
    {
        m_aBaoxiang.SetActive(false);
        m_aShowVictoryUI.m_aADButton.m_eType = SlotType.E_suijin;
        m_aShowVictoryUI.gameObject.SetActive(true);
        m_aShowVictoryUI.SetTopText(StringData.shuijin_7);
        m_aShowVictoryUI.SetData(m_amapItemData);
    }

    public void OnCloseShuijinReaward()
    {
        m_aShowVictoryUI.gameObject.SetActive(false);
        gameObject.SetActive(false);
        if (null != ReturnLobbyEvent)
            ReturnLobbyEvent();
    }

    /// <summary>
    /// Gold comes from MyTools.GetRandomGold, using the next layer number and the config scales,
    /// and is multiplied by nDabaobeiGoldScale. GetRandomReaward receives the gold by ref, so the
    /// map and the grant use whatever value it leaves.
    /// </summary>
    public void RandomSkill()
    {
        if (null != ltRandomSkill)
            ltRandomSkill.Clear();
        int nNum = 15;
        nGoldNum = MyTools.GetRandomGold(PublicConst.m_nCurCopeSceneIndex+1, Singleton<AllSkillData>.Instance.m_aConfigData.nGoldScale, Singleton<AllSkillData>.Instance.m_aConfigData.fRandomGold);
        nGoldNum = nGoldNum * Singleton<AllSkillData>.Instance.m_aConfigData.nDabaobeiGoldScale;
        ltRandomSkill = MyTools.GetRandomReaward(nNum, Singleton<AllSkillData>.Instance.m_aConfigData.ltShuijinRandomSkillWeight, Singleton<AllSkillData>.Instance.m_aConfigData.ltShuijinRandomPetWeight, ref nGoldNum);
        AddReawardData();
    }

    /// <summary>
    /// First counts the list into the map, then grants each list entry once. Missiles, gold and
    /// hero fragments use their own adders; anything else is added as a skill or pet upgrade. Each
    /// gold entry grants the full nGoldNum, so [gold, gold, X] with 100 gold maps to {gold:200,
    /// X:1} and adds gold twice.
    /// </summary>
    void AddReawardData()
    {
        m_amapItemData.Clear();
        for (int i = 0; i < ltRandomSkill.Count; i++)
        {
            if (!m_amapItemData.ContainsKey(ltRandomSkill[i]))
            {
                m_amapItemData.Add(ltRandomSkill[i], 0);
            }
            if (ltRandomSkill[i] == (int)T_ItemType.E_Gold)
            {
                m_amapItemData[ltRandomSkill[i]] += nGoldNum;
            }
            else
            {
                m_amapItemData[ltRandomSkill[i]] += 1;
            }
        }
        foreach (int nSN in ltRandomSkill)
        {
            if (nSN == (int)T_ItemType.E_Daodan)
            {
                Singleton<GameData>.Instance.AddDaodanKa(1);
            }
            else if (nSN == (int)T_ItemType.E_Gold)
            {
                Singleton<GameData>.Instance.AddGoldNum(nGoldNum);
            }
            else if (nSN == (int)T_ItemType.E_HeroDebris)
            {
                Singleton<GameData>.Instance.AddHeroDebrisNum(1);
            }
            else
            {
                Singleton<GameData>.Instance.AddSkillOrPerUp(nSN, 1);
            }
        }
    }

    /// <summary>
    /// A null list means no reward was supplied: a random one is rolled and granted, and the
    /// headline is forced to shuijin_7. A supplied list is only counted for display, with gold
    /// counted per entry as in AddReawardData.
    /// </summary>
    internal void Init(List<int> _ltRandomSkill,int _nGold,string strTop)
    {
        ltRandomSkill = _ltRandomSkill;
        m_aBaoxiang.SetActive(true);
        nGoldNum = _nGold;
        m_aShowVictoryUI.ReturnLobbyEvent = OnReturnLobbyEvent;
        if (null == ltRandomSkill)
        {
            strTop = StringData.shuijin_7;
            RandomSkill();
        }
        else
        {
            m_amapItemData.Clear();
            for (int i = 0; i < ltRandomSkill.Count; i++)
            {
                if (!m_amapItemData.ContainsKey(ltRandomSkill[i]))
                {
                    m_amapItemData.Add(ltRandomSkill[i], 0);
                }
                if(ltRandomSkill[i]== (int)T_ItemType.E_Gold)
                {
                    m_amapItemData[ltRandomSkill[i]] += nGoldNum;
                }
                else
                {
                    m_amapItemData[ltRandomSkill[i]] += 1;
                }
            }
        }
        m_aTopText.text = strTop;



        // The chest is skipped and the item list is shown straight away.
        m_aBaoxiang.SetActive(false);
        m_aShowVictoryUI.gameObject.SetActive(true);
        m_aShowVictoryUI.SetTopText(strTop);
        m_aShowVictoryUI.SetData(m_amapItemData);
    }

    private void OnReturnLobbyEvent()
    {
        if (null != ReturnLobbyEvent)
            ReturnLobbyEvent();
    }
}
