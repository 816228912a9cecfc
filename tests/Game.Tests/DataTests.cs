/*
 * Checks the default save built on a first start and when CommandManager delivers queued versus
 * triggered commands.
 */
using System.IO;
using Xunit;

public class DataTests
{
    [Fact]
    public void WithNoSaveFileANewSaveIsMadeAndWritten()
    {
        // Start gives a new empty folder, so GameData has to build a default save.
        GameRun.Start();
        PlayerSaveData save = Singleton<GameData>.Instance.m_aSaveData;
        Assert.Equal(new[] { 1 }, save.ltAllGetHero);
        Assert.Equal(1, Singleton<GameData>.Instance.SelectHeroSN);
        Assert.True(save.bOpenSound && save.bShake && !save.bFixMoveJoystick);
        Assert.Equal(5, save.ltChengJiu.Count);
        Assert.Equal(3, Singleton<GameData>.Instance.GetChengJiuData(2).m_nMaxCount);
        Assert.True(File.Exists(Path.Combine(GameRun.SaveDir, "save.json")));
    }

    [Fact]
    public void QueuedCommandsWaitForTheNextTickAndTriggeredOnesRunAtOnce()
    {
        GameRun.Start();
        Singleton<CommandManager>.Instance.VQueueCommand(new Cmd_MidTips { str = "queued" });
        // Right after queuing, the tip is still inactive. It shows after a 0.04 s wait, while the
        // triggered one below is read with no wait.
        Assert.Null(GameRun.Active("UIRoot/LoadingParent/TipsUI/MidTips"));
        GameRun.Do("wait 0.04");
        Assert.Equal("queued", GameRun.Text("UIRoot/LoadingParent/TipsUI/MidTips/Text"));

        Singleton<CommandManager>.Instance.VTriggerCommand(new Cmd_MidTips { str = "now" });
        Assert.Equal("now", GameRun.Text("UIRoot/LoadingParent/TipsUI/MidTips/Text"));
    }
}
