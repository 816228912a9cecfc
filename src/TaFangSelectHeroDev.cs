/*
 * Switches between a hero-button panel and a skill/buff panel, and passes their choices outward
 * through its own three callbacks. Start points each child's callback at a private forwarder. Each
 * forwarder reads the public field when a click arrives, so handlers assigned after Start are
 * still used. ShowHero and ShowSkill each enable one panel and hide the other.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TaFangSelectHeroDev : UIDevBase
{
    public System.Action<int> OnSelectEvent;
    public System.Action<int, List<int>> OnSelectSkillEvent;
    public System.Action<int, BuffDataBase> SelectBuffCallBack;

    public List<SelectHeroButtonDev> ltSelectHeroButtonDev;
    public TaFangSelectSkillUIDev m_aSkillDev;
    public GameObject m_aHeroObj;
    public Text m_aTopText;
    public void Start()
    {
        foreach (var item in ltSelectHeroButtonDev)
        {
            item.OnButtonEvent = OnButtonEvent;
        }

        m_aSkillDev.OnSelectSkillEvent = OnSelectSkillEventFun;
        m_aSkillDev.SelectBuffCallBack = SelectBuffCallBackFun;
    }

    private void SelectBuffCallBackFun(int nHeroID, BuffDataBase aBuffData)
    {
        this.SelectBuffCallBack?.Invoke(nHeroID, aBuffData);
    }

    private void OnSelectSkillEventFun(int nHeroID, List<int> ltSkillSN)
    {
        this.OnSelectSkillEvent?.Invoke(nHeroID, ltSkillSN);
    }

    void OnButtonEvent(int nHeroSN)
    {
        this.OnSelectEvent?.Invoke(nHeroSN);
    }


    public void ShowHero(List<int> _ltSelectSN, int nLayer)
    {

        m_aHeroObj.gameObject.SetActive(true);
        this.m_aSkillDev.gameObject.SetActive(false);
        // Only the first _ltSelectSN.Count buttons get new data, and any other buttons keep their
        // old data. A list longer than ltSelectHeroButtonDev throws an out-of-range exception.
        for (int i = 0; i < _ltSelectSN.Count; i++)
        {
            this.ltSelectHeroButtonDev[i].SetData(_ltSelectSN[i]);
        }

        // The top text is built around the layer number.
        m_aTopText.text="第"+ nLayer + "关";
    }

    public void ShowSkill(List<int> ltSkill, List<BuffDataBase> _ltBuffDataBase, int nLayer)
    {
        m_aHeroObj.gameObject.SetActive(false);
        this.m_aSkillDev.gameObject.SetActive(true);
        // The skill panel receives nLayer, but the top text here is left unchanged.
        this.m_aSkillDev.SetData(ltSkill, _ltBuffDataBase, nLayer);
    }
}
