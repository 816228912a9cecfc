// Stand-in for the ad service's button: no ad network can be had here. A click asks for an ad,
// and the answer is that none was watched, unless a test has set bAdWatched itself. Compiled into
// the game, since it names the game's SlotType.
using System;
using UnityEngine;
using UnityEngine.UI;

public class ADButton : MonoBehaviour
{
    /// <summary>What the ad service answers; only a test sets it.</summary>
    public static bool bAdWatched = false;

    public SlotType m_eType;
    public Action<bool> OnSussessEvent;
    public Text m_aText;

    /// <summary>Shows the button's offer: the reward line, the ad line and the skip line.</summary>
    public void SetText(int nNum, string strReward, string strAD, string strSkip)
    {
        m_aText.text = strReward + "\n" + strAD;
    }

    public void OnClick()
    {
        OnSussessEvent?.Invoke(bAdWatched);
    }
}
