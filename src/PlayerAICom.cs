/*
 * Drives a character from per-frame Tick calls, which do nothing while paused and otherwise try
 * skills before movement. Skills that are off cooldown are queued without duplicates. One skill is
 * cast at a time, at the nearest enemy within view distance plus 1, and only when the owner has no
 * skill running. When no enemy is in view, the AI picks a random enemy and walks a path from
 * AStartFindPath node by node. When one is in view, it stops moving. Start must find ControlBase
 * before Tick runs, since every step reads m_OwnControl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAICom : MonoBehaviour
{
    /// <summary>
    /// 成长间隔
    /// </summary>
    protected float fAllSeekInterval = 0.5f;
    /// <summary>
    /// 当前执行间隔
    /// </summary>
    protected float fSeekInterval = 1.0f;
    /// <summary>
    /// 技能成长间隔
    /// </summary>
    public float fAllUseSkillInterval = 0.5f;
    /// <summary>
    /// 当前技能间隔
    /// </summary>
    protected float fUseSkillInterval = 1.0f;
    /// <summary>
    /// 当前操作对象
    /// </summary>
    [HideInInspector]
    public ControlBase m_OwnControl;

    [HideInInspector]
    public ControlBase m_aTargetControl;
    /// <summary>
    /// 技能播放顺序
    /// </summary>
    protected Queue<BaseSkill> queSkill = new Queue<BaseSkill>();

    protected bool m_bPause = false;
    protected bool m_bStart = false;
    public string strDestroyEffectPath;
    //记录路径
    protected List<NodeItem> ltNode;
    /// <summary>
    /// The node being walked to. Null means the next one is taken from ltNode.
    /// </summary>
    protected NodeItem m_aCurNode;
    // Start is called before the first frame update
    public void Start()
    {
        // The timer starts at 1.0, above the 0.5 interval, so the first movement update searches
        // at once.
        fSeekInterval = 1.0f;
        m_OwnControl = GetComponent<ControlBase>();
    }
    public void RefreshData()
    {
        // Unlike Release, this clears the queue, path and target but keeps the owner, pause flag
        // and timers.
        queSkill.Clear();
        m_aCurNode = null;
        if (ltNode != null)
        {
            ltNode.Clear();
        }
        
        m_aTargetControl = null;
    }
    //暂停
    public virtual void OnPause()
    {

    }

    public virtual void Tick(float fDeltaTime)
    {
        if (m_bPause)
        {
            return;
        }
        
        UpdateUseSkill(fDeltaTime);
        UpdateMoveToTarget(fDeltaTime);

        
    }

    public BaseSkill GetRandomSkill()
    {
        // The owner needs at least one skill. The int overload of Random.Range excludes the upper
        // bound, so every index is equally likely.
        int nIndex = Random.Range(0, m_OwnControl.m_ltSkill.Count);
        return m_OwnControl.m_ltSkill[nIndex];
    }

    public virtual void Die()
    {
        if (!string.IsNullOrEmpty(strDestroyEffectPath))
        {
            GameObject aGameObject = Singleton<ResouceLoadManager>.Instance.LoadObj(strDestroyEffectPath);
            aGameObject.transform.position = transform.position;
        }
        
    }
    //总结归纳memset
    public virtual void Release()
    {
        // This drops the owner, so m_OwnControl must be set again before the next Tick.
        m_bPause = false;
        m_bStart = false;
        m_OwnControl = null;
        m_aTargetControl = null;

        fSeekInterval = fAllSeekInterval;
        m_aCurNode = null;
        ltNode = null;
    }
    //更新位置 寻找path
    public void UpdateMoveToTarget(float fTime)
    {
        if (!m_OwnControl.bCanMove())
        {
            return;
        }
        // After a search, the timer is clamped to the interval, so it searches again on every
        // update until a random target is chosen. Only then does it reset to 0, giving a fresh
        // path every fAllSeekInterval.
        fSeekInterval += fTime;
        if (fSeekInterval >= fAllSeekInterval)
        {
            fSeekInterval = fAllSeekInterval;
            if (!SeekTarget())
            {
                m_aTargetControl = Singleton<PlayerManager>.Instance.GetRandomEnemyControlBase();
                if (null != m_aTargetControl)
                {
                    fSeekInterval = 0;
                    SeekPathToTarget();
                }
                else
                {
                    ClearPath();
                }
            }
            else
            {
                // With an enemy in view, the AI stops and keeps checking on every update.
                ClearPath();
            }
        }

        if (m_aCurNode != null)
        {
            m_OwnControl.GetCurMoveSpeedByNode(m_aCurNode);
            // Reaching the current node clears the whole path, so the next node comes only from
            // the next path search.
            if (m_OwnControl.IsMovetoTargetPos(m_aCurNode.vPos))
            {
                ClearPath();
            }
        }
        else
        {
            GetNextNode();
        }
    }
    //清理位置
    public void ClearPath()
    {
        m_aCurNode = null;
        if (ltNode != null)
        {
            ltNode.Clear();
        }
        ltNode = null;
        // Both movement vectors are zeroed so the owner stops at once.
        m_OwnControl.MoveVector = new Vector2(0, 0);
        m_OwnControl.inputVector = new Vector2(0, 0);
    }
    //使用技能
    public void UpdateUseSkill(float fTime)
    {
        // The timer is reset only when a skill is actually cast, so while no enemy is in range it
        // retries on every update after the interval.
        fUseSkillInterval += fTime;
        if (fUseSkillInterval >= fAllUseSkillInterval)
        {
            List<BaseSkill> ltBaseSkill = m_OwnControl.GetNotInCDSkills();
            if (ltBaseSkill.Count > 0)
            {
                foreach (BaseSkill b in ltBaseSkill)
                {
                    // A skill already in the queue is not queued again, even if it has gone back
                    // into cooldown since.
                    if (!queSkill.Contains(b))
                    {
                        queSkill.Enqueue(b);
                    }
                }
            }
            if (queSkill.Count > 0 && m_OwnControl.m_aCurSkill == null)
            {
                ControlBase aEnemy = null;
                Vector2 vAngle = Singleton<PlayerManager>.Instance.GetAngleByNearEnemyControlBase(m_OwnControl, m_OwnControl.fViewDis + 1.0f, out aEnemy);
                if (null != aEnemy)
                {
                    fUseSkillInterval = 0;
                    BaseSkill aUseSkill = queSkill.Dequeue();
                    Vector2 vSkillPos = m_OwnControl.GetPos();
                    // Position-type skills are aimed at the enemy's position; all others start at
                    // the owner's own position.
                    if (aUseSkill.m_aSkillData.m_aT_SkillDirectionType == T_SkillDirectionType.E_Pos)
                    {
                        vSkillPos = aEnemy.GetPos();
                    }

                    m_OwnControl.UseSkill(aUseSkill, vAngle, aEnemy, vSkillPos, true);
                }
            }
        }
    }

    public virtual void DoDie()
    {

    }

    //寻找目标技能
    private bool SeekTarget()
    {
        ControlBase aEnemy = null;
        // Only whether an enemy is within view distance matters here; the direction result is
        // discarded.
        Singleton<PlayerManager>.Instance.GetAngleByNearEnemyControlBase(m_OwnControl, m_OwnControl.fViewDis, out aEnemy);
        return aEnemy != null;

    }

    //去目标位置
    protected void SeekPathToTarget()
    {

        Vector2 v = m_OwnControl.GetPos();
        // Right of x = 13, or with the target behind, the path goes to the target; otherwise it
        // goes to a point 10 units further right, e.g. from x = 4 to x = 14, and only if that
        // point is a map node.
        if (v.x > 13 || m_aTargetControl.GetPos().x < v.x)
        {
            ltNode = Singleton<AStartFindPath>.Instance.FindingPath(m_OwnControl.GetPos(), m_aTargetControl.GetPos(), m_OwnControl.fPlayerR);
        }
        else
        {
            v.x += 10;
            NodeItem aNodeItem = Singleton<AStartFindPath>.Instance.getItem(v);
            
            // When that point is not a map node, ltNode keeps whatever path it held, and
            // GetNextNode moves on to its next entry.
            if (aNodeItem != null)
            {
                ltNode = Singleton<AStartFindPath>.Instance.FindingPath(m_OwnControl.GetPos(), v, m_OwnControl.fPlayerR);
            }
        }

        GetNextNode();
    }
    //获取下一个位置
    protected void GetNextNode()
    {
        // Nodes are taken from the front. An empty or missing path leaves nothing to walk to and
        // sets both fields to null.
        if (ltNode != null && ltNode.Count > 0)
        {
            m_aCurNode = ltNode[0];
            ltNode.RemoveAt(0);
        }
        else
        {
            ltNode = null;
            m_aCurNode = null;
        }
    }

    
}
