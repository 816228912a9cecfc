/*
 * Serializable Unity component holding one map's floor, wall and obstacle tile sets, with an empty
 * constructor.
 */
using UnityEngine;
using UnityEngine.Tilemaps;

[System.Serializable]
public class TileBaseData:MonoBehaviour
{
    [SerializeField]
    public TileBase[] arrFlootTileBase;

    [SerializeField]
    public TileBase[] arrWallTileBase;

    [SerializeField]
    public TileBase[] arrObstacleTileBase;

    public TileBaseData()
    {
      
    }
}
