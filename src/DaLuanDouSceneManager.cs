/*
 * Runs a match mode on top of MySceneManager. Enemies spawn on every configured path except one,
 * each in its own camp, and drop loot from this mode's weights. The match ends when the player
 * dies or no enemy wave remains, and ShowDaluandouEnd ranks the player. GetDaluandouRandomSkill
 * offers three new skills and pauses the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class DaLuanDouSceneManager : MySceneManager
{
    public DaLuanDouSceneManager(MainGameSceneLogic _MainGameSceneLogic) : base(_MainGameSceneLogic)
    {
    }
    public override void Init()
    {
        base.Init();

    }

    internal override void Release()
    {
        base.Release();

    }
    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);
    }
    internal override void OnDelEnemyWave(int nID)
    {
        // Each removed wave lowers the count, and the match ends once bNoEnemyWave reports none
        // left.
        nEnemyWaveCount--;
        if (bNoEnemyWave())
        {
            ShowDaluandouEnd();
        }
    }
    protected override List<EnemyPath> GetSpawnEnemyPath()
    {
        List<EnemyPath> ltResultPath = new List<EnemyPath>();
        ltResultPath.AddRange(GetMonsterPath(Singleton<AllSkillData>.Instance.arrDaluandouPath, 0));

        // Drops the path at nDaluandouIndex so no enemy spawns on it; the index must lie within
        // the list or RemoveAt throws.
        ltResultPath.RemoveAt(m_aSceneLogic.nDaluandouIndex);
        return ltResultPath;
    }
    protected override void SpawnEnemy()
    {
        ltPrePath = GetSpawnEnemyPath();

        // Pending spawn arguments are cleared before the new batch, and nPrePathIndex restarts at
        // zero after it.
        ltDoSpawnEnemyAgs.Clear();
        SpawnSpeiceEnemy();
        nPrePathIndex = 0;
    }
    protected override EnemyControl DoRealSpawnEnemy(EnemyPath aEnemyPath, int nIndex, Vector3 vPos)
    {
        EnemyControl comEnemy = SpawnEnemyByEnemyPath(aEnemyPath, vPos);
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou)
        {
            comEnemy.ltSkillData = MyTools.GetDaluandouEnemySkill(comEnemy);
            // Each path index gets its own camp, offset by ten: index 2 gives camp 12, so enemies
            // from different paths are in separate camps.
            comEnemy.m_eCamp = (T_Camp)(nIndex + 10);
        }
        // Skills are initialised only after this mode's skill list has been assigned.
        comEnemy.InitSkill();
        comEnemy.bEnemyWave = aEnemyPath.bWave;
        Cmd_ControllSpawn aCmd = new Cmd_ControllSpawn();
        aCmd.SetData(true, false, comEnemy, false);
        Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
        return comEnemy;
    }

    internal override void OnPlayerDie(int nID)
    {
        ShowDaluandouEnd();
    }

    protected override void SpawnItemByEnemy(int nEnemyType, Vector3 vStartPos, int nBlengID)
    {
        ItemRandomWeight aItemRandomWeight = Singleton<AllSkillData>.Instance.m_aConfigData.ltDaluandouWeight[0];
        // The configured gold count is multiplied by nDaluandouGoldScale before it is passed to
        // GetRandomGold.
        int nGoldNum = MyTools.GetRandomGold(1, aItemRandomWeight.nGoldNum * Singleton<AllSkillData>.Instance.m_aConfigData.nDaluandouGoldScale, Singleton<AllSkillData>.Instance.m_aConfigData.fRandomGold);
        // Drops gold with probability fGoldWeight; with 0.3, about three enemies in ten drop gold.
        if (Random.Range(0f, 1f) < aItemRandomWeight.fGoldWeight)
        {
            //则掉落金币
            DoRealSpawnGoldByEnemy(vStartPos,  nBlengID, nGoldNum);
        }

        int nHeroDebrisCount = MyTools.GetRandomHeroDebrisCount(aItemRandomWeight.fHeroWeight, aItemRandomWeight.nHeroNum);
        // One hero drop is spawned whenever the drawn count is above zero, whatever its size.
        if (nHeroDebrisCount > 0)
        {
            DoRealSpawnHeroByEnemy(vStartPos,  nBlengID);
        }
        List<float> aSkillItemWeight = aItemRandomWeight.ltRandomSkillWeight;
        List<float> aPetItemWeight = aItemRandomWeight.ltRandomPetWeight;
        int nSkillItemCount = MyTools.RandomFun(aItemRandomWeight.ltRandomNumWeight);
        if (null != aItemRandomWeight)
        {
            DoRealSpawnItemByEnemy(vStartPos,  nBlengID, nSkillItemCount, aSkillItemWeight, aPetItemWeight);
        }
    }
    public void ShowDaluandouEnd()
    {

        Debug.Log("ShowDaluandouEnd");

        GameEndFun();

        // Rank is the enemy wave count from PlayerManager plus one. With two waves left the rank
        // is 3 and defeat shows; only rank 1 reaches the victory path.
        int nPaiming = Singleton<PlayerManager>.Instance.GetEnemyWaveCount();
        nPaiming++;
        if (nPaiming > 1)
        {
            Cmd_ShowPlayerDefeat aCmdDefeat = new Cmd_ShowPlayerDefeat();
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmdDefeat);
            return;
        }

        // The saved victory total is raised before the achievement check runs, then the player's
        // collected items are added as rewards.
        Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiDaLuanDouVictory++;
        Singleton<ChengJiuManager>.Instance.CheckLeijiDaLuanDouVictory();

        AddReawardData(Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);

        Cmd_PlayerVictory aCmd = new Cmd_PlayerVictory();
        aCmd.nPaiming = nPaiming;
        aCmd.nGoldNum = nGoldNum;
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
    }
    public override void GetDaluandouRandomSkill()
    {
        List<int> ltCurSkillSN = new List<int>();
        List<int> ltSkillData = new List<int>();
        Cmd_ShowDaLuanDouSelectSkill aCmd = new Cmd_ShowDaLuanDouSelectSkill();
        // Starts at slot 1, so slot 0 is left out of the current-skill list; empty slots are
        // recorded as 0.
        for (int i = 1; i < Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData.Count; i++)
        {
            if (null != Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i])
            {
                ltCurSkillSN.Add(Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i].nSN);
            }
            else
            {
                ltCurSkillSN.Add(0);
            }
        }
        // Draws until it finds three distinct SNs that have skill data and aren't already held.
        // The loop has no other exit, so the configured list needs at least three such SNs.
        while (true)
        {
            int nIndex = Random.Range(0, Singleton<AllSkillData>.Instance.arrDaluandouSkillSN.Count);
            int nSkillSN = Singleton<AllSkillData>.Instance.arrDaluandouSkillSN[nIndex];
            SkillData aSkillData = Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSkillSN);
            if (null == aSkillData)
            {
                continue;
            }

            if (ltCurSkillSN.Contains(nSkillSN))
            {
                continue;
            }
            if (ltSkillData.Contains(nSkillSN))
            {
                continue;
            }
            ltSkillData.Add(nSkillSN);
            if (ltSkillData.Count >= 3)
            {
                break;
            }
        }
        aCmd.ltCurSkillData = ltCurSkillSN;
        aCmd.ltSkillData = ltSkillData;
        aCmd.bKill = false;
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
        m_aSceneLogic.bPuse = true;
    }
}
