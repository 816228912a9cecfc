/*
 * Controls an AI-driven character frame by frame on top of ControlBase. Init wires an optional
 * AIComBase and behaviour tree to this control and its enemy, and starts the tree. Tick advances
 * the AI components, then either the current skill or automatic attacking, then movement.
 * Automatic attacks fire skill 0 at the nearest enemy within fViewDis, while GetNotInCDSkill
 * offers the remaining skills to tree tasks.
 */
using System.Collections.Generic;
using UnityEngine;


public class AIControl : ControlBase
{

    [HideInInspector]
    public ControlBase m_aEnemyControl;

    [HideInInspector]
    public AIComBase m_aAI;
    [HideInInspector]
    public BehaviorDesigner.Runtime.BehaviorTree m_aBehaviorTree;
    [HideInInspector]
    private EnemyAICom m_aPlayerAICom;

    public float fAutoSkillCD = 1.0f;
    public List<SkillData> ltSkillData;

    public bool bAutoAttack = false;

    /// <summary>
    /// Attack interval is the inverse of attack speed: a speed of 2 gives 0.5 seconds between
    /// automatic attacks.
    /// </summary>
    public float CurCD { get { return 1.0f / m_aPlayerData.CurAttackSpeed; } }

    public override void Init()
    {
        base.Init();
        m_aAI = GetComponent<AIComBase>();
        if (null != m_aAI)
        {
            m_aAI.Init(this, m_aEnemyControl);
        }

        m_aPlayerAICom = GetComponent<EnemyAICom>();
        m_aBehaviorTree = GetComponent<BehaviorDesigner.Runtime.BehaviorTree>();
        if (null != m_aBehaviorTree)
        {
            m_aBehaviorTree.Init(this, m_aEnemyControl);
            m_aBehaviorTree.Start();
        }
    }

    protected override void Tick(float fdeltaTime)
    {
        if (!bCanTick())
            return;
        base.Tick(fdeltaTime);
        // The timer grows even while a skill runs, so an automatic attack can follow as soon as
        // that skill ends.
        fAutoSkillCD += fdeltaTime;

        if (null != m_aAI)
        {
            m_aAI.Tick(fdeltaTime);
        }
        if (null != m_aPlayerAICom)
        {
            m_aPlayerAICom.Tick(fdeltaTime);
        }
        if (null != m_aCurSkill)
        {
            m_aCurSkill.Tick(fdeltaTime);
        }
        else
        {
            AutoSkillUpdate(fdeltaTime);
        }
        Move(fdeltaTime);
    }


    private void OnDisable()
    {
        // Resetting the timer here makes a re-enabled character wait a full interval before its
        // first automatic attack.
        fAutoSkillCD = 0;

        m_aCurSkill = null;
    }

    protected override void AutoSkillUpdate(float deltaTime)
    {
        base.AutoSkillUpdate(deltaTime);

        // 主角是否开启了自动攻击
        if (bAutoAttack)
        {
            // 有没有可用的技能
            if (!bCanAttack())
                return;

            if (fAutoSkillCD >= CurCD)
            {
                // The timer is reset before the enemy search, so a search that finds no enemy also
                // waits a full interval.
                fAutoSkillCD = 0;

                ControlBase aEnenControl;

                Vector2 vAngle = Singleton<PlayerManager>.Instance.GetAngleByNearEnemyControlBase(this, fViewDis, out aEnenControl);
                if (null != aEnenControl)
                {
                    UseSkill(m_ltSkill[0], vAngle, aEnenControl, GetPos());

                    if (null != m_aPlayerAICom)
                    {
                        m_aPlayerAICom.ClearPath();
                    }
                }
            }

        }
    }

    public override void UseSkill(BaseSkill aSkill, Vector2 vAngle, ControlBase enemy, Vector3 vSkillPos, bool bUseAI = true)
    {
        base.UseSkill(aSkill, vAngle, enemy, vSkillPos, bUseAI);
    }

    public override void Die()
    {
        // This guard keeps the AI and boss death notifications from being sent twice.
        if (m_bDie)
            return;
        base.Die();
        // 通知AI死亡
        if (null != m_aAI)
            m_aAI.Die();
        if (bIsBoss)
        {
            // 通知BOSS死亡
            Cmd_BossDie cmd = new Cmd_BossDie();
            cmd.nID = nID;
            Singleton<CommandManager>.Instance.VQueueCommand(cmd);
        }
    }


    public BaseSkill GetNotInCDSkill()
    {
        // Index 0, which automatic attacks use, is skipped; the method returns the first active
        // skill outside cooldown in list order, or null.
        for (int i = 1; i < m_ltSkill.Count; i++)
        {
            if (m_ltSkill[i].m_aSkillData.m_bInitiative)
            {
                if (!m_ltSkill[i].InCD())
                {
                    return m_ltSkill[i];
                }
            }
        }
        return null;
    }

    public override void Release()
    {
        base.Release();
      
        if (null != m_aAI)
        {
            m_aAI.Release();
        }
    }
}
