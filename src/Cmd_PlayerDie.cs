/// <summary>
/// Tells that a character died.
/// </summary>
public class Cmd_PlayerDie : BaseCommandData
{
    public int nID;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_PlayerDie;
    }
}
