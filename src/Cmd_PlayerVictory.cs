/// <summary>
/// Ends the match as a win; bRealVictory is false for a run that ended in a loss but still pays out.
/// </summary>
public class Cmd_PlayerVictory : BaseCommandData
{
    public int nGoldNum;
    public int nPaiming;
    public bool bRealVictory = true;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_PlayerVictory;
    }
}
