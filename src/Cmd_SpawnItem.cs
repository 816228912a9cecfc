/// <summary>
/// Drops the items of a killed character.
/// </summary>
public class Cmd_SpawnItem : BaseCommandData
{
    public int nBlengID;
    public int nID;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_SpawnItem;
    }
}
