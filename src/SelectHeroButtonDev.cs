/*
 * One hero entry in a selection list. SetData looks the hero up by SN in the hero table and shows
 * its icon, name and description. A click then reports that SN through OnButtonEvent.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectHeroButtonDev : MonoBehaviour
{
    public Action<int> OnButtonEvent;
    public Image m_aIcon;
    public Text m_aName;
    public Text m_aDes;

    int nSN;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetData(int _nSN)
    {
        nSN = _nSN;

        // The hero table is keyed by the SN as a string.
        SimpleJSON.JSONNode aJsonData = Singleton<AllSkillData>.Instance.m_aAllHeroData[nSN.ToString()];
        m_aIcon.sprite = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aJsonData["m_aStrIcon"].Value);
        m_aName.text = aJsonData["m_strItemName"].Value;
        m_aDes.text = aJsonData["m_sDes"].Value;
    }

    public void OnButtonClick()
    {
        OnButtonEvent?.Invoke(nSN);
    }

}
