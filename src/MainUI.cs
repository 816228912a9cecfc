using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle HUD's logic: it joins MainUIDev's joysticks and skill buttons to the hero, keeps the
/// hero's, the boss's and the other fighters' bars and the skill cooldowns up to date, shows the
/// damage numbers, the pet's talk, the victory and the death, and takes the rest button back to
/// the lobby.
/// </summary>
public class MainUI : UILogicBase
{
    public MainUIDev m_UIDev;
    public MainGameSceneLogic m_aSceneLogic;
    int nBossID;
    bool m_bEnd;
    Cmd_PlayerVictory m_aVictoryCmd;
    ShowPlayerDataUI m_aPauseUI;
    ShowVictoryLogicUI m_aEndUI;
    ShuijinReawardLogicUI m_aShuijinReawardUI;
    TaFangSelectHeroLogicUI m_aTaFangSelectUI;
    DaLuanDouSelectSkillUI m_aDaLuanDouSelectSkillUI;
    Dictionary<int, float> m_mapSkillCD = new Dictionary<int, float>();

    PlayerControl Player
    {
        get { return Singleton<PlayerManager>.Instance.PlayerControlCom; }
    }

    public override void Init()
    {
        base.Init();
        m_eLevel = E_UIWindow_Level.E_UIWindow_Level_HUD;
        UI_PATH = "Prefer/UI/MainUI";
    }

    public override void InitLoadSucceeObj()
    {
        base.InitLoadSucceeObj();
        m_UIDev = m_UIObj.GetComponent<MainUIDev>();
        m_UIDev.Init();
        BaseData aData = Player.m_aPlayerData;
        m_UIDev.InitPlayerData(aData.CurMaxHP, aData.CurHP, aData.CurMaxMP, aData.CurMP);
        m_UIDev.InitSkillButton(Player.m_ltSkill);
        m_UIDev.MoveJoystick = OnMoveJoystick;
        m_UIDev.SkillJoystick = OnSkillJoystick;
        m_UIDev.OnSkillJokQua = Player.OnSkillJokQua;
        m_UIDev.OnRestCallEvent = OnRestButton;
        m_UIDev.OnShowPlayerDataEvent = OnShowPlayerData;
        m_UIDev.OnShowVictoryUIEvent = nLayer => ShowEnd(true, nLayer);
        m_UIDev.OnShowPlayerDieEvent = nLayer => ShowEnd(false, nLayer);
        m_UIDev.OnShowShuijinReawardUIEvent = OnShowShuijinReaward;
        m_UIDev.OnSelectBuffCallEvent = OnSelectBuff;
        PetData aPet = Player.GetPlayerData().m_aCurPetData;
        if (null != aPet && !string.IsNullOrEmpty(aPet.TalkPath))
        {
            string[] arrTalk = MyTools.RemoveRAndEmpty(Singleton<ResouceLoadManager>.Instance.LoadNoInstance<TextAsset>(aPet.TalkPath).text.Split('\n'));
            m_UIDev.ShowPetTalk(arrTalk[Random.Range(0, arrTalk.Length)]);
        }
    }

    protected override void AddListener()
    {
        base.AddListener();
        Singleton<CommandManager>.Instance.VAddListener(OnControllSpawn, CommandType.CmdType_ControllSpawn);
        Singleton<CommandManager>.Instance.VAddListener(OnShowHurtValue, CommandType.CmdType_ShowHurtValue);
        Singleton<CommandManager>.Instance.VAddListener(OnPlayerVictory, CommandType.CmdType_PlayerVictory);
        Singleton<CommandManager>.Instance.VAddListener(OnPlayerDie, CommandType.CmdType_PlayerDie);
        Singleton<CommandManager>.Instance.VAddListener(OnBossSpawn, CommandType.CmdType_BossSpawn);
        Singleton<CommandManager>.Instance.VAddListener(OnBossDie, CommandType.CmdType_BossDie);
        Singleton<CommandManager>.Instance.VAddListener(OnRefreshPlayerSkill, CommandType.CmdType_RefreshPlayerSkill);
        Singleton<CommandManager>.Instance.VAddListener(OnShowTaFangSelectHero, CommandType.CmdType_ShowTaFangSelectHero);
        Singleton<CommandManager>.Instance.VAddListener(OnShowTaFangSelectSkill, CommandType.CmdType_ShowTaFangSelectSkill);
        Singleton<CommandManager>.Instance.VAddListener(OnShowDaLuanDouSelectSkill, CommandType.CmdType_ShowDaLuanDouSelectSkill);
        Singleton<CommandManager>.Instance.VAddListener(OnShowPlayerDefeat, CommandType.CmdType_ShowPlayerDefeat);
        Singleton<CommandManager>.Instance.VAddListener(OnGouFeiSelectBuff, CommandType.CmdType_GouFeiSelectBuff);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Singleton<CommandManager>.Instance.VRemoveListener(OnControllSpawn, CommandType.CmdType_ControllSpawn);
        Singleton<CommandManager>.Instance.VRemoveListener(OnShowHurtValue, CommandType.CmdType_ShowHurtValue);
        Singleton<CommandManager>.Instance.VRemoveListener(OnPlayerVictory, CommandType.CmdType_PlayerVictory);
        Singleton<CommandManager>.Instance.VRemoveListener(OnPlayerDie, CommandType.CmdType_PlayerDie);
        Singleton<CommandManager>.Instance.VRemoveListener(OnBossSpawn, CommandType.CmdType_BossSpawn);
        Singleton<CommandManager>.Instance.VRemoveListener(OnBossDie, CommandType.CmdType_BossDie);
        Singleton<CommandManager>.Instance.VRemoveListener(OnRefreshPlayerSkill, CommandType.CmdType_RefreshPlayerSkill);
        Singleton<CommandManager>.Instance.VRemoveListener(OnShowTaFangSelectHero, CommandType.CmdType_ShowTaFangSelectHero);
        Singleton<CommandManager>.Instance.VRemoveListener(OnShowTaFangSelectSkill, CommandType.CmdType_ShowTaFangSelectSkill);
        Singleton<CommandManager>.Instance.VRemoveListener(OnShowDaLuanDouSelectSkill, CommandType.CmdType_ShowDaLuanDouSelectSkill);
        Singleton<CommandManager>.Instance.VRemoveListener(OnShowPlayerDefeat, CommandType.CmdType_ShowPlayerDefeat);
        Singleton<CommandManager>.Instance.VRemoveListener(OnGouFeiSelectBuff, CommandType.CmdType_GouFeiSelectBuff);
    }

    void OnMoveJoystick(Vector2 vDir, bool bEnd)
    {
        if (bEnd)
            Player.OnJoystickMoveEnd();
        else
            Player.OnJoystickMove(vDir);
    }

    void OnSkillJoystick(Vector2 vDir, Vector3 vPos, int nSkillID, bool bEnd)
    {
        if (bEnd)
            Player.OnSkillJoystickMoveEnd(vDir, vPos, nSkillID);
        else
            Player.OnSkillJoystickMove(vDir, vPos, nSkillID);
    }

    /// <summary>
    /// A fighter that comes gets its HP bar, one that goes loses it; in the brawl and hook modes its
    /// killer is named.
    /// </summary>
    void OnControllSpawn(IEngineCommandData cmd)
    {
        Cmd_ControllSpawn aCmd = cmd as Cmd_ControllSpawn;
        ControlBase a = Singleton<PlayerManager>.Instance.GetControlBaseByID(aCmd.nID);
        if (!aCmd.bSpawn)
        {
            m_UIDev.DelMonsterHP(aCmd.nID);
            bool bKillTips = PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou || PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei;
            if (bKillTips && null != a && null != a.m_aKiller)
                m_UIDev.ShowKillTips(FighterName(a.m_aKiller), FighterName(a));
        }
        else if (null != a && a != Player)
        {
            m_UIDev.ShowMonsterHP(a.nID, a.m_eCamp, a.bEnemyWave, a.transform.position, a.m_aPlayerData.CurHP, a.m_aPlayerData.CurMaxHP);
        }
    }

    /// <summary>
    /// A hero or a brawler by its hero's name, anything else by its object's.
    /// </summary>
    static string FighterName(ControlBase a)
    {
        string strName = Singleton<AllSkillData>.Instance.m_aAllHeroData[a.nSN.ToString()]["m_strItemName"].Value;
        return string.IsNullOrEmpty(strName) ? a.name : strName;
    }

    void OnShowHurtValue(IEngineCommandData cmd)
    {
        Cmd_ShowHurtValue aCmd = cmd as Cmd_ShowHurtValue;
        m_UIDev.ShowHurtValue(aCmd.vPos, aCmd.fValue, aCmd.strDes, (int)aCmd.nType);
    }

    /// <summary>
    /// The end screen opens on the first victory sent once the scene manager has ended the battle,
    /// when the rewards it lists are in the save; a victory sent before that, by a boss's own AI,
    /// opens nothing.
    /// </summary>
    void OnPlayerVictory(IEngineCommandData cmd)
    {
        if (m_bEnd || !m_aSceneLogic.m_aSceneManager.m_bGameEnd)
            return;
        m_bEnd = true;
        m_aVictoryCmd = cmd as Cmd_PlayerVictory;
        m_UIDev.ShowPlayerVictory();
    }

    /// <summary>
    /// The hero's death ends the battle, but in tower defence only the loss of every hero does.
    /// </summary>
    void OnPlayerDie(IEngineCommandData cmd)
    {
        if (m_bEnd || (cmd as Cmd_PlayerDie).nID != Player.nID || PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang)
            return;
        m_bEnd = true;
        m_UIDev.ShowPlayerDie();
    }

    void OnBossSpawn(IEngineCommandData cmd)
    {
        Cmd_BossSpawn aCmd = cmd as Cmd_BossSpawn;
        ControlBase aBoss = Singleton<PlayerManager>.Instance.GetControlBaseByID(aCmd.nID);
        if (null == aBoss)
            return;
        nBossID = aCmd.nID;
        m_UIDev.ShowBossHP(true);
        m_UIDev.InitEnemyData(aBoss.m_aPlayerData.CurMaxHP, aBoss.m_aPlayerData.CurHP, aBoss.m_aPlayerData.CurMaxMP, aBoss.m_aPlayerData.CurMP);
    }

    void OnBossDie(IEngineCommandData cmd)
    {
        nBossID = 0;
        m_UIDev.ShowBossHP(false);
    }

    void OnRefreshPlayerSkill(IEngineCommandData cmd)
    {
        m_UIDev.InitSkillButton(Player.m_ltSkill);
    }

    /// <summary>
    /// The bars follow the fighters' values; a skill whose cooldown has just restarted starts its
    /// button's cooldown.
    /// </summary>
    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);
        if (null == Player || null == m_UIDev)
            return;
        BaseData aData = Player.m_aPlayerData;
        m_UIDev.SetPMaxHP(aData.CurMaxHP);
        m_UIDev.SetPCurHP(aData.CurHP);
        m_UIDev.SetPMaxMP(aData.CurMaxMP);
        m_UIDev.SetPCurMP(aData.CurMP);
        m_UIDev.SetAttack(aData.CurAttack);
        m_UIDev.SetDefense(aData.CurDefense);
        m_UIDev.SetPetTalkPos(Player.transform.position);
        m_UIDev.SetMoShie(Player.GetMoShiItem());
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou)
            m_UIDev.SetShengyuNum(Singleton<PlayerManager>.Instance.GetEnemyWaveCount());
        else if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
            m_UIDev.SetGouFeiRank(string.Format(StringData.goufei_3, Singleton<PlayerManager>.Instance.GetKillRank(Player)));
        m_UIDev.SetJiSha(Player.nKillNum);
        foreach (ControlBase a in Singleton<PlayerManager>.Instance.GetAllControlBase())
        {
            if (null == a || a == Player || a.bDie)
                continue;
            m_UIDev.SetMonsterHP(a.nID, a.transform.position, a.m_aPlayerData.CurHP, a.m_aPlayerData.CurMaxHP);
            if (a.nID == nBossID)
            {
                m_UIDev.SetBCurHP(a.m_aPlayerData.CurHP);
                m_UIDev.SetBCurMP(a.m_aPlayerData.CurMP);
            }
        }
        List<BaseSkill> ltSkill = new List<BaseSkill>(Player.m_ltSkill);
        ltSkill.Add(Player.m_aGeniusSkill);
        ltSkill.Add(Player.m_aExtendSkill);
        foreach (BaseSkill a in ltSkill)
        {
            if (null == a)
                continue;
            float fLast;
            m_mapSkillCD.TryGetValue(a.m_nSkillId, out fLast);
            if (a.m_fCurCD > fLast)
                m_UIDev.StartCD(a.m_nSkillId, a.m_fCurCD);
            m_mapSkillCD[a.m_nSkillId] = a.m_fCurCD;
        }
    }

    /// <summary>
    /// The pause window; it pauses the battle while it is open.
    /// </summary>
    void OnShowPlayerData()
    {
        if (null == m_aPauseUI)
        {
            m_aPauseUI = new ShowPlayerDataUI();
            m_aPauseUI.m_aMainUI = this;
            m_aPauseUI.Init();
        }
        m_aPauseUI.Open();
    }

    /// <summary>
    /// The end screen with the layer reached and what the victory carried.
    /// </summary>
    void ShowEnd(bool bVictory, int nLayer)
    {
        if (null == m_aEndUI)
        {
            m_aEndUI = new ShowVictoryLogicUI();
            m_aEndUI.m_aMainUI = this;
            m_aEndUI.Init();
        }
        m_aEndUI.bVictory = bVictory;
        m_aEndUI.nLayer = nLayer;
        if (null != m_aVictoryCmd)
        {
            m_aEndUI.nGoldNum = m_aVictoryCmd.nGoldNum;
            m_aEndUI.nPaiMing = m_aVictoryCmd.nPaiming;
            m_aEndUI.bRealV = m_aVictoryCmd.bRealVictory;
        }
        m_aEndUI.Open();
    }

    /// <summary>
    /// The full set of crystals is spent on the crystal reward, which rolls and saves its items.
    /// </summary>
    void OnShowShuijinReaward()
    {
        Singleton<GameData>.Instance.Tongguangshuijin = 0;
        if (null == m_aShuijinReawardUI)
        {
            m_aShuijinReawardUI = new ShuijinReawardLogicUI();
            m_aShuijinReawardUI.Init();
            m_aShuijinReawardUI.OnRestButtonEvent = OnRestButton;
        }
        m_aShuijinReawardUI.SetData(null, 0);
        m_aShuijinReawardUI.Open();
    }

    /// <summary>
    /// A picked buff goes to the hero, and the battle goes on; null is no buff.
    /// </summary>
    void OnSelectBuff(BuffDataBase aBuffData)
    {
        if (null != aBuffData)
            Player.AddBuff(new BaseBuff(aBuffData, Player.nID, 1, 0));
        m_aSceneLogic.bPuse = false;
    }

    TaFangSelectHeroLogicUI TaFangSelectUI
    {
        get
        {
            if (null == m_aTaFangSelectUI)
            {
                m_aTaFangSelectUI = new TaFangSelectHeroLogicUI();
                m_aTaFangSelectUI.m_aMainUI = this;
                m_aTaFangSelectUI.Init();
            }
            return m_aTaFangSelectUI;
        }
    }

    void OnShowTaFangSelectHero(IEngineCommandData cmd)
    {
        Cmd_ShowTaFangSelectHero aCmd = cmd as Cmd_ShowTaFangSelectHero;
        TaFangSelectUI.SetHeroData(aCmd.ltHero, aCmd.nLayer);
        TaFangSelectUI.Open();
    }

    void OnShowTaFangSelectSkill(IEngineCommandData cmd)
    {
        Cmd_ShowTaFangSelectSkill aCmd = cmd as Cmd_ShowTaFangSelectSkill;
        TaFangSelectUI.SetSkillData(aCmd.ltSkillData, aCmd._ltBuffDataBase, aCmd.nLayer);
        TaFangSelectUI.Open();
    }

    void OnShowDaLuanDouSelectSkill(IEngineCommandData cmd)
    {
        Cmd_ShowDaLuanDouSelectSkill aCmd = cmd as Cmd_ShowDaLuanDouSelectSkill;
        if (null == m_aDaLuanDouSelectSkillUI)
        {
            m_aDaLuanDouSelectSkillUI = new DaLuanDouSelectSkillUI();
            m_aDaLuanDouSelectSkillUI.Init();
        }
        m_aDaLuanDouSelectSkillUI.SetData(aCmd.ltCurSkillData, aCmd.ltSkillData, aCmd.bKill);
        m_aDaLuanDouSelectSkillUI.Open();
    }

    /// <summary>
    /// A brawl lost on rank ends in the defeat screen.
    /// </summary>
    void OnShowPlayerDefeat(IEngineCommandData cmd)
    {
        if (m_bEnd)
            return;
        m_bEnd = true;
        m_UIDev.ShowPlayerDie();
    }

    /// <summary>
    /// A kill in the hook mode offers three of the hook mode's buffs; the battle waits for the pick.
    /// </summary>
    void OnGouFeiSelectBuff(IEngineCommandData cmd)
    {
        List<BuffDataBase> ltAll = new List<BuffDataBase>(Singleton<ResouceLoadManager>.Instance.LoadAllNoInstance<BuffDataBase>(PublicConst.GouFeiBuffPath));
        List<BuffDataBase> ltBuff = new List<BuffDataBase>();
        while (ltBuff.Count < 3 && ltAll.Count > 0)
        {
            BuffDataBase a = ltAll[Random.Range(0, ltAll.Count)];
            ltAll.Remove(a);
            ltBuff.Add(a);
        }
        m_aSceneLogic.bPuse = true;
        m_UIDev.ShowSelectBuff(ltBuff, Player.nKillNum, false);
    }

    /// <summary>
    /// The picked hero joins the fight, played by the AI, and the next level starts.
    /// </summary>
    public void TaFangOnSelectHero(int nHeroSN)
    {
        Singleton<PlayerManager>.Instance.SpawnAIPlayer(nHeroSN);
        TaFangSelectUI.Close();
        m_aSceneLogic.m_aSceneManager.NextLevel();
    }

    /// <summary>
    /// A hero's skill slots after a bought skill (the window has taken its price); none means the
    /// shop is left and the next level starts.
    /// </summary>
    public void TaFangOnSelectSkillEventFun(int nHeroID, List<int> ltSkillSN)
    {
        if (null == ltSkillSN)
        {
            TaFangSelectUI.Close();
            m_aSceneLogic.m_aSceneManager.NextLevel();
            return;
        }
        Singleton<PlayerManager>.Instance.GetAIPlayerControl(nHeroID).RefreshSkill(ltSkillSN);
    }

    /// <summary>
    /// A bought buff goes to the hero and counts toward the hero's buff limit.
    /// </summary>
    public void TaFangSelectBuffCallBackFun(int nHeroID, BuffDataBase aBuffData)
    {
        PlayerControl aHero = Singleton<PlayerManager>.Instance.GetAIPlayerControl(nHeroID);
        aHero.AddBuff(new BaseBuff(aBuffData, nHeroID, 1, 0));
        aHero.nRandomBuffNum++;
    }

    /// <summary>
    /// Back to the lobby: the battle's objects and windows go.
    /// </summary>
    public void OnRestButton()
    {
        Singleton<UIManager>.Instance.OnOpenLoading(true);
        m_aSceneLogic.ChangeSceneLogic<LobbySceneLogic>();
    }
}
