/// <summary>
/// The lobby scene: it opens the lobby, and ticks the message bus and the windows every frame.
/// </summary>
public class LobbySceneLogic : LogicSceneBase
{
    NewLobbyUI m_aLobbyUI;

    public override void Init()
    {
        base.Init();
        m_aLobbyUI = new NewLobbyUI();
        m_aLobbyUI.Init();
        m_aLobbyUI.Open();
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
