/// <summary>
/// The loading screen, shown above the menus while a scene changes.
/// </summary>
public class LoadingUI : UILogicBase
{
    public override void Init()
    {
        base.Init();
        m_eLevel = E_UIWindow_Level.E_UIWindow_Level_Loading;
        UI_PATH = "Prefer/UI/LoadingUI";
    }
}
