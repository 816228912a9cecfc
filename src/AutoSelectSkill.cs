using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

/// <summary>
/// Condition that waits out its own countdown, then writes a random skill's id into nSkillID.
/// </summary>
public class AutoSelectSkill : BTConditionalBase
{
    /// <summary>
    /// 选择的技能ID
    /// </summary>
    public SharedInt nSkillID;

    /// <summary>
    /// 技能间隔施法
    /// </summary>
    public float fSkillIntervalCD = 3.0f;
    float fCD = 1.0f;

    public override TaskStatus OnUpdate()
    {
       if ( !MyBehaviorTree.m_OwnControl.bCanAttack())
        {
            return TaskStatus.Failure;
        }

        // Counted in fixed PublicConst.fDeltaTime steps per update, not in real frame time.
        fCD -= PublicConst.fDeltaTime;


        if (fCD <= 0)
        {
            // 随机一个技能
            nSkillID.Value = GetRandomSkill().m_nSkillId;
            return TaskStatus.Success;
            
        }
        else
        {
            return TaskStatus.Failure;
        }
    }

    /// <summary>
    /// Re-arms the countdown when the task ends with a pick, so picks are spaced at least
    /// fSkillIntervalCD apart; a failed tick keeps counting down.
    /// </summary>
    public override void OnEnd()
    {
        base.OnEnd();

        if (fCD <= 0)
            fCD = fSkillIntervalCD;
    }


    public BaseSkill GetRandomSkill()
    {
        // The index ranges over every skill, including slot 0 and non-initiative ones.
        int nIdex = Random.Range(0, MyBehaviorTree.m_OwnControl.m_ltSkill.Count);
        return MyBehaviorTree.m_OwnControl.m_ltSkill[nIdex];
    }

}
