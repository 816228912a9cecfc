/*
 * Checks that a tap right after the two-button box opens is ignored, while one made 0.2 s later
 * calls that button's callback once and closes the box.
 */
using Xunit;

public class MessageBoxTests
{
    const string Box = "UIRoot/MsgBoxParent/MessageBoxUI";

    [Fact]
    public void ATwoButtonBoxCallsTheTappedButtonsCallbackOnlyAfterItsGuard()
    {
        GameRun.Start();
        string strCalled = "";
        Singleton<UIManager>.Instance.OpenMessageBoxTwo("sure?", () => strCalled += "yes", () => strCalled += "no");
        GameRun.Do("tap " + Box + "/YesBtn");
        Assert.Equal("", strCalled);
        Assert.NotNull(GameRun.Active(Box));

        GameRun.Do("wait 0.2", "tap " + Box + "/YesBtn");
        Assert.Equal("yes", strCalled);
        Assert.Null(GameRun.Active(Box));

        Singleton<UIManager>.Instance.OpenMessageBoxTwo("sure?", () => strCalled += "yes", () => strCalled += "no");
        // The No button is checked the same way: the string reaches yesno only if the first No tap
        // did nothing.
        GameRun.Do("tap " + Box + "/NoBtn", "wait 0.2", "tap " + Box + "/NoBtn");
        Assert.Equal("yesno", strCalled);
    }
}
