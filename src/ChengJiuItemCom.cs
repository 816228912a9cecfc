/*
 * Displays one list entry from the JSON record that AllSkillData holds under a serial number, plus
 * its saved ChengJiuSaveData state. SetData caches that record and RefreshChengJiuStata redraws
 * from the cache, so SetData must run first or the field reads fail. Clicks pass the item itself
 * to OnClickEvent, so a list owner can call ShowSelectBG on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChengJiuItemCom : MonoBehaviour
{
    public System.Action<ChengJiuItemCom> OnClickEvent;
    public Image m_aIcon;
    public Text m_aName;
    public Text m_aQua;
    public GameObject m_BG;
    public GameObject m_aNew;

    public int m_nSN;
    int m_eQua;

    /// <summary>
    /// Cached record. Each redraw re-parses its fields with int.Parse, which throws on any
    /// non-numeric value.
    /// </summary>
    SimpleJSON.JSONNode aItem;

    public void RefreshChengJiuStata()
    {
        DoSetData();
    }

    public void SetData(int nSN)
    {
        aItem = Singleton<AllSkillData>.Instance.m_aAllChengJiuData[nSN.ToString()];

        DoSetData();
    }

    void DoSetData()
    {
        int nsort = int.Parse(aItem["sortnum"].Value);
        m_nSN = int.Parse(aItem["nSN"].Value);
        m_eQua = int.Parse(aItem["m_eQuality"].Value);

        m_aIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aItem["m_aStrIcon"].Value);
        m_aName.text = aItem["m_strItemName"].Value;
        ChengJiuSaveData aChengJiuData = Singleton<GameData>.Instance.GetChengJiuData(m_nSN);
        // The icon is white once the entry is finished and black before that.
        if (aChengJiuData.bFinish)
        {
            m_aIcon.color = Color.white;
        }
        else
        {
            m_aIcon.color = Color.black;
        }
        // The marker shows only while the entry is finished but bGet is still false.
        if (aChengJiuData.bFinish && !aChengJiuData.bGet)
        {
            m_aNew.SetActive(true);
        }
        else
        {
            m_aNew.SetActive(false);
        }

        m_aQua.text = MyTools.GetQuality((T_Quality)m_eQua);
    }

    public void ShowNew(bool bShow)
    {
        m_aNew.SetActive(bShow);
    }

    public void OnClick()
    {
        OnClickEvent?.Invoke(this);

    }
    public void ShowSelectBG(bool bShow)
    {
        m_BG.SetActive(bShow);
    }
}
