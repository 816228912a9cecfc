/// <summary>
/// The kind of a skill. E_gongji is the attack kind under its other name.
/// </summary>
public enum T_SkillType
{
    E_Attack,
    E_gongji = E_Attack,
    E_Kongzhi,
    E_huifu,
    E_fangyu,
    E_weiyi,
}
