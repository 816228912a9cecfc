/*
 * Fires a fan of bullets one after another. Init works out the angular step and the spawn position
 * and fires index 0, then Update fires the next index each time fIntervalTime has built up, until
 * nNum reaches 0. SpawBulletByIndex turns an index into an angle centred on fStartAngle. Update
 * can also keep the emitter beside the caster, re-aim fStartAngle at the enemy before each later
 * shot, and end the whole bullet after fDestoryTime, while OnDisable zeroes the counters.
 */
using UnityEngine;

public class BulletIntervalTimeAngleView : BulletBaseView
{
    [Header("位置是否跟随释放者")]
    public bool bFollowSelfPos;
    [Header("是否一种朝向目标")]
    public bool bFollowEnemyAngle;
    [Header("位置类型")]
    public T_SkillPosType m_eSkillPosType = T_SkillPosType.E_Self;
    public int nRandomR;
    /// <summary>
    /// Copied from the data in Init; only when true does Update advance fTime and end the bullet
    /// once it passes fDestoryTime.
    /// </summary>
    bool bDestoryTime;
    float fTime;

    /// <summary>
    /// Bullets still to fire after the first; Init sets it to nAllNum - 1 and Update counts it down
    /// to 0.
    /// </summary>
    int nNum;
    float fIntervalTime;
    float fDestoryTime;

    [SerializeField]
    public BulletIntervalTimeAngleData m_aBulletBaseViewData;
    int nStep;  // 角度间隔
    public override void Init()
    {
        base.Init();
        nAllNum = m_aBulletBaseViewData.nNum;
        fDestoryTime = m_aBulletBaseViewData.fDestoryTime;
        // With the skill upgraded, count and lifetime share one multiplier and the count is
        // truncated: 5 bullets at 1.5 become 7.
        if (m_bSkillUp)
        {
            nAllNum = (int)(nAllNum * m_aBulletBase.m_fBulletNum);
            fDestoryTime *= m_aBulletBase.m_fBulletNum;
        }
        // Integer division, so nAllNum must be at least 1 and remainders are dropped: nAngle 50
        // over 3 bullets gives 16, doubled to 32, for angles -32, 0 and 32 about the start.
        nStep  = m_aBulletBaseViewData.nAngle / nAllNum;
        // The fan is centred on the start angle, so index i aims at
        // fStartAngle + (i - (nAllNum - 1) / 2) * nStep. With nAngle 60 and step 30, that is -45,
        // -15, 15 and 45 relative to the start; a single bullet aims at the start.
        nStep *= 2;

        Vector3 vSpawnPos = transform.position;
        // E_Enemy spawns on the target; without one it falls back to GetRandomPos around this
        // object, passing 0 in place of nRandomR.
        switch (m_eSkillPosType)
        {
            case T_SkillPosType.E_Self:
                vSpawnPos = transform.position;
                break;
            case T_SkillPosType.E_Random:
                vSpawnPos = MyTools.GetRandomPos(transform.position, nRandomR);
                break;
            case T_SkillPosType.E_Enemy:
                if (null == m_aBulletBase.m_aEnemyControl)
                {
                    vSpawnPos = MyTools.GetRandomPos(transform.position, 0);
                }
                else
                {
                    vSpawnPos = m_aBulletBase.m_aEnemyControl.transform.position;
                }
                break;
        }

        // The first bullet fires immediately at index 0, the lowest angle of the fan. The
        // remaining nAllNum-1 are paced by Update.
        SpawBulletByIndex(0, vSpawnPos);

        bDestoryTime = m_aBulletBaseViewData.bDestoryTime;
        fTime = 0;
        fIntervalTime = 0;
        nNum = nAllNum - 1;
    }

    public void Update()
    {
        if (bFollowSelfPos)
        {
            // The emitter is put on the caster and then shifted one unit along world +x, every
            // frame.
            transform.position = m_aBulletBase.m_aControl.transform.position;
            transform.Translate(Vector3.right, Space.World);
        }

        if (bDestoryTime)
        {
            fTime += PublicConst.fDeltaTime;
            if (fTime > fDestoryTime)
            {
                m_aBulletBase.DoDestroy();
                // Returning here means no bullet is fired on the frame that destroys the emitter.
                return;
            }
        }

        if (nNum > 0)
        {
            fIntervalTime += PublicConst.fDeltaTime;
            if (fIntervalTime >= m_aBulletBaseViewData.fIntervalTime)
            {
                // Reset to 0 rather than reduced by the interval, so leftover time from a long
                // frame is dropped.
                fIntervalTime = 0;

                // Read before the decrement: with nAllNum 4, nNum goes 3, 2, 1 and the indices
                // fired are 1, 2 and 3.
                int nIndex = nAllNum - nNum;
                nNum--;

                Vector3 vSpawnPos = transform.position;
                switch (m_eSkillPosType)
                {
                    case T_SkillPosType.E_Self:
                        vSpawnPos = transform.position;
                        break;
                    case T_SkillPosType.E_Random:
                        vSpawnPos = MyTools.GetRandomPos(transform.position, nRandomR);
                        break;
                    case T_SkillPosType.E_Enemy:
                        if (null == m_aBulletBase.m_aEnemyControl)
                        {
                            vSpawnPos = MyTools.GetRandomPos(transform.position, 0);
                        }
                        else
                        {
                            vSpawnPos = m_aBulletBase.m_aEnemyControl.transform.position;
                        }
                        break;
                }

                if (bFollowEnemyAngle)
                {
                    // fStartAngle is overwritten, so this and every later bullet is placed around
                    // the latest aim at the enemy, while the index-0 bullet from Init kept the
                    // angle it started with.
                    Vector2 vDir = Singleton<PlayerManager>.Instance.GetAngleByTwoControl(m_aBulletBase.m_aControl, m_aBulletBase.m_aEnemyControl);
                    fStartAngle = MyTools.GetAngleByDir(vDir);
                }
                SpawBulletByIndex(nIndex, vSpawnPos);
            }
        }
    }

    void SpawBulletByIndex(int nIndex, Vector3 vSpawnPos)
    {
        // Dividing by 2f keeps the centre fractional: with 4 bullets it is 1.5, so the offsets are
        // -1.5, -0.5, 0.5 and 1.5 steps.
        float fAngle = fStartAngle + (nIndex - (nAllNum - 1) / 2f) * nStep;
        SpawBullet(m_aBulletBaseViewData.strObjPath, vSpawnPos, fAngle);
    }

    public void OnDisable()
    {
        // With nNum and the timers zeroed, a re-enabled object fires nothing more until Init runs
        // again.
        bDestoryTime = false;
        fTime = 0;
        nNum = 0;
        fIntervalTime = 0;
    }
}
