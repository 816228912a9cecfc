/// <summary>
/// A map cell. Cells a generator leaves unset are walls.
/// </summary>
public enum LevelTile
{
    wall,
    floor,
}
