/*
 * One purchasable card that shows either a skill (SetSkillData) or a buff (SetBuffData). It fills
 * the icon, quality frame, name and description. It takes the price from the current cope scene's
 * price lists indexed by quality, and lights only the effect object at the quality's index.
 * UseButtonOnClick compares the price with the player's GetMoShiItem count. If the player is
 * short, it queues a tip command; otherwise it hands this card to OnUserButtonEvent without
 * spending anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaFangButtonSkillDev : MonoBehaviour
{
    public Action<TaFangButtonSkillDev> OnUserButtonEvent;
    public Image m_aIcon;
    public Image m_aQueIcon;
    public Text m_aName;
    public Text m_aLv;
    public Text m_aDes;
    public GameObject m_aUseButton;
    public List<GameObject> ltEffect;

    [HideInInspector]
    public SkillData m_aSkillData;
    [HideInInspector]
    public BuffDataBase m_aBuffDataBase;
    private int m_nSN;

    [HideInInspector]
    public bool bSkill;
    int nMoShiPrice;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SetSkillData(int nSN)
    {
        // bSkill tells the receiver whether to read m_aSkillData or m_aBuffDataBase.
        bSkill = true;
        SkillData aSkillData = Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSN);
        m_aIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aSkillData.SkillIconPath);
        m_aQueIcon.sprite = Singleton<UIManager>.Instance.GetSpriteByQuality(aSkillData.m_eQuality);
        m_aName.text = aSkillData.m_strSkillName;
        m_aDes.text = MyTools.GetSkillShortDescribe(aSkillData, 1);
        m_aSkillData = aSkillData;
        // A non-null result from the god skill lookup switches the price list. Both lists need an
        // entry at every quality index used; for example, quality 2 reads the list's third entry.
        SkillData aGodSkillData = Singleton<AllSkillData>.Instance.GetGodSkillDataBySN(nSN);
        if (null != aGodSkillData )
        {
            nMoShiPrice = PublicConst.m_aCurCopeScene.ltTaFangGoldSkillPrice[(int)aSkillData.m_eQuality];
        }
        else
        {
            nMoShiPrice = PublicConst.m_aCurCopeScene.ltTaFangSkillPrice[(int)aSkillData.m_eQuality];
        }
        m_aLv.text = nMoShiPrice.ToString();
        // ltEffect is indexed by quality: quality 2 turns on ltEffect[2] and turns off the rest. A
        // quality past the end of the list turns them all off.
        for (int i = 0; i < ltEffect.Count; i++)
        {
            if (i == (int)aSkillData.m_eQuality)
            {
                ltEffect[i].SetActive(true);
            }
            else
            {
                ltEffect[i].SetActive(false);
            }
        }
    }

    public void SetBuffData(BuffDataBase aBuffDataBase)
    {
        bSkill = false;
        // m_aSkillData keeps any value from an earlier SetSkillData call. Readers choose the field
        // by bSkill.
        m_aBuffDataBase = aBuffDataBase;
        m_aIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aBuffDataBase.IconPath);
        m_aQueIcon.sprite = Singleton<UIManager>.Instance.GetSpriteByQuality(aBuffDataBase.m_eQuality);
        m_aName.text = aBuffDataBase.m_strBuffName;
        m_aDes.text = aBuffDataBase.strDescribe;
        nMoShiPrice = PublicConst.m_aCurCopeScene.ltTaFangBuffPrice[(int)aBuffDataBase.m_eQuality];
        for (int i = 0; i < ltEffect.Count; i++)
        {
            if (i == (int)aBuffDataBase.m_eQuality)
            {
                ltEffect[i].SetActive(true);
            }
            else
            {
                ltEffect[i].SetActive(false);
            }
        }
        m_aLv.text = nMoShiPrice.ToString();
    }

    public void UseButtonOnClick()
    {
        // A price equal to the count passes. The deduction is done by the card's receiver.
        if (nMoShiPrice > Singleton<PlayerManager>.Instance.PlayerControlCom.GetMoShiItem())
        {
            Cmd_MidTips aCmd_MidTips = new Cmd_MidTips();
            aCmd_MidTips.str = StringData.moshibugou;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_MidTips);
            return;
        }
        else
        {
            OnUserButtonEvent?.Invoke(this);
        }
    }
}
