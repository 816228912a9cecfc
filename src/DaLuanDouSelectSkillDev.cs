/*
 * Shows a brawl skill pick and reports it through OnSelectEvent. SetData fills the drawn skills
 * and the slots, and hides any button past the end of its list. OnSkillButton only remembers which
 * drawn skill was chosen. OnSlotButton then builds the pick. Skip reports null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The brawl's skill swap: the drawn skills above, the hero's skill slots below. A drawn skill, then
/// the slot it goes into, makes the pick: the new skill in that slot and 0 (unchanged) in the others.
/// </summary>
public class DaLuanDouSelectSkillDev : MonoBehaviour
{
    public Action<List<int>> OnSelectEvent;
    public Text m_aTopText;
    public List<Text> ltSkillText;
    public List<Text> ltSlotText;
    List<int> ltSkillSN;
    List<int> ltCurSkillSN;
    /// <summary>
    /// -1 means no drawn skill is chosen yet, so a slot click before a skill click does nothing;
    /// SetData resets it for each new draw.
    /// </summary>
    int nSelectSkill = -1;

    public void SetData(List<int> _ltCurSkillSN, List<int> _ltSkillSN, bool bKill)
    {
        ltCurSkillSN = _ltCurSkillSN;
        ltSkillSN = _ltSkillSN;
        nSelectSkill = -1;
        m_aTopText.text = bKill ? StringData.daluandou_7 : StringData.daluandou_6;
        for (int i = 0; i < ltSkillText.Count; i++)
        {
            // The text's parent is the button object, so the whole button hides when there are
            // fewer drawn skills than buttons.
            ltSkillText[i].transform.parent.gameObject.SetActive(i < ltSkillSN.Count);
            if (i < ltSkillSN.Count)
                ltSkillText[i].text = Singleton<AllSkillData>.Instance.GetSkillDataBySN(ltSkillSN[i]).m_strSkillName;
        }
        for (int i = 0; i < ltSlotText.Count; i++)
        {
            ltSlotText[i].transform.parent.gameObject.SetActive(i < ltCurSkillSN.Count);
            if (i < ltCurSkillSN.Count)
                ltSlotText[i].text = ltCurSkillSN[i] == 0 ? "" : Singleton<AllSkillData>.Instance.GetSkillDataBySN(ltCurSkillSN[i]).m_strSkillName;
        }
    }

    public void OnSkillButton(int nIndex)
    {
        nSelectSkill = nIndex;
    }

    public void OnSlotButton(int nIndex)
    {
        if (nSelectSkill < 0)
            return;
        // A drawn skill the hero already has in any slot is refused with a message box, and no
        // pick is sent.
        if (ltCurSkillSN.Contains(ltSkillSN[nSelectSkill]))
        {
            Singleton<UIManager>.Instance.OpenMessageBoxOne(StringData.daluandou_5, null);
            return;
        }
        List<int> lt = new List<int>();
        for (int i = 0; i < ltCurSkillSN.Count; i++)
            lt.Add(i == nIndex ? ltSkillSN[nSelectSkill] : 0);
        OnSelectEvent?.Invoke(lt);
    }

    public void OnSkipButton()
    {
        // Null means the hero's skills stay as they are.
        OnSelectEvent?.Invoke(null);
    }
}
