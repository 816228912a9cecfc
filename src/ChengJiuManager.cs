/*
 * Tracks achievement progress. Each Check method asks GameData for the ChengJiuSaveData records of
 * one finish type, passing false as the second argument. It then updates m_nCurCount in one of two
 * ways: it copies a running total from the save data or a GameData query, or it adds one per
 * reported event. Whenever m_nCurCount reaches m_nMaxCount, FinishChengJiu marks the record done,
 * timestamps it, reports the SN to GameData and queues a tip command. That tip takes its name from
 * the config in AllSkillData. ClearDanJuType zeroes the counters of the two non-cumulative kill
 * types.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reached through Singleton&lt;ChengJiuManager&gt;. It has no fields of its own, so all progress
/// is held in the ChengJiuSaveData records that GameData hands back.
/// </summary>
class ChengJiuManager : Singleton<ChengJiuManager>
{
    /// <summary>
    /// Handles E_Type0. Each record copies the save data's m_nLianxuDenglu, so it always matches
    /// that value rather than adding up over calls.
    /// </summary>
    public void CheckLianxuDengLu()
    {
        // This method and CheckLeijiDengLu, CheckLeijiChuangGuanVictory and the 93–95 checks use
        // the returned list without a null test. Every other method in this class returns early
        // when the list is null.
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType((int)T_ChengJiuFinishType.E_Type0, false);
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLianxuDenglu;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }
    /// <summary>
    /// Shared completion step for every finish type. The record is changed in place, so later reads
    /// of bFinish and m_lTime through GameData see the new values.
    /// </summary>
    private void FinishChengJiu(ChengJiuSaveData a)
    {
        a.bFinish = true;
        // DateTime.ToBinary keeps the local time together with its DateTimeKind in one long.
        // DateTime.FromBinary rebuilds the same value.
        a.m_lTime = DateTime.Now.ToBinary();
        // The config entry is looked up by the SN turned into a string, so m_nSN must match a key
        // in m_aAllChengJiuData.
        Singleton<GameData>.Instance.SetChengJiuFinish(a.m_nSN);
        Debug.Log("FinishChengJiu " + a.m_nSN);
        JSONNode aItem = Singleton<AllSkillData>.Instance.m_aAllChengJiuData[a.m_nSN.ToString()];
        Cmd_ChengJiuTips c = new Cmd_ChengJiuTips();
        // The tip text is a fixed prefix followed by the config's m_strItemName.
        c.str = "成就达成：" + aItem["m_strItemName"].Value;
        c.nSN = a.m_nSN;
        // The tip goes into CommandManager's queue rather than being shown here, so several
        // achievements finished in one call are queued one after another.
        Singleton<CommandManager>.Instance.VQueueCommand(c);
    }

    /// <summary>
    /// Same pattern as CheckLianxuDengLu, but for E_Type1, mirrored from m_nLeiJiDenglu.
    /// </summary>
    public void CheckLeijiDengLu()
    {
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType((int)T_ChengJiuFinishType.E_Type1, false);
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiDenglu;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// mapSkill maps a skill SN to how often it was used. bLeiJi picks the cumulative E_Type2,
    /// which adds each call's result, or the per-call E_Type3, which replaces it.
    /// </summary>
    public void CheckUseSkill(Dictionary<int, int> mapSkill, bool bLeiJi)
    {
        int nType = bLeiJi ? (int)T_ChengJiuFinishType.E_Type2 : (int)T_ChengJiuFinishType.E_Type3;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            // Unlike the kill checks, skillsn is read here as an array. An achievement can list
            // several skills that must all be used.
            JSONNode js = Singleton<AllSkillData>.Instance.m_aAllChengJiuData[a.m_nSN.ToString()]["m_fValue"]["skillsn"];
            // nUseCount becomes the smallest use count among the listed skills. Example: skillsn
            // [3,7] with mapSkill {3:5, 7:2} gives 2. If the list is empty, int.MaxValue is kept.
            int nUseCount = int.MaxValue;
            for (int i = 0; i < js.Count; i++)
            {
                int nSkillSN = int.Parse(js[i].Value);
                if (mapSkill.ContainsKey(nSkillSN))
                {
                    if (nUseCount >= mapSkill[nSkillSN])
                    {
                        nUseCount = mapSkill[nSkillSN];
                    }
                }
                else
                {
                    // A listed skill missing from mapSkill sets the count to 0. A later present
                    // skill only lowers it further if its count is 0 or below.
                    nUseCount = 0;
                }
            }
            // Example for the cumulative type: a stored 4 plus this call's 2 gives 6. The per-call
            // type would simply hold 2.
            if (bLeiJi)
            {
                a.m_nCurCount += nUseCount;
            }
            else
            {
                a.m_nCurCount = nUseCount;
            }
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// Mirrors the save data's nOpenCopeScene into each E_Type4 record.
    /// </summary>
    public void CheckChuangGuan()
    {
        int nType = (int)T_ChengJiuFinishType.E_Type4;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.nOpenCopeScene;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// Mirrors GameData.EndLessLayerNew into each E_Type5 record.
    /// </summary>
    public void CheckWuJing()
    {
        int nType = (int)T_ChengJiuFinishType.E_Type5;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.EndLessLayerNew;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// Mirrors m_nGuanGaoCount into each E_Type7 record.
    /// </summary>
    public void CheckGuangGao()
    {
        int nType = (int)T_ChengJiuFinishType.E_Type7;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nGuanGaoCount;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// Uses the number of entries in ltAllGetPet as the progress for E_Type8.
    /// </summary>
    public void CheckHuojiCount()
    {
        int nType = (int)T_ChengJiuFinishType.E_Type8;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.ltAllGetPet.Count;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// E_Type9 progress is whatever GameData.GetSkillFullLvCount returns at call time.
    /// </summary>
    public void CheckSkillFullLvCount()
    {
        int nType = (int)T_ChengJiuFinishType.E_Type9;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.GetSkillFullLvCount();
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// E_Type10 progress is the entry count of ltUnLoackSkillLv.
    /// </summary>
    public void CheckUnLockSkillCount()
    {
        int nType = (int)T_ChengJiuFinishType.E_Type10;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.ltUnLoackSkillLv.Count;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// E_Type11 mirrors nAllGoldNum. E_Type12 below mirrors nGoldNum, so the two are kept apart by
    /// which field they copy.
    /// </summary>
    public void CheckLeiJIGoldCount()
    {
        int nType = (int)T_ChengJiuFinishType.E_Type11;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.nAllGoldNum;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// Because the value is copied each call, progress for E_Type12 can go down as well as up
    /// between calls.
    /// </summary>
    public void CheckCurGoldCount()
    {
        int nType = (int)T_ChengJiuFinishType.E_Type12;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.nGoldNum;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// bLeiJi true selects E_Type13 and false selects E_Type14. E_Type14 is one of the two types
    /// ClearDanJuType resets.
    /// </summary>
    void CheckKillEnemy13(int nEnemySN,bool bLeiJi)
    {
        int nType = bLeiJi ? (int)T_ChengJiuFinishType.E_Type13 : (int)T_ChengJiuFinishType.E_Type14;
        DoCheckKillEnemy(nType, nEnemySN);
    }
    /// <summary>
    /// Adds one to every record of nType whose configured enemy matches nEnemySN.
    /// </summary>
    void DoCheckKillEnemy(int nType,int nEnemySN)
    {

        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            JSONNode aItem = Singleton<AllSkillData>.Instance.m_aAllChengJiuData[a.m_nSN.ToString()]["m_fValue"]["enemysn"];
            // Only the first entry of the config's enemysn array is compared.
            int nMarkEnemySN = int.Parse(aItem[0].Value);

            if (nEnemySN == nMarkEnemySN)
            {
                a.m_nCurCount += 1;
                if (a.m_nCurCount >= a.m_nMaxCount)
                {
                    FinishChengJiu(a);
                }
            }
        }
    }

    /// <summary>
    /// bLeiJi true selects E_Type51 and false selects E_Type52. E_Type52 is also reset by
    /// ClearDanJuType.
    /// </summary>
    void CheckKillEnemy51(int nEnemySN, bool bLeiJi,int nSkill)
    {
        int nType = bLeiJi ? (int)T_ChengJiuFinishType.E_Type51 : (int)T_ChengJiuFinishType.E_Type52;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        // The helper fetches the list again itself. The fetch above only serves as the early
        // return on null.
        DoCheckKillOneEnemyByOnSkill(nType, nEnemySN, nSkill);
    }

    /// <summary>
    /// Entry point for one kill event. It feeds every kill-based finish type in turn, and nSkill
    /// defaults to 0 when no skill is given. The scene-gated variants (58/59, 60/61, 62/63, 64/65)
    /// only act for the scene type they check.
    /// </summary>
    public void CheckKillEnemy(T_CopeSceneType aType, int nEnemySN,int nSkill = 0)
    {
        CheckKillEnemy13(nEnemySN, false);
        CheckKillEnemy13(nEnemySN, true);
        CheckKillEnemy51(nEnemySN, false,nSkill);
        CheckKillEnemy51(nEnemySN, true,nSkill);
        CheckKillEnemy58(aType, nEnemySN, false,nSkill);
        CheckKillEnemy58(aType, nEnemySN, true,nSkill);
        CheckKillEnemy60(aType, nEnemySN, false, nSkill);
        CheckKillEnemy60(aType, nEnemySN, true,nSkill);
        CheckKillEnemy62(aType, false, nSkill);
        CheckKillEnemy62(aType, true, nSkill);
        CheckKillEnemy64(aType, false, nSkill);
        CheckKillEnemy64(aType, true, nSkill);

        // E_Type53 counts every kill, whatever the enemy, skill or scene.
        int nType = (int)T_ChengJiuFinishType.E_Type53;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        // Returning here on null also skips the per-scene-type counters below.
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount += 1;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
        // The finish type is offset by the scene type's integer value. Example: a scene value of 2
        // gives E_Type54 + 2. So the enum values after E_Type54 must line up with T_CopeSceneType.
        nType = (int)aType + (int)T_ChengJiuFinishType.E_Type54;
        aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount += 1;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// Only counts kills in E_PuTong scenes. Here a false bLeiJi picks the lower number (58) and
    /// true picks 59, the reverse of CheckKillEnemy13 and CheckKillEnemy51.
    /// </summary>
    public void CheckKillEnemy58(T_CopeSceneType aType, int nEnemySN , bool bLeiJi,int nSkill)
    {
        if (aType != T_CopeSceneType.E_PuTong) return; 
        int nType =!bLeiJi ? (int)T_ChengJiuFinishType.E_Type58 : (int)T_ChengJiuFinishType.E_Type59;
        DoCheckKillOneEnemyByOnSkill(nType, nEnemySN, nSkill);
        


    }
    /// <summary>
    /// Same as CheckKillEnemy58, but gated on E_Daluandou with types 60 and 61.
    /// </summary>
    public void CheckKillEnemy60(T_CopeSceneType aType, int nEnemySN, bool bLeiJi,int nSkill)
    {
        if (aType != T_CopeSceneType.E_Daluandou) return;
        int nType = !bLeiJi ? (int)T_ChengJiuFinishType.E_Type60 : (int)T_ChengJiuFinishType.E_Type61;
        DoCheckKillOneEnemyByOnSkill(nType, nEnemySN, nSkill);
    }
    /// <summary>
    /// Gated on E_PuTong. It matches the skill only, so any enemy killed with the configured skill
    /// counts toward type 62 or 63.
    /// </summary>
    public void CheckKillEnemy62(T_CopeSceneType aType, bool bLeiJi, int nSkill)
    {
        if (aType != T_CopeSceneType.E_PuTong) return;

        int nType = !bLeiJi ? (int)T_ChengJiuFinishType.E_Type62 : (int)T_ChengJiuFinishType.E_Type63;
        DoCheckKillEnemyByOnSkill(nType, nSkill);
    }
    /// <summary>
    /// E_Daluandou counterpart of CheckKillEnemy62, using types 64 and 65.
    /// </summary>
    public void CheckKillEnemy64(T_CopeSceneType aType, bool bLeiJi, int nSkill)
    {
        if (aType != T_CopeSceneType.E_Daluandou) return;

        int nType = !bLeiJi ? (int)T_ChengJiuFinishType.E_Type64 : (int)T_ChengJiuFinishType.E_Type65;
        DoCheckKillEnemyByOnSkill(nType, nSkill);
    }

    /// <summary>
    /// Adds one per record whose configured skill equals nSkill. The enemy is ignored.
    /// </summary>
    void DoCheckKillEnemyByOnSkill(int nType,int nSkill)
    {
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            JSONNode aItem = Singleton<AllSkillData>.Instance.m_aAllChengJiuData[a.m_nSN.ToString()]["m_fValue"]["skillsn"];
            // skillsn is parsed here as a single value, not an array as in CheckUseSkill, so
            // config for these types must hold one skill SN.
            int nMarkSKill = int.Parse(aItem.Value);

            if (nSkill == nMarkSKill)
            {
                a.m_nCurCount += 1;
                if (a.m_nCurCount >= a.m_nMaxCount)
                {
                    FinishChengJiu(a);
                }
            }
        }
    }
    /// <summary>
    /// Adds one only when both the first configured enemy SN and the single configured skill SN
    /// match the kill.
    /// </summary>
    void DoCheckKillOneEnemyByOnSkill(int nType, int nEnemySN, int nSkill)
    {
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            JSONNode aItem = Singleton<AllSkillData>.Instance.m_aAllChengJiuData[a.m_nSN.ToString()];
            JSONNode aEnemySN = aItem["m_fValue"]["enemysn"];
            // Both config fields are parsed with int.Parse, so a record without a numeric skillsn
            // or enemysn throws here.
            int nMarkSkillSN =  int.Parse(aItem["m_fValue"]["skillsn"].Value);
            int nMarkEnemySN = int.Parse(aEnemySN[0].Value);

            if (nEnemySN == nMarkEnemySN && nSkill == nMarkSkillSN)
            {
                a.m_nCurCount += 1;
                if (a.m_nCurCount >= a.m_nMaxCount)
                {
                    FinishChengJiu(a);
                }
            }
        }
    }


    /// <summary>
    /// Mirrors nCostGoldNum into each E_Type15 record.
    /// </summary>
    public void CheckLeiJiXiaoHaoJinBi()
    {
        int nType = (int)T_ChengJiuFinishType.E_Type15;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.nCostGoldNum;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// Adds one per call to every E_Type16 record, so it must be called exactly once per counted
    /// event.
    /// </summary>
    public void CheckLeiJiDieNum()
    {
        int nType = (int)T_ChengJiuFinishType.E_Type16;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            
            a.m_nCurCount += 1;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }
   

    /// <summary>
    /// Like CheckLeiJiDieNum, but the finish type is E_Type17 offset by the scene type's integer
    /// value, the same scheme as the E_Type54 kill counters.
    /// </summary>
    public void CheckOneCopeDieNum(T_CopeSceneType aType)
    {
        int nType = (int)aType + (int)T_ChengJiuFinishType.E_Type17;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {

            a.m_nCurCount += 1;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// Uses the literal type 91, with the count of ltAllGetHero as progress.
    /// </summary>
    public void CheckHeroCount()
    {
        int nType = 91;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.ltAllGetHero.Count;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// Types 92 to 95 use literal numbers and mirror one victory counter each from
    /// m_aPlayGameSaveData.
    /// </summary>
    public void CheckLeijiChuangGuanVictory()
    {
        int nType = 92;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiChuangGuanVictory;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }


    public void CheckLeijiDaLuanDouVictory()
    {
        int nType = 93;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiDaLuanDouVictory;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    public void CheckLeijiGouFeiVictory()
    {
        int nType = 94;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiGouFeiVictory;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    public void CheckLeijiTaFangVictory()
    {
        int nType = 95;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiTaFangVictory;
            if (a.m_nCurCount >= a.m_nMaxCount)
            {
                FinishChengJiu(a);
            }
        }
    }

    /// <summary>
    /// Runs the same enemy match for finish types 131, 132 and 133 on each call, whatever eType is.
    /// </summary>
    public void CheckOneCopeDieNumByEnemyAndSkill(T_CopeSceneType eType,int nEnemySN, int nSkllSN)
    {

        DoCheckOneCopeDieNumByEnemyAndSkill(131, nEnemySN, nSkllSN);
        DoCheckOneCopeDieNumByEnemyAndSkill(132, nEnemySN, nSkllSN);
        DoCheckOneCopeDieNumByEnemyAndSkill(133,  nEnemySN, nSkllSN);
    }

    /// <summary>
    /// Adds one to records whose first configured enemy SN equals nEnemySN.
    /// </summary>
    void DoCheckOneCopeDieNumByEnemyAndSkill(int nType, int nEnemySN, int nSkill)
    {

        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            JSONNode aItem = Singleton<AllSkillData>.Instance.m_aAllChengJiuData[a.m_nSN.ToString()]["m_fValue"]["enemysn"];
            int nMarkEnemySN = int.Parse(aItem[0].Value);

            if (nEnemySN == nMarkEnemySN)
            {
                a.m_nCurCount += 1;
                if (a.m_nCurCount >= a.m_nMaxCount)
                {
                    FinishChengJiu(a);
                }
            }
        }
    }

    /// <summary>
    /// Zeroes the non-cumulative kill counters (E_Type14 and E_Type52) so they count again from 0.
    /// Records already marked finished keep bFinish.
    /// </summary>
    public void ClearDanJuType()
    {
        ClearChengJiuType(T_ChengJiuFinishType.E_Type14);
        ClearChengJiuType(T_ChengJiuFinishType.E_Type52);
    }

    /// <summary>
    /// Only m_nCurCount is reset. m_nMaxCount, bFinish and m_lTime are left as they are.
    /// </summary>
    void ClearChengJiuType(T_ChengJiuFinishType eType)
    {
        int nType = (int)eType;
        List<ChengJiuSaveData> aChengJiuSaveData = Singleton<GameData>.Instance.GetChengJiuByFinishType(nType, false);
        if (aChengJiuSaveData == null) return;
        foreach (ChengJiuSaveData a in aChengJiuSaveData)
        {
            a.m_nCurCount = 0;
        }
    }
}
