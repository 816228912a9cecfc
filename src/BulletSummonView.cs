/*
 * Spawns one object when the bullet starts and ends the bullet after fDestoryTime. Init picks a
 * prefab path, either fixed or drawn at random from ltObjPath, and places it fR away from this
 * object along fStartAngle. SpawSummon then loads it and, depending on m_eSpawType, sets it up as
 * a bullet, a summon or an enemy. For summons and enemies, SetMonserValue rewrites chosen base
 * attributes as the caster's value times a level-based factor, and then a Cmd_ControllSpawn is
 * triggered.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// One attribute to scale on a spawned unit: GetCurLevelValue turns fStartValue, fEndValue, nCount
/// and the bullet's level into a factor that multiplies the caster's value.
/// </summary>
[System.Serializable]
public class SummonUPData
{
    public T_BaseCharacterAttribute m_eCharacterAttribute;
    [HideInInspector]
    public float fStep;
    public int nCount;  // 多少级
    public float fEndValue;
    public float fStartValue;
}

[System.Serializable]
public class BulletSummonViewData
{
    [Header("生产的物体路径")]
    public string strObjPath;
    public bool bRandom;
    public List<string> ltObjPath;
    [Header("销毁时间")]
    public float fDestoryTime;
    /// <summary>
    /// Distance from this object to the spawn point, measured along fStartAngle.
    /// </summary>
    public float fR;
    public List<SummonUPData> ltSummonUPData;
}

public class BulletSummonView : BulletBaseView
{
    float fTime;
    float fDelayTime;

    [SerializeField]
    public BulletSummonViewData m_aBulletSummonViewData;
    public override void Init()
    {
        base.Init();

        fTime = 0;
        fDelayTime = m_aBulletSummonViewData.fDestoryTime;
        string strPath = m_aBulletSummonViewData.strObjPath;
        // With bRandom set, ltObjPath needs at least one entry; the int Random.Range excludes its
        // upper bound, so three paths give index 0, 1 or 2.
        if (m_aBulletSummonViewData.bRandom && null != m_aBulletSummonViewData.ltObjPath)
        {
            int nRandom = UnityEngine.Random.Range(0, m_aBulletSummonViewData.ltObjPath.Count);
            strPath = m_aBulletSummonViewData.ltObjPath[nRandom];
        }
        Vector3 vDir = MyTools.GetPosByAngle(fStartAngle, m_aBulletSummonViewData.fR);
        SpawSummon(strPath, transform.position + vDir, fStartAngle);
    }

    public void Update()
    {
        fTime += PublicConst.fDeltaTime;
        // This only ends the bullet; the spawned object is not removed here.
        if (fTime > fDelayTime)
        {
            m_aBulletBase.DoDestroy();
        }
    }

    protected GameObject SpawSummon(string strBulletPath, Vector3 vPos, float fAngleZ)
    {
        // An empty path or a failed load returns null and spawns nothing; spawn types other than
        // the three below get a positioned object with no further setup.
        if (string.IsNullOrEmpty(strBulletPath))
        {
            return null;
        }
        GameObject objBullet = Singleton<ResouceLoadManager>.Instance.LoadObj(strBulletPath);
        if (objBullet == null)
        {
            return null;
        }
        objBullet.transform.position = vPos;
        if (m_eSpawType == T_SpawType.E_Bullet)
        {
            objBullet.transform.rotation = Quaternion.Euler(new Vector3(0, 0, fAngleZ));
            objBullet.GetComponent<BulletBase>().
                Init(m_aBulletBase.nSkillID, m_aBulletBase.nHurtValue,fAngleZ, m_aBulletBase.m_eCamp, m_aBulletBase.m_aOwn, m_aBulletBase.m_aControl, m_aBulletBase.m_aEnemyControl, m_aBulletBase.nLevel, m_aBulletBase.m_fBulletNum);
        }
        else if(m_eSpawType == T_SpawType.E_Summon)
        {
            objBullet.transform.rotation = Quaternion.identity;
            SummonControl aSummonControl = objBullet.GetComponent<SummonControl>();
            T_Camp eCamp = aSummonControl.m_eCamp;
            // The prefab's own camp is kept only when bUseSelfCamp is true; otherwise the summon
            // joins the bullet's camp.
            if (!m_aBulletBase.bUseSelfCamp)
            {
                eCamp = m_aBulletBase.m_eCamp;
            }
            aSummonControl.InitSummon(eCamp, m_aBulletBase.m_aControl, m_aBulletBase.nSkillSN, m_aBulletBase.m_aEnemyControl);
            aSummonControl.nLv = m_aBulletBase.nLevel;
            Singleton<PlayerManager>.Instance.AddControlBase(aSummonControl);

            if (aSummonControl.bUseRotate)
            {
                // Truncation toward zero snaps the facing: 30 gives 0 and stays 0, 100 gives 2 and
                // maps to 90, -60 gives -1 and maps to -90, and 150 or -170 give 3 or -3 and map
                // to 180.
                int n = (int)(fAngleZ / 45.0f);
                switch (n)
                {
                    case 0:
                        break;
                    case 1:
                    case 2:
                        {
                            n = 90;
                        }
                        break;
                    case -1:
                    case -2:
                        {
                            n = -90;
                        }
                        break;
                    default:
                        {
                            n = 180;
                        }
                        break;
                }
                objBullet.transform.rotation = Quaternion.Euler(new Vector3(0, 0, n));
            }

            // Attribute scaling runs after the summon is registered and before the spawn command
            // is triggered.
            SetMonserValue(aSummonControl, m_aBulletSummonViewData.ltSummonUPData);
            Cmd_ControllSpawn aCmd = new Cmd_ControllSpawn();
            aCmd.SetData(true, false, aSummonControl, false);
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
        }
        else if(m_eSpawType == T_SpawType.E_Enemy)
        {
            objBullet.transform.rotation = Quaternion.identity;
            // Unlike the summon path, the enemy is registered with PlayerManager before its own
            // Init, and it is scaled after that Init.
            EnemyControl aEnemy = objBullet.GetComponent<EnemyControl>();
            aEnemy.m_aEnemyControl = m_aBulletBase.m_aEnemyControl;
            if (!m_aBulletBase.bUseSelfCamp)
            {
                aEnemy.m_eCamp = m_aBulletBase.m_eCamp;
            }
            Singleton<PlayerManager>.Instance.AddControlBase(aEnemy);
            aEnemy.Init();

            SetMonserValue(aEnemy, m_aBulletSummonViewData.ltSummonUPData);

            Cmd_ControllSpawn aCmd = new Cmd_ControllSpawn();
            aCmd.SetData(true, false, aEnemy, false);
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
        }
        return objBullet;
    }

    public void SetMonserValue(AIControl aAIControl, List<SummonUPData> lt)
    {
        // Nothing changes unless the target, the list, the caster and the caster's player data are
        // all present.
        if (null != aAIControl && null != lt && null != m_aBulletBase.m_aControl && null != m_aBulletBase.m_aControl.m_aPlayerData)
        {
            foreach (var aSummonUPData in lt)
            {
                float fValue = MyTools.GetCurLevelValue(aSummonUPData.fStartValue, aSummonUPData.fEndValue, aSummonUPData.nCount, m_aBulletBase.nLevel);
                float fBaseValue = m_aBulletBase.m_aControl.m_aPlayerData.GetBaseOrCurAttributeByType(aSummonUPData.m_eCharacterAttribute);
                fBaseValue *= fValue;
                // The assignment overwrites, so a later entry for the same attribute wins; a
                // caster value of 200 with factor 0.5 stores 100.
                aAIControl.m_aPlayerData.m_mapBaseAttribute[aSummonUPData.m_eCharacterAttribute] = fBaseValue;
                if (aSummonUPData.m_eCharacterAttribute == T_BaseCharacterAttribute.E_MaxHP)
                {
                    // For max HP the current HP gets the same value, so the unit starts at full
                    // health.
                    aAIControl.m_aPlayerData.CurHP = fBaseValue;
                }
            }
        }
    }

    public void OnDisable()
    {
        fTime = 0;
        fDelayTime = 0;
    }
}
