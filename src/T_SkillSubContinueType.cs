/// <summary>
/// The kind of a lasting skill.
/// </summary>
public enum T_SkillSubContinueType
{
}
