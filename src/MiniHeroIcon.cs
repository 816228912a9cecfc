/*
 * Shows one AI hero in a selectable list. SetData finds the hero by ID, takes its icon from the
 * hero JSON keyed by its nSN, and shows its random buff count against the configured TaFang total.
 * A click reports this icon's nIndex and hero ID through OnSeclectEvent, and SetSelect enlarges
 * and highlights the chosen icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MiniHeroIcon : MonoBehaviour
{
    public Action<int, int> OnSeclectEvent;
    public Image m_aIcon;
    public GameObject m_aSelectObj;
    public Text m_aBuffNumText;

    public int nIndex;
    int m_nId;

    public void SetData(int nId)
    {
        m_nId = nId;
        PlayerControl aPlayer = Singleton<PlayerManager>.Instance.GetAIPlayerControl(nId);

        SimpleJSON.JSONNode aHeroAllData = Singleton<AllSkillData>.Instance.m_aAllHeroData[aPlayer.nSN.ToString()];
        m_aIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aHeroAllData["m_aStrIcon"].Value);
        m_aIcon.gameObject.SetActive(true);

        m_aBuffNumText.transform.parent.gameObject.SetActive(true);
        // E.g. 2 buffs against a configured total of 5 reads "2/5".
        m_aBuffNumText.text = aPlayer.nRandomBuffNum + "/" + Singleton<AllSkillData>.Instance.m_aConfigData.TaFangBuffNum;
    }

    public void OnButtonClick()
    {
        OnSeclectEvent?.Invoke(nIndex, m_nId);
    }

    internal void SetSelect(bool _IsSelect)
    {
        if (_IsSelect)
        {
            // Selected icons are scaled to 1.2 on every axis, and unselected ones return to 1.
            transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            m_aSelectObj.SetActive(true);
        }
        else
        {
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            m_aSelectObj.SetActive(false);
        }
    }
}
