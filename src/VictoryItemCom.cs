/*
 * Shows one reward item with a count. SetData picks an icon path, quality and name by SN: three
 * fixed SNs from PublicConst, pet fragment SNs below SkillSNStart, and skill SNs otherwise. The
 * private overload then loads the icon, writes the name through GetQualityString followed by "x"
 * and the count, and lights the effect at the quality's index. The JinbiKaSN case shows the gold
 * icon instead, with no effect lit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VictoryItemCom : MonoBehaviour
{
    public Image m_aIcon;
    public Image m_aGoldIcon;
    public Text m_aName;
    public List<GameObject> ltEffect;

    public int m_nSN;
    public int m_nNum;
    public void SetData(int nSN, int nNum)
    {
        m_nSN = nSN;
        m_nNum = nNum;
        // Switch case labels must be constants, so these PublicConst members are compile-time
        // constants.
        switch (nSN)
        {
            case PublicConst.DaodanKaSN:
                {
                    string strIconPath = PublicConst.DaodanIconPath;
                    int nQua = (int)T_Quality.E_Lev4;
                    string strName = "捣蛋卡";
                    // The normal icon is shown and the gold icon hidden before the overload fills
                    // them in.
                    ShowSkillData(true);
                    SetData(strIconPath, nQua, strName, nNum);
                }
                break;
            case PublicConst.JinbiKaSN:
                {
                    // This branch never reaches the overload that sets effects, so
                    // ShowSkillData(false) turns them all off itself.
                    ShowSkillData(false);
                    m_aName.text = MyTools.GetQualityString(T_Quality.E_Lev4, StringData.daoju_5) + "x" +nNum.ToString();
                }
                break;
            case PublicConst.HeroDebrisSN:
                {
                    string strIconPath = PublicConst.HeroIconPath;
                    int nQua = (int)T_Quality.E_Lev4;
                    string strName = "冒险家碎片";
                    ShowSkillData(true);
                    SetData(strIconPath, nQua, strName, nNum);
                }
                break;
            default:
                {
                    ShowSkillData(true);
                    string strIconPath = "";
                    int nQua = 0;
                    string strName = "";
                    // SNs below SkillSNStart are read as pet fragments through MyTools. Any other
                    // SN must exist in the skill table.
                    if (nSN < PublicConst.SkillSNStart)
                    {
                        strIconPath = MyTools.GetPetSuiPianPath(nSN);
                        nQua = MyTools.GetPetSuiPianQua(nSN);
                        strName = MyTools.GetPetSuiPianName(nSN);
                    }
                    else
                    {
                        SkillData aSkillData = Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSN);
                        strIconPath = aSkillData.SkillIconPath;
                        nQua = (int)aSkillData.m_eQuality;
                        strName = aSkillData.m_strSkillName;
                    }
                    SetData(strIconPath, nQua, strName, nNum);
                }
                break;
        }



    }

    void SetData(string strIconPath, int nQua, string strName, int nNum)
    {
        m_aIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(strIconPath);
        // For example, a count of 3 appends "x3" to the formatted name.
        m_aName.text = MyTools.GetQualityString((T_Quality)nQua, strName) + "x" + nNum.ToString();

        // Quality 2 turns on only ltEffect[2]. A quality past the end of the list turns every
        // effect off.
        for (int i = 0; i < ltEffect.Count; i++)
        {
            if (i == nQua)
            {
                ltEffect[i].SetActive(true);
            }
            else
            {
                ltEffect[i].SetActive(false);
            }
        }
    }

    void ShowSkillData(bool bShow)
    {
        if (bShow)
        {
            m_aIcon.gameObject.SetActive(true);
            m_aGoldIcon.gameObject.SetActive(false);
        }
        else
        {
            for (int i = 0; i < ltEffect.Count; i++)
            {
                ltEffect[i].SetActive(false);

            }
            m_aIcon.gameObject.SetActive(false);
            m_aGoldIcon.gameObject.SetActive(true);
        }
    }
}
