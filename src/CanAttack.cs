/*
 * Succeeds once an attack countdown has run out while the owner is able to attack, and re-arms the
 * countdown whenever the task ends.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class CanAttack : BTConditionalBase {

    /// <summary>
    /// 攻击施法的间隔
    /// </summary>
    public float fCD = 0;
    
    /// <summary>
    /// 技能间隔施法
    /// </summary>
    public SharedFloat fSkillIntervalCD = 3.0f;

    public override TaskStatus OnUpdate()
    {
        if ( !MyBehaviorTree.m_OwnControl.bCanAttack())
        {
            return TaskStatus.Failure;
        }

        // The countdown uses the fixed PublicConst.fDeltaTime on each update; with fCD at 0, the
        // first eligible update succeeds.
        fCD -= PublicConst.fDeltaTime;


        if (fCD <= 0)
        {
            return TaskStatus.Success;
        }
        else
        {
            return TaskStatus.Failure;
        }
    }

    public override void OnEnd()
    {
        base.OnEnd();


        // The countdown is re-armed on every end, whatever the result.
        fCD = fSkillIntervalCD.Value;
    }
}
