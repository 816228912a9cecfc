/*
 * Lazily creates one T on the first Instance access and runs InitSingleton on it once; Release has
 * no default behavior.
 */
using UnityEngine;

public abstract class Singleton<T> where T : Singleton<T>, new()
{
    static T m_aInstance;

    public static T Instance
    {
        get
        {
            if (m_aInstance == null)
            {
                m_aInstance = new T();
                m_aInstance.InitSingleton();
            }
            return m_aInstance;
        }
    }

    protected virtual void InitSingleton()
    { }

    public virtual void Release()
    { }
}
