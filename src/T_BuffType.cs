/// <summary>
/// Whether a buff helps or harms.
/// </summary>
public enum T_BuffType
{
}
