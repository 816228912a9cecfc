/*
 * A between-stage panel where the player's GetMoShiItem count is spent on skills and buffs for one
 * AI hero at a time. SetData fills the offer cards (skills first, then buffs), fills the hero
 * icons, and selects the first AI hero, whose skill slots from index 1 on appear in ltSelectSkill.
 * A buff card buys at once, within a per-hero limit. A skill card opens a detail view and shakes
 * the slots; clicking a slot then places the skill there, takes the price and reports the new slot
 * list. Start wires all card, slot and icon callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaFangSelectSkillUIDev : MonoBehaviour
{
    /// <summary>
    /// Receives the hero ID and every slot's SN (0 for empty), or null from OnNotSelect.
    /// </summary>
    public Action<int, List<int>> OnSelectSkillEvent;
    public Action<int, BuffDataBase> SelectBuffCallBack;

    public SkillUpUIData m_aSkillUpUIData;
    public TaFangButtonSkillDev m_aCurSkill;
    /// <summary>
    /// The offer card waiting to be placed in a slot, or null when none is pending.
    /// </summary>
    TaFangButtonSkillDev m_aCurSelectSkill;
    public Text TopText;
    public GameObject m_aLeftDownTweenPlayer;

    public GameObject m_aBG;
    public List<LobbyMiniSkillButton> ltSelectSkill = new List<LobbyMiniSkillButton>();
    public List<MiniHeroIcon> ltMiniHeroIcon = new List<MiniHeroIcon>();
    public Text m_aMoShiText;
    public List<TaFangButtonSkillDev> ltSkillBtn;
    private List<BuffDataBase> ltBuffDataBase;

    /// <summary>
    /// SNs of the current hero's skills from slot 1 on, with 0 for empty slots. It is used to
    /// refuse duplicate skills.
    /// </summary>
    List<int> ltSelectSkillSN = new List<int>();


    int m_nCurHeroID;
    public void Start()
    {
        foreach (var aMiniSkillButton in ltSelectSkill)
        {
            aMiniSkillButton.OnButtonEvent = OnMiniSkillButtonClick;
        }
        foreach (var item in ltSkillBtn)
        {
            item.OnUserButtonEvent = OnUserButtonEvent;
        }
        for (int i = 0; i < ltMiniHeroIcon.Count; i++)
        {
            var item = ltMiniHeroIcon[i];
            // Each icon learns its index so OnSeclectHeroEvent can highlight it.
            item.nIndex = i;
            item.OnSeclectEvent = OnSeclectHeroEvent;
        }


    }

    public void SetData(List<int> ltSkill, List<BuffDataBase> _ltBuffDataBase, int nLayer)
    {
        TopText.text = "第" + nLayer + "关";
        ltBuffDataBase = _ltBuffDataBase;
        m_aMoShiText.text = Singleton<PlayerManager>.Instance.PlayerControlCom.GetMoShiItem().ToString();

        int nAll = 0;

        // nAll ends equal to ltSkill.Count, so buffs take the cards after the skills. For example,
        // 2 skills and 3 buffs use cards 0 and 1 for skills and cards 2 to 4 for buffs. ltSkillBtn
        // must have at least that many cards, and cards past the total are not changed.
        for (int i = 0; i < ltSkill.Count; i++)
        {
            nAll += 1;
            ltSkillBtn[i].SetSkillData(ltSkill[i]);
        }

        int nEnd = nAll + ltBuffDataBase.Count;
        for (int i = nAll; i < nEnd; i++)
        {
            int nIndex = i - nAll;
            ltSkillBtn[i].SetBuffData(ltBuffDataBase[nIndex]);
        }

        // Icons beyond the AI hero count keep whatever they showed before. The call below needs at
        // least one AI hero.
        for (int i = 0; i < Singleton<PlayerManager>.Instance.m_ltAIPlayerControl.Count; i++)
        {
            ltMiniHeroIcon[i].SetData(Singleton<PlayerManager>.Instance.m_ltAIPlayerControl[i].nID);
        }

        OnSeclectHeroEvent(0, Singleton<PlayerManager>.Instance.m_ltAIPlayerControl[0].nID);
    }

    void OnSeclectHeroEvent(int nIndex, int nId)
    {
        // An ID of 0 is ignored, which leaves the current hero and slots unchanged.
        if (nId == 0)
        {
            return;
        }
        m_nCurHeroID = nId;
        for (int i = 0; i < ltMiniHeroIcon.Count; i++)
        {
            if (nIndex == i)
            {
                ltMiniHeroIcon[i].SetSelect(true);
            }
            else
            {
                ltMiniHeroIcon[i].SetSelect(false);
            }
        }
        ltSelectSkillSN.Clear();
        var aControlBase = Singleton<PlayerManager>.Instance.GetControlBaseByID(nId);
        // Starting at 1 skips skill slot 0, so ltSelectSkill[i] shows skill slot i+1.
        // ltSelectSkill needs at least Count-1 entries.
        for (int i = 1; i < aControlBase.m_aPlayerData.m_ltSkillData.Count; i++)
        {
            if (null != aControlBase.m_aPlayerData.m_ltSkillData[i])
            {
                ltSelectSkillSN.Add(aControlBase.m_aPlayerData.m_ltSkillData[i].nSN);
            }
            else
            {
                ltSelectSkillSN.Add(0);
            }
        }

        for (int i = 0; i < ltSelectSkillSN.Count; i++)
        {
            int nSN = ltSelectSkillSN[i];
            if (nSN != 0)
            {
                SkillData aSkillData = Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSN);
                ltSelectSkill[i].SetData(aSkillData);
            }
            else
            {
                ltSelectSkill[i].SetData(null );
            }
        }
    }

    public void OnButtonClick(BuffDataBase aBuffDataBase)
    {
        // The buff limit applies to each hero separately. Once that hero's nRandomBuffNum reaches
        // the configured TaFangBuffNum, a tip is queued and nothing is spent.
        if (Singleton<PlayerManager>.Instance.GetAIPlayerControl(m_nCurHeroID).nRandomBuffNum >= Singleton<AllSkillData>.Instance.m_aConfigData.TaFangBuffNum)
        {
            Cmd_MidTips aCmd_MidTips = new Cmd_MidTips();
            aCmd_MidTips.str = StringData.tafang_3;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_MidTips);
            return;
        }
        else
        {
            int nPrice = PublicConst.m_aCurCopeScene.ltTaFangBuffPrice[(int)aBuffDataBase.m_eQuality];
            // The price is deducted here. Affordability was already checked in the card's
            // UseButtonOnClick.
            Singleton<PlayerManager>.Instance.PlayerControlCom.nMoShiNum = Singleton<PlayerManager>.Instance.PlayerControlCom.GetMoShiItem() - nPrice;
            SelectBuffCallBack?.Invoke(m_nCurHeroID, aBuffDataBase);
        }
    }

    bool CheckSameSkill(int nSN)
    {
        return ltSelectSkillSN.Contains(nSN);
    }

    /// <summary>
    /// A slot click works in one of two modes. With a skill card pending, it places that skill.
    /// With none pending, clicking a filled slot toggles the detail view for the skill already in
    /// that slot.
    /// </summary>
    void OnMiniSkillButtonClick(SkillData aSkillData, LobbyMiniSkillButton aLobbyMiniSkillButton)
    {

        if (null != m_aCurSelectSkill)
        {
            // A skill the hero already has in slots 1 and up is refused with a message, and the
            // card stays pending.
            if (CheckSameSkill(m_aCurSelectSkill.m_aSkillData.nSN))
            {
                Singleton<UIManager>.Instance.OpenMessageBoxOne(StringData.daluandou_5, null);
                return;
            }
            // The slot shows the new skill before the SNs are read, so the list sent out includes
            // it. For example, slots [101, 0, 0] with the third slot clicked for skill 205 send
            // [101, 0, 205].
            aLobbyMiniSkillButton.SetData(m_aCurSelectSkill.m_aSkillData);

            List<int> ltSkillSN = new List<int>();
            for (int i = 0; i < ltSelectSkill.Count; i++)
            {
                if (null == ltSelectSkill[i].m_aSkillData)
                {
                    ltSkillSN.Add(0);
                }
                else
                {
                    ltSkillSN.Add(ltSelectSkill[i].m_aSkillData.nSN);
                }

            }
            int nPrice = 0;
            SkillData aGodSkillData = Singleton<AllSkillData>.Instance.GetGodSkillDataBySN(m_aCurSelectSkill.m_aSkillData.nSN);
            if (null != aGodSkillData)
            {
                nPrice = PublicConst.m_aCurCopeScene.ltTaFangGoldSkillPrice[(int)m_aCurSelectSkill.m_aSkillData.m_eQuality];
            }
            else
            {
                nPrice = PublicConst.m_aCurCopeScene.ltTaFangSkillPrice[(int)m_aCurSelectSkill.m_aSkillData.m_eQuality];
            }
            // OnCancelButton clears m_aCurSelectSkill, so the price has to be read before this
            // call. The call also closes the detail view and stops the slots shaking.
            OnCancelButton();
            Singleton<PlayerManager>.Instance.PlayerControlCom.nMoShiNum = Singleton<PlayerManager>.Instance.PlayerControlCom.GetMoShiItem() - nPrice;
            OnSelectSkillEvent?.Invoke(m_nCurHeroID, ltSkillSN);
        }
        else
        {
            if (null != aSkillData)
            {
                // With nothing pending, a filled slot opens the detail view when it is closed and
                // closes it when it is open. Empty slots do nothing.
                if (!m_aBG.activeInHierarchy)
                {
                    m_aBG.SetActive(true);
                    m_aCurSkill.SetSkillData(aSkillData.nSN);
                    m_aCurSkill.gameObject.SetActive(true);
                    m_aSkillUpUIData.SetData(aSkillData);
                    m_aSkillUpUIData.gameObject.SetActive(true);
                }
                else
                {
                    OnCancelButton();
                }
            }
        }

    }

    public void OnNotSelect()
    {
        // Null in place of the slot list tells the receiver that no skill was chosen.
        OnSelectSkillEvent?.Invoke(m_nCurHeroID, null);
    }

    public void OnCancelButton()
    {
        m_aCurSelectSkill = null;
        m_aBG.SetActive(false);
        m_aCurSkill.gameObject.SetActive(false);
        m_aSkillUpUIData.gameObject.SetActive(false);
        foreach (var item in ltSelectSkill)
        {
            item.PlayeShake(false);
        }
        // Plays back the tween that OnUserButtonEvent started.
        TweenPlayer.PlayTweenBack(m_aLeftDownTweenPlayer, null, null);
    }

    private void OnUserButtonEvent(TaFangButtonSkillDev aSkillButton)
    {
        // Buff cards buy at once. Only skill cards enter the placing mode that
        // OnMiniSkillButtonClick completes.
        if (!aSkillButton.bSkill)
        {
            OnButtonClick(aSkillButton.m_aBuffDataBase);
            return;
        }
        m_aBG.SetActive(true);
        m_aCurSelectSkill = aSkillButton;
        m_aCurSkill.SetSkillData(m_aCurSelectSkill.m_aSkillData.nSN);
        m_aCurSkill.gameObject.SetActive(true);
        m_aSkillUpUIData.SetData(aSkillButton.m_aSkillData);
        m_aSkillUpUIData.gameObject.SetActive(true);
        foreach (var item in ltSelectSkill)
        {
            item.PlayeShake(true);
        }
        TweenPlayer.PlayTween(m_aLeftDownTweenPlayer, null);
    }
}
