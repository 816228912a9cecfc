/*
 * One skill button on the battle HUD. InitCD copies the skill's cost, cooldown, id and type
 * fields, shows the button with the given sprite, and sets a category label. StartCD starts a
 * countdown that Update draws as a radial fill. For active skills, Update also shows the m_aMagic
 * overlay while the player's current MP is below the cost. Passive skills keep that overlay shown
 * from InitCD on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillButtonCom : MonoBehaviour
{
    public ETCButton m_aButton;
    public Image m_aCD;
    public Image m_aMagic;
    public Text m_aText;

    [HideInInspector]
    public int nSkillID;
    [HideInInspector]
    public T_UseType m_eUseType;
    [HideInInspector]
    public T_SkillDirectionType m_eDirectionType;
    public T_SkillBeiDongType m_eBeiDongType;
    float fAllCD;
    bool bInitiative;
    float fCD;
    bool bInCD;
    int m_nMagicCost;
    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        // A passive skill of type E_NotBeiDong has nothing to animate. Other passive types still
        // run the cooldown below.
        if (!bInitiative && m_eBeiDongType==T_SkillBeiDongType.E_NotBeiDong )
        {
            return;
        }
        if (bInCD)
        {
            // The countdown subtracts PublicConst.fDeltaTime, not Unity's frame time.
            fCD -= PublicConst.fDeltaTime;
            // Only a negative value ends the cooldown, so reaching exactly 0 takes one more frame.
            if (fCD < 0)
            {
                m_aCD.fillAmount = 0;
                m_aCD.enabled = false;
                bInCD = false;
            }
            else
            {
                // The fill is the remaining share of fAllCD. StartCD(4) with fAllCD 8 sets the
                // fill to 1, shows about 0.5 on the next frame, and shows about 0.25 two seconds
                // later.
                m_aCD.fillAmount = fCD / fAllCD;
            }
        }
        if (bInitiative && null != Singleton<PlayerManager>.Instance.PlayerControlCom && null != Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData)
        {
            // Example: with a cost of 30 and 20 MP the overlay shows; with 30 MP it hides.
            if (m_nMagicCost <= Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.CurMP)
            {
                m_aMagic.gameObject.SetActive(false);
            }
            else
            {
                m_aMagic.gameObject.SetActive(true);
            }
        }
    }

    public void EmptySkill()
    {
        bInitiative = false;
        m_aButton.gameObject.SetActive(false);
    }

    public void InitCD(BaseSkill _skill,Sprite normalSprite)
    {
        m_nMagicCost = _skill.m_nMagicCost;
        m_eDirectionType = _skill.m_aSkillData.m_aT_SkillDirectionType;
        bInitiative = _skill.m_aSkillData.m_bInitiative;
        // fCD restarts at 0 while bInCD is left as is, so a cooldown that is still running ends on
        // the next Update.
        fCD = 0;
        fAllCD = _skill.m_fAllCD;
        nSkillID = _skill.m_nSkillId;
        m_eUseType = _skill.m_aSkillData.m_eUseType;
        m_eBeiDongType = _skill.m_aSkillData.m_eBeiDongType;
        m_aCD.enabled = false;
        m_aButton.gameObject.SetActive(true);
        m_aButton.normalSprite = normalSprite;
        m_aButton.pressedSprite = normalSprite;
        m_aButton.ApllyState();
        // Skill types outside these five cases leave m_aText as it was.
        switch (_skill.m_aSkillData.m_eSkillType)
        {
            case T_SkillType.E_gongji:
                m_aText.text = "攻击";
                break;
            case T_SkillType.E_Kongzhi:
                m_aText.text = "控制";
                break;
            case T_SkillType.E_huifu:
                m_aText.text = "恢复";
                break;
            case T_SkillType.E_fangyu:
                m_aText.text = "防御";
                break;
            case T_SkillType.E_weiyi:
                m_aText.text = "位移";
                break;
            default:
                break;
        }
        // Passive skills keep m_aMagic shown, because Update checks MP only for active skills.
        if (!bInitiative)
        {
            m_aMagic.gameObject.SetActive(true);
        }
    }

    public void StartCD(float _fCD)
    {
        fCD = _fCD;
        bInCD = true;
        m_aCD.enabled = true;
        m_aCD.fillAmount = 1;
    }

}
