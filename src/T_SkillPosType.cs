/// <summary>
/// Where a skill or buff places what it spawns.
/// </summary>
public enum T_SkillPosType
{
    E_Self,
    E_Random,
    E_Enemy,
}
