/// <summary>
/// How a skill is aimed.
/// </summary>
public enum T_SkillDirectionType
{
    E_Null,
    E_Dir,
    E_Pos,
    E_Arrows,
}
