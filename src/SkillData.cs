/*
 * Design data for skills, edited in the inspector. SkillData is created from the DesignData/Skill
 * menu and holds presentation, targeting, damage inputs, cooldown, bullets and buff lists.
 * SkillUPData and SkillUPDescribe are serializable upgrade records held in its arrays. These
 * classes only hold values for other code to read.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SkillUPData
{
    public T_SkillUp  m_eType;
    /// <summary>
    /// fStep is hidden in the inspector but still serialized because it is public, so a value
    /// written from code is saved.
    /// </summary>
    [HideInInspector]
    public float fStep;
    public int nCount     =      0;
    public float fEndValue;
    public float fStartValue;
}

[System.Serializable]
public class SkillUPDescribe
{
    /// <summary>
    /// SkillUPDescribe has the same numeric fields as SkillUPData, but a percent flag that defaults
    /// to false takes the place of the enum type.
    /// </summary>
    public bool m_bPercent=false;
    [HideInInspector]
    public float fStep;
    public int nCount = 0;
    public float fEndValue;
    public float fStartValue;

}


[CreateAssetMenuAttribute(menuName = "DesignData/Skill")]
public class SkillData : DesignDataBase
{
    [Header("技能名称")]
    public string m_strSkillName;

    [Header("技能图标")]
    public string SkillIconPath;


    [Header("价格")]
    public int nPrice;

    [Header("技能品质")]
    public T_Quality m_eQuality;
    [Header("技能描述")]
    [Multiline]
    public string strDescribe;

    [Header("技能简短描述")]
    [Multiline]
    public string strShortDescribe;

    [Header("技能特别描述")]
    [Multiline]
    public string strSPDescribe;

    [Header("技能分类")]
    public T_SkillType m_eSkillType;

    /// <summary>
    /// This field reuses the header caption of m_eSkillType, so two inspector sections show the
    /// same label.
    /// </summary>
    [Header("技能分类")]
    public List<T_Show_SkillType>  ltShowSkillType = new List<T_Show_SkillType>();

    [Header("主动技能")]
    public bool m_bInitiative = true;

    [Header("解锁的关卡")]
    public int m_nCopeSceneIndex = 0;

    [Header("技能音效")]
    public string m_SoundPath;

    [Header("被动触发类型")]
    public T_SkillBeiDongType m_eBeiDongType;

    [Header("释放技能的时候。是否可以移动")]
    public T_MoveType m_eMoveType;

    [Header("攻击类型")]
    public T_AttackType m_eAttackType;

    [Header("指示方向类型")]
    public T_SkillDirectionType m_aT_SkillDirectionType;

    [Header("施法类型")]
    public T_UseType m_eUseType;

    [Header("吟唱时间/蓄力攻击最大时间")]
    public float m_fSingTime = 0;

    [Header("技能方向是否使用移动方向")]
    public bool UseMoveDir = false;

    [Header("技能持续类型，瞬时还是持续产生效果")]
    public T_SkillContinueType   m_eSkillContinueType;

    [Header("持续时间")]
    public float m_fContinueTime;

    [Header("技能持续的子类型,目前持续技能只有屁盾")]
    public T_SkillSubContinueType m_eSkillSubContinueType;

    [Header("位移距离，和位移类型搭配使用")]
    public float fMoveDis;

    [Header("攻击目标数量类型，暂时没用")]
    public T_AttackTargetNumType m_eAttackTargetNumType;
    [Header("攻击范围半径，暂时没用")]
    public int m_nHurtRadius;
    [Header("攻击目标类型")]
    public T_TargetType m_eAttackTargetType;

    [Header("计算伤害时。和哪个属性发生关系")]
    public T_BaseCharacterAttribute m_eHurtDependCharacterAttribute = T_BaseCharacterAttribute.E_Attack;

    [Header("倍数")]
    public float m_fHurtDependValue             = 1.0f;

    [Header("下面两个个参数，是表示伤害值是否依赖属性值，不依赖属性选None")]
    public T_BaseCharacterAttribute m_eDependCharacterAttribute;
    [Header("依赖的属性是否为基础值，打钩表示基础值")]
    public bool m_bDependBaseAttribute          = false;

    [Header("数值最小值")]
    public float m_fAttackHurtMinValue          = 0;
    [Header("数值的最大值，在没有范围的时候，填这个最大值就行")]
    public float m_fAttackHurtMaxValue          = 0;

    [Header("计算伤害时。和哪个属性发生关系。这个是下面两个参数的先决条件，比如说晕眩时，造成5倍伤害")]
    public bool m_bHurtDependPerpetual = false;

    [Header("CD")]
    public float m_fCD = 0;

    [Header("子弹的资源路径")]
    public string ObjPath   = "";

    [Header("攻击距离")]
    public float m_AttackDistance;

    [Header("子弹数量。0个表示没有弹道攻击")]
    public int  nBulletNum            = 0;

    [Header("给自己加的buff")]
    public BuffDataBase[]  arrSelfBaseBuff       =   null;

    [Header("附加在子弹，或者直接给别人加的buff")]
    public BuffDataBase[]  arrOtherBaseBuff       =   null;


    [Header("魔法消耗")]
    public int m_nMagicCost = 0;

    [Header("震屏")]
    public bool bShake;

    /// <summary>
    /// These three arrays have no Header attributes, so the inspector lists them under their field
    /// names.
    /// </summary>
    public SkillUPData[] arrSkillUPData;
    public SkillUPDescribe[] arrSkillUPDescribe;

    public SkillUPCharacterAttributeData[] arrUpCharacterAttribute;



}
