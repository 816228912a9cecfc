/// <summary>
/// Who controls a character.
/// </summary>
public enum T_PlayerType
{
    Player,
    Scene,
}
