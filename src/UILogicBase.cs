using UnityEngine;

/// <summary>
/// Logic of one window. The first Open loads the prefab at UI_PATH under the parent of m_eLevel,
/// registers the window with UIManager so that it ticks, and calls InitLoadSucceeObj; every Open
/// shows the prefab and calls OnUIOpen. Listeners are added on open and removed on close.
/// </summary>
public class UILogicBase
{
    protected E_UIWindow_Level m_eLevel;
    protected string UI_PATH;
    protected GameObject m_UIObj;
    bool m_bOpen;

    public virtual void Init()
    {
    }

    public virtual void Open()
    {
        if (null == m_UIObj)
        {
            m_UIObj = Singleton<ResouceLoadManager>.Instance.LoadObj(UI_PATH);
            m_UIObj.transform.SetParent(Singleton<UIManager>.Instance.GetUILevelParent(m_eLevel), false);
            Singleton<UIManager>.Instance.AddUI(this);
            InitLoadSucceeObj();
        }
        m_UIObj.SetActive(true);
        if (!m_bOpen)
        {
            m_bOpen = true;
            AddListener();
        }
        OnUIOpen();
    }

    public virtual void Close()
    {
        if (!m_bOpen) return;
        m_bOpen = false;
        RemoveListener();
        m_UIObj.SetActive(false);
    }

    /// <summary>
    /// Gives the prefab back to the pool. It does not unregister: UIManager.Release clears its
    /// list after releasing every window.
    /// </summary>
    public virtual void Release()
    {
        Close();
        if (null != m_UIObj)
        {
            Singleton<ResouceLoadManager>.Instance.DestroyObj(m_UIObj.transform);
            m_UIObj = null;
        }
    }

    public virtual void Tick(float deltaTime)
    {
    }

    public virtual void InitLoadSucceeObj()
    {
    }

    public virtual void OnUIOpen()
    {
    }

    protected virtual void AddListener()
    {
    }

    protected virtual void RemoveListener()
    {
    }
}
