/*
 * Pause-screen stat panel that fills a fixed set of labelled value rows from a BaseData and hosts
 * the sound and shake toggles. ShowData picks a layout by the current scene type: hook stats for
 * E_Goufei, a row of hero icons for E_TaFang, or the player's own stats otherwise. Start gives
 * each hero icon its index and selection callback, and selecting one highlights it and reloads the
 * rows from that hero's data through SubShowData. The toggles read and write GameData, and shake
 * is saved at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowPlayerData : MonoBehaviour
{
    public System.Action OnRestButtonEvent;

    public System.Action OnResumeButtonEvent;

    public ShowPlayerDataLable m_aHP;

    public ShowPlayerDataLable m_aReverHP;

    public ShowPlayerDataLable m_aAttack;

    public ShowPlayerDataLable m_aDefense;

    public ShowPlayerDataLable m_abaoji;

    public ShowPlayerDataLable m_abaoshang;

    public ShowPlayerDataLable m_ashanbi;

    public ShowPlayerDataLable m_ajianshang;

    public ShowPlayerDataLable m_agongsu;

    public ShowPlayerDataLable m_amovespeed;

    public ShowPlayerDataLable m_axixue;

    public ShowPlayerDataLable m_amingzhong;

    public Image m_aOpenSound;

    public Image m_aCloseSound;

    public Text m_aSoundText;

    public Image m_aOpenShake;

    public Image m_aCloseShake;

    public Text m_aShakeText;

    public GameObject m_aHead;

    public List<MiniHeroIcon> ltMiniHeroIcon = new List<MiniHeroIcon>();

    private void Start()
    {
        // Each icon learns its list position so OnSeclectHeroEvent can highlight it by index when
        // it is clicked.
        for (int i = 0; i < ltMiniHeroIcon.Count; i++)
        {
            MiniHeroIcon miniHeroIcon = ltMiniHeroIcon[i];
            miniHeroIcon.nIndex = i;
            miniHeroIcon.OnSeclectEvent = OnSeclectHeroEvent;
        }
    }

    internal void ShowData()
    {
        BaseData aPlayerData = Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData;
        // This mode reuses the first six rows for the player's hook arguments and hides the other
        // six. Every row shows a whole number, and the damage row adds fHurtScale to CurAttack, so
        // 20 attack and a scale of 1.2 show as 21.
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
        {
            m_aHP.SetData("血量:", aPlayerData.CurMaxHP, 0);
            m_aReverHP.SetData("钩长:", Singleton<PlayerManager>.Instance.PlayerControlCom.m_aBulletAgs.m_aRouGouAgs.nLen, 0);
            m_aAttack.SetData("范围:", Singleton<PlayerManager>.Instance.PlayerControlCom.m_aBulletAgs.m_aRouGouAgs.fHeadScale, 0);
            m_aDefense.SetData("伤害:", aPlayerData.CurAttack + Singleton<PlayerManager>.Instance.PlayerControlCom.m_aBulletAgs.m_aRouGouAgs.fHurtScale, 0);
            m_abaoji.SetData("钩速:", Singleton<PlayerManager>.Instance.PlayerControlCom.m_aBulletAgs.m_aRouGouAgs.fForWardMoveSpeed, 0);
            m_abaoshang.SetData("移速:", aPlayerData.CurMoveSpeed, 0);
            m_ashanbi.gameObject.SetActive(false);
            m_ajianshang.gameObject.SetActive(false);
            m_agongsu.gameObject.SetActive(false);
            m_amovespeed.gameObject.SetActive(false);
            m_axixue.gameObject.SetActive(false);
            m_amingzhong.gameObject.SetActive(false);
            return;
        }
        // Fills one icon per AI player, in list order, then selects the first one so the rows show
        // that hero's stats right away.
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang)
        {
            m_aHead.SetActive(true);
            for (int i = 0; i < Singleton<PlayerManager>.Instance.m_ltAIPlayerControl.Count; i++)
            {
                ltMiniHeroIcon[i].SetData(Singleton<PlayerManager>.Instance.m_ltAIPlayerControl[i].nID);
            }
            OnSeclectHeroEvent(0, Singleton<PlayerManager>.Instance.m_ltAIPlayerControl[0].nID);
        }
        else
        {
            SubShowData(aPlayerData);
        }
    }

    /// <summary>
    /// Writes all twelve rows. A last argument of 1 shows the value times 100 with a percent sign,
    /// so a CurCrit of 0.15 shows as 15%, while 0 rounds the value to a whole number.
    /// </summary>
    private void SubShowData(BaseData aPlayerData)
    {
        m_aHP.SetData("血量:", aPlayerData.CurMaxHP, 0);
        m_aReverHP.SetData("回血:", aPlayerData.CurRevertHPSpeed, 1);
        m_aAttack.SetData("攻击:", aPlayerData.CurAttack, 0);
        m_aDefense.SetData("护甲:", aPlayerData.CurDefense, 0);
        m_abaoji.SetData("暴击:", aPlayerData.CurCrit, 1);
        m_abaoshang.SetData("爆伤:", aPlayerData.CurCritValue, 1);
        m_ashanbi.SetData("闪避:", aPlayerData.CurDodge, 1);
        m_ajianshang.SetData("能量:", aPlayerData.CurMaxMP, 0);
        m_agongsu.SetData("攻速:", aPlayerData.CurAttackSpeed, 1);
        m_amovespeed.SetData("移速:", aPlayerData.CurMoveSpeed, 0);
        m_axixue.SetData("吸血:", aPlayerData.CurSuckBlood, 1);
        m_amingzhong.SetData("回能:", aPlayerData.CurRevertMPSpeed, 1);
    }

    public void OnOpenSoundButton()
    {
        Cmd_OpenSound aCmd = new Cmd_OpenSound();
        // Sends the opposite of the current sound setting, then redraws from GameData.OpenSound
        // once the command has run.
        aCmd.bOpen = !Singleton<GameData>.Instance.OpenSound;
        Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
        SetSoundButton();
    }

    public void OnRestButton()
    {
        OnRestButtonEvent?.Invoke();
    }

    public void OnResumeButton()
    {
        OnResumeButtonEvent?.Invoke();
    }

    public void SetSoundButton()
    {
        if (Singleton<GameData>.Instance.OpenSound)
        {
            m_aOpenSound.gameObject.SetActive(false);
            m_aCloseSound.gameObject.SetActive(true);
            m_aSoundText.text = StringData.sound_1;
        }
        else
        {
            m_aOpenSound.gameObject.SetActive(true);
            m_aCloseSound.gameObject.SetActive(false);
            m_aSoundText.text = StringData.sound_2;
        }
    }

    public void OnShakeButton()
    {
        // Flips bShake, redraws with the pairing SetShakeButton uses for the new value, and saves
        // at once.
        if (Singleton<GameData>.Instance.m_aSaveData.bShake)
        {
            m_aOpenShake.gameObject.SetActive(true);
            m_aCloseShake.gameObject.SetActive(false);
            m_aShakeText.text = StringData.shake_2;
            Singleton<GameData>.Instance.m_aSaveData.bShake = false;
            Singleton<GameData>.Instance.SavePlayerData();
        }
        else
        {
            m_aOpenShake.gameObject.SetActive(false);
            m_aCloseShake.gameObject.SetActive(true);
            m_aShakeText.text = StringData.shake_1;
            Singleton<GameData>.Instance.m_aSaveData.bShake = true;
            Singleton<GameData>.Instance.SavePlayerData();
        }
    }

    public void SetShakeButton()
    {
        if (Singleton<GameData>.Instance.m_aSaveData.bShake)
        {
            m_aOpenShake.gameObject.SetActive(false);
            m_aCloseShake.gameObject.SetActive(true);
            m_aShakeText.text = StringData.shake_1;
        }
        else
        {
            m_aOpenShake.gameObject.SetActive(true);
            m_aCloseShake.gameObject.SetActive(false);
            m_aShakeText.text = StringData.shake_2;
        }
    }

    private void OnSeclectHeroEvent(int nIndex, int nId)
    {
        // An id of 0 is ignored, which leaves the current selection and the rows unchanged.
        if (nId != 0)
        {
            // Only the icon at nIndex stays selected; every other icon is cleared.
            for (int i = 0; i < ltMiniHeroIcon.Count; i++)
            {
                if (nIndex == i)
                {
                    ltMiniHeroIcon[i].SetSelect(true);
                }
                else
                {
                    ltMiniHeroIcon[i].SetSelect(false);
                }
            }
            ControlBase aControlBase = Singleton<PlayerManager>.Instance.GetControlBaseByID(nId);
            // If no control matches the id, the highlight still moves but the rows keep the
            // previous hero's stats.
            if (aControlBase != null)
            {
                SubShowData(aControlBase.m_aPlayerData);
            }
        }
    }
}
