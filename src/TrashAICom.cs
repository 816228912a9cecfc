/*
 * Enemy AI built on AIComBase. Every tick it counts down a skill timer. When the owner has no
 * skill running and can attack, it casts a random skill toward the player, resets the timer to the
 * shared enemy cooldown and makes the movement state stand for 0.5. Movement ticks only when the
 * owner can move, and death queues a player-victory command.
 */
using UnityEngine;

public class TrashAICom : AIComBase
{
    private NPCMoveState m_aNPCMoveState;
    public float fSkillIntervalCD = 3;
    /// <summary>
    /// The first cast comes 1 after Init or Release; later ones follow every fSkillIntervalCD.
    /// </summary>
    private float fCD = 1;
    public override void Init(AIControl _OwnControl, ControlBase _Target)
    {
        base.Init(_OwnControl,  _Target);
        m_aNPCMoveState = new NPCMoveState(m_OwnControl);
        // The inspector value is replaced by the shared enemy cooldown.
        fSkillIntervalCD = Singleton<AllSkillData>.Instance.EnemySkillCD;
    }

    public override void Tick(float fdeltaTime)
    {
        base.Tick(fdeltaTime);
        if(m_OwnControl.m_aCurSkill == null)
        {
            AutoSkillUpdate(fdeltaTime);
        }
        // The timer keeps falling while a skill runs or attacks are blocked, so an overdue cast
        // fires on the first allowed update.
        fCD -= fdeltaTime;
        if(m_OwnControl.bCanMove())
        {
            m_aNPCMoveState.Tick(fdeltaTime);
        }
        
    }

    protected void AutoSkillUpdate(float deltaTime)
    {
        if(!m_OwnControl.bCanAttack())
        {
            return;
        }

        if (fCD <= 0)
        {
            BaseSkill aSkill = GetRandomSkill();
            PlayerControl aPlayerControl = Singleton<PlayerManager>.Instance.PlayerControlCom;
            // With no player present, no skill is cast, but the timer and the stand still reset.
            if (null != aPlayerControl)
            {
                Vector2 vec = Singleton<PlayerManager>.Instance.GetAngleByTwoControl(m_OwnControl, Singleton<PlayerManager>.Instance.PlayerControlCom);
                m_OwnControl.UseSkill( aSkill, vec, aPlayerControl, m_OwnControl.GetPos(), true);
            }
            fCD = fSkillIntervalCD;
            m_aNPCMoveState.Stand(0.5f);
        }
    }

    public override void Die()
    {
        base.Die();
        Cmd_PlayerVictory cmd = new Cmd_PlayerVictory();
        Singleton<CommandManager>.Instance.VQueueCommand(cmd);
    }

    public override void Release()
    {
        base.Release();
        fCD = 1;
    }
}
