/*
 * The buff choice panel. InitData fills one BuffDescribe button per buff, in list order, and sets
 * the heading by mode and layer. Picking a buff, or pressing the endless button, reports through
 * SelectCallBack and hides the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectBuffDev : MonoBehaviour
{
    public Action<BuffDataBase> SelectCallBack;
    public List<BuffDescribe> ltBuffBtn;
    public Text TopText;
    public List<BuffDataBase> ltBuffDataBase;
    int nSelectIndex;

    public GameObject m_aEndLessObj;

    public void InitData(List<BuffDataBase> _ltBuffDataBase, int nLayer,bool bEndLess)
    {
        ltBuffDataBase = _ltBuffDataBase;
        // ltBuffBtn must hold at least as many buttons as there are buffs. Buttons beyond the list
        // are not touched here.
        for (int i = 0; i < ltBuffDataBase.Count; i++)
        {
            ltBuffBtn[i].SetData(ltBuffDataBase[i], OnButtonClick);
            ltBuffBtn[i].gameObject.SetActive(true);
        }
        if (bEndLess)
        {
            TopText.text = "无尽模式：通过第 "+ nLayer.ToString() + " 关";
        }
        else
        {
            // Outside endless mode, layer 0 is the choice made before the first stage.
            if (nLayer == 0)
            {
                TopText.text = "即将开始，选择奖励";
            }
            else
            {
                TopText.text = "通过第 " + nLayer.ToString() + " 关，选择奖励";
            }
        }
    }

    public void OnButtonClick(BuffDataBase a)
    {
        SelectCallBack?.Invoke(a);
        gameObject.SetActive(false);
    }

    public void OnEndLessButton()
    {
        // Null tells the receiver that the endless button was used instead of a buff.
        SelectCallBack?.Invoke(null);
        gameObject.SetActive(false);
    }

}
