using System.Collections.Generic;

/// <summary>
/// Offers the tower-defence skill and buff shop.
/// </summary>
public class Cmd_ShowTaFangSelectSkill : BaseCommandData
{
    public List<BuffDataBase> _ltBuffDataBase;
    public List<int> ltSkillData;
    public int nLayer;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_ShowTaFangSelectSkill;
    }
}
