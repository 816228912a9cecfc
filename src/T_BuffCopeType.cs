/// <summary>
/// The mode a buff belongs to.
/// </summary>
public enum T_BuffCopeType
{
}
