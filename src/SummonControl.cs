/// <summary>
/// A fighter a skill calls up for its caster's side: an AIControl with SummonData and the skills
/// listed on its prefab, at the level of the skill that summoned it.
/// </summary>
public class SummonControl : AIControl
{
    public bool bUseRotate;
    [UnityEngine.HideInInspector]
    public int nLv = 1;
    [UnityEngine.HideInInspector]
    public ControlBase m_aOwnerControl;
    [UnityEngine.HideInInspector]
    public int nSkillSN;

    public void InitSummon(T_Camp eCamp, ControlBase aOwner, int _nSkillSN, ControlBase aEnemy)
    {
        m_eCamp = eCamp;
        m_aOwnerControl = aOwner;
        nSkillSN = _nSkillSN;
        m_aEnemyControl = aEnemy;
        Init();
    }

    public override void Init()
    {
        base.Init();
        m_PlayerType = null != m_aOwnerControl ? m_aOwnerControl.m_PlayerType : T_PlayerType.Scene;
        m_aPlayerData = new SummonData(this);
        m_aPlayerData.Init();
        if (null != ltSkillData)
        {
            m_aPlayerData.m_ltSkillData = new System.Collections.Generic.List<SkillData>(ltSkillData);
        }
        InitSkill();
        m_aPlayerData.InitSkillData();
    }
}
