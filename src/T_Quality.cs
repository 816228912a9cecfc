/// <summary>
/// Item quality. Code casts the ints 0 to 3 to it, so the values are fixed.
/// </summary>
public enum T_Quality
{
    E_Lev1 = 0,
    E_Lev2 = 1,
    E_Lev3 = 2,
    E_Lev4 = 3,
}
