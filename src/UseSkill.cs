/*
 * Casts the skill chosen by an earlier task at the shared target when the task starts, and stays
 * running until the owner has no current skill.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class UseSkill : BTActiveBase
{

    /// <summary>
    /// 选择的技能ID
    /// </summary>
    public SharedInt nSkillID;


    public SharedControlBase aTarget;

    

    public override void OnStart()
    {
        base.OnStart();

        BaseSkill aSkill = MyBehaviorTree.m_OwnControl.GetSkillById(nSkillID.Value);
        
        ControlBase enemy = aTarget.Value;
        // With no target nothing is cast, so OnUpdate can succeed at once.
        if (null != enemy)
        {
            Vector2 vAngle = Singleton<PlayerManager>.Instance.GetAngleByTwoControl(MyBehaviorTree.m_OwnControl, enemy);
            MyBehaviorTree.m_OwnControl.UseSkill(aSkill, vAngle, enemy, MyBehaviorTree.m_OwnControl.GetPos());
        }
    }

    public override TaskStatus OnUpdate()
    {

        // Running is reported while any skill is current, including one started elsewhere.
        if (null != MyBehaviorTree.m_OwnControl.m_aCurSkill)
        {
            return TaskStatus.Running;
        }
        return TaskStatus.Success;
    }

    public override void OnEnd()
    {
        base.OnEnd();
    }
}
