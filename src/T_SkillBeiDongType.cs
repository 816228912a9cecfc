/// <summary>
/// When a passive skill acts: E_NotBeiDong for a plain passive, whose self buffs apply at once.
/// </summary>
public enum T_SkillBeiDongType
{
    E_NotBeiDong,
    E_DieBeiDong,
}
