/*
 * An AI behaviour component that holds its owning AIControl and a current target, and moves the
 * owner toward that target along A* paths. UpdateMoveToTarget counts time; once per
 * fAllSeekInterval seconds it either re-plans to a living target, or picks the nearest enemy and,
 * if there is none, plans a path to a random nearby point. Between re-plans the owner is steered
 * node by node through ltNode, taking nodes through GetNextNode. Init sets the owner and target,
 * and Release clears all of this state.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIComBase:MonoBehaviour
{
    [HideInInspector]
    public AIControl m_OwnControl;
    [HideInInspector]
    public ControlBase m_aTargetControl;

    [HideInInspector]
    public SummonControl m_aSummonControl
    {
        get { return m_OwnControl as SummonControl; }
    }

    protected bool m_bPause;
    protected bool m_bStart;
    /// <summary>
    /// fAllSeekInterval is the re-plan period in seconds, and fSeekInterval is the time counted
    /// toward it.
    /// </summary>
    protected  float fAllSeekInterval = 1f;
    protected float fSeekInterval = 1;

    //死亡效果
    public string strDestroyEffectPath;
    public virtual void OnStart()
    {
        // With the default period of 1, this makes the first UpdateMoveToTarget call re-plan at
        // once.
        fSeekInterval = 1;
    }

    public virtual void OnPause()
    {

    }

    public virtual void Tick(float fTime)
    {

    }


    //自己，策略，目标
    public virtual void Init(AIControl _OwnControl, ControlBase _Target)
    {
        m_OwnControl = _OwnControl;
        m_aTargetControl = _Target;
    }

    //获得1个随机技能
    public BaseSkill GetRandomSkill()
    {
        // The int overload of Random.Range excludes its upper bound, so the index lies in [0,
        // Count-1]; the owner must have at least one skill.
        int nIndex = Random.Range(0, m_OwnControl.m_ltSkill.Count);
        return m_OwnControl.m_ltSkill[nIndex];
    }

    //死时
    public virtual void Die()
    {
        if (!string.IsNullOrEmpty(strDestroyEffectPath))
        {
            GameObject aEffectObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strDestroyEffectPath);
            aEffectObj.transform.position = transform.position;
        }
    }

    public virtual void Release()
    {
        m_bPause = false;
        m_bStart = false;
        m_OwnControl = null;
        m_aTargetControl = null;
        // Setting the counter to the full period makes the next UpdateMoveToTarget call re-plan on
        // its first frame.
        fSeekInterval = fAllSeekInterval;
        m_aCurNode = null;
        ltNode = null;
    }

    #region 追踪目标
   public void UpdateMoveToTarget(float fTime)
    {
        //需要追踪目标
        if (null != m_aTargetControl&& !m_aTargetControl.bDie)
        {
            fSeekInterval += fTime;
            // For example, with a period of 1 and 0.02 s frames, a re-plan happens about every 50
            // frames.
            if (fSeekInterval>= fAllSeekInterval)
            {
                fSeekInterval = 0;                
                SeekPathToTarget();
            }
        }
        else//数据追踪
        {
            fSeekInterval += fTime;
            if (fSeekInterval >= fAllSeekInterval)
            {
                fSeekInterval = 0;              
                // If no enemy is returned, the owner wanders to a random point instead, and the
                // nearest-enemy search runs again next period.
                m_aTargetControl = Singleton<PlayerManager>.Instance.GetNearEnemyControlBase(m_OwnControl, float.MaxValue);
                if (null == m_aTargetControl)
                {
                    Vector3 vPos=  MyTools.GetRandomPos(transform.position,0);
                    ltNode = Singleton<AStartFindPath>.Instance.FindingPath(m_OwnControl.GetPos(), vPos, m_OwnControl.fPlayerR);
                    GetNextNode();
                }
            }
        }
        // Steers toward the current node; on arrival it zeroes the input and takes the next node,
        // and with no current node it tries to take one.
        if (null != m_aCurNode)
        {
            m_OwnControl.GetCurMoveSpeedByNode(m_aCurNode);
            if (m_OwnControl.IsMovetoTargetPos(m_aCurNode.vPos))
            {
                m_OwnControl.inputVector = Vector2.zero;
                GetNextNode();
            }
        }
        else
        {
            GetNextNode();
        }
    }

   public virtual void DoDie()
    {

    }

    protected List<NodeItem> ltNode;
    protected NodeItem m_aCurNode;
    protected void SeekPathToTarget()
    {
        ltNode = Singleton<AStartFindPath>.Instance.FindingPath(m_OwnControl.GetPos(), m_aTargetControl.GetPos(), m_OwnControl.fPlayerR);
        GetNextNode();
    }

    /// <summary>
    /// Pops the front of ltNode into m_aCurNode, and sets it to null once the path is used up or
    /// missing.
    /// </summary>
    private void GetNextNode()
    {
        if (null!= ltNode && ltNode.Count>0)
        {
            m_aCurNode = ltNode[0];
            ltNode.RemoveAt(0);
        }
        else
        {
            m_aCurNode = null;
        }

    }
    #endregion
}
