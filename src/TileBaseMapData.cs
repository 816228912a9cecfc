/*
 * Holds a list of map tile sets and returns one chosen uniformly at random.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class TileBaseMapData : MonoBehaviour
{
    public List<TileBaseData> ltMap = new List<TileBaseData>();

    public TileBaseData GetRandomTileBaseData()
    {
        // Integer Random.Range excludes the upper bound, so the index runs from 0 to Count - 1. An
        // empty list makes the lookup throw.
        int nIndex = Random.Range(0, ltMap.Count);
        return ltMap[nIndex];
    }
}
