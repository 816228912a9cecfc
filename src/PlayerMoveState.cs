/*
 * Player movement state that turns the control's input vector into MoveVector each tick, scaled by
 * the current move speed.
 */
using UnityEngine;

public class PlayerMoveState : BaseState
{
    public PlayerMoveState(ControlBase aControlBase) : base(aControlBase)
    {
        m_eStateType = T_StateType.E_PlayerMove;
    }

    public override void EnterState(IEngineStateData ags)
    {
    }

    public override void Tick(float fTime)
    {
        // Unlike the enemy state, a blocked player keeps its previous MoveVector.
        if (!m_aControlBase.bCanMove())
        {
            return;
        }
        if (PlayerControlCom.inputVector != Vector2.zero)//移动状态
        {
            PlayerControlCom.bGlissade = true;
            // The input is not normalized here, so a shorter input vector gives a slower move.
            PlayerControlCom.MoveVector = PlayerControlCom.m_aPlayerData.CurMoveSpeed * PlayerControlCom.inputVector;
        }
        else
        {
            Stand();
        }
    }

    public void Stand()
    {
        PlayerControlCom.MoveVector = Vector2.zero;
    }

    public override void ExitState()
    {
    }
}
