/// <summary>
/// Whether a skill acts at once or over time.
/// </summary>
public enum T_SkillContinueType
{
    E_Immediately,
}
