using UnityEngine;

/// <summary>
/// One cell of the map: its grid place, its centre and whether it is a wall, with the costs the
/// path search keeps on it.
/// </summary>
public class NodeItem : iBinaryHeapData
{
    public bool bWall;
    public Vector2 vPos;
    public int x;
    public int y;

    public float gCost;
    public float hCost;
    public NodeItem parent;

    public NodeItem(bool _bWall, Vector2 _vPos, int _x, int _y)
    {
        bWall = _bWall;
        vPos = _vPos;
        x = _x;
        y = _y;
    }

    public float CompareValue
    {
        get { return gCost + hCost; }
    }
}
