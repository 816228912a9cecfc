/// <summary>
/// Turns sound on or off.
/// </summary>
public class Cmd_OpenSound : BaseCommandData
{
    public bool bOpen;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_OpenSound;
    }
}
