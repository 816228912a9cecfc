/*
 * Splits a bullet into up to SplitNum bullets, each aimed at a different enemy: the first keeps
 * fStartAngle, and each later one aims from the caster at the nearest enemy that has not already
 * been targeted.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 分岔子弹
/// </summary>
public class ButtleSplitView : BulletAngleView
{
    public int SplitNum = 3;

    public override void Init()
    {
        // With no current target nothing is fired and the bullet is destroyed; base.Init is not
        // called here.
        if(null == m_aBulletBase.m_aEnemyControl)
        {
            m_aBulletBase.DoDestroy();
            return;
        }

        List<ControlBase> aExitList = new List<ControlBase>();
        aExitList.Add(m_aBulletBase.m_aEnemyControl);

        nAllNum = SplitNum;

        bDestoryTime = m_aBulletBaseViewData.bDestoryTime;
        fTime = 0;
        for(int i = 0; i < nAllNum; i++)
        {
            float fTmpAngle = fStartAngle;
            if (i == 0)
            {
                SpwanBulletByAngle(fTmpAngle);
                continue;
            }

            ControlBase aNearEnemy = Singleton<PlayerManager>.Instance.GetNearEnemyExitListControlBase(m_aBulletBase.m_aControl, aExitList, float.MaxValue);
            // When no untargeted enemy remains, that slot is skipped, so fewer than SplitNum
            // bullets can appear.
            if (null != aNearEnemy)
            {
                aExitList.Add(aNearEnemy);
                fTmpAngle = MyTools.GetAngleByDir( Singleton<PlayerManager>.Instance.GetAngleByTwoControl(m_aBulletBase.m_aControl, aNearEnemy));
                SpwanBulletByAngle(fTmpAngle);
            }
        }
        aExitList.Clear();
    }


}
