using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All design data, loaded when first used from the paths in PublicConst: the skill, pet, cope
/// scene and config assets, the hero, achievement and random-event tables, and the lists of
/// monster paths and skill serial numbers the modes draw from (text, one a line).
/// </summary>
public class AllSkillData : Singleton<AllSkillData>
{
    public List<SkillData> PlayerSkill;
    public List<SkillData> HeroSkill;
    public List<SkillData> GodSkill;
    /// <summary>
    /// The skills the player takes into battle.
    /// </summary>
    public List<SkillData> SelectPlayerSkill = new List<SkillData>();
    public List<PetData> ltPetData;
    /// <summary>
    /// The pets that can be drawn at random; the others come from achievements.
    /// </summary>
    List<PetData> m_ltRandomPetData;
    /// <summary>
    /// The attributes the chosen pet adds.
    /// </summary>
    public Dictionary<T_BaseCharacterAttribute, float> m_mapPetAddAttribute = new Dictionary<T_BaseCharacterAttribute, float>();
    /// <summary>
    /// Every mode's cope scenes, endless ones included, by serial number.
    /// </summary>
    List<CopeSceneData> m_ltCopeSceneData;
    public ConfigData m_aConfigData;

    public JSONNode m_aAllHeroData;
    public JSONNode m_aAllChengJiuData;
    public JSONNode m_aAllRandomGlobeData;

    public string[] arrTaFangPuTongPath;
    public string[] arrTaFangJinyingPath;
    public string[] arrTaFangBossPath;
    public string[] arrDaluandouPath;
    public List<int> arrTaFangSkillSN;
    public List<int> arrTaFangEnemySkillSN;
    public List<int> arrDaluandouSkillSN;

    /// <summary>
    /// Seconds between an enemy's skills.
    /// </summary>
    public float EnemySkillCD = 3;

    protected override void InitSingleton()
    {
        base.InitSingleton();
        ResouceLoadManager aLoader = Singleton<ResouceLoadManager>.Instance;
        PlayerSkill = LoadAll<SkillData>(PublicConst.PlayerSkillPath);
        HeroSkill = LoadAll<SkillData>(PublicConst.HeroSkillPath);
        GodSkill = LoadAll<SkillData>(PublicConst.GodSkillPath);
        ltPetData = LoadAll<PetData>(PublicConst.PetPath);
        List<int> ltRandomPetSN = LoadSN(PublicConst.RandomPetPath);
        m_ltRandomPetData = ltPetData.FindAll(a => ltRandomPetSN.Contains(a.nSN));
        m_ltCopeSceneData = LoadAll<CopeSceneData>(PublicConst.CopeScenePath);
        m_ltCopeSceneData.AddRange(LoadAll<CopeSceneData>(PublicConst.WujingCopeScenePath));
        m_aConfigData = aLoader.LoadNoInstance<ConfigData>(PublicConst.ConfigDataPath);

        m_aAllHeroData = JSON.Parse(aLoader.LoadNoInstance<TextAsset>(PublicConst.HeroDataPath).text);
        m_aAllChengJiuData = JSON.Parse(aLoader.LoadNoInstance<TextAsset>(PublicConst.ChengJiuDataPath).text);
        m_aAllRandomGlobeData = JSON.Parse(aLoader.LoadNoInstance<TextAsset>(PublicConst.RandomGlobeDataPath).text);

        arrTaFangPuTongPath = LoadLines(PublicConst.TaFangPuTongPath);
        arrTaFangJinyingPath = LoadLines(PublicConst.TaFangJingYingPath);
        arrTaFangBossPath = LoadLines(PublicConst.TaFangBossPath);
        arrDaluandouPath = LoadLines(PublicConst.DaluandouPath);
        arrTaFangSkillSN = LoadSN(PublicConst.TaFangSkillPath);
        arrTaFangEnemySkillSN = LoadSN(PublicConst.TaFangEnemySkillPath);
        arrDaluandouSkillSN = LoadSN(PublicConst.DaluandouSkillPath);
    }

    List<T> LoadAll<T>(string strPath) where T : DesignDataBase
    {
        List<T> lt = new List<T>(Singleton<ResouceLoadManager>.Instance.LoadAllNoInstance<T>(strPath));
        lt.Sort((a, b) => a.nSN.CompareTo(b.nSN));
        return lt;
    }

    /// <summary>
    /// A text list of the design data, one entry a line.
    /// </summary>
    public string[] LoadLines(string strPath)
    {
        return MyTools.RemoveRAndEmpty(Singleton<ResouceLoadManager>.Instance.LoadNoInstance<TextAsset>(strPath).text.Split('\n'));
    }

    List<int> LoadSN(string strPath)
    {
        return new List<string>(LoadLines(strPath)).ConvertAll(int.Parse);
    }

    /// <summary>
    /// The hero's skills for the battle: its normal skill in slot 0, then the skills chosen in the
    /// save, an empty slot where none is chosen (in the hook mode, the hook).
    /// </summary>
    public void InitSelectPlayerSkill()
    {
        int nHeroSkill = m_aAllHeroData[Singleton<GameData>.Instance.SelectHeroSN.ToString()]["m_nNormalSkillSN"];
        SelectPlayerSkill = new List<SkillData>();
        SelectPlayerSkill.Add(HeroSkill.Find(a => a.nSN == nHeroSkill));
        // In the hook mode the hook is the hero's one skill.
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
        {
            SelectPlayerSkill.Add(GetSkillDataBySN(m_aConfigData.nGouFeiSkillSN));
            return;
        }
        foreach (int nSN in Singleton<GameData>.Instance.GetCurSelectSkill())
            SelectPlayerSkill.Add(GetSkillDataBySN(nSN));
    }

    /// <summary>
    /// A player, hero or god skill; null for an unknown serial number.
    /// </summary>
    public SkillData GetSkillDataBySN(int nSN)
    {
        return PlayerSkill.Find(a => a.nSN == nSN) ?? HeroSkill.Find(a => a.nSN == nSN) ?? GodSkill.Find(a => a.nSN == nSN);
    }

    public SkillData GetGodSkillDataBySN(int nSN)
    {
        return GodSkill.Find(a => a.nSN == nSN);
    }

    public List<SkillData> GetSkillDataByShow_SkillType(T_Show_SkillType eType)
    {
        return PlayerSkill.FindAll(a => a.ltShowSkillType.Contains(eType));
    }

    public PetData GetPetDataBySN(int nSN)
    {
        return ltPetData.Find(a => a.nSN == nSN);
    }

    public List<PetData> GetRandomPetDataByQua(T_Quality eQuality)
    {
        return m_ltRandomPetData.FindAll(a => a.m_eQuality == eQuality);
    }

    public bool InNotChengJiuPetDataBySN(int nSN)
    {
        return m_ltRandomPetData.Exists(a => a.nSN == nSN);
    }

    public List<CopeSceneData> GetCopeSceneDataByType(T_CopeSceneType eType)
    {
        return m_ltCopeSceneData.FindAll(a => a.m_eCopeSceneType == eType);
    }
}
