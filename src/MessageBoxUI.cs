/*
 * Drives a message box window. SetData stores the text, a type and optional yes/no callbacks.
 * OnUIOpen passes the text and type to the MessageBoxUIDev view, and the view's button clicks come
 * back to the two private handlers here. A click closes the window only after Tick has counted
 * fAllTime of time since SetData, so a click that lands as the box appears is ignored.
 */
using System;
using UnityEngine;

class MessageBoxUI : UILogicBase
{
    Action OnButtonYesClickEvent;
    Action OnButtonNoClickEvent;

    string strMessage;
    int nType;

    MessageBoxUIDev m_UIDev;

    float fTime;
    /// <summary>
    /// Delay before clicks count: 0.1 seconds.
    /// </summary>
    float fAllTime = 0.1f;
    bool bClose;

    public override void Init()
    {
        base.Init();
        m_eLevel = E_UIWindow_Level.E_UIWindow_Level_MsgBox;
        UI_PATH = "Prefer/UI/MessageBoxUI";
    }

    public override void InitLoadSucceeObj()
    {
        base.InitLoadSucceeObj();
        m_UIDev = m_UIObj.GetComponent<MessageBoxUIDev>();
        m_UIDev.OnButtonYesClickCallBackEvent = OnButtonYesClickCallBackEvent;
        m_UIDev.OnButtonNoClickCallBackEvent = OnButtonNoClickCallBackEvent;
    }

    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);
        // Unscaled time keeps the delay running even when the game's time scale is zero.
        fTime += Time.unscaledDeltaTime;
        if (fTime >= fAllTime)
        {
            fTime = 0;
            bClose = true;
        }
    }

    void OnButtonYesClickCallBackEvent()
    {
        if (bClose)
        {
            Close();
            OnButtonYesClickEvent?.Invoke();
        }
    }
    void OnButtonNoClickCallBackEvent()
    {
        if (bClose)
        {
            Close();
            OnButtonNoClickEvent?.Invoke();
        }

    }

    public override void OnUIOpen()
    {
        base.OnUIOpen();
        m_UIDev.SetData(strMessage, nType);
    }


    public void SetData(string str,int _nType, Action YesCallBack = null, Action NoCallBack = null)
    {
        // Resetting the timer and flag re-arms the click delay each time the box is reused.
        fTime = 0;
        bClose = false;
        nType = _nType;
        strMessage = str;
        OnButtonYesClickEvent = YesCallBack;
        OnButtonNoClickEvent = NoCallBack;
    }
}
