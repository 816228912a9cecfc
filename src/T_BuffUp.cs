/// <summary>
/// What a buff level raises.
/// </summary>
public enum T_BuffUp
{
    E_Value,
    E_StepValue,
    E_AllTime,
    E_AttackNum,
    E_PercentValue,
    E_ActiveWeight,
}
