/// <summary>
/// Where an ad button sits.
/// </summary>
public enum SlotType
{
    E_jiesuan,
    E_suijin,
}
