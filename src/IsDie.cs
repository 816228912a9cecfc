/*
 * Condition that succeeds while the owning control reports bDie and fails otherwise.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

using BehaviorDesigner.Runtime;

public class IsDie : BTConditionalBase
{
    public override TaskStatus OnUpdate()
    {
        if (!MyBehaviorTree.m_OwnControl.bDie)
        {
            return TaskStatus.Failure;
        }
        return TaskStatus.Success;
    }
}
