/// <summary>
/// Random global events. Keys 1 to 42 are attribute bonuses (T_BaseCharacterAttribute); the special
/// events lie above that range.
/// </summary>
public enum T_Globe_Event
{
    E_SkillFull = 43,
    E_MonsterSpeed = 44,
    E_PetRandom = 45,
    E_HeroSuiPian = 46,
    E_ExtendSkill = 47,
}
