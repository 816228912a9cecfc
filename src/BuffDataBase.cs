/*
 * Design data for buffs, kept as inspector-edited assets. BuffDataBase is an asset type created
 * from the DesignData/Buff menu, and BuffUPData is a serializable record stored in its
 * arrBuffUPData array. Neither class computes anything, so the effect of each field depends on the
 * code that reads these assets. Defaults set here apply to newly created assets until they are
 * edited.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BuffUPData
{
    public T_BuffUp  m_eType;
    /// <summary>
    /// HideInInspector hides fStep in the inspector, but because the field is public Unity still
    /// serializes it, so a value assigned from code is saved with the asset.
    /// </summary>
    [HideInInspector]
    public float fStep;
    /// <summary>
    /// nCount starts at 0, and the same field layout is repeated in SkillUPData and
    /// SkillUPDescribe.
    /// </summary>
    public int nCount     =      0;
    public float fEndValue;
    public float fStartValue;

}

[CreateAssetMenu(menuName = "DesignData/Buff")]
public class BuffDataBase : DesignDataBase
{
    [Header("buff副本类型")]
    public T_BuffCopeType m_eT_BuffCopeType;

    [Header("buff名称")]
    public string m_strBuffName;

    [Header("变强描述")]
    public string m_strBuffbianqiang = "变强啦啦啦啦啦";

    [Header("buff图标")]
    public string  IconPath ;

    [Header("buff描述")]
    [Multiline]
    public string strDescribe;

    [Header("生效概率")]
    public float m_fActiveWeight   = 1;

    [Header("buff品质")]
    public T_Quality m_eQuality;

    [Header("特效自动消失")]
    public bool bEffectAutoDestroy;

    [Header("特效挂点")]
    public T_EffectPoint m_eEffectPoint;

    [Header("buff特效路径")]
    public string EffectPath;

    [Header("是否添加其他buff")]
    public bool bAddOtherBuff = false;
    [Header("其他buff")]
    public BuffDataBase  aOtherBuff;

    [Header("增减益类型")]
    public T_BuffType m_eBuffType;

    [Header("是否使用外部数据")]
    public bool bUseOutSideValue = true;

    [Header("下面两个个参数，是表示buff是否依赖属性值，不依赖属性选None")]
    [Header("最终的结果是：DependCharacterAttribute  * m_fValue，如果不依赖属性，则直接是m_fValue")]
    public T_BaseCharacterAttribute m_eDependCharacterAttribute;

    [Header("依赖的属性是否为基础值，打钩表示基础值")]
    public bool m_bDependBaseAttribute = true;

    [Header("buff开始的具体的数值")]
    public float m_fValue   = 0;

    [Header("每秒或者每次攻击的增量")]
    public float m_fStepValue = 0;

    [Header("下面三个参数表示改变的哪个属性")]
    public T_BaseCharacterAttribute m_eBaseCharacterAttribute ;
    [Header("改变的属性是否为基础值，还是临时值，打钩表示基础值")]
    public bool m_bBaseAttribute = true;

    [Header("是否立马生效")]
    public bool  m_bImmediately = true;
    [Header("实时生效时，增加绝对值还是倍数，倍数打钩")]
    public bool m_bBeishu = true;

    [Header("攻击次数")]
    public int m_nAttackNum = 0;
    [Header("持续时间")]
    public float m_fAllTime = 0;

    [Header("buff生效类型")]
    public T_BuffActiveType m_eBuffActiveType;
    [Header("配合着百分比相关的生效条件。比如说每损失5%的血量除非，则填0.05即可")]
    public float fPercentValue;

    /// <summary>
    /// This array has no Header attribute, so the inspector shows it under its field name.
    /// </summary>
    public BuffUPData[] arrBuffUPData;

    public T_SkillPosType m_KillOtherSpawPosType;

    public string KillOtherSpaw;

    [Header("上限关联属性")]
    public T_BaseCharacterAttribute m_eUpLimitCharacterAttribute;

    [Header("上限倍数")]
    public float m_fLimitScale;

}
