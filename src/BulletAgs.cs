/// <summary>
/// What a fighter hands on to the bullets it fires: the hook's values in the hook mode.
/// </summary>
public class BulletAgs
{
    public RouGouAgs m_aRouGouAgs;
}
