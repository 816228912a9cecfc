/// <summary>
/// Whom a skill or buff affects.
/// </summary>
public enum T_TargetType
{
    E_Other,
}
