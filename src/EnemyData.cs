/// <summary>
/// An enemy's stats: the prefab's Pawn values; its skills are those listed on its AIControl.
/// </summary>
public class EnemyData : BaseData
{
    public EnemyData(ControlBase aControlBase) : base(aControlBase)
    {
    }
}
