/*
 * Holds the grid size, tile data and tilemaps that generators share; Init and CreateMap do nothing
 * unless a subclass overrides them.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

public class BaseGenerator : MonoBehaviour
{
    public TileBaseMapData m_aTileBaseMapData;
    public LevelTile[,] grid;
    public int levelWidth;
    public int levelHeight;
    public Grid m_aGrid;
    public Tilemap m_aEmpty;
    public Tilemap m_aBG;
    public Tilemap m_aCo;
    public virtual void Init()
    {

    }
    public virtual void CreateMap()
    {

    }
}
