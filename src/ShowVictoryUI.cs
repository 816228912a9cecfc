/*
 * Fills the end-of-battle results panel. DoShowPlayerVictory picks the headline text, sound and
 * analytics event from the current scene type, switches the victory panel on and hands the reward
 * map to SetData, which rebuilds one VictoryItem prefab for each nonzero entry. DoShowPlayerDie
 * either grants the items collected in the run and reuses the victory screen as a failure, or
 * shows the separate defeat panel. A successful ad, or the free button, triples the shown amounts
 * and grants the difference. The ad callback works on the item list that SetData fills, so SetData
 * has to run before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowVictoryUI : MonoBehaviour
{
    /// <summary>
    /// Invoked with no arguments when the return button is pressed; when null it is skipped.
    /// </summary>
    public Action ReturnLobbyEvent;
    string ItemObjPath = "Prefer/UI/VictoryItem";
    /// <summary>
    /// Reward map currently on display, from item SN to count. SetData replaces this reference with
    /// the caller's map instead of copying it.
    /// </summary>
    Dictionary<int,int> m_mapItemData = new Dictionary<int, int>();
    public Action<bool> ADCallBackEvent;
    public GameObject m_aContent;
    public ADButton m_aADButton;
    public GameObject m_aNormalBackButton;
    public GameObject m_aADBackButton;
    public Button m_aMianFaiButton;
    public Text m_ashuijinText;
    public GameObject m_aBaoXiang;
    public GameObject m_aRealShow;
    public Text m_aVictoryText;
    public Text m_aDefeatText;
    public GameObject m_aVictory;
    public GameObject m_aDefeat;
    /// <summary>
    /// Gold from the last DoShowPlayerVictory call. DoShowPlayerDie passes it back in, so it is 0
    /// until a victory screen has been shown.
    /// </summary>
    int nGold;
    bool bRealV = false;

    /// <summary>
    /// _bRealV tells a real win apart from a run shown through this screen after death. nLayer is
    /// the layer reached in the endless and tower modes, and _nPaiMing is the placement in the two
    /// arena modes. Scene types missing from the switch leave the headline text as it was.
    /// </summary>
    internal void DoShowPlayerVictory(int _nGold,int _nPaiMing,bool _bRealV,int nLayer, Dictionary<int, int> _mapItemData)
    {
        nGold = _nGold;
        bRealV = _bRealV;
        m_aADButton.m_eType = SlotType.E_jiesuan;
        // Puts the buttons back in their pre-ad state: the ad button and normal back button are
        // visible and the ad back button is hidden. AdCloseCallback reverses this.
        m_aADButton.gameObject.SetActive(true);
        m_aNormalBackButton.gameObject.SetActive(true);
        m_aADBackButton.gameObject.SetActive(false);
        switch (PublicConst.m_eCurSceneType)
        {
            case T_CopeSceneType.E_Normal:
                Singleton<ChengJiuManager>.Instance.CheckUseSkill(Singleton<PlayerManager>.Instance.PlayerControlCom.m_aMapUseSkill, true);
                    // The scene index is zero-based, so index 0 shows "第1层通关！".
                    if (bRealV)
                    {
                        m_aVictoryText.text = "第" + (PublicConst.m_nCurCopeSceneIndex + 1) + "层通关！";
                        Singleton<AudioManager>.Instance.PlaySound("Prefer/Sound/CombatVictory");
                    }
                    else
                    {
                        m_aVictoryText.text = StringData.shibai_1;
                        Singleton<AudioManager>.Instance.PlaySound("Prefer/Sound/CombatFail");
                    }
                Dictionary<string, object> _dicObj = new Dictionary<string, object>();
                _dicObj.Add("使用角色", getHeroName());
                _dicObj.Add("关卡数", "关卡：" + PublicConst.m_nCurCopeSceneIndex);
                if (bRealV)
                    TalkingDataGA.OnEvent("关卡_普通闯关_成功", _dicObj);
                else
                    TalkingDataGA.OnEvent("关卡_普通闯关_失败", _dicObj);
                break;
            case T_CopeSceneType.E_WuJin:
                // Reaching layer 10 counts for the skill-use achievement check even though the run
                // ended. Below 10 no check is made.
                if (nLayer>=10)
                {
                    Singleton<ChengJiuManager>.Instance.CheckUseSkill(Singleton<PlayerManager>.Instance.PlayerControlCom.m_aMapUseSkill, true);
                }
                string strAll = "";
                // Reaching 50 layers or more is logged as an endless success and uses the shibai_3
                // template. Fewer layers are logged as a failure that also records the layer.
                if (nLayer>=50)
                {
                    strAll = StringData.shibai_3;
                    Dictionary<string, object> _dicObj3 = new Dictionary<string, object>();
                    _dicObj3.Add("使用角色", getHeroName());
                    _dicObj3.Add("当前星级", "星级：" + Singleton<GameData>.Instance.EndLessStar);
                    TalkingDataGA.OnEvent("关卡_无尽通关_成功", _dicObj3);
                }
                else
                {
                    strAll = StringData.shibai_2;
                    Dictionary<string, object> _dicObj2 = new Dictionary<string, object>();
                    _dicObj2.Add("使用角色", getHeroName());
                    _dicObj2.Add("当前星级", "星级：" + Singleton<GameData>.Instance.EndLessStar);
                    _dicObj2.Add("失败关卡", "关卡：" + nLayer);
                    TalkingDataGA.OnEvent("关卡_无尽通关_失败", _dicObj2);
                }
                // Both templates take the layer as {0}; for example, nLayer 23 fills the chosen
                // template with "23".
                strAll = string.Format(strAll,nLayer.ToString());
                m_aVictoryText.text = strAll;
                break;
            case T_CopeSceneType.E_Daluandou:
                Dictionary<string, object> _dicObj32 = new Dictionary<string, object>();
                _dicObj32.Add("当前胜利数", "胜利数：" + Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiDaLuanDouVictory);
                TalkingDataGA.OnEvent("关卡_大乱斗_成功", _dicObj32);
                m_aVictoryText.text = string.Format(StringData.daluandou_4, _nPaiMing.ToString());
                break;
            case T_CopeSceneType.E_Goufei:
                Dictionary<string, object> _dicObj33 = new Dictionary<string, object>();
                _dicObj33.Add("当前胜利数", "胜利数：" + Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiGouFeiVictory);
                TalkingDataGA.OnEvent("关卡_钩肥副本_成功", _dicObj33);
                m_aVictoryText.text = string.Format(StringData.goufei_3, _nPaiMing.ToString());
                break;
            case T_CopeSceneType.E_TaFang:
                string strTafang="";
                // Only the failure text carries the layer number.
                if (bRealV)
                {
                    Dictionary<string, object> _dicObj51 = new Dictionary<string, object>();
                    _dicObj51.Add("当前胜利数", "胜利数：" + Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiTaFangVictory);
                    TalkingDataGA.OnEvent("关卡_打群架副本_成功", _dicObj51);
                    strTafang = StringData.tafang_1;
                }
                else
                {
                    Dictionary<string, object> _dicObj52 = new Dictionary<string, object>();
                    _dicObj52.Add("当前胜利数", "胜利数：" + Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiTaFangVictory);
                    TalkingDataGA.OnEvent("关卡_打群架副本_失败", _dicObj52);
                    strTafang = string.Format(StringData.tafang_2, nLayer.ToString());
                }
                m_aVictoryText.text = strTafang;
                break;
        }
        // The panel's parent has to be active as well, or the panel stays hidden.
        m_aVictory.transform.parent.gameObject.SetActive(true);
        m_aVictory.gameObject.SetActive(true);
        m_aDefeat.gameObject.SetActive(false);
        // Items are only displayed here, not granted. Granting happens in AddReawardData or in the
        // ad callback.
        SetData(_mapItemData);
    }

    /// <summary>
    /// Looks up the selected hero in the hero table, using its SN as a string key, and returns its
    /// m_strItemName field. The result is used as the hero label in analytics.
    /// </summary>
    string getHeroName()
    {
        int nHeroSN = Singleton<GameData>.Instance.m_aSaveData.nSelectHeroSN;
        return Singleton<AllSkillData>.Instance.m_aAllHeroData[nHeroSN.ToString()]["m_strItemName"].Value;
    }

    /// <summary>
    /// Endless and normal runs grant what the player collected, then reuse the victory screen with
    /// _bRealV false so the items are listed. The other modes log a failure and show the defeat
    /// panel with no items.
    /// </summary>
    internal void DoShowPlayerDie(int nLayer)
    {
        switch (PublicConst.m_eCurSceneType)
        {
            case T_CopeSceneType.E_WuJin:
                // The items are granted before they are displayed, so a later ad success adds only
                // the two extra shares on top.
                AddReawardData(Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);
                DoShowPlayerVictory(nGold,0,false, nLayer, Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);
                return;
            case T_CopeSceneType.E_Normal:
                Dictionary<string, object> _dicObj = new Dictionary<string, object>();
                _dicObj.Add("使用角色", getHeroName());
                _dicObj.Add("关卡数", "关卡：" + PublicConst.m_nCurCopeSceneIndex);
                TalkingDataGA.OnEvent("关卡_普通闯关_失败", _dicObj);
                AddReawardData(Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);
                DoShowPlayerVictory(nGold, 0, false, nLayer, Singleton<PlayerManager>.Instance.PlayerControlCom.m_amapItemData);
                return;
            case T_CopeSceneType.E_Daluandou:
                Dictionary<string, object> _dicObj32 = new Dictionary<string, object>();
                _dicObj32.Add("当前胜利数", "胜利数：" + Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiDaLuanDouVictory);
                TalkingDataGA.OnEvent("关卡_大乱斗_失败", _dicObj32);
                break;
            case T_CopeSceneType.E_Goufei:
                Dictionary<string, object> _dicObj33 = new Dictionary<string, object>();
                _dicObj33.Add("当前胜利数", "胜利数：" + Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiGouFeiVictory);
                TalkingDataGA.OnEvent("关卡_钩肥副本_失败", _dicObj33);
                break;
            case T_CopeSceneType.E_TaFang:
                Dictionary<string, object> _dicObj51 = new Dictionary<string, object>();
                _dicObj51.Add("当前胜利数", "胜利数：" + Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiTaFangVictory);
                TalkingDataGA.OnEvent("关卡_打群架副本_失败", _dicObj51);
                break;
        }
        m_aDefeat.transform.parent.gameObject.SetActive(true);
        m_aDefeat.gameObject.SetActive(true);
        m_aVictory.gameObject.SetActive(false);
        // The text depends on the scene's endless flag, not on the scene-type switch above.
        // Endless scenes show the layer; all others show the generic failure line.
        if(PublicConst.m_aCurCopeScene.bEndless)
        {
            m_aDefeatText.text = string.Format(StringData.shibai_2, nLayer.ToString());
        }
        else
        {
            m_aDefeatText.text = StringData.shibai_1;
        }
        Singleton<AudioManager>.Instance.PlaySound("Prefer/Sound/CombatFail");
    }

    /// <summary>
    /// Adds each entry of the map to the saved inventory once. Counts of 0 are still passed to
    /// AddItem.
    /// </summary>
    protected void AddReawardData(Dictionary<int,int> _mapItemData)
    {
        foreach (int nSN in _mapItemData.Keys)
        {
            int nNum = _mapItemData[nSN];
            Singleton<GameData>.Instance.AddItem(nSN, nNum);
        }
    }

    public void SetTopText(string str)
    {
        m_aVictoryText.text = str;
    }

    /// <summary>
    /// Hides the opened-chest view, hooks the ad button to AdCloseCallback, destroys the rows from
    /// the previous call and spawns one row per nonzero count. The chest, ad button and crystal
    /// text are each touched only when assigned.
    /// </summary>
    public void SetData(Dictionary<int, int> _mapItemData)
    {
        m_mapItemData = _mapItemData;
        if(null!=m_aRealShow)
        {
            m_aRealShow.SetActive(false);
            m_aBaoXiang.SetActive(true);
        }
        if (null != m_aADButton)
        {
            m_aADButton.OnSussessEvent = AdCloseCallback;
            m_aADButton.SetText(1, StringData.guanggao_1, StringData.guanggao_2,StringData.guanggao_5);
        }
        _ltSN.Clear();
        foreach (var aItemCom in _ltItemObj)
        {
            Singleton<ResouceLoadManager>.Instance.DestroyObj(aItemCom.transform);
        }
        _ltItemObj.Clear();
        foreach (int nSN in m_mapItemData.Keys)
        {
            int nNum = m_mapItemData[nSN];
            // Zero counts get no row, so they are also left out of the ad multiplier.
            if (nNum == 0)
                continue;
            GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj(ItemObjPath);
            VictoryItemCom aItemCom = aObj.GetComponent<VictoryItemCom>();
            _ltItemObj.Add(aItemCom);
            aItemCom.SetData(nSN, nNum);
            aObj.transform.SetParent(m_aContent.transform, false);
        }
        // When no crystals have been collected, the line shows the total. When some have, it shows
        // how many remain; for example, a total of 10 with 3 collected shows 7. When all have been
        // collected, it shows shuijin_4.
        if (null != m_ashuijinText)
        {
            if (Singleton<GameData>.Instance.Tongguangshuijin == 0)
            {
                m_ashuijinText.text = string.Format(StringData.shuijin_2, PublicConst.AllShuijin.ToString());
            }
            else
            {
                if (Singleton<GameData>.Instance.Tongguangshuijin < PublicConst.AllShuijin)
                {
                    m_ashuijinText.text = string.Format(StringData.shuijin_3, (PublicConst.AllShuijin - Singleton<GameData>.Instance.Tongguangshuijin).ToString());
                }
                else
                {
                    m_ashuijinText.text = StringData.shuijin_4;
                }
            }
        }
    }

    /// <summary>
    /// Swaps the closed chest for the item view that SetData hid.
    /// </summary>
    public void OnBaoxiangButton()
    {
        if(null!=m_aRealShow)
        {
            m_aRealShow.SetActive(true);
            m_aBaoXiang.SetActive(false);
        }
    }

    /// <summary>
    /// Logs the results-page ad display event, with the level index for normal runs, "无尽" for
    /// endless runs and an empty parameter set for other modes. It then returns to the lobby
    /// through ReturnLobbyEvent.
    /// </summary>
    public void OnReturnButton()
    {
        Dictionary<string, object> _dicObj = new Dictionary<string, object>();
        switch (PublicConst.m_eCurSceneType)
        {
            case T_CopeSceneType.E_Normal:
                _dicObj.Add("关卡数", "关卡：" + PublicConst.m_nCurCopeSceneIndex);
                break;
            case T_CopeSceneType.E_WuJin:
                _dicObj.Add("关卡数", "无尽");
                break;
        }
        TalkingDataGA.OnEvent("广告_结算页_总展现次数", _dicObj);
        if (null != ReturnLobbyEvent)
            ReturnLobbyEvent();
    }

    List<int> _ltSN = new List<int>();
    /// <summary>
    /// Row components spawned by the last SetData call. They are kept so the next call can destroy
    /// them and AdCloseCallback can scale them.
    /// </summary>
    List<VictoryItemCom> _ltItemObj = new List<VictoryItemCom>();

    /// <summary>
    /// Grants the same reward as a watched ad without showing one.
    /// </summary>
    public void OnMianFeiButtonClick()
    {
        AdCloseCallback(true);
    }

    /// <summary>
    /// On success, the ad button and normal back button are hidden, the ad back button is shown and
    /// a free-ad use is counted. Each row then displays three times the count it holds, and two
    /// more shares are added to the inventory; for example, a row of 2 shows 6 and adds 4. A failed
    /// ad changes nothing.
    /// </summary>
    void AdCloseCallback(bool bSuccess)
    {
        if(bSuccess)
        {
            m_aADButton.gameObject.SetActive(false);
            m_aNormalBackButton.gameObject.SetActive(false);
            m_aADBackButton.gameObject.SetActive(true);
            Singleton<GameData>.Instance.FreeADCount++;
            foreach (var aItemCom in _ltItemObj)
            {
                var nSN = aItemCom.m_nSN;
                var nNum= aItemCom.m_nNum;
                aItemCom.SetData(nSN, nNum * 3);
                Singleton<GameData>.Instance.AddItem(nSN, nNum * 2);
            }
        }
    }
}
