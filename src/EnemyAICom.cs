using UnityEngine;

/// <summary>
/// The path walker of an AIControl: it uses PlayerAICom's skill queue, and walks by the A* path
/// toward the control's enemy while that enemy is out of view; in view it stands, so the attacks
/// reach it.
/// </summary>
public class EnemyAICom : PlayerAICom
{
    public override void Tick(float fDeltaTime)
    {
        if (m_bPause)
        {
            return;
        }
        UpdateUseSkill(fDeltaTime);
        if (!m_OwnControl.bCanMove())
        {
            return;
        }
        m_aTargetControl = ((AIControl)m_OwnControl).m_aEnemyControl;
        if (null == m_aTargetControl || m_aTargetControl.bDie || Vector2.Distance(m_OwnControl.GetPos(), m_aTargetControl.GetPos()) <= m_OwnControl.fViewDis)
        {
            ClearPath();
            return;
        }
        fSeekInterval += fDeltaTime;
        if (fSeekInterval >= fAllSeekInterval)
        {
            fSeekInterval = 0;
            ltNode = Singleton<AStartFindPath>.Instance.FindingPath(m_OwnControl.GetPos(), m_aTargetControl.GetPos(), m_OwnControl.fPlayerR);
            m_aCurNode = null;
        }
        if (null == m_aCurNode)
        {
            GetNextNode();
        }
        if (null != m_aCurNode)
        {
            m_OwnControl.GetCurMoveSpeedByNode(m_aCurNode);
            if (m_OwnControl.IsMovetoTargetPos(m_aCurNode.vPos))
            {
                m_aCurNode = null;
            }
        }
    }
}
