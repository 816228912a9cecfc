/// <summary>
/// The item serial numbers below the skills and pets, as PublicConst numbers them.
/// </summary>
public enum T_ItemType
{
    E_Daodan = 0,
    E_Gold = 1,
    E_HeroDebris = 2,
}
