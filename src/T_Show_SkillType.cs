/// <summary>
/// A group a skill is shown in.
/// </summary>
public enum T_Show_SkillType
{
    E_Beidong,
}
