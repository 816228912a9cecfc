/*
 * Inspector-edited design data for pets. PetData is created from the DesignData/PetData menu,
 * refers to its buffs as BuffDataBase assets, and lists stat bonuses as PetCharacterAttributeData
 * pairs of attribute and value.
 */
using UnityEngine;
using System;

[System.Serializable]
public class PetCharacterAttributeData
{
    public T_BaseCharacterAttribute m_eCharacterAttribute;
    /// <summary>
    /// fValue has no default, so it starts at 0 until it is set in the inspector.
    /// </summary>
    public float fValue;
}

[CreateAssetMenu(menuName = "DesignData/PetData")]
public class PetData : DesignDataBase
{
    [Header("名称")]
    public string m_strPetName;

    [Header("价格")]
    public int nPrice;

    [Header("图标")]
    public string IconPath;

    [Header("模型")]
    public string MouldIconPath;


    [Header("动画路径")]
    public string AniPath;

    [Header("动画帧数")]
    public int AniNum;


    [Header("品质")]
    public T_Quality  m_eQuality;
    [Header("描述")]
    [Multiline]
    public string strDescribe;

    [Header("简短描述")]
    [Multiline]
    public string strShortDescribe;

    [Header("特别描述")]
    [Multiline]
    public string strSPDescribe;


    [Header("buff")]
    public BuffDataBase[] arrBaseBuff       =   null;

    [Header("增加的属性")]
    public PetCharacterAttributeData[] ltAddCharacterAttribute;

    [Header("对话文本")]
    public string TalkPath;
}
