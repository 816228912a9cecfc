using System.Collections.Generic;

/// <summary>
/// Offers the tower-defence hero pick.
/// </summary>
public class Cmd_ShowTaFangSelectHero : BaseCommandData
{
    public List<int> ltHero;
    public int nLayer;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_ShowTaFangSelectHero;
    }
}
