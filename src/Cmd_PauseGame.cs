/// <summary>
/// Pauses (+1) or resumes (-1) the match; opens and closes of pausing windows are counted.
/// </summary>
public class Cmd_PauseGame : BaseCommandData
{
    public int nPause;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_PauseGame;
    }
}
