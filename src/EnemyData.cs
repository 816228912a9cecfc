/// <summary>
/// An enemy's stats: the prefab's Pawn values, with the skills listed on its AIControl.
/// </summary>
public class EnemyData : BaseData
{
    public EnemyData(ControlBase aControlBase) : base(aControlBase)
    {
    }
    public override void Init()
    {
        base.Init();
        AIControl aAIControl = m_aControl as AIControl;
        if (null != aAIControl && null != aAIControl.ltSkillData)
        {
            m_ltSkillData = new System.Collections.Generic.List<SkillData>(aAIControl.ltSkillData);
        }
    }
}
