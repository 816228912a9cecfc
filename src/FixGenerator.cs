/*
 * Builds the level grid: cells become floor, then any cell with a tile in m_aCo becomes wall.
 */
using UnityEngine;

public class FixGenerator : BaseGenerator
{

    public override void Init()
    {
        grid = new LevelTile[levelWidth, levelHeight];
        //遍历所有的方块 将它修改为地板
        for (int x = 0; x < levelWidth-1; x++)
        {
            for (int y = 0; y < levelHeight-1; y++)
            {
                grid[x, y] = LevelTile.floor;
            }
        }
        for (int x = 0; x < levelWidth; x++)
        {
            for (int y = 0; y < levelHeight; y++)
            {
                Vector3Int pos = new Vector3Int(x, y, 0);
                var nowTile = m_aCo.GetTile(pos);
                if (nowTile != null)
                {
                    grid[x, y] = LevelTile.wall;
                }

            }
        }
    }
}
