using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a normal cope scene: its levels (SceneData) one after another, each level's waves
/// (EnemyWave: common, elite and boss enemies from the monster path lists), every enemy shown by
/// its spawn effect before it appears. A cleared wave brings the next; the last wave of the last
/// level is the victory, the hero's death the end. The other modes derive from it.
/// </summary>
public class MySceneManager
{
    protected MainGameSceneLogic m_aSceneLogic;
    protected CopeSceneData m_aCopeSceneData;
    protected SceneData m_aCurSceneData;
    protected EnemyWave m_aCurEnemyWave;
    protected DelayTimer m_aDelayTime = new DelayTimer();
    protected List<EnemyPath> ltPrePath = new List<EnemyPath>();
    protected List<DoSpawnEnemyAgs> ltDoSpawnEnemyAgs = new List<DoSpawnEnemyAgs>();
    protected int nPrePathIndex;
    protected int nSceneDataIndex;
    protected int nEnemyWaveCount;
    protected int nGoldNum;
    public bool m_bGameEnd;
    /// <summary>
    /// An endless cope scene ends after this many layers.
    /// </summary>
    public int nEndLessAllLayer = 50;
    public float fSpawnInterval = 0.3f;
    public float fSpawnEffectTime = 1f;
    public string strSpawnEffectPath = "Prefer/Effect/SpawnEffect";
    int nWaveIndex;
    float fSpawnTime;
    float fEffectTime;
    string[] arrPuTongPath;
    string[] arrJingYingPath;
    string[] arrBossPath;

    public MySceneManager(MainGameSceneLogic _MainGameSceneLogic)
    {
        m_aSceneLogic = _MainGameSceneLogic;
    }

    public virtual void Init()
    {
        m_aCopeSceneData = PublicConst.m_aCurCopeScene;
        // The hook mode's common enemies are the hook fighters.
        arrPuTongPath = Singleton<AllSkillData>.Instance.LoadLines(PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei ? PublicConst.GouFeiPath : PublicConst.PuTongPath);
        arrJingYingPath = Singleton<AllSkillData>.Instance.LoadLines(PublicConst.JingYingPath);
        arrBossPath = Singleton<AllSkillData>.Instance.LoadLines(PublicConst.BossPath);
        nSceneDataIndex = 0;
        nGoldNum = 0;
        m_bGameEnd = false;
        Singleton<CommandManager>.Instance.VAddListener(OnDelEnemyWaveCmd, CommandType.CmdType_DelEnemyWave);
        Singleton<CommandManager>.Instance.VAddListener(OnBossDieCmd, CommandType.CmdType_BossDie);
        Singleton<CommandManager>.Instance.VAddListener(OnPlayerDieCmd, CommandType.CmdType_PlayerDie);
        Singleton<CommandManager>.Instance.VAddListener(OnSpawnItemCmd, CommandType.CmdType_SpawnItem);
        Singleton<CommandManager>.Instance.VAddListener(OnControllSpawnCmd, CommandType.CmdType_ControllSpawn);
        // Tower defence begins with a hero to pick, the brawl with a skill to take.
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang)
        {
            GetTaFangRandomHero();
            return;
        }
        NextSceneData();
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou)
            GetDaluandouRandomSkill();
    }

    internal virtual void Release()
    {
        Singleton<CommandManager>.Instance.VRemoveListener(OnDelEnemyWaveCmd, CommandType.CmdType_DelEnemyWave);
        Singleton<CommandManager>.Instance.VRemoveListener(OnBossDieCmd, CommandType.CmdType_BossDie);
        Singleton<CommandManager>.Instance.VRemoveListener(OnPlayerDieCmd, CommandType.CmdType_PlayerDie);
        Singleton<CommandManager>.Instance.VRemoveListener(OnSpawnItemCmd, CommandType.CmdType_SpawnItem);
        Singleton<CommandManager>.Instance.VRemoveListener(OnControllSpawnCmd, CommandType.CmdType_ControllSpawn);
        m_aDelayTime.Clear();
    }

    /// <summary>
    /// Starts the next level of the cope scene with its first wave; the scene's hazard draws its
    /// skill for the level.
    /// </summary>
    void NextSceneData()
    {
        // An endless cope scene goes round its levels again, layer after layer.
        m_aCurSceneData = m_aCopeSceneData.ltSceneData[nSceneDataIndex % m_aCopeSceneData.ltSceneData.Count];
        nSceneDataIndex++;
        nWaveIndex = 0;
        m_aSceneLogic.m_aMainUI.m_UIDev.SetLayer(nSceneDataIndex);
        m_aSceneLogic.m_aSceneControl.GetRandomSkill();
        m_aSceneLogic.m_aMainUI.m_UIDev.ShowSceneRandomSkill(m_aSceneLogic.m_aSceneControl.m_aCurRandomSkill);
        NextWave();
    }

    void NextWave()
    {
        m_aCurEnemyWave = m_aCurSceneData.ltEnemyWave[nWaveIndex];
        nWaveIndex++;
        SpawnEnemy();
    }

    public virtual void Tick(float deltaTime)
    {
        m_aDelayTime.Tick(deltaTime);
        if (m_bGameEnd)
            return;
        if (nPrePathIndex < ltPrePath.Count)
        {
            fSpawnTime += deltaTime;
            if (fSpawnTime >= fSpawnInterval)
            {
                fSpawnTime = 0;
                DoPreSpawnEnemy(ltPrePath[nPrePathIndex], nPrePathIndex);
                nPrePathIndex++;
            }
        }
        if (ltDoSpawnEnemyAgs.Count > 0)
        {
            fEffectTime += deltaTime;
            if (fEffectTime >= fSpawnEffectTime)
            {
                fEffectTime = 0;
                List<DoSpawnEnemyAgs> lt = new List<DoSpawnEnemyAgs>(ltDoSpawnEnemyAgs);
                ltDoSpawnEnemyAgs.Clear();
                foreach (DoSpawnEnemyAgs a in lt)
                    DoRealSpawnEnemy(a.aEnemyPath, a.nIndex, a.vPos);
            }
        }
    }

    protected virtual void SpawnEnemy()
    {
        ltPrePath = GetSpawnEnemyPath();
        ltDoSpawnEnemyAgs.Clear();
        nPrePathIndex = 0;
    }

    /// <summary>
    /// The wave's enemies: as many common, elite and boss ones as it says, each drawn from its list.
    /// </summary>
    protected virtual List<EnemyPath> GetSpawnEnemyPath()
    {
        List<EnemyPath> lt = new List<EnemyPath>();
        AddRandomPath(lt, arrPuTongPath, 0, m_aCurEnemyWave.nPuTong);
        AddRandomPath(lt, arrJingYingPath, 1, m_aCurEnemyWave.nJingyi);
        AddRandomPath(lt, arrBossPath, 2, m_aCurEnemyWave.nBoss);
        return lt;
    }

    void AddRandomPath(List<EnemyPath> lt, string[] arrPath, int nType, int nNum)
    {
        for (int i = 0; i < nNum; i++)
        {
            string[] arrOne = { arrPath[Random.Range(0, arrPath.Length)] };
            lt.AddRange(GetMonsterPath(arrOne, nType));
        }
    }

    /// <summary>
    /// One wave enemy of the kind for each path.
    /// </summary>
    protected List<EnemyPath> GetMonsterPath(string[] arrPath, int nType)
    {
        List<EnemyPath> lt = new List<EnemyPath>();
        foreach (string str in arrPath)
        {
            EnemyPath a = new EnemyPath();
            a.strPath = str;
            a.nType = nType;
            a.nWaveCount = nWaveIndex;
            a.bWave = true;
            lt.Add(a);
        }
        return lt;
    }

    /// <summary>
    /// Plays the spawn effect at a random floor cell; the enemy follows when it ends.
    /// </summary>
    protected virtual void DoPreSpawnEnemy(EnemyPath a, int n)
    {
        DoSpawnEnemyAgs aAgs = new DoSpawnEnemyAgs();
        aAgs.aEnemyPath = a;
        aAgs.nIndex = n;
        aAgs.vPos = MyTools.GetRandomPos(Vector3.zero, 0);
        DoPlaySpawnEffect(aAgs.vPos);
        ltDoSpawnEnemyAgs.Add(aAgs);
    }

    protected void DoPlaySpawnEffect(Vector3 vPos)
    {
        GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strSpawnEffectPath);
        if (null != aObj)
            aObj.transform.position = vPos;
    }

    protected virtual EnemyControl DoRealSpawnEnemy(EnemyPath aEnemyPath, int nIndex, Vector3 vPos)
    {
        EnemyControl aEnemyControl = SpawnEnemyByEnemyPath(aEnemyPath, vPos);
        aEnemyControl.bEnemyWave = aEnemyPath.bWave;
        if (aEnemyPath.nType == 2)
        {
            aEnemyControl.bIsBoss = true;
            Cmd_BossSpawn aBossCmd = new Cmd_BossSpawn();
            aBossCmd.bSpawn = true;
            aBossCmd.bBoss = true;
            aBossCmd.nID = aEnemyControl.nID;
            Singleton<CommandManager>.Instance.VQueueCommand(aBossCmd);
        }
        Cmd_ControllSpawn aCmd = new Cmd_ControllSpawn();
        aCmd.SetData(true, aEnemyControl.bIsBoss, aEnemyControl);
        Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
        return aEnemyControl;
    }

    protected virtual EnemyControl SpawnEnemyByEnemyPath(EnemyPath aEnemyPath, Vector3 vPos)
    {
        GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(aEnemyPath.strPath);
        aObj.transform.position = new Vector3(vPos.x, vPos.y, 2);
        EnemyControl aEnemyControl = aObj.GetComponent<EnemyControl>();
        aEnemyControl.m_eCamp = T_Camp.Enemy;
        aEnemyControl.m_aEnemyControl = Singleton<PlayerManager>.Instance.PlayerControlCom;
        aEnemyControl.Init();
        Singleton<PlayerManager>.Instance.AddControlBase(aEnemyControl);
        aEnemyControl.nEnemyType = aEnemyPath.nType;
        aEnemyControl.nWaveCount = aEnemyPath.nWaveCount;
        switch (aEnemyPath.nType)
        {
            case 0:
                SetMonserValue(aEnemyControl, m_aCopeSceneData.m_ltPuTong);
                break;
            case 1:
                SetMonserValue(aEnemyControl, m_aCopeSceneData.m_ltJinyin);
                break;
            case 2:
                SetMonserValue(aEnemyControl, m_aCopeSceneData.m_ltBoss);
                break;
        }
        if (aEnemyPath.bWave)
            nEnemyWaveCount++;
        return aEnemyControl;
    }

    /// <summary>
    /// The cope scene's values for the enemy's kind replace its own; a new max HP fills its HP.
    /// </summary>
    protected void SetMonserValue(EnemyControl aEnemyControl, List<EnemyAttribute> lt)
    {
        foreach (EnemyAttribute a in lt)
        {
            aEnemyControl.m_aPlayerData.m_mapBaseAttribute[a.m_eType] = a.fValue;
            if (a.m_eType == T_BaseCharacterAttribute.E_MaxHP)
                aEnemyControl.m_aPlayerData.CurHP = a.fValue;
        }
    }

    /// <summary>
    /// A special enemy of the SpeiceEnemyPath list, outside the waves, for its drops.
    /// </summary>
    protected void SpawnSpeiceEnemy()
    {
        string[] arrPath = Singleton<AllSkillData>.Instance.LoadLines(PublicConst.SpeiceEnemyPath);
        if (arrPath.Length == 0)
            return;
        EnemyPath a = GetMonsterPath(new string[] { arrPath[Random.Range(0, arrPath.Length)] }, 0)[0];
        a.bWave = false;
        DoPreSpawnEnemy(a, -1);
    }

    protected bool bNoEnemyWave()
    {
        return nEnemyWaveCount <= 0 && nPrePathIndex >= ltPrePath.Count && ltDoSpawnEnemyAgs.Count == 0;
    }

    void OnDelEnemyWaveCmd(IEngineCommandData cmd)
    {
        OnDelEnemyWave((cmd as Cmd_DelEnemyWave).nID);
    }

    void OnBossDieCmd(IEngineCommandData cmd)
    {
        OnBossDie();
    }

    void OnPlayerDieCmd(IEngineCommandData cmd)
    {
        OnPlayerDie((cmd as Cmd_PlayerDie).nID);
    }

    void OnSpawnItemCmd(IEngineCommandData cmd)
    {
        Cmd_SpawnItem aCmd = cmd as Cmd_SpawnItem;
        EnemyControl aEnemy = Singleton<PlayerManager>.Instance.GetControlBaseByID(aCmd.nID) as EnemyControl;
        if (null != aEnemy)
            SpawnItemByEnemy(aEnemy.nEnemyType, aEnemy.transform.position, aCmd.nBlengID);
    }

    /// <summary>
    /// A dead fighter leaves the map a moment after it falls.
    /// </summary>
    void OnControllSpawnCmd(IEngineCommandData cmd)
    {
        Cmd_ControllSpawn aCmd = cmd as Cmd_ControllSpawn;
        if (!aCmd.bSpawn)
            m_aDelayTime.StartDelayFunction(0.5f, () => Singleton<PlayerManager>.Instance.DelControlBase(aCmd.nID));
    }

    /// <summary>
    /// A boss is one of its wave's enemies.
    /// </summary>
    public virtual void OnBossDie()
    {
        OnDelEnemyWave(0);
    }

    /// <summary>
    /// A cleared wave brings the next wave, then the next level, and after the last one the victory.
    /// </summary>
    internal virtual void OnDelEnemyWave(int nID)
    {
        nEnemyWaveCount--;
        if (!bNoEnemyWave() || m_bGameEnd)
            return;
        if (nWaveIndex < m_aCurSceneData.ltEnemyWave.Count)
        {
            m_aDelayTime.StartDelayFunction(1f, NextWave);
        }
        else if (nSceneDataIndex < m_aCopeSceneData.ltSceneData.Count || m_aCopeSceneData.bEndless && nSceneDataIndex < nEndLessAllLayer)
        {
            m_aDelayTime.StartDelayFunction(1.5f, NextLevel);
        }
        else if (m_aCopeSceneData.bEndless)
        {
            Singleton<GameData>.Instance.SetEndLessLayer(nSceneDataIndex);
            ShowRewardUI(0);
        }
        else if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
        {
            Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiGouFeiVictory++;
            Singleton<ChengJiuManager>.Instance.CheckLeijiGouFeiVictory();
            ShowRewardUI(Singleton<PlayerManager>.Instance.GetKillRank(Singleton<PlayerManager>.Instance.PlayerControlCom));
        }
        else
        {
            Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiChuangGuanVictory++;
            Singleton<ChengJiuManager>.Instance.CheckLeijiChuangGuanVictory();
            if (Singleton<GameData>.Instance.m_aSaveData.nOpenCopeScene < PublicConst.m_nCurCopeSceneIndex + 1)
            {
                Singleton<GameData>.Instance.m_aSaveData.nOpenCopeScene = PublicConst.m_nCurCopeSceneIndex + 1;
                Singleton<ChengJiuManager>.Instance.CheckChuangGuan();
            }
            Singleton<GameData>.Instance.Tongguangshuijin += PublicConst.AddShuijinNum;
            if (Singleton<GameData>.Instance.Tongguangshuijin >= PublicConst.AllShuijin)
            {
                Singleton<GameData>.Instance.Tongguangshuijin = PublicConst.AllShuijin;
            }
            RandomSkill();
            ShowRewardUI(0);
        }
    }

    /// <summary>
    /// The next level; between the layers of an endless cope scene the layers cleared are saved and
    /// the battle waits for the hero's buff pick. Tower defence comes here from its pick windows.
    /// </summary>
    public void NextLevel()
    {
        RefreshMap();
        if (m_aCopeSceneData.bEndless)
        {
            Singleton<GameData>.Instance.SetEndLessLayer(nSceneDataIndex);
            m_aSceneLogic.bPuse = true;
            m_aSceneLogic.m_aMainUI.m_UIDev.ShowSelectBuff(GetEndLessRandomBuff(), nSceneDataIndex, true);
        }
        NextSceneData();
    }

    /// <summary>
    /// Three different buffs, each of a quality drawn by the cope scene's weights from the endless
    /// buffs of that quality.
    /// </summary>
    List<BuffDataBase> GetEndLessRandomBuff()
    {
        List<int> ltWeight = new List<int> { m_aCopeSceneData.nRandombuffWeight1, m_aCopeSceneData.nRandombuffWeight2, m_aCopeSceneData.nRandombuffWeight3, m_aCopeSceneData.nRandombuffWeight4 };
        List<BuffDataBase> lt = new List<BuffDataBase>();
        for (int i = 0; i < 100 && lt.Count < 3; i++)
        {
            BuffDataBase[] arrBuff = Singleton<ResouceLoadManager>.Instance.LoadAllNoInstance<BuffDataBase>(PublicConst.WujinRandomBuffPath + (MyTools.RandomFun(ltWeight) + 1));
            if (arrBuff.Length == 0)
                continue;
            BuffDataBase a = arrBuff[Random.Range(0, arrBuff.Length)];
            if (!lt.Contains(a))
                lt.Add(a);
        }
        return lt;
    }

    internal virtual void OnPlayerDie(int nID)
    {
        GameEndFun();
    }

    /// <summary>
    /// Stops the spawning; nothing more happens in this battle.
    /// </summary>
    protected void GameEndFun()
    {
        m_bGameEnd = true;
        m_aSceneLogic.m_aSceneControl.GameEndFun();
        ltPrePath.Clear();
        ltDoSpawnEnemyAgs.Clear();
    }

    /// <summary>
    /// The end with its reward: the hero's items go into the save and the victory is sent with
    /// the gold and the rank.
    /// </summary>
    protected void ShowRewardUI(int nPaiming)
    {
        GameEndFun();
        AddReawardData(Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);
        Cmd_PlayerVictory aCmd = new Cmd_PlayerVictory();
        aCmd.nGoldNum = nGoldNum;
        aCmd.nPaiming = nPaiming;
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
    }

    protected void AddReawardData(Dictionary<int, int> mapItemData)
    {
        foreach (int nSN in mapItemData.Keys)
            Singleton<GameData>.Instance.AddItem(nSN, mapItemData[nSN]);
    }

    /// <summary>
    /// A card of one unlocked skill that is not yet full, as a reward for the run.
    /// </summary>
    protected void RandomSkill()
    {
        List<int> ltSkill = Singleton<GameData>.Instance.GetUnLockAndNotFullCardNumSkill();
        if (ltSkill.Count > 0)
            Singleton<PlayerManager>.Instance.PlayerControlCom.AddItem(ltSkill[Random.Range(0, ltSkill.Count)], 1);
    }

    /// <summary>
    /// A killed enemy's drops by its kind, from the config's normal-mode weights.
    /// </summary>
    protected virtual void SpawnItemByEnemy(int nEnemyType, Vector3 vStartPos, int nBlengID)
    {
        ItemRandomWeight aWeight = Singleton<AllSkillData>.Instance.m_aConfigData.ltPuTongWeight[nEnemyType];
        int nGold = MyTools.GetRandomGold(nSceneDataIndex, aWeight.nGoldNum * Singleton<AllSkillData>.Instance.m_aConfigData.nGoldScale, Singleton<AllSkillData>.Instance.m_aConfigData.fRandomGold);
        if (Random.Range(0f, 1f) < aWeight.fGoldWeight)
            DoRealSpawnGoldByEnemy(vStartPos, nBlengID, nGold);
        if (MyTools.GetRandomHeroDebrisCount(aWeight.fHeroWeight, aWeight.nHeroNum) > 0)
            DoRealSpawnHeroByEnemy(vStartPos, nBlengID);
        DoRealSpawnItemByEnemy(vStartPos, nBlengID, MyTools.RandomFun(aWeight.ltRandomNumWeight), aWeight.ltRandomSkillWeight, aWeight.ltRandomPetWeight);
    }

    void DropItem(Vector3 vPos, int nBlengID, int nItemType, int nSN, int nNum)
    {
        string strPath = MyTools.GetItemObjByItemType(nItemType);
        if (!string.IsNullOrEmpty(strPath))
            Singleton<ResouceLoadManager>.Instance.LoadObj(strPath).transform.position = vPos;
        ControlBase aOwner = Singleton<PlayerManager>.Instance.GetControlBaseByID(nBlengID);
        if (null != aOwner)
            aOwner.AddItem(nSN, nNum);
    }

    protected void DoRealSpawnGoldByEnemy(Vector3 vPos, int nBlengID, int nGold)
    {
        nGoldNum += nGold;
        DropItem(vPos, nBlengID, PublicConst.JinbiKaSN, PublicConst.JinbiKaSN, nGold);
    }

    protected void DoRealSpawnHeroByEnemy(Vector3 vPos, int nBlengID)
    {
        DropItem(vPos, nBlengID, PublicConst.HeroDebrisSN, PublicConst.HeroDebrisSN, 1);
    }

    /// <summary>
    /// nCount draws of MyTools.GetRandomReaward by the skill and pet weights, each dropped; the
    /// gold of the draws that found nothing drops once.
    /// </summary>
    protected void DoRealSpawnItemByEnemy(Vector3 vPos, int nBlengID, int nCount, List<float> ltSkillWeight, List<float> ltPetWeight)
    {
        int nGold = 0;
        foreach (int nSN in MyTools.GetRandomReaward(nCount, ltSkillWeight, ltPetWeight, ref nGold))
        {
            if (nSN == PublicConst.JinbiKaSN)
                DoRealSpawnGoldByEnemy(vPos, nBlengID, nGold);
            else
                DropItem(vPos, nBlengID, nSN < PublicConst.SkillSNStart ? nSN : 6, nSN, 1);
        }
    }

    /// <summary>
    /// Between levels the bullets go and the hero is back at the start.
    /// </summary>
    public virtual void RefreshMap()
    {
        Singleton<PlayerManager>.Instance.DelBullet();
        Singleton<PlayerManager>.Instance.PlayerControlCom.SetPos(m_aSceneLogic.vPlayerStartPos);
    }

    public virtual void GetDaluandouRandomSkill()
    {
    }

    public virtual void GetTaFangRandomHero()
    {
    }

    public virtual void GetTaFangRandomBuff()
    {
    }
}
