using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's save and the rules that change it. It is read from save.json under
/// Application.persistentDataPath when first used, and SavePlayerData writes it back.
/// </summary>
public class GameData : Singleton<GameData>
{
    static readonly JsonSerializerOptions s_aJsonOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

    public PlayerSaveData m_aSaveData;

    string SavePath
    {
        get { return Path.Combine(Application.persistentDataPath, "save.json"); }
    }

    protected override void InitSingleton()
    {
        base.InitSingleton();
        LoadPlayerData();
        Singleton<CommandManager>.Instance.VAddListener(OnOpenSound, CommandType.CmdType_OpenSound);
    }

    /// <summary>
    /// With no save file yet, a new save owns the first hero of the hero table. Every achievement of
    /// the table gets its progress entry, and a login on a new day is counted.
    /// </summary>
    void LoadPlayerData()
    {
        if (File.Exists(SavePath))
        {
            m_aSaveData = JsonSerializer.Deserialize<PlayerSaveData>(File.ReadAllText(SavePath), s_aJsonOptions);
        }
        else
        {
            m_aSaveData = new PlayerSaveData();
            m_aSaveData.nSelectHeroSN = int.Parse(Singleton<AllSkillData>.Instance.m_aAllHeroData[0]["nSN"].Value);
            m_aSaveData.ltAllGetHero.Add(m_aSaveData.nSelectHeroSN);
            // The skills open from the first cope scene are unlocked, the first five chosen for battle.
            foreach (SkillData a in Singleton<AllSkillData>.Instance.PlayerSkill.FindAll(b => b.m_nCopeSceneIndex == 0))
            {
                AddSkillOrPerUp(a.nSN, 1);
                if (m_aSaveData.ltSelectSkill.Count < 5)
                {
                    m_aSaveData.ltSelectSkill.Add(a.nSN);
                }
            }
        }
        SimpleJSON.JSONNode aAllChengJiu = Singleton<AllSkillData>.Instance.m_aAllChengJiuData;
        for (int i = 0; i < aAllChengJiu.Count; i++)
        {
            int nSN = int.Parse(aAllChengJiu[i]["nSN"].Value);
            if (null == GetChengJiuData(nSN))
            {
                ChengJiuSaveData a = new ChengJiuSaveData();
                a.m_nSN = nSN;
                a.m_nMaxCount = int.Parse(aAllChengJiu[i]["m_nMaxCount"].Value);
                m_aSaveData.ltChengJiu.Add(a);
            }
        }
        CountLogin(DateTime.Now);
        SavePlayerData();
    }

    void CountLogin(DateTime aNow)
    {
        PlayGameSaveData aPlay = m_aSaveData.m_aPlayGameSaveData;
        DateTime aLast = DateTime.FromBinary(aPlay.m_lLastDengluTime);
        if (aPlay.m_lLastDengluTime != 0 && aLast.Date == aNow.Date)
        {
            return;
        }
        aPlay.m_nLianxuDenglu = (aPlay.m_lLastDengluTime != 0 && aLast.Date == aNow.Date.AddDays(-1)) ? aPlay.m_nLianxuDenglu + 1 : 1;
        aPlay.m_nLeiJiDenglu += 1;
        aPlay.m_lLastDengluTime = aNow.ToBinary();
        // A new day's first battle draws a new global event.
        aPlay.nGlobeEventType = 0;
    }

    public void SavePlayerData()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SavePath, JsonSerializer.Serialize(m_aSaveData, s_aJsonOptions));
    }

    void OnOpenSound(IEngineCommandData cmd)
    {
        m_aSaveData.bOpenSound = (cmd as Cmd_OpenSound).bOpen;
        SavePlayerData();
    }

    public bool OpenSound
    {
        get { return m_aSaveData.bOpenSound; }
    }

    public bool FixMoveJoystick
    {
        get { return m_aSaveData.bFixMoveJoystick; }
    }

    public int SelectHeroSN
    {
        get { return m_aSaveData.nSelectHeroSN; }
    }

    public int SelectPetSN
    {
        get { return m_aSaveData.nSelectPetSN; }
    }

    public int HeroDebrisNum
    {
        get { return m_aSaveData.nHeroDebrisNum; }
    }

    public int EndLessLayerNew
    {
        get { return m_aSaveData.nEndLessLayer; }
    }

    public int EndLessStar
    {
        get { return m_aSaveData.nEndLessStar; }
    }

    /// <summary>
    /// Keeps the most layers of the endless mode ever cleared, with a star for each ten of them.
    /// </summary>
    public void SetEndLessLayer(int nLayer)
    {
        if (nLayer <= m_aSaveData.nEndLessLayer)
        {
            return;
        }
        m_aSaveData.nEndLessLayer = nLayer;
        m_aSaveData.nEndLessStar = nLayer / 10;
        SavePlayerData();
        Singleton<ChengJiuManager>.Instance.CheckWuJing();
    }

    public int Tongguangshuijin
    {
        get { return m_aSaveData.nTongguangshuijin; }
        set { m_aSaveData.nTongguangshuijin = value; SavePlayerData(); }
    }

    public int UnLockShuiJinCount
    {
        get { return m_aSaveData.nUnLockShuiJinCount; }
        set { m_aSaveData.nUnLockShuiJinCount = value; SavePlayerData(); }
    }

    public int FreeADCount
    {
        get { return m_aSaveData.nFreeADCount; }
        set { m_aSaveData.nFreeADCount = value; SavePlayerData(); }
    }

    public bool ShopNew
    {
        get { return m_aSaveData.bShopNew; }
        set { m_aSaveData.bShopNew = value; SavePlayerData(); }
    }

    public int GetShopTime()
    {
        return m_aSaveData.nShopTime;
    }

    /// <summary>
    /// Keeps the day's cards and the day of the month they were drawn on.
    /// </summary>
    public void InitShopSaveData(List<ShopCardSaveData> ltShopData, DateTime aTime)
    {
        m_aSaveData.ltShopCard = ltShopData;
        m_aSaveData.nShopTime = aTime.Day;
        SavePlayerData();
    }

    #region 物品
    /// <summary>
    /// Gives an item by serial number: the missile card, gold and hero fragments have their own
    /// numbers, and the rest are pet fragments, skill cards or pets.
    /// </summary>
    public void AddItem(int nSN, int nNum)
    {
        switch (nSN)
        {
            case PublicConst.DaodanKaSN:
                AddDaodanKa(nNum);
                break;
            case PublicConst.JinbiKaSN:
                AddGoldNum(nNum);
                break;
            case PublicConst.HeroDebrisSN:
                AddHeroDebrisNum(nNum);
                break;
            default:
                AddSkillOrPerUp(nSN, nNum);
                break;
        }
    }

    public void AddDaodanKa(int nNum)
    {
        m_aSaveData.nDaodanKa += nNum;
        SavePlayerData();
    }

    /// <summary>
    /// Gold earned also counts toward the total earned; gold spent (a negative amount) toward the
    /// total spent.
    /// </summary>
    public void AddGoldNum(int nNum)
    {
        m_aSaveData.nGoldNum += nNum;
        if (nNum > 0)
        {
            m_aSaveData.nAllGoldNum += nNum;
        }
        else
        {
            m_aSaveData.nCostGoldNum -= nNum;
        }
        SavePlayerData();
    }

    public void AddHeroDebrisNum(int nNum)
    {
        m_aSaveData.nHeroDebrisNum += nNum;
        SavePlayerData();
    }

    /// <summary>
    /// Pet fragments (serial numbers 3 to 6, by quality) are counted; a skill card unlocks its skill
    /// or raises it a level, up to its full level; a pet is owned once.
    /// </summary>
    public void AddSkillOrPerUp(int nSN, int nNum)
    {
        if (nSN >= PublicConst.PetDebris0SN && nSN <= PublicConst.PetDebris3SN)
        {
            m_aSaveData.ltPetDebrisNum[nSN - PublicConst.PetDebris0SN] += nNum;
        }
        else if (nSN >= PublicConst.PetSNStart)
        {
            if (!HavePet(nSN))
            {
                PetSaveData aPet = new PetSaveData();
                aPet.nSN = nSN;
                m_aSaveData.ltAllGetPet.Add(aPet);
            }
        }
        else if (nSN >= PublicConst.SkillSNStart)
        {
            SkillSaveData aSkill = m_aSaveData.ltUnLoackSkillLv.Find(a => a.nSN == nSN);
            if (null == aSkill)
            {
                aSkill = new SkillSaveData();
                aSkill.nSN = nSN;
                m_aSaveData.ltUnLoackSkillLv.Add(aSkill);
            }
            aSkill.nLv = Math.Min(aSkill.nLv + nNum, MyTools.GetSkillFullLv(nSN));
        }
        SavePlayerData();
    }
    #endregion

    #region 英雄 宠物
    public bool HaveHero(int nSN)
    {
        return m_aSaveData.ltAllGetHero.Contains(nSN);
    }

    public bool HavePet(int nSN)
    {
        return null != GetPetBySN(nSN);
    }

    public PetSaveData GetPetBySN(int nSN)
    {
        return m_aSaveData.ltAllGetPet.Find(a => a.nSN == nSN);
    }

    public int GetPetDebrisNumByType(int nType)
    {
        return m_aSaveData.ltPetDebrisNum[nType];
    }
    #endregion

    #region 技能
    public bool HasSkillUnLock(int nSN)
    {
        return m_aSaveData.ltUnLoackSkillLv.Exists(a => a.nSN == nSN);
    }

    /// <summary>
    /// A skill that is not unlocked is at level 1.
    /// </summary>
    public int GetSkillLvBySN(int nSN)
    {
        SkillSaveData aSkill = m_aSaveData.ltUnLoackSkillLv.Find(a => a.nSN == nSN);
        return null == aSkill ? 1 : aSkill.nLv;
    }

    public bool SkillIsFullCard(int nSN)
    {
        return GetSkillLvBySN(nSN) >= MyTools.GetSkillFullLv(nSN);
    }

    public int GetSkillFullLvCount()
    {
        return m_aSaveData.ltUnLoackSkillLv.FindAll(a => SkillIsFullCard(a.nSN)).Count;
    }

    public List<int> GetUnLockAndNotFullCardNumSkill()
    {
        List<int> ltSkill = new List<int>();
        foreach (SkillSaveData a in m_aSaveData.ltUnLoackSkillLv)
        {
            if (!SkillIsFullCard(a.nSN))
            {
                ltSkill.Add(a.nSN);
            }
        }
        return ltSkill;
    }

    public List<int> GetUnLockAndNotFullCardNumSkillByQuality(int nQuality)
    {
        return GetUnLockAndNotFullCardNumSkill().FindAll(nSN => (int)Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSN).m_eQuality == nQuality);
    }

    /// <summary>
    /// The skills chosen for battle, slot by slot; 0 is an empty slot.
    /// </summary>
    public List<int> GetCurSelectSkill()
    {
        return m_aSaveData.ltSelectSkill;
    }
    #endregion

    #region 成就
    public ChengJiuSaveData GetChengJiuData(int nSN)
    {
        return m_aSaveData.ltChengJiu.Find(a => a.m_nSN == nSN);
    }

    /// <summary>
    /// The achievements counted the given way (the achievement table's m_eFinishType) that are
    /// finished, or not, as asked.
    /// </summary>
    public List<ChengJiuSaveData> GetChengJiuByFinishType(int nType, bool bFinish)
    {
        SimpleJSON.JSONNode aAllChengJiu = Singleton<AllSkillData>.Instance.m_aAllChengJiuData;
        return m_aSaveData.ltChengJiu.FindAll(a => a.bFinish == bFinish
            && int.Parse(aAllChengJiu[a.m_nSN.ToString()]["m_eFinishType"].Value) == nType);
    }

    public void SetChengJiuFinish(int nSN)
    {
        GetChengJiuData(nSN).bFinish = true;
        SavePlayerData();
    }
    #endregion
}
