using System.Collections.Generic;

/// <summary>
/// Design data of one mode's run of levels: the scenes in order, the scene's own attack, the
/// monster attribute overrides and the tower-defence prices and weights.
/// </summary>
public class CopeSceneData : DesignDataBase
{
    public T_CopeSceneType m_eCopeSceneType;
    public bool bEndless;
    public List<SceneData> ltSceneData = new List<SceneData>();

    public int nSceneAttack;
    public float fAddSceneAttackScale;

    public List<EnemyAttribute> m_ltPuTong = new List<EnemyAttribute>();
    public List<EnemyAttribute> m_ltJinyin = new List<EnemyAttribute>();
    public List<EnemyAttribute> m_ltBoss = new List<EnemyAttribute>();

    /// <summary>
    /// Prices by quality, 0 to 3.
    /// </summary>
    public List<int> ltTaFangSkillPrice = new List<int>();
    public List<int> ltTaFangGoldSkillPrice = new List<int>();
    public List<int> ltTaFangBuffPrice = new List<int>();

    /// <summary>
    /// Weights of a buff, a skill and a god skill in the tower-defence shop.
    /// </summary>
    public List<int> ltTaFangSkillBuffW = new List<int>();
    public int nRandombuffWeight1;
    public int nRandombuffWeight2;
    public int nRandombuffWeight3;
    public int nRandombuffWeight4;
}
