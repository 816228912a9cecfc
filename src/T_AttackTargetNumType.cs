/// <summary>
/// How many targets an attack has.
/// </summary>
public enum T_AttackTargetNumType
{
    E_One,
}
