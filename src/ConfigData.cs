using System.Collections.Generic;

/// <summary>
/// The game's tuning values. The lists by quality have four entries, 0 to 3; m_ltShangXian holds
/// the stat caps the character attributes are held to.
/// </summary>
public class ConfigData : DesignDataBase
{
    public List<EnemyAttribute> m_ltShangXian = new List<EnemyAttribute>();
    public List<EnemyAttribute> m_ltRefershShangXian = new List<EnemyAttribute>();

    public List<int> ltSkillPrice = new List<int>();
    public List<int> ltPetPrice = new List<int>();
    public List<int> ltAllPetSuiPianNum = new List<int>();
    public int ChangeToGoldScale = 1;
    public int AllHeroSuiPianNum;

    public int nGoldScale;
    public float fRandomGold;
    public int nDabaobeiGoldScale;
    public int nDaluandouGoldScale;
    public int nTaFangGoldScale;
    public List<float> ltShuijinRandomSkillWeight = new List<float>();
    public List<float> ltShuijinRandomPetWeight = new List<float>();

    /// <summary>
    /// A global event's serial number that every run gets; 0 draws one at random.
    /// </summary>
    public int nRandomSkillSN;

    public int GouFeiNum;
    /// <summary>
    /// The hook skill every hero has in the hook mode.
    /// </summary>
    public int nGouFeiSkillSN;
    public List<ItemRandomWeight> ltDaluandouWeight = new List<ItemRandomWeight>();
    /// <summary>
    /// The normal mode's drops by enemy kind: common, elite, boss.
    /// </summary>
    public List<ItemRandomWeight> ltPuTongWeight = new List<ItemRandomWeight>();

    public int TaFangAddMoShi;
    public int TaFangBuffNum;
    public float TaFang30LayerScale;
    public float TaFang40LayerScale;
    public List<int> ltTaFangAddHp = new List<int>();
    public List<int> ltTaFangAddAttack = new List<int>();
    public List<ItemRandomWeight> ltTaFangWeight = new List<ItemRandomWeight>();
}
