/// <summary>
/// The path walker of an AIControl: PlayerAICom's seek, skill queue and A* walk, on an enemy.
/// </summary>
public class EnemyAICom : PlayerAICom
{
}
