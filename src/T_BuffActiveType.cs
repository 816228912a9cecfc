/// <summary>
/// When a buff acts. Buff lists are seeded with the keys 1 to 10, so every value lies there.
/// </summary>
public enum T_BuffActiveType
{
    E_Attack = 1,
    E_BeHurt = 2,
    E_Miss = 3,
    E_ActiveHurt = 4,
    E_Second = 5,
    E_KillEnemy = 6,
}
