/// <summary>
/// What a bullet view spawns.
/// </summary>
public enum T_SpawType
{
    E_Bullet,
    E_Summon,
    E_Enemy,
}
