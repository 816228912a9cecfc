/*
 * Finds grid paths with A* over a cell map that InitMapData must set first, because the search and
 * the passability test read m_arrMap and its size directly. getItem turns positions into cells.
 * FindingPath expands the eight neighbours of each popped cell and keeps each reached cell's best
 * cost in a dictionary made for that search. It writes gCost, hCost and parent onto the shared
 * NodeItem objects, and walking the parent links back from the end gives the path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A* over the map's cells, in eight directions without cutting past a wall's corner. A cell is
/// passable when no wall lies within the mover's radius of it, beyond the half cell it fills.
/// </summary>
public class AStartFindPath : Singleton<AStartFindPath>
{
    int m_nW;
    int m_nH;
    NodeItem[,] m_arrMap;

    public void InitMapData(int nW, int nH, NodeItem[,] arrMap)
    {
        m_nW = nW;
        m_nH = nH;
        m_arrMap = arrMap;
    }

    public bool GoodPlace(int x, int y)
    {
        return x >= 0 && x < m_nW && y >= 0 && y < m_nH;
    }

    /// <summary>
    /// The cell under a position, or null off the map.
    /// </summary>
    public NodeItem getItem(Vector2 vPos)
    {
        // Flooring rather than truncating keeps negative coordinates off the map: (2.7, -0.1)
        // gives cell (2, -1), so the result is null.
        int x = (int)Math.Floor(vPos.x);
        int y = (int)Math.Floor(vPos.y);
        return null != m_arrMap && GoodPlace(x, y) ? m_arrMap[x, y] : null;
    }

    public List<NodeItem> FindingPath(Vector2 vStart, Vector2 vEnd, float fR)
    {
        return FindingPath(getItem(vStart), getItem(vEnd), fR);
    }

    /// <summary>
    /// The cells to walk through, after the start up to the end; null when there is no way.
    /// </summary>
    public List<NodeItem> FindingPath(NodeItem aStart, NodeItem aEnd, float fR)
    {
        // Only the end is tested against the radius; the start cell is accepted as it is.
        if (null == aStart || null == aEnd || !IsPassable(aEnd, fR))
        {
            return null;
        }
        BinaryHeap<NodeItem> aOpen = new BinaryHeap<NodeItem>();
        HashSet<NodeItem> setClosed = new HashSet<NodeItem>();
        Dictionary<NodeItem, float> mapCost = new Dictionary<NodeItem, float>();
        // The start's fields are reset here because NodeItem objects keep gCost, hCost and parent
        // from earlier searches.
        aStart.gCost = 0;
        aStart.hCost = Heuristic(aStart, aEnd);
        aStart.parent = null;
        mapCost[aStart] = 0;
        aOpen.Push(aStart);
        while (aOpen.Count > 0)
        {
            NodeItem aCur = aOpen.Pop();
            if (aCur == aEnd)
            {
                List<NodeItem> ltPath = new List<NodeItem>();
                // The walk stops before the start, so the start is left out; when start and end
                // are the same cell, the list is empty.
                for (NodeItem a = aEnd; a != aStart; a = a.parent)
                {
                    ltPath.Insert(0, a);
                }
                return ltPath;
            }
            setClosed.Add(aCur);
            for (int dx = -1; dx <= 1; dx++)
            {
                for (int dy = -1; dy <= 1; dy++)
                {
                    int x = aCur.x + dx;
                    int y = aCur.y + dy;
                    if ((dx == 0 && dy == 0) || !GoodPlace(x, y))
                    {
                        continue;
                    }
                    NodeItem aNext = m_arrMap[x, y];
                    // A diagonal step needs both side cells free of walls, so no corner is cut;
                    // those side cells are checked for walls only, not against the radius.
                    if (setClosed.Contains(aNext) || !IsPassable(aNext, fR)
                        || (dx != 0 && dy != 0 && (m_arrMap[aCur.x + dx, aCur.y].bWall || m_arrMap[aCur.x, aCur.y + dy].bWall)))
                    {
                        continue;
                    }
                    float fCost = aCur.gCost + (dx != 0 && dy != 0 ? 1.4142f : 1f);
                    // A cell already reached at equal or lower cost keeps its parent, and closed
                    // cells are never reopened.
                    if (mapCost.TryGetValue(aNext, out float fOld) && fOld <= fCost)
                    {
                        continue;
                    }
                    mapCost[aNext] = fCost;
                    aNext.gCost = fCost;
                    aNext.hCost = Heuristic(aNext, aEnd);
                    aNext.parent = aCur;
                    if (aOpen.Contains(aNext))
                    {
                        aOpen.UpdateValue(aNext);
                    }
                    else
                    {
                        aOpen.Push(aNext);
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Octile distance: diagonal steps first, then straight ones.
    /// </summary>
    float Heuristic(NodeItem a, NodeItem b)
    {
        int dx = Math.Abs(a.x - b.x);
        int dy = Math.Abs(a.y - b.y);
        // For 3 across and 1 up this gives 3.4142, the cost of one diagonal step plus two straight
        // ones.
        return Math.Max(dx, dy) + 0.4142f * Math.Min(dx, dy);
    }

    bool IsPassable(NodeItem a, float fR)
    {
        // An fR of 0.5 or less checks only the cell itself; fR 1.2 gives nR 1, a 3 by 3 block.
        // Cells off the map count as free.
        int nR = (int)Math.Ceiling(fR - 0.5f);
        for (int x = a.x - nR; x <= a.x + nR; x++)
        {
            for (int y = a.y - nR; y <= a.y + nR; y++)
            {
                if (GoodPlace(x, y) && m_arrMap[x, y].bWall)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
