/// <summary>
/// An enemy of a wave, a boss or a brawler: an AIControl with its own EnemyData. nEnemyType is the
/// kind it was spawned as (0 common, 1 elite, 2 boss), nWaveCount its wave, nSpeiceType above 0 for
/// special enemies that drop items outside the waves.
/// </summary>
public class EnemyControl : AIControl
{
    [UnityEngine.HideInInspector]
    public int nEnemyType;
    public int nSpeiceType;
    [UnityEngine.HideInInspector]
    public int nWaveCount;

    public override void Init()
    {
        base.Init();
        m_PlayerType = T_PlayerType.Scene;
        m_aPlayerData = new EnemyData(this);
        m_aPlayerData.Init();
        InitSkill();
        m_aPlayerData.InitSkillData();
    }

    /// <summary>
    /// The skills are the ones listed now: a mode may have given the enemy others since it came.
    /// </summary>
    public override void InitSkill()
    {
        m_aPlayerData.m_ltSkillData = ltSkillData;
        base.InitSkill();
    }

    /// <summary>
    /// A wave enemy's death counts toward clearing its wave; a boss's counts through Cmd_BossDie.
    /// </summary>
    public override void Die()
    {
        if (m_bDie)
            return;
        base.Die();
        if (bEnemyWave && !bIsBoss)
        {
            Cmd_DelEnemyWave aCmd = new Cmd_DelEnemyWave();
            aCmd.nID = nID;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
        }
    }
}
