/// <summary>
/// The outcome of one hit: the damage dealt, and whether it was a crit or an instant kill.
/// </summary>
public class HurtAgs
{
    public float fHurt;
    public bool bCrit;
    public bool bMiaoSha;
}
