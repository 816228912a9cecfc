/*
 * Shows two timed tip banners: a centre tip that hides after one second and an achievement tip
 * that hides after two.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipsUIDev : MonoBehaviour
{
    public GameObject m_aMidTips;
    public GameObject m_aChengJiu;
    public Text m_aMidText;
    public Text m_aChengJiuText;
    public void Start()
    {
        
    }

    public void ShowMidTips(string str)
    {
        m_aMidTips.SetActive(true);
        m_aMidText.text = str;
        // The pending hide is cancelled first, so a new tip restarts the one-second timer instead
        // of being cut short by the earlier one.
        CancelInvoke("HideMidTips");
        Invoke("HideMidTips",1.0f);
    }

    private void HideMidTips()
    {
        m_aMidTips.SetActive(false);
    }

    public void ShowChengJiuTips(string str)
    {
        m_aChengJiu.SetActive(true);
        m_aChengJiuText.text = str;
        CancelInvoke("HideChengJiuTips");
        Invoke("HideChengJiuTips", 2.0f);
    }

    private void HideChengJiuTips()
    {
        m_aChengJiu.SetActive(false);
    }
}
