/// <summary>
/// Whether the caster may move while casting.
/// </summary>
public enum T_MoveType
{
    E_Move,
}
