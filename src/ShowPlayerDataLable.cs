using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One label-and-value row in the stat list.
/// </summary>
public class ShowPlayerDataLable : MonoBehaviour
{
    public Text m_aCurValue;

    public Text m_aDes;

    /// <summary>
    /// If nPercent is 0, the value is rounded to a whole number. Any other nPercent multiplies the value by 100
    /// and appends %, so 0.256 becomes "26%".
    /// </summary>
    public void SetData(string strDes, float fCurValue, int nPercent)
    {
        m_aDes.text = strDes;
        if (nPercent == 0)
        {
            m_aCurValue.text = fCurValue.ToString("0");
        }
        else
        {
            m_aCurValue.text = (fCurValue * 100f).ToString("0") + "%";
        }
    }
}
