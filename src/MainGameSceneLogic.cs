using SimpleJSON;
using UnityEngine;

/// <summary>
/// The battle scene: it loads the map with its hazard (SceneControl) and the random global event, spawns the chosen hero, opens
/// the HUD and starts the mode's scene manager behind the loading screen; then every frame it
/// ticks the message bus, the windows and the scene manager. While bPuse is set the battle's
/// frame time is zero, so the fighters, bullets and timers stand still.
/// </summary>
public class MainGameSceneLogic : LogicSceneBase
{
    public bool bPuse;
    public int nDaluandouIndex;
    public MainUI m_aMainUI;
    public MySceneManager m_aSceneManager;
    public SceneControl m_aSceneControl;
    public Vector3 vPlayerStartPos;
    public string strMapPath = "Prefer/Map/Map";
    GameObject m_aMapObj;

    public override void Init()
    {
        base.Init();
        Singleton<UIManager>.Instance.OnOpenLoading(true);
        Singleton<UIManager>.Instance.OpenTipsUI();
        m_aMapObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strMapPath);
        BaseGenerator aGenerator = m_aMapObj.GetComponent<BaseGenerator>();
        aGenerator.Init();
        Singleton<MapManager>.Instance.CreateMap(aGenerator.levelWidth, aGenerator.levelHeight, aGenerator.grid);
        vPlayerStartPos = m_aMapObj.transform.Find("PlayerPos").position;
        m_aSceneControl = m_aMapObj.GetComponentInChildren<SceneControl>();
        m_aSceneControl.m_eCamp = T_Camp.Enemy;
        m_aSceneControl.Init();
        m_aSceneControl.InitSkill();
        m_aSceneControl.InitAttack();
        Singleton<RandomEventManager>.Instance.GetGlobeEventData();
        Singleton<AllSkillData>.Instance.InitSelectPlayerSkill();
        Singleton<PlayerManager>.Instance.SpawnPlayer(Singleton<GameData>.Instance.SelectHeroSN, vPlayerStartPos);
        m_aMainUI = new MainUI();
        m_aMainUI.m_aSceneLogic = this;
        m_aMainUI.Init();
        m_aMainUI.Open();
        switch (PublicConst.m_eCurSceneType)
        {
            case T_CopeSceneType.E_TaFang:
                m_aSceneManager = new TaFangSceneManager(this);
                break;
            case T_CopeSceneType.E_Daluandou:
                // The brawl's list has a brawler for each hero, in the hero table's order.
                JSONNode aAllHero = Singleton<AllSkillData>.Instance.m_aAllHeroData;
                for (int i = 0; i < aAllHero.Count; i++)
                {
                    if (aAllHero[i]["nSN"] == Singleton<GameData>.Instance.SelectHeroSN)
                        nDaluandouIndex = i;
                }
                m_aSceneManager = new DaLuanDouSceneManager(this);
                break;
            default:
                m_aSceneManager = new MySceneManager(this);
                break;
        }
        m_aSceneManager.Init();
        Singleton<UIManager>.Instance.OnOpenLoading(false);
    }

    protected override void AddMsgReceived()
    {
        base.AddMsgReceived();
        Singleton<CommandManager>.Instance.VAddListener(OnPauseGame, CommandType.CmdType_PauseGame);
    }

    protected override void RemoveMsgReceived()
    {
        base.RemoveMsgReceived();
        Singleton<CommandManager>.Instance.VRemoveListener(OnPauseGame, CommandType.CmdType_PauseGame);
    }

    /// <summary>
    /// The pause window stops the battle with 1 and lets it go on with -1.
    /// </summary>
    void OnPauseGame(IEngineCommandData cmd)
    {
        bPuse = (cmd as Cmd_PauseGame).nPause == 1;
        if (bPuse)
        {
            PublicConst.fDeltaTime = 0;
        }
    }

    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);
        PublicConst.fDeltaTime = bPuse ? 0 : deltaTime;
        Singleton<CommandManager>.Instance.Tick(deltaTime);
        Singleton<UIManager>.Instance.Tick(deltaTime);
        if (!bPuse)
        {
            m_aSceneManager.Tick(deltaTime);
        }
    }

    public override void Release()
    {
        base.Release();
        m_aSceneManager.Release();
        Singleton<PlayerManager>.Instance.Release();
        Singleton<MapManager>.Instance.Release();
        Object.Destroy(m_aMapObj);
        Singleton<UIManager>.Instance.Release();
    }
}
