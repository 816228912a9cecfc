/// <summary>
/// Character attributes. E_Null is 0 and the others lie in 1..42: the attribute maps are seeded
/// with the keys 1 to 42, and random global events with keys in that range add to the attribute of
/// the same value.
/// </summary>
public enum T_BaseCharacterAttribute
{
    E_Null = 0,
    E_MaxHP = 1,
    E_HP = 2,
    E_MaxMP = 3,
    E_MP = 4,
    E_Attack = 5,
    E_PhysicsDefense = 6,
    E_MoveSpeed = 7,
    E_AttackSpeed = 8,
    E_RevertHP = 9,
    E_RevertMP = 10,
    E_Crit = 11,
    E_CritValue = 12,
    E_Dodge = 13,
    E_MingZhong = 14,
    E_SuckBlood = 15,
    E_ExterDamage = 16,
    E_CutHurtValue = 17,
    E_Baotou = 18,
    E_Miaosha = 19,
    E_GaiLvWuDi = 20,
    E_SkillCDScale = 21,
    E_HurtScale = 22,
    E_Mianyikongzhi = 23,
    E_Shanghaifanzhuan = 24,
    E_Suoxue = 25,
    E_Invincible = 26,
    E_CurHPPercentValue = 27,
    E_SubHPPercentValue = 28,
}
