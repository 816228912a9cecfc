/// <summary>
/// An attribute a skill raises, from fStartValue at level 1 to fEndValue after nCount levels.
/// </summary>
[System.Serializable]
public class SkillUPCharacterAttributeData
{
    public T_BaseCharacterAttribute m_eCharacterAttribute;
    public float fStep;
    public int nCount;
    public float fEndValue;
    public float fStartValue;
}
