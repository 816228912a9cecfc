/*
 * Picks a ready skill and the nearest enemy for the tree. When the owner can attack and the
 * countdown has run out, it writes the skill ID and target into shared variables and succeeds;
 * otherwise it fails. A missing skill or enemy restarts the countdown, so the search is retried
 * only after fSkillIntervalCD.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class CanAttackNew : BTConditionalBase
{

    /// <summary>
    /// 选择的技能ID
    /// </summary>
    public SharedInt nSkillID;

    public SharedControlBase aTarget;

    /// <summary>
    /// 技能间隔施法
    /// </summary>
    public SharedFloat fSkillIntervalCD = 3.0f;


    /// <summary>
    /// 视野
    /// </summary>
    public SharedFloat fViewDis = 3.0f;
    /// <summary>
    /// Starts at 0, so the first eligible update performs the search.
    /// </summary>
    public float fCD = 0;

    public override TaskStatus OnUpdate()
    {
        if (!MyBehaviorTree.m_OwnControl.bCanAttack())
        {
            return TaskStatus.Failure;
        }

        fCD -= PublicConst.fDeltaTime;


        if (fCD <= 0)
        {
            // 没有可用的技能 
            BaseSkill aSkill = MyBehaviorTree.m_OwnControl.GetNotInCDSkill();
            // GetNotInCDSkill skips the first skill and non-initiative ones, so an owner with a
            // single skill never passes this check.
            if (null == aSkill)
            {
                fCD = fSkillIntervalCD.Value;
                return TaskStatus.Failure;
            }
                

            // 没有敌方目标
            ControlBase enemy = Singleton<PlayerManager>.Instance.GetNearEnemyControlBase(MyBehaviorTree.m_OwnControl, fViewDis.Value);
            // This uses Unity's object truthiness, so a destroyed enemy also counts as none.
            if (!enemy)
            {
                fCD = fSkillIntervalCD.Value;
                return TaskStatus.Failure;
            }

            nSkillID.Value = aSkill.m_nSkillId;
            aTarget.Value = enemy;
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

        fCD = fSkillIntervalCD.Value;
    }
}
