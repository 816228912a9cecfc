using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A skill's card: its name and what it does.
/// </summary>
public class SkillUpUIData : MonoBehaviour
{
    public Text m_aName;
    public Text m_aDes;

    public void SetData(SkillData aSkillData)
    {
        m_aName.text = aSkillData.m_strSkillName;
        m_aDes.text = aSkillData.strDescribe;
    }
}
