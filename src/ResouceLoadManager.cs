using System.Collections.Generic;
using UnityEngine;

public class ResouceLoadManager : Singleton<ResouceLoadManager>
{
    public Dictionary<string, Object> m_aOneNoInstance = new Dictionary<string, Object>();
    public Dictionary<string, Object[]> m_ArrNoInstance = new Dictionary<string, Object[]>();

    /// <summary>
    /// Returns a pooled instance when the pool already knows this path, so Resources.Load runs only
    /// the first time a prefab is requested.
    /// </summary>
    public GameObject LoadObj(string strPath)
    {
        // 优先只需要对象池中获取而不是每次Load
        if (EngineFactory.EnemyPool.IsPrefabsExist(strPath))
            return EngineFactory.EnemyPool.Spawn(strPath).gameObject;

        Object aObj = Resources.Load(strPath);
        // New instances are parented under a scene object named "Spawn" when one exists, otherwise
        // at the scene root.
        GameObject aSpawn = GameObject.Find("Spawn");
        Transform parent = aSpawn ? aSpawn.transform : null;
        GameObject aPrefab = aObj as GameObject;
        // A null result from Resources.Load, or an asset that is not a GameObject, means the path
        // is wrong; it is logged and null is returned, so callers must check for null.
        if (null != aPrefab)
        {
            return EngineFactory.EnemyPool.Spawn(aPrefab.transform, parent).gameObject;
        }
        else
        {
            Debug.LogError("错误的路径：" + strPath);
            return null;
        }
    }

    /// <summary>
    /// 加载单个对象，但不进行实例化（需要自已Instantiate）
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="strPath"></param>
    /// <returns></returns>
    public T LoadNoInstance<T>(string strPath) where T : Object
    {
        // Cached per path, so repeated calls return the same asset without another Resources.Load.
        // A failed load is cached as null too.
        if (m_aOneNoInstance.ContainsKey(strPath))
        {
            return m_aOneNoInstance[strPath] as T;
        }

        T pResult = Resources.Load<T>(strPath);
        m_aOneNoInstance.Add(strPath, pResult);

        return pResult;
    }

    /// <summary>
    /// 加载一个目录下的所有文件，不进行实例化（需要自已Instantiate）
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="strPath"></param>
    /// <returns></returns>
    public T[] LoadAllNoInstance<T>(string strPath) where T : Object
    {
        // The cached array is cast back with as T[]; asking for the same path with a different T
        // can give null.
        if (m_ArrNoInstance.ContainsKey(strPath))
        {
            return m_ArrNoInstance[strPath] as T[];
        }

        T[] parrobj = Resources.LoadAll<T>(strPath);
        m_ArrNoInstance.Add(strPath, parrobj);
        return parrobj;
    }

    public void DestroyObj(Transform a)
    {
        EngineFactory.EnemyPool.Despawn(a);
    }
}
