/// <summary>
/// The move states of characters.
/// </summary>
public enum T_StateType
{
    E_PlayerMove,
    E_NPCMove,
}
