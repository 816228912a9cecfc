/*
 * Base for action tasks that exposes the owning tree as the project's BehaviorTree type; the
 * lifecycle overrides only pass through to the base Action.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class BTActiveBase : Action {

    public BehaviorTree MyBehaviorTree
    {
        // The as-cast yields null if the owning tree is not this BehaviorTree type.
        get { return Owner as BehaviorTree; }
    }

    public override void OnAwake()
    {
        base.OnAwake();
    }


    public override void OnStart()
    {
        base.OnStart();
    }

    public override TaskStatus OnUpdate()
    {
        return base.OnUpdate();
    }

    public override void OnEnd()
    {
        base.OnEnd();
    }
    public override void OnBehaviorComplete()
    {
        base.OnBehaviorComplete();
    }
}
