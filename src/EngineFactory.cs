using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the game's object pool.
/// </summary>
public static class EngineFactory
{
    public static readonly Pool EnemyPool = new Pool();

    /// <summary>
    /// Despawned objects are kept inactive and handed out again by their prefab's name, which is
    /// the last part of its resource path.
    /// </summary>
    public class Pool
    {
        Dictionary<string, List<Transform>> m_mapFree = new Dictionary<string, List<Transform>>();
        Dictionary<Transform, string> m_mapPrefabName = new Dictionary<Transform, string>();

        List<Transform> GetFree(string strPath)
        {
            string strName = strPath.Substring(strPath.LastIndexOf('/') + 1);
            if (!m_mapFree.ContainsKey(strName))
            {
                m_mapFree.Add(strName, new List<Transform>());
            }
            // Objects destroyed with their scene drop out.
            m_mapFree[strName].RemoveAll(t => null == t);
            return m_mapFree[strName];
        }

        public bool IsPrefabsExist(string strPath)
        {
            return GetFree(strPath).Count > 0;
        }

        public Transform Spawn(string strPath)
        {
            List<Transform> ltFree = GetFree(strPath);
            Transform t = ltFree[ltFree.Count - 1];
            ltFree.RemoveAt(ltFree.Count - 1);
            t.gameObject.SetActive(true);
            return t;
        }

        public Transform Spawn(Transform prefab, Transform parent)
        {
            Transform t = Object.Instantiate(prefab.gameObject, parent).transform;
            m_mapPrefabName[t] = prefab.name;
            return t;
        }

        public void Despawn(Transform t)
        {
            List<Transform> ltFree = GetFree(m_mapPrefabName.TryGetValue(t, out string strName) ? strName : t.name);
            if (ltFree.Contains(t)) return;
            t.gameObject.SetActive(false);
            ltFree.Add(t);
        }
    }
}
