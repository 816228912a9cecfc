/*
 * Runs the tower-defense floor sequence on top of MySceneManager. Enemies for a wave are planned
 * as paths, queued at random heights on the right edge, then spawned with stats scaled by the
 * current floor index. Each wave enemy raises nEnemyWaveCount and each removal lowers it. When the
 * count reaches zero, and the game has not ended, GoToNext runs 1.5 seconds later. It then either
 * pauses for a hero or buff pick and starts the next floor, or grants the final victory rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaFangSceneManager : MySceneManager
{
	/// <summary>
	/// Serial numbers of the heroes the player already has. It is refilled on each hero offer and
	/// used only to keep them out of that draw.
	/// </summary>
	List<int> ltHero = new List<int>();
	public TaFangSceneManager(MainGameSceneLogic _MainGameSceneLogic) : base(_MainGameSceneLogic)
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

	/// <summary>
	/// A boss death goes through the same counting path as a removed wave enemy.
	/// </summary>
	public override void OnBossDie()
	{
		OnDelEnemyWave(0);
	}
	internal override void OnDelEnemyWave(int nID)
	{
		nEnemyWaveCount--;
		Debug.Log("OnDelEnemyWave " + nID + "  nEnemyWaveCount =   " + nEnemyWaveCount);
		if (bNoEnemyWave())
		{
			Debug.Log("3333333333333");
			// Returns before the delayed call, so a floor cleared after the game ended never
			// advances.
			if (m_bGameEnd)
			{
				return;
			}
			m_aDelayTime.StartDelayFunction(1.5f, GoToNext);
		}
	}

	/// <summary>
	/// Clears leftover units and bullets, then adds the configured per-floor bonus to the player's
	/// nMoShiNum before choosing what comes next.
	/// </summary>
	void GoToNext()
	{		
		Singleton<PlayerManager>.Instance.DelOtherControl();
		Singleton<PlayerManager>.Instance.DelBullet();
		Singleton<PlayerManager>.Instance.PlayerControlCom.nMoShiNum += Singleton<AllSkillData>.Instance.m_aConfigData.TaFangAddMoShi;
		if (nSceneDataIndex < m_aCopeSceneData.ltSceneData.Count)
		{
			Debug.Log("DelayDoBossDieAction3333333333333333333");
			// Floors 0, 2, 4 and 6 offer a hero; every other floor below the last offers a buff or
			// skill instead.
			if(nSceneDataIndex == 0 || nSceneDataIndex == 2 || nSceneDataIndex == 4 || nSceneDataIndex == 6)
			{
				GetTaFangRandomHero();
			}
			else
			{
				GetTaFangRandomBuff();
			}		
			
			m_aSceneLogic.m_aSceneControl.SetAttack(nSceneDataIndex);
			
		}
		else
		{			
			// After the last floor: raise the win counter, check achievements, grant a random
			// skill and add crystals capped at PublicConst.AllShuijin.
			Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiTaFangVictory++;
			Singleton<ChengJiuManager>.Instance.CheckLeijiTaFangVictory();
			RandomSkill();
			Singleton<GameData>.Instance.Tongguangshuijin += PublicConst.AddShuijinNum;
			if (Singleton<GameData>.Instance.Tongguangshuijin >= PublicConst.AllShuijin)
			{
				Singleton<GameData>.Instance.Tongguangshuijin = PublicConst.AllShuijin;
			}
			ShowRewardUI(0);
		}
	}

	/// <summary>
	/// Builds the spawn list in a fixed order: normal enemies, then elites, then bosses. Each entry
	/// is type 0, 1 or 2, with wave count 1 and counted as a wave enemy.
	/// </summary>
	protected override List<EnemyPath> GetSpawnEnemyPath()
	{
		List<EnemyPath> ltPre = new List<EnemyPath>();
		int nPuTong =m_aCurEnemyWave.nPuTong;
		int nJingyiNum = m_aCurEnemyWave.nJingyi;
		int nBossNum = m_aCurEnemyWave.nBoss;

		if (nPuTong > 0)
		{
			// One prefab path is drawn for the whole group, so all normal enemies in a wave look
			// the same. Bosses work the same way.
			int nRandomDonghuaIndex = UnityEngine.Random.Range(0,Singleton<AllSkillData>.Instance.arrTaFangPuTongPath.Length);

			string strPath = Singleton<AllSkillData>.Instance.arrTaFangPuTongPath[nRandomDonghuaIndex];

			for (int i = 0; i < nPuTong; i++)
			{
				ltPre.Add(GetOneMonsterPath(strPath,0,1,true));
			}
		}

		if (nJingyiNum > 0)
		{
			for (int i = 0; i < nJingyiNum; i++)
			{
				// Unlike the other types, each elite draws its own prefab path.
				int nRandomDonghuaIndex = UnityEngine.Random.Range(0, Singleton<AllSkillData>.Instance.arrTaFangJinyingPath.Length);

				string strPath = Singleton<AllSkillData>.Instance.arrTaFangJinyingPath[nRandomDonghuaIndex];

				ltPre.Add(GetOneMonsterPath(strPath, 1, 1, true));
			}
			
		}

		if (nBossNum > 0)
		{
			int nRandomDonghuaIndex = UnityEngine.Random.Range(0, Singleton<AllSkillData>.Instance.arrTaFangBossPath.Length);

			string strPath = Singleton<AllSkillData>.Instance.arrTaFangBossPath[nRandomDonghuaIndex];

			for (int i = 0; i < nBossNum; i++)
			{
				ltPre.Add(GetOneMonsterPath(strPath, 2, 1, true));
			}
			
		}
		return ltPre;
	}

	protected EnemyPath GetOneMonsterPath(string strPath,int nType,int nWave, bool bWave)
	{
		EnemyPath aEnemyPath = new EnemyPath();
		aEnemyPath.strPath = strPath;
		aEnemyPath.nType = nType;
		aEnemyPath.nWaveCount = nWave;
		aEnemyPath.bWave = bWave;
		return aEnemyPath;
	}

	/// <summary>
	/// Only plans the wave. It stores the path list and resets the queue and its index, and nothing
	/// is instantiated here.
	/// </summary>
	protected override void SpawnEnemy()
	{
		ltPrePath = GetSpawnEnemyPath();
		ltDoSpawnEnemyAgs.Clear();
		nPrePathIndex = 0;
	}

	protected override void DoPreSpawnEnemy(EnemyPath a,int n)
	{
		DoSpawnEnemyAgs aDoSpawnEnemyAgs = new DoSpawnEnemyAgs();
		// Integer Random.Range excludes the upper bound, so Y is a whole number from 2 to 11, and
		// x is fixed at 30. Assigning the Vector2 leaves z at 0.
		float fY = UnityEngine.Random.Range(2, 12);
		Vector3 vPos = new Vector2(30f, fY);
		aDoSpawnEnemyAgs.aEnemyPath = a;
		aDoSpawnEnemyAgs.nIndex = n;
		aDoSpawnEnemyAgs.vPos = vPos;
		DoPlaySpawnEffect(vPos);
		// The spawn effect plays now, while the enemy itself is created later from this queued
		// entry.
		ltDoSpawnEnemyAgs.Add(aDoSpawnEnemyAgs);
	}

	protected override EnemyControl DoRealSpawnEnemy(EnemyPath aEnemyPath,int nIndex,Vector3 vPos)
	{
		// With no current wave, nothing spawns and null is returned.
		if (null == m_aCurEnemyWave)
		{
			return null;
		}
		EnemyControl aEnemyControl = SpawnEnemyByEnemyPath(aEnemyPath, vPos);
		// Bosses get extra tower-defense skills added before InitSkill, so those skills are set up
		// together with the rest.
		if (aEnemyPath.nType == 2)
		{
			aEnemyControl.ltSkillData.AddRange(MyTools.GetTaFangEnemySkill());
		}
		aEnemyControl.bEnemyWave = aEnemyPath.bWave;
		aEnemyControl.InitSkill();
		Cmd_ControllSpawn aCmd_ControllSpawn = new Cmd_ControllSpawn();
		// The wave flag set here replaces the true written at the end of SpawnEnemyByEnemyPath.
		aCmd_ControllSpawn.SetData(true, false, aEnemyControl, false);
		Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_ControllSpawn);
		return aEnemyControl;
	}

	protected override EnemyControl SpawnEnemyByEnemyPath(EnemyPath aEnemyPath,Vector3 vPos)
	{
		GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(aEnemyPath.strPath);
		aObj.transform.position = vPos;
		EnemyControl aEnemyControl = aObj.GetComponent<EnemyControl>();
		aEnemyControl.Init();
		Singleton<PlayerManager>.Instance.AddControlBase(aEnemyControl);
		aEnemyControl.nEnemyType = aEnemyPath.nType;
		aEnemyControl.nWaveCount = aEnemyPath.nWaveCount;
		// Base stats come from the floor's table for the enemy type; any other type keeps the
		// prefab's values.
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
		// Both config lists are indexed by type, so they need entries for 0, 1 and 2.
		int nAddHp = Singleton<AllSkillData>.Instance.m_aConfigData.ltTaFangAddHp[aEnemyPath.nType];
		int nAddAttack = Singleton<AllSkillData>.Instance.m_aConfigData.ltTaFangAddAttack[aEnemyPath.nType];
		int nIndex = nSceneDataIndex - 1;
		// Linear per-floor growth: with nSceneDataIndex 5, nAddHp 100 and base 1000, nIndex is 4
		// and max HP becomes 1400.
		aEnemyControl.m_aPlayerData.BaseMaxHP = aEnemyControl.m_aPlayerData.BaseMaxHP + (nIndex * nAddHp);
		// From floor 40 only the 40 scale applies, and floors 30 to 39 use the 30 scale. The
		// scales do not stack.
		if (nSceneDataIndex >= 40)
		{
			aEnemyControl.m_aPlayerData.BaseMaxHP *= Singleton<AllSkillData>.Instance.m_aConfigData.TaFang40LayerScale;
		}
		else if(nSceneDataIndex >= 30)
		{
			aEnemyControl.m_aPlayerData.BaseMaxHP *= Singleton<AllSkillData>.Instance.m_aConfigData.TaFang30LayerScale;
		}
		
		// Current HP is set after all scaling, so the enemy spawns at full health. Attack grows
		// only linearly.
		aEnemyControl.m_aPlayerData.CurHP = aEnemyControl.m_aPlayerData.BaseMaxHP;
		aEnemyControl.m_aPlayerData.BaseAttack = aEnemyControl.m_aPlayerData.BaseAttack + (nIndex * nAddAttack);		
		if (aEnemyPath.bWave)
		{
			// Only wave enemies are counted toward the clear check in OnDelEnemyWave.
			nEnemyWaveCount++;
		}
		aEnemyControl.bEnemyWave = true;
		return aEnemyControl;
	}
	 
	/// <summary>
	/// Between floors: puts the player at (0, 10, 2), then revives every AI hero at full HP and MP
	/// with skill cooldowns reset, and announces each one with a spawn command. Nothing happens if
	/// there is no player.
	/// </summary>
	public override void RefreshMap()
	{		
		Vector3 vPos = new Vector3(0, 10, 2);
		if (null == Singleton<PlayerManager>.Instance.PlayerControlCom)
		{
			return;
		}

		Singleton<PlayerManager>.Instance.PlayerControlCom.SetPos(vPos);
		for (int i = 0; i < Singleton<PlayerManager>.Instance.m_ltAIPlayerControl.Count; i++)
		{
			PlayerControl aAiPlayControl = Singleton<PlayerManager>.Instance.m_ltAIPlayerControl[i];
			aAiPlayControl.SetPos(GetHeroSpawnPos(i));
			aAiPlayControl.m_aPlayerData.CurHP = aAiPlayControl.m_aPlayerData.CurMaxHP;
			aAiPlayControl.m_aPlayerData.CurMP = aAiPlayControl.m_aPlayerData.CurMaxMP;
			aAiPlayControl.gameObject.SetActive(true);
			aAiPlayControl.bDie = false;
			aAiPlayControl.RefreshSkillCD();
			Cmd_ControllSpawn aCmd_ControllSpawn = new Cmd_ControllSpawn();
			aCmd_ControllSpawn.SetData(true, false, aAiPlayControl,true);
			Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_ControllSpawn);
		}
	}

	public Vector3 GetHeroSpawnPos(int n)
	{
		// Heroes stack downward 2 units apart: index 0 gets Y 10 and index 3 gets Y 4.
		float fY = -n * 2 + 10;
		return new Vector3(2, fY, 2);
	}

	internal override void OnPlayerDie(int nID)
	{
		PlayerControl aAIPlayerControl = Singleton<PlayerManager>.Instance.GetAIPlayerControl(nID);
		if (null != aAIPlayerControl)
		{
			// The false first argument announces the hero's removal, where RefreshMap passes true
			// to announce a revival.
			Cmd_ControllSpawn aCmd_ControllSpawn = new Cmd_ControllSpawn();
			aCmd_ControllSpawn.SetData(false, false, aAIPlayerControl, false);
			Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_ControllSpawn);
		}
		// The run fails only when no AI hero is left alive, which includes an empty hero list. It
		// then ends with rewards collected so far and a victory command marked not real.
		bool bFail = true;
		foreach (PlayerControl a in Singleton<PlayerManager>.Instance.m_ltAIPlayerControl)
		{
			if (!a.bDie)
			{
				bFail = false;
				break;
			}
		}
		if (bFail)
		{
			GameEndFun();
			AddReawardData(Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);
			Cmd_PlayerVictory aCmd_PlayerVictory = new Cmd_PlayerVictory();
			aCmd_PlayerVictory.nGoldNum = nGoldNum;
			aCmd_PlayerVictory.bRealVictory = false;
			Singleton<CommandManager>.Instance.VQueueCommand(aCmd_PlayerVictory);			
		}
	}

	protected override void SpawnItemByEnemy(int nEnemyType, Vector3 vStartPos,int nBlengID)
	{
		// Drops always belong to the player, whatever owner ID was passed in.
		nBlengID = Singleton<PlayerManager>.Instance.PlayerControlCom.nID;
		ItemRandomWeight aAwardData=Singleton<AllSkillData>.Instance.m_aConfigData.ltTaFangWeight[nEnemyType];
		// The gold amount is rolled from 1 up to the type's gold scaled by nTaFangGoldScale, and
		// the coin only drops if a 0 to 1 roll is below fGoldWeight.
		int nGold = MyTools.GetRandomGold(1, aAwardData.nGoldNum * Singleton<AllSkillData>.Instance.m_aConfigData.nTaFangGoldScale, Singleton<AllSkillData>.Instance.m_aConfigData.fRandomGold);
        if (UnityEngine.Random.Range(0, 1f)< aAwardData.fGoldWeight)
        {
			DoRealSpawnGoldByEnemy(vStartPos, nBlengID, nGold);
        }

		if (MyTools.GetRandomHeroDebrisCount(aAwardData.fHeroWeight, aAwardData.nHeroNum) > 0)
			DoRealSpawnHeroByEnemy(vStartPos, nBlengID);

		// The item count comes from a weighted pick over ltRandomNumWeight, and skill and pet
		// drops are then drawn with their own weight lists.
		int nCount = MyTools.RandomFun(aAwardData.ltRandomNumWeight);

		if (null != aAwardData)			
			DoRealSpawnItemByEnemy(vStartPos, nBlengID, nCount, aAwardData.ltRandomSkillWeight, aAwardData.ltRandomPetWeight);
	}

    public override void GetTaFangRandomHero()
    {
        ltHero.Clear();
        foreach (PlayerControl aPlayerControl in Singleton<PlayerManager>.Instance.m_ltAIPlayerControl)
        {
            ltHero.Add(aPlayerControl.nSN);
        }

        List<int> ltRandomHero = new List<int>();

        int nCount = Singleton<AllSkillData>.Instance.m_aAllHeroData.Count;
      
        // Loops until three distinct heroes the player does not own are drawn, so the hero table
        // must hold at least three unowned entries.
        while (ltRandomHero.Count < 3)
        {
            int nIndex = UnityEngine.Random.Range(0, nCount);
            int nHeroSN = int.Parse(Singleton<AllSkillData>.Instance.m_aAllHeroData[nIndex]["nSN"].Value);
            if (!ltRandomHero.Contains(nHeroSN) && !ltHero.Contains(nHeroSN))
            {
                ltRandomHero.Add(nHeroSN);
            }
        }
     
        Cmd_ShowTaFangSelectHero aCmd_ShowTaFangSelectHero = new Cmd_ShowTaFangSelectHero();
        aCmd_ShowTaFangSelectHero.ltHero = ltRandomHero;
        aCmd_ShowTaFangSelectHero.nLayer = nSceneDataIndex;

        Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowTaFangSelectHero);
        // Pauses the scene logic while the selection is shown.
        m_aSceneLogic.bPuse = true;
    }

    public override void GetTaFangRandomBuff()
    {
        // Heroes are restored and repositioned before the choice appears.
        RefreshMap();
        List<int> ltSkillData = new List<int>();
		List<BuffDataBase> _ltBuffDataBase = new List<BuffDataBase>();
		Cmd_ShowTaFangSelectSkill aCmd_ShowTaFangSelectBuff = new Cmd_ShowTaFangSelectSkill();
        int nRandomCount = 0;
      
		List<int> ltWeight = new List<int>();
		ltWeight.Add(m_aCopeSceneData.nRandombuffWeight1);
		ltWeight.Add(m_aCopeSceneData.nRandombuffWeight2);
		ltWeight.Add(m_aCopeSceneData.nRandombuffWeight3);
		ltWeight.Add(m_aCopeSceneData.nRandombuffWeight4);
		
		// Gathers three unique options. The weighted kind is 0 for a buff asset, 1 for a
		// tower-defense skill or 2 for a god skill, and a repeated pick is drawn again without
		// counting.
		while (nRandomCount < 3)
		{  
			int nBuffSkill = MyTools.RandomFun(m_aCopeSceneData.ltTaFangSkillBuffW);
			switch(nBuffSkill)
			{
				case 0:
					BuffDataBase aBuffData = GetOneBuffDataBase(ltWeight);					
					if (!_ltBuffDataBase.Contains(aBuffData))
					{
						nRandomCount++;
						_ltBuffDataBase.Add(aBuffData);
					}
					break;
				case 1:
					int nSkillResSNIndex = UnityEngine.Random.Range(0, Singleton<AllSkillData>.Instance.arrTaFangSkillSN.Count);
					int nSkillResSN = Singleton<AllSkillData>.Instance.arrTaFangSkillSN[nSkillResSNIndex];
					if (!ltSkillData.Contains(nSkillResSN))
					{
						nRandomCount++;
						ltSkillData.Add(nSkillResSN);
					}
					break;
				case 2:
					int nGodItemIndex = UnityEngine.Random.Range(0, Singleton<AllSkillData>.Instance.GodSkill.Count);
	                int nGodSkill = Singleton<AllSkillData>.Instance.GodSkill[nGodItemIndex].nSN;

					// Regular and god skills share one list, so an SN already offered in either
					// kind is rejected.
					if (!ltSkillData.Contains(nGodSkill))
					{
						nRandomCount++;
						ltSkillData.Add(nGodSkill);
					}
					break;
			}
			
		}
		aCmd_ShowTaFangSelectBuff._ltBuffDataBase = _ltBuffDataBase;
		aCmd_ShowTaFangSelectBuff.ltSkillData = ltSkillData;
		aCmd_ShowTaFangSelectBuff.nLayer = nSceneDataIndex;
		Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowTaFangSelectBuff);
		m_aSceneLogic.bPuse = true;
    }

	private BuffDataBase GetOneBuffDataBase(List<int> ltWeight)
	{
        String strPath = PublicConst.TaFangRandomBuffPath;
        int nWeightIndex = MyTools.RandomFun(ltWeight);
		// The weighted index is 0-based, but the resource folders are numbered from 1: index 0
		// loads path + "1".
		string strBuffPath = strPath + (nWeightIndex + 1);
        BuffDataBase[] arrBuffDataBase = Singleton<ResouceLoadManager>.Instance.LoadAllNoInstance<BuffDataBase>(strBuffPath);
		
		// If nothing loads, null is returned as the buff.
		if (null == arrBuffDataBase)
		{
			return null;
		}
		int nRandom = UnityEngine.Random.Range(0, arrBuffDataBase.Length);
		return arrBuffDataBase[nRandom];
		
	}
}
