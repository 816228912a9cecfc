using UnityEngine;

/// <summary>
/// An enemy whose spawn effect is playing: it appears at vPos when the effect ends.
/// </summary>
public class DoSpawnEnemyAgs
{
    public EnemyPath aEnemyPath;
    public int nIndex;
    public Vector3 vPos;
}
