/*
 * A base for UI components. Awake finds the object tagged "UIRoot" and caches its RectTransform
 * and Canvas for subclasses, and Open and Close only set bOpen.
 */
using UnityEngine;

//2D版
//UI基类，主要用于挂载到游戏对象上，在Awake的时候自动获取UIRoot，进而获取UIRoot的Canvas
//和RectTransform组件，所有的UILogic都继承于UIDevBase
public class UIDevBase : MonoBehaviour {
    public    bool bOpen { get; set; }

    protected RectTransform m_UIRoot;
    protected Canvas m_UIRootCanvas;

    public Canvas UIRootCanvas
    {
        get { return m_UIRootCanvas; }
    }

    public RectTransform UIRoot
    {
        get { return m_UIRoot; }
    }
    protected virtual void Awake()
    {
        GameObject _UIRoot =GameObject.FindGameObjectWithTag("UIRoot");
        // If no object carries the tag, both cached fields stay null.
        if (null != _UIRoot)
        {
             m_UIRoot = _UIRoot.GetComponent<RectTransform>();
             m_UIRootCanvas = m_UIRoot.GetComponent<Canvas>();
        }
    }

    public virtual void Release()
    {

    }

    public virtual void Open() {
       bOpen = true;
    }

    public virtual void Close()
    {
        bOpen = false;
    }

 }
