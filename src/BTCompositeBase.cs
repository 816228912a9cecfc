/*
 * Composite task base giving subclasses typed access to the owning behaviour tree.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class BTCompositeBase : BehaviorDesigner.Runtime.Tasks.Composite
{

    public BehaviorTree MyBehaviorTree
    {
        get { return Owner as BehaviorTree; }
    }

}
