using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One buff offered in the buff pick: its name, icon and description; a click hands it back.
/// </summary>
public class BuffDescribe : MonoBehaviour
{
    public Text m_aName;
    public Text m_aDescribe;
    public Image m_aIcon;
    BuffDataBase m_aBuffData;
    Action<BuffDataBase> m_aCallBack;

    public void SetData(BuffDataBase aBuffData, Action<BuffDataBase> aCallBack)
    {
        m_aBuffData = aBuffData;
        m_aCallBack = aCallBack;
        m_aName.text = aBuffData.m_strBuffName;
        m_aDescribe.text = aBuffData.strDescribe;
        m_aIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aBuffData.IconPath);
    }

    public void OnClick()
    {
        m_aCallBack?.Invoke(m_aBuffData);
    }
}
