/*
 * Decorator task base that casts the task owner to the project's BehaviorTree type.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class BTDecoratorBase : BehaviorDesigner.Runtime.Tasks.Decorator
{
    public BehaviorTree MyBehaviorTree
    {
        get { return Owner as BehaviorTree; }
    }
}
