/// <summary>
/// Shows a short notice in the middle of the screen.
/// </summary>
public class Cmd_MidTips : BaseCommandData
{
    public string str;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_MidTips;
    }
}
