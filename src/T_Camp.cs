/// <summary>
/// The side a character fights on.
/// </summary>
public enum T_Camp
{
    Player,
    Enemy,
}
