/// <summary>
/// Command data holding two flags and an ID, reported as CmdType_BossSpawn.
/// </summary>
public class Cmd_BossSpawn : BaseCommandData
{
    public bool bSpawn;
    public bool bBoss;
    public int nID;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_BossSpawn;
    }
}
