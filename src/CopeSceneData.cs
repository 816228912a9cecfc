/// <summary>
/// Design data of one mode's run of levels.
/// </summary>
public class CopeSceneData : DesignDataBase
{
}
