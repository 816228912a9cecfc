using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A small skill slot: the skill's icon and name, or empty; a click hands the skill and the slot on.
/// While a new skill waits for a slot, the slots shake.
/// </summary>
public class LobbyMiniSkillButton : MonoBehaviour
{
    public Action<SkillData, LobbyMiniSkillButton> OnButtonEvent;
    public Image m_aIcon;
    public Text m_aName;
    public GameObject m_aShake;
    [HideInInspector]
    public SkillData m_aSkillData;

    public void SetData(SkillData aSkillData)
    {
        m_aSkillData = aSkillData;
        m_aIcon.gameObject.SetActive(null != aSkillData);
        m_aName.text = null == aSkillData ? "" : aSkillData.m_strSkillName;
        if (null != aSkillData)
            m_aIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aSkillData.SkillIconPath);
    }

    public void PlayeShake(bool bShake)
    {
        m_aShake.SetActive(bShake);
    }

    public void OnButtonClick()
    {
        OnButtonEvent?.Invoke(m_aSkillData, this);
    }
}
