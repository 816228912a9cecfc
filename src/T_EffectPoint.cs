/// <summary>
/// Where a buff effect is attached.
/// </summary>
public enum T_EffectPoint
{
}
