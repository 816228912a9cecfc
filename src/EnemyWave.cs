/// <summary>
/// One wave of a scene: how many common, elite and boss enemies come.
/// </summary>
[System.Serializable]
public class EnemyWave
{
    public int nPuTong;
    public int nJingyi;
    public int nBoss;
}
