/*
 * Fires a set number of bullets one at a time along fStartAngle. Init applies the upgrade
 * multiplier, picks a spawn position and fires the first bullet, then Update fires the rest each
 * time fIntervalTime has built up. Update can also pin the emitter beside the caster, re-aim at
 * the enemy before each later shot, and destroy the bullet once fDestoryTime has passed. OnDisable
 * zeroes the counters, so nothing more fires until Init runs again.
 */
using UnityEngine;

/// <summary>
/// Inspector settings read by BulletIntervalTimeView; nNum includes the bullet Init fires at once,
/// so a value of 1 means no timed shots follow.
/// </summary>
[System.Serializable]
public class BulletIntervalTimeData
{
    [Header("生产的物体路径")]
    public string strObjPath;
    [Header("数量")]
    public int nNum;
    [Header("间隔时间")]
    public float fIntervalTime;
    [Header("是依据时间消失还是碰撞消失")]
    public bool bDestoryTime;
    [Header("销毁时间")]
    public float fDestoryTime;
}

public class BulletIntervalTimeView : BulletBaseView
{

    [Header("位置是否跟随释放者")]
    public bool bFollowSelfPos;
    [Header("是否一种朝向目标")]
    public bool bFollowEnemyAngle;
    [Header("位置类型")]
    public T_SkillPosType m_eSkillPosType = T_SkillPosType.E_Self;
    public int nRandomR;
    bool bDestoryTime;
    float fTime;

    int nNum;
    float fIntervalTime;
    float fDestoryTime;

    [SerializeField]
    public BulletIntervalTimeData m_aBulletBaseViewData;
    public override void Init()
    {
        base.Init();
        nAllNum = m_aBulletBaseViewData.nNum;
        fDestoryTime = m_aBulletBaseViewData.fDestoryTime;
        // The count is truncated after scaling, e.g. 3 bullets with m_fBulletNum 1.5 become 4, and
        // the lifetime grows by the same factor.
        if (m_bSkillUp)
        {
            nAllNum = (int)(nAllNum * m_aBulletBase.m_fBulletNum);
            fDestoryTime *= m_aBulletBase.m_fBulletNum;
        }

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

        // Unlike the fan view, every bullet leaves along a single angle; this first one uses
        // fStartAngle without re-aiming, even when bFollowEnemyAngle is set.
        SpawBullet(m_aBulletBaseViewData.strObjPath, vSpawnPos, fStartAngle);

        bDestoryTime = m_aBulletBaseViewData.bDestoryTime;
        fTime = 0;
        fIntervalTime = 0;
        // Shots left for Update; with nNum at 0 or below, Update only handles following and the
        // lifetime.
        nNum = nAllNum - 1;
    }

    public void Update()
    {
        if (bFollowSelfPos)
        {
            transform.position = m_aBulletBase.m_aControl.transform.position;
            transform.Translate(Vector3.right, Space.World);
        }

        if (bDestoryTime)
        {
            fTime += PublicConst.fDeltaTime;
            if (fTime > fDestoryTime)
            {
                m_aBulletBase.DoDestroy();
                // Returning stops the spawn below from running on the frame the bullet is
                // destroyed.
                return;
            }
        }

        if (nNum > 0)
        {
            fIntervalTime += PublicConst.fDeltaTime;
            if (fIntervalTime >= m_aBulletBaseViewData.fIntervalTime)
            {
                // Overshoot past the interval is discarded, so shots are at least fIntervalTime
                // apart in summed delta time.
                fIntervalTime = 0;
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
                    Vector2 vDir = Singleton<PlayerManager>.Instance.GetAngleByTwoControl(m_aBulletBase.m_aControl, m_aBulletBase.m_aEnemyControl);
                    // The new angle stays in fStartAngle, so it also carries into later shots.
                    fStartAngle = MyTools.GetAngleByDir(vDir);
                }

                SpawBullet(m_aBulletBaseViewData.strObjPath, vSpawnPos, fStartAngle);
            }
        }
    }

    public void OnDisable()
    {
        bDestoryTime = false;
        fTime = 0;
        nNum = 0;
        fIntervalTime = 0;
    }
}
