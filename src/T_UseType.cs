/// <summary>
/// How a skill is cast.
/// </summary>
public enum T_UseType
{
    E_Immediately,
}
