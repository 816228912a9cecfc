/*
 * A lasting bullet area whose collisions do not end it. Characters of the chosen camp that touch
 * it are recorded in mapControlBase with the buffs given to them. They take damage on entry and
 * once per second while inside, and they can be pulled toward the centre. The timers run only
 * while bActive is set, and a collision also sets it. Release strips every recorded buff, stops
 * the pull and restores the prefab's bActive, so the map, the buffs and the flag stay in step.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletContinue : BulletBase
{
    [Header("是否往中心移动。比如说黑洞这种")]
    public bool bMoveToCenter = true;

    [Header("是否产生伤害")]
    public bool bHurt = true;

    [Header("是否作用己方")]
    public bool bSelfCamp;

    [Header("持续时间")]
    public float fAllContinueTime = 5;

    [Header("拉扯速度")]
    public float fMoveToCenterSpeed = 1;
    public float fCurTime;

    [Header("是否碰撞之后停止移动")]
    public bool bStopMove = true;

    protected float fSecondTime = 0;

    [Header("在范围内添加的buff。比如说黑洞要添加眩晕buff")]
    public List<BuffDataBase> ltBuffDataBase = new List<BuffDataBase>();

    public Dictionary<ControlBase, List<BaseBuff>> mapControlBase = new Dictionary<ControlBase, List<BaseBuff>>();
    private bool bInitActive = false;

    private void Awake()
    {
        // Saves the prefab's bActive so Release can restore it after a collision has switched the
        // area on.
        bInitActive = bActive;
    }

    void Start()
    {
        
    }

    public override void Init(  )
    {
        base.Init();
        fCurTime = 0;
    }

    /// <summary>
    /// Unlike the base, only characters count, filtered by camp: the same camp when bSelfCamp is
    /// set, otherwise the other camps. A hit activates the area and, with bStopMove, halts its
    /// movement.
    /// </summary>
    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        string strTag = collision.collider.tag;
        if (strTag == "Bullet" || strTag == "Finish")
        {
            return;
        }

        ControlBase aControl = collision.transform.GetComponent<ControlBase>();
        if (null == aControl)
        {
            return;
        }

        if (bSelfCamp)
        {
            if (aControl.m_eCamp != m_eCamp)
            {
                return;
            }
        }
        else
        {
            if (aControl.m_eCamp == m_eCamp)
            {
                return;
            }
        }

        bActive = true;
        if(null != m_aBulletBaseMove && bStopMove)
        {
            m_aBulletBaseMove.bMove = false;
        }
        OnEnter(aControl);
    }

    protected override void OnCollisionExit2D(Collision2D collision)
    {
        string strTag = collision.collider.tag;
        if (strTag == "Bullet" || strTag == "Finish")
        {
            return;
        }

        ControlBase aControl = collision.transform.GetComponent<ControlBase>();
        if (null == aControl)
        {
            return;
        }
        if (bSelfCamp)
        {
            if (aControl.m_eCamp != m_eCamp)
            {
                return;
            }
        }
        else
        {
            if (aControl.m_eCamp == m_eCamp)
            {
                return;
            }
        }

        // Only characters that OnEnter recorded are handled, so others leaving are ignored.
        if (mapControlBase.ContainsKey(aControl))
        {
            OnExit(aControl);
        }
    }

    /// <summary>
    /// A character already inside is skipped, so overlapping contacts add buffs and entry damage
    /// only once. Each buff is built fresh per character from the shooter's id, level and skill
    /// serial, and it is kept for removal later.
    /// </summary>
    protected virtual void OnEnter(ControlBase com)
    {
        if (mapControlBase.ContainsKey(com))
        {
            return;
        }
        mapControlBase.Add(com, new List<BaseBuff>());
        foreach (BuffDataBase aBuffDataBase in ltBuffDataBase)
        {
            BaseBuff aBaseBuff = new BaseBuff(aBuffDataBase, m_nOweId, nLevel, nSkillSN);
            
            com.AddBuff(aBaseBuff);
            mapControlBase[com].Add(aBaseBuff);
        }
        if (null != com && !com.bDie)
        {
            if (bHurt && null != m_aControl)
            {
                m_aControl.HurtCharacter(nSkillID, nHurtValue, com);
            }
        }
        
    }

    /// <summary>
    /// Buffs are not removed from dead characters, but their entry is dropped either way.
    /// </summary>
    protected virtual void OnExit(ControlBase com)
    {
        foreach (BaseBuff aBuff in mapControlBase[com])
        {
            if (null != com && !com.bDie)
            {
                com.DelBuff(aBuff);
            }
        }
        mapControlBase.Remove(com);
    }

    protected void Update()
    {
        if (bActive)
        {
            // Ticks fall on whole seconds with the remainder kept. With a step of 0.4, the totals
            // are 0.4, 0.8 and 1.2 (a tick, leaving 0.2), then 0.6 and 1.0 (a tick on the fifth
            // frame).
            fSecondTime += PublicConst.fDeltaTime;
            if (fSecondTime >= 1.0f)
            {
                fSecondTime -= 1.0f;
                SecondTick();
            }
            fCurTime += PublicConst.fDeltaTime;
            // An fAllContinueTime of 0 or less means the area never expires by time.
            if (fCurTime >= fAllContinueTime && fAllContinueTime > 0)
            {
                DoDestroy();
                return;
            }
            if (bMoveToCenter)
            {
                Vector2 vCenter = new Vector2(transform.position.x, transform.position.y);
                foreach (ControlBase aControlBase in mapControlBase.Keys)
                {
                    Vector2 vDir = vCenter - aControlBase.GetPos();
                    vDir.Normalize();
                    // This replaces the character's MoveVector every frame. A character exactly at
                    // the centre gets a zero vector, because Normalize leaves a near-zero vector
                    // at zero.
                    aControlBase.MoveVector = fMoveToCenterSpeed * vDir;
                }
            }
        }

    }

    protected virtual void Tick(float fDeltaTime)
    {

    }
    
    /// <summary>
    /// Damages each living recorded character through the shooter; it does nothing when bHurt is
    /// off or there is no shooter.
    /// </summary>
    protected virtual void SecondTick()
    {
        if (!bHurt)
        {
            return;
        }
        foreach (ControlBase aControlBase in mapControlBase.Keys)
        {
            if (null != aControlBase && !aControlBase.bDie && null != m_aControl)
            {
                m_aControl.HurtCharacter(nSkillID, nHurtValue, aControlBase);
            }
        }
    }

    /// <summary>
    /// All buffs and pulls are undone before base Release unregisters the bullet and releases move
    /// and view.
    /// </summary>
    public override void Release()
    {
        foreach (ControlBase aControlBase in mapControlBase.Keys)
        {

            foreach (BaseBuff aBuff in mapControlBase[aControlBase])
            {
                aControlBase.DelBuff(aBuff);
            }
            if (bMoveToCenter)
            {
                aControlBase.MoveVector = Vector2.zero;
            }

        }
        mapControlBase.Clear();
        bActive = bInitActive;
        fSecondTime = 0;
        base.Release();
    }
    
    
}
