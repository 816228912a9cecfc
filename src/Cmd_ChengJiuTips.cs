/// <summary>
/// Shows the toast of a finished achievement.
/// </summary>
public class Cmd_ChengJiuTips : BaseCommandData
{
    public int nSN;
    public string str;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_ChengJiuTips;
    }
}
