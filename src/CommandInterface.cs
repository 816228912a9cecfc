/// <summary>
/// Defines the command kinds and one payload class per kind, each implementing IEngineCommandData.
/// Each class overrides VGetCommandType to report its CommandType, so a receiver can switch on the
/// result and cast to the matching class to read its fields. CmdType_Unknow is 0 and the other
/// members count up in declaration order, so inserting a member shifts the numeric value of every
/// later one.
/// </summary>
public enum CommandType
{
    CmdType_Unknow = 0,
    CmdType_JoystickMoveEnd,
    CmdType_AttackDown,
    CmdType_AttackPressed,
    CmdType_AttackPressedValue,
    CmdType_AttackUp,
    CmdType_ShowPlayerDefeat,
    CmdType_DelEnemyWave,
    CmdType_BossDie,
    CmdType_RefreshPlayerSkill,
    CmdType_ControllSpawn,
    CmdType_RefreshGold,
    CmdType_RefreshSkillOrPet,
    CmdType_GouFeiSelectBuff,
    CmdType_BossSpawn,
    CmdType_PlayerVictory,
    CmdType_MidTips,
    CmdType_ChengJiuTips,
    CmdType_PauseGame,
    CmdType_OpenSound,
    CmdType_ShowHurtValue,
    CmdType_ShowDaLuanDouSelectSkill,
    CmdType_SpawnItem,
    CmdType_ShowTaFangSelectHero,
    CmdType_ShowTaFangSelectSkill,
    CmdType_PlayerDie,
}

/// <summary>
/// The base payload; any subclass that does not override VGetCommandType reports CmdType_Unknow.
/// </summary>
public class BaseCommandData : IEngineCommandData
{
    public virtual CommandType VGetCommandType()
    {
        return CommandType.CmdType_Unknow;
    }
}
public class Cmd_JoystickMoveEnd : BaseCommandData
{
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_JoystickMoveEnd;
    }
}
public class Cmd_AttackDown : BaseCommandData
{
    /// <summary>
    /// The down, pressed, pressed-value and up commands each carry this same index field.
    /// </summary>
    public int nAttackIndex;
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_AttackDown;
    }
}
public class Cmd_AttackPressed : BaseCommandData
{
    public int nAttackIndex;
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_AttackPressed;
    }
}
public class Cmd_AttackPressedValue : BaseCommandData
{
    //攻击索引
    public int nAttackIndex;
    //按压持续时间
    public float fPressedTime;
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_AttackPressedValue;
    }
}
public class Cmd_AttackUp : BaseCommandData
{
    public int nAttackIndex;
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_AttackUp;
    }
}
/// <summary>
/// Carries no fields; the command type alone is the message, as it is for the other field-less
/// commands below.
/// </summary>
public class Cmd_ShowPlayerDefeat : BaseCommandData
{
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_ShowPlayerDefeat;
    }
}
public class Cmd_DelEnemyWave : BaseCommandData
{
    public int nID;
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_DelEnemyWave;
    }
}
public class Cmd_BossDie : BaseCommandData
{
    public int nID;
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_BossDie;
    }
}
public class Cmd_RefreshPlayerSkill : BaseCommandData
{
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_RefreshPlayerSkill;
    }
}
/// <summary>
/// Carries the flags plus the id and camp copied from a ControlBase; SetData fills them all at
/// once.
/// </summary>
public class Cmd_ControllSpawn : BaseCommandData
{
    public bool bSpawn;
    public bool bBoss;
    public int nID;
    public T_Camp m_eCamp;
    public bool bFake;
    /// <summary>
    /// Copies the flags and the control's nID and m_eCamp. In E_TaFang scenes bBoss is forced to
    /// false whatever _bBoss is, and aControlBase is dereferenced, so it must not be null.
    /// </summary>
    public void SetData(bool _bSpawn, bool _bBoss, ControlBase aControlBase, bool _bFake = false)
    {
        bSpawn = _bSpawn;
        bBoss = _bBoss;
        bFake = _bFake;
        if(PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang)
        {
            bBoss = false;
        }
        nID = aControlBase.nID;
        m_eCamp = aControlBase.m_eCamp;
    }
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_ControllSpawn;
    }
}
public class Cmd_RefreshGold : BaseCommandData
{
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_RefreshGold;
    }
}
public class Cmd_RefreshSkillOrPet : BaseCommandData
{
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_RefreshSkillOrPet;
    }
}
public class Cmd_GouFeiSelectBuff : BaseCommandData
{
    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_GouFeiSelectBuff;
    }
}
