/*
 * Keeps the level's walkable grid as unit-sized NodeItem cells centred on half-integer positions.
 * CreateMap builds the grid and hands it to AStartFindPath for path queries. Besides picking
 * random interior cells and testing for wall or floor, it measures distance to walls. SDFStatic
 * finds the closest neighbouring wall box and its distance, and GetBoxGradient then gives the
 * outward direction from that box.
 */
using UnityEngine;

public class MapManager : Singleton<MapManager>
{
    public int m_nW = 27;
    public int m_nH = 15;

    public NodeItem[,] map;

    /// <summary>
    /// Half extents of a wall box, so each wall fills its whole unit cell.
    /// </summary>
    Vector2 vSize = new Vector2(0.5f, 0.5f);

    // 创建地图
    public void CreateMap(int nW, int nH, LevelTile[,] grid)
    {
        m_nW = nW;
        m_nH = nH;
        map = new NodeItem[nW, nH];
        for (int i = 0; i < nW; i++)
        {
            for (int j = 0; j < nH; j++)
            {
                bool bWall = true;
                // Cell (i, j) is centred at (i+0.5, j+0.5); any tile other than floor becomes a
                // wall.
                Vector2 v2 = new Vector2(i + 0.5f, j + 0.5f);

                if (grid[i, j] == LevelTile.floor)
                {
                    bWall = false;
                }

                map[i, j] = new NodeItem(bWall, v2, i, j);
            }
        }

        AStartFindPath.Instance.InitMapData(nW, nH, map);
    }

    public NodeItem GetRandomNode()
    {
        int x;
        int y;
        while (true)
        {
            // 随机初始点。
            x = Random.Range(1, m_nW- 1);
            y = Random.Range(1, m_nH - 1);

            // The integer Random.Range excludes its upper bound, so x lies in 1..m_nW-2 and border
            // cells are never picked; drawing repeats until a non-wall cell comes up, so the
            // interior needs at least one floor cell.
            if (!map[x ,y].bWall)
            {
                break;
            }
        }
        return map[x, y];
    }

    // 是不是墙
    public bool IsWall(int x, int y)
    {
        // Out-of-range coordinates count as neither wall nor floor: both tests return false there.
        if (x >= 0 && x < m_nW && y >= 0 && y < m_nH)
        {
            if (map[x, y].bWall)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsFloot(int x, int y)
    {
        if (x >= 0 && x < m_nW && y >= 0 && y < m_nH)
        {
            if (!map[x, y].bWall)
            {
                return true;
            }
        }
        return false;
    }

    public NodeItem GetNode(int x, int y)
    {
        // No bounds check here; x and y must lie inside the grid.
        return map[x, y];

    }

    public override void Release()
    {
        map = null;
    }

    public float SDFStatic(Vector2 p, out NodeItem SDFItem)
    {
        float fReallyDist = 0;

        NodeItem BaseItem = AStartFindPath.Instance.getItem(p);
        if (BaseItem == null)
        {
            SDFItem = null;
            return 0;
        }

        // 1 caps the search: if no neighbouring wall box is closer, the result is 1 and SDFItem
        // stays the base cell.
        float fDist = 1;
        SDFItem = BaseItem;
        int x = BaseItem.x;
        int y = BaseItem.y;

        if (BaseItem.bWall)
        {
            // A point inside a wall cell reports 0, with that wall as SDFItem.
            return fReallyDist;
        }

        // Example: point (2.2, 2.5) lies in cell (2,2); wall (3,2) is centred at (3.5,2.5), so
        // sdBox gives d = (0.8,-0.5) and a distance of 0.8, which beats 1 and selects that wall.
        fDist = GetItemSDF(x - 1, y + 1, p, fDist, vSize, ref SDFItem);
        fDist = GetItemSDF(x, y + 1, p, fDist, vSize, ref SDFItem);
        fDist = GetItemSDF(x + 1, y + 1, p, fDist, vSize, ref SDFItem);

        fDist = GetItemSDF(x - 1, y, p, fDist, vSize, ref SDFItem);
        fDist = GetItemSDF(x + 1, y, p, fDist, vSize, ref SDFItem);

        fDist = GetItemSDF(x - 1, y - 1, p, fDist, vSize, ref SDFItem);
        fDist = GetItemSDF(x, y - 1, p, fDist, vSize, ref SDFItem);
        fDist = GetItemSDF(x + 1, y - 1, p, fDist, vSize, ref SDFItem);

        return fDist;
    }

    float GetItemSDF(int x, int y, Vector2 p, float fDist, Vector2 _vSize,ref NodeItem SDFItem)
    {

        if (!AStartFindPath.Instance.GoodPlace(x, y))
        {
            return fDist;
        }

        var cur = map[x, y];
        Vector2 v2Pos = cur.vPos;
        if (cur.bWall)
        {
            float fdist = Mathf.Min(fDist, sdBox(p, v2Pos, _vSize));
            // Only a strictly smaller distance replaces SDFItem, so on ties the earlier neighbour
            // in SDFStatic's order wins.
            if (fdist < fDist)
            {
                SDFItem = cur;
            }
            fDist = fdist;
        }

        return fDist;
    }

    float sdBox(Vector2 vP, Vector2 vC, Vector2 _vSize)
    {
        Vector2 d = vP - vC;
        d = new Vector2(Mathf.Abs(d.x), Mathf.Abs(d.y)) - _vSize;
        // Negative inside the box, zero on its edge, and the Euclidean distance to the box outside
        // it.
        return Mathf.Min(Mathf.Max(d.x, d.y), 0.0f) + Vector2.Max(d, Vector2.zero).magnitude;
    }

    float sdInclineBox(Vector2 vP, Vector2 vC,float fAngleZ, Vector2 _vSize)
    {
        Quaternion rotation = Quaternion.Euler(new Vector3(0, 0, fAngleZ));
        Matrix4x4 matrix = Matrix4x4.TRS(vC, rotation, Vector3.one);

        Matrix4x4 inverse = matrix.inverse;

        var tmppos = inverse.MultiplyPoint(vP);
        vP =  new Vector2(tmppos.x, tmppos.y);

        Vector2 d = vP - vC;
        d = new Vector2(Mathf.Abs(d.x), Mathf.Abs(d.y)) - _vSize;
        return Mathf.Min(Mathf.Max(d.x, d.y), 0.0f) + Vector2.Max(d, Vector2.zero).magnitude;
    }

    float sdCircle(Vector2 vPos, Vector2 vC, float r)
    {
        // Negative inside the circle, zero on its rim.
        return (vPos - vC).magnitude - r;
    }

    public Vector2 GetBoxGradient(Vector2 vNewP, NodeItem WallItem)
    {
        // 求梯度。
        Vector2 v2 = vNewP - WallItem.vPos;

        float vx = v2.x;
        float vy = v2.y;
        Vector2 b = new Vector2(Mathf.Abs(vx), Mathf.Abs(vy)) - vSize;

        Vector2 vSign = new Vector2(Mathf.Sign(vx), Mathf.Sign(vy));

        // When both offsets pass the half size, the point is off a corner, so the normal points
        // from that corner: offset (-0.8,-0.9) gives b (0.3,0.4) and the result (-0.6,-0.8).
        if (b.x > 0 && b.y > 0)
        {
            return (b * vSign).normalized;
        }
        else
        {
            Vector2 t = new Vector2(Mathf.Abs(vx), Mathf.Abs(vy));

            float maxxy = Mathf.Max(t.x, t.y);

            // Otherwise the normal is the axis with the larger offset, signed toward the point:
            // offset (-1.3,0) gives (-1,0), and equal offsets give a diagonal.
            return (new Vector2(maxxy == t.x ? 1 : 0, maxxy == t.y ? 1 : 0) * vSign).normalized;
        }
    }
}
