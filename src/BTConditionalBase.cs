/*
 * Conditional task base exposing the owning tree, and through it the controlled character.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class BTConditionalBase : BehaviorDesigner.Runtime.Tasks.Conditional
{

    public BehaviorTree MyBehaviorTree
    {
        get { return Owner as BehaviorTree; }
    }
}
