/// <summary>
/// The game modes. The normal mode is the default value 0, under both its names; achievement types
/// are counted from a base plus this value.
/// </summary>
public enum T_CopeSceneType
{
    E_Normal = 0,
    E_PuTong = 0,
    E_WuJin = 1,
    E_Daluandou = 2,
    E_Goufei = 3,
    E_TaFang = 4,
}
