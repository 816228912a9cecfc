/*
 * The view side of the message box. SetData writes the text and shows either one button (type 0)
 * or yes and no buttons (any other type). Each handler only forwards to a callback that
 * MessageBoxUI assigns. A background click counts as yes for type 0 and as no otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MessageBoxUIDev : UIDevBase
{
    public Action OnButtonYesClickCallBackEvent;
    public Action OnButtonNoClickCallBackEvent;

    public Text m_aMessage;
    public GameObject m_aOneBtn;
    public GameObject m_aYesBtn;
    public GameObject m_aNoBtn;
    int nType;

    public void SetData(string str,int _nType)
    {
        m_aMessage.text = str;
        nType = _nType;
        if (nType == 0)
        {
            m_aOneBtn.SetActive(true);
            m_aYesBtn.SetActive(false);
            m_aNoBtn.SetActive(false);
        }
        else
        {
            m_aOneBtn.SetActive(false);
            m_aYesBtn.SetActive(true);
            m_aNoBtn.SetActive(true);
        }
    }


    public void OnButtonYesClick()
    {
        OnButtonYesClickCallBackEvent?.Invoke();
    }

    public void OnButtonNoClick()
    {
        OnButtonNoClickCallBackEvent?.Invoke();
    }

    public void OnButtonBGClick()
    {
        if (nType == 0)
        {
            OnButtonYesClickCallBackEvent?.Invoke();
        }
        else
        {
            OnButtonNoClickCallBackEvent?.Invoke();
        }

    }

}
