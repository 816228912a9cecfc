/// <summary>
/// The lobby scene: it opens the tips overlay and the lobby, and ticks the message bus and the
/// windows every frame.
/// </summary>
public class LobbySceneLogic : LogicSceneBase
{
    NewLobbyUI m_aLobbyUI;

    /// <summary>
    /// The design data and the save load on first use; the tips overlay opens before the login is
    /// checked against the achievements, so that their tips show.
    /// </summary>
    public override void Init()
    {
        base.Init();
        Singleton<UIManager>.Instance.OpenTipsUI();
        m_aLobbyUI = new NewLobbyUI();
        m_aLobbyUI.Init();
        m_aLobbyUI.Open();
        Singleton<ChengJiuManager>.Instance.CheckLianxuDengLu();
        Singleton<ChengJiuManager>.Instance.CheckLeijiDengLu();
    }

    public override void Tick(float deltaTime)
    {
        base.Tick(deltaTime);
        PublicConst.fDeltaTime = deltaTime;
        Singleton<CommandManager>.Instance.Tick(deltaTime);
        Singleton<UIManager>.Instance.Tick(deltaTime);
    }

    public override void Release()
    {
        base.Release();
        Singleton<UIManager>.Instance.Release();
    }
}
