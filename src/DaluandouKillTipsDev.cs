using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The brawl's kill line, "killer killed victim", shown for a few seconds after each kill.
/// </summary>
public class DaluandouKillTipsDev : MonoBehaviour
{
    public Text m_aText;
    public float fShowTime = 3f;

    public void ShowKillTips(string strKillerName, string strBeKilledName)
    {
        m_aText.gameObject.SetActive(true);
        m_aText.text = string.Format(StringData.daluandou_3, strKillerName, strBeKilledName);
        CancelInvoke("HideTips");
        Invoke("HideTips", fShowTime);
    }

    void HideTips()
    {
        m_aText.gameObject.SetActive(false);
    }
}
