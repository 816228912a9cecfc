/// <summary>
/// Progress of one achievement: the count toward its max, whether it is finished and when, and
/// whether its reward was taken.
/// </summary>
[System.Serializable]
public class ChengJiuSaveData
{
    public int m_nSN;
    public int m_nCurCount;
    public int m_nMaxCount;
    public bool bFinish;
    public bool bGet;
    public long m_lTime;
}
