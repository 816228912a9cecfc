/// <summary>
/// What a skill level raises.
/// </summary>
public enum T_SkillUp
{
}
