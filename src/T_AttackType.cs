/// <summary>
/// The kind of damage.
/// </summary>
public enum T_AttackType
{
    E_Physics,
}
