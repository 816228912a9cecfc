using System.Collections.Generic;

/// <summary>
/// Offers the brawl skill swap: the skills held, slot by slot, and the ones offered.
/// </summary>
public class Cmd_ShowDaLuanDouSelectSkill : BaseCommandData
{
    public List<int> ltCurSkillData;
    public List<int> ltSkillData;
    public bool bKill;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_ShowDaLuanDouSelectSkill;
    }
}
