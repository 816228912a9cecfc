/*
 * Settings panel for the lobby pause menu that toggles sound, shake and fixed joystick, showing
 * each option's state with a pair of icons and a label. Each option has a Set method that only
 * redraws from GameData and a click handler that flips the option. Sound changes go through a
 * Cmd_OpenSound command, while shake and joystick write straight into GameData's save data and
 * call SavePlayerData. The owning window calls the three Set methods once after the prefab loads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShowPauseInLobbyData : MonoBehaviour
{
    public System.Action OnRestButtonEvent;

    public System.Action OnResumeButtonEvent;

    public Image m_aOpenSound;

    public Image m_aCloseSound;

    public Text m_aSoundText;

    public Image m_aOpenShake;

    public Image m_aCloseShake;

    public Text m_aShakeText;

    public Image m_aOpenJoyStrick;

    public Image m_aCloseJoyStrick;

    public Text m_aJoyStrickText;

    public System.Action OnCloseButtonEvent;

    public void OnOpenSoundButton()
    {
        Cmd_OpenSound aCmd = new Cmd_OpenSound();
        // The command carries the opposite of the current setting; SetSoundButton then redraws
        // from GameData.OpenSound, so the icons show whatever state the command left behind.
        aCmd.bOpen = !Singleton<GameData>.Instance.OpenSound;
        Singleton<CommandManager>.Instance.VTriggerCommand(aCmd);
        SetSoundButton();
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

    public void OnCloseButton()
    {
        OnCloseButtonEvent?.Invoke();
    }

    public void OnShakeButton()
    {
        // Flips bShake and redraws in one step, using the same icon and text pairing that
        // SetShakeButton uses for the new value, then saves the change at once.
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

    public void OnJoyStrickButton()
    {
        // Picks the icons and text for the flipped setting, the same pairing SetJoyStrickButton
        // uses when FixMoveJoystick is false, then stores the opposite value in bFixMoveJoystick
        // and saves.
        if (Singleton<GameData>.Instance.FixMoveJoystick)
        {
            m_aOpenJoyStrick.gameObject.SetActive(false);
            m_aCloseJoyStrick.gameObject.SetActive(true);
            m_aJoyStrickText.text = StringData.joyStrick_on;
            Singleton<GameData>.Instance.m_aSaveData.bFixMoveJoystick = false;
            Singleton<GameData>.Instance.SavePlayerData();
        }
        else
        {
            m_aOpenJoyStrick.gameObject.SetActive(true);
            m_aCloseJoyStrick.gameObject.SetActive(false);
            m_aJoyStrickText.text = StringData.joyStrick_off;
            Singleton<GameData>.Instance.m_aSaveData.bFixMoveJoystick = true;
            Singleton<GameData>.Instance.SavePlayerData();
        }
    }

    public void SetJoyStrickButton()
    {
        // The early return keeps the branches exclusive: close icon with joyStrick_on when the
        // joystick is not fixed, otherwise open icon with joyStrick_off.
        if (!Singleton<GameData>.Instance.FixMoveJoystick)
        {
            m_aOpenJoyStrick.gameObject.SetActive(false);
            m_aCloseJoyStrick.gameObject.SetActive(true);
            m_aJoyStrickText.text = StringData.joyStrick_on;
            return;
        }
        m_aOpenJoyStrick.gameObject.SetActive(true);
        m_aCloseJoyStrick.gameObject.SetActive(false);
        m_aJoyStrickText.text = StringData.joyStrick_off;
    }
}
