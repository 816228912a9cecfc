/*
 * A scene design asset made of enemy waves plus four random-buff weights, with a serializable list
 * of weighted enemy paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "DesignData/SceneData")]
public class SceneData : DesignDataBase
{
    public List<EnemyWave>  ltEnemyWave;
    /// <summary>
    /// The four default weights, 50, 30, 15 and 5, add up to 100.
    /// </summary>
    public int nRandombuffWeight1 = 50;
    public int nRandombuffWeight2 = 30;
    public int nRandombuffWeight3 = 15;
    public int nRandombuffWeight4 = 5;

}

[System.Serializable]
public class RandomEnemySpwan
{
    public List<WeightData> ltEnemy;
}

[System.Serializable]
public class WeightData
{
    /// <summary>
    /// nWeight and strEnemyPath have no defaults, so entries start at 0 and null until they are
    /// edited.
    /// </summary>
    public int nWeight;
    public string strEnemyPath;
}
