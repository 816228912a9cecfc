/// <summary>
/// The play counters: logins, wins by mode, ads watched, and the global event of the current run.
/// </summary>
[System.Serializable]
public class PlayGameSaveData
{
    public int m_nLianxuDenglu;
    public int m_nLeiJiDenglu;
    public long m_lLastDengluTime;
    public int m_nGuanGaoCount;
    public int m_nLeiJiChuangGuanVictory;
    public int m_nLeiJiDaLuanDouVictory;
    public int m_nLeiJiGouFeiVictory;
    public int m_nLeiJiTaFangVictory;
    public int nGlobeEventType;
}
