/// <summary>
/// One enemy to spawn: its prefab path, its kind (0 common, 1 elite, 2 boss), its wave, and
/// whether it counts toward clearing the wave.
/// </summary>
public class EnemyPath
{
    public string strPath;
    public int nType;
    public int nWaveCount;
    public bool bWave;
}
