/*
 * Condition that succeeds when the owner's bCanMove allows movement and fails otherwise; its OnEnd
 * does nothing.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;


public class CanMove : BTConditionalBase
{
    public override TaskStatus OnUpdate()
    {
        if (!MyBehaviorTree.m_OwnControl.bCanMove())
        {
            return TaskStatus.Failure;
        }
        return TaskStatus.Success;
    }

    public override void OnEnd()
    {
        
    }
}
