using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A damage number: shown at the world position in the HUD, then floats up and goes after fShowTime.
/// n is the Cmd_ShowHurtValue.HurtType; a crit is prefixed, a miss and the special kind show their text.
/// </summary>
public class HurtFontTween : MonoBehaviour
{
    public Text m_aText;
    public float fShowTime = 1f;
    public float fSpeed = 60f;
    float fTime;
    RectTransform m_aRect;

    public void Show(Vector3 vPos, float fValue, int n, string strDes)
    {
        m_aRect = GetComponent<RectTransform>();
        m_aRect.anchoredPosition = Singleton<UIManager>.Instance.WorldToLocalPointInRectangle(vPos);
        switch ((Cmd_ShowHurtValue.HurtType)n)
        {
            case Cmd_ShowHurtValue.HurtType.E_Crit:
                m_aText.text = "暴击 " + fValue.ToString("0");
                break;
            case Cmd_ShowHurtValue.HurtType.E_Miss:
                m_aText.text = "Miss";
                break;
            case Cmd_ShowHurtValue.HurtType.E_Spe:
                m_aText.text = strDes;
                break;
            default:
                m_aText.text = fValue.ToString("0");
                break;
        }
        fTime = 0;
        Debug.Log("HurtFont " + m_aText.text);
    }

    void Update()
    {
        fTime += Time.deltaTime;
        m_aRect.anchoredPosition += new Vector2(0, fSpeed * Time.deltaTime);
        if (fTime >= fShowTime)
        {
            Singleton<ResouceLoadManager>.Instance.DestroyObj(transform);
        }
    }
}
