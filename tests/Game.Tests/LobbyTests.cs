/*
 * Checks lobby state that outlives one screen. Settings must hold across a restart on the same
 * save. An achievement reached at start must be written to save.json and listed on its page. The
 * battle page's choices must be stored in PublicConst for the battle to read.
 */
using System.IO;
using System.Text.Json;
using Xunit;

public class LobbyTests
{
    const string Lobby = "UIRoot/MenuParent/NewLobbyUI";
    const string Setting = "UIRoot/MsgBoxParent/PauseInLobbyUI";

    [Fact]
    public void SettingsToggledInThePopupHoldAfterARestart()
    {
        GameRun.Start();
        // Sound and joystick are each toggled once; shake keeps its default.
        GameRun.Do("tap " + Lobby + "/SettingButton", "tap " + Setting + "/Sound", "tap " + Setting + "/JoyStrick");
        // bKeepSave reuses the same folder, so the settings can only come back from save.json.
        GameRun.Start(bKeepSave: true);
        GameRun.Do("tap " + Lobby + "/SettingButton");

        Assert.False(Singleton<GameData>.Instance.OpenSound);
        Assert.NotNull(GameRun.Active(Setting + "/Sound/Open"));
        // Shake was left untouched, so its text stays shake_1.
        Assert.Equal(StringData.shake_1, GameRun.Text(Setting + "/Shake/Text"));
        Assert.NotNull(GameRun.Active(Setting + "/JoyStrick/Open"));
        Assert.Null(GameRun.Active(Setting + "/JoyStrick/Close"));
        Assert.Equal(StringData.joyStrick_off, GameRun.Text(Setting + "/JoyStrick/Text"));
    }

    [Fact]
    public void AReachedAchievementIsSavedFinishedShowsItsTipAndIsListedOnItsPage()
    {
        GameRun.Start();
        // The short wait lets the first achievement be reached and its tip shown.
        GameRun.Do("wait 0.1");
        Assert.Equal("成就达成：初来乍到", GameRun.Text("UIRoot/LoadingParent/TipsUI/ChengJiu/Text"));
        // save.json is parsed straight from disk, so the finished flag must have been written to
        // the file.
        using (JsonDocument save = JsonDocument.Parse(File.ReadAllText(Path.Combine(GameRun.SaveDir, "save.json"))))
        {
            JsonElement first = save.RootElement.GetProperty("ltChengJiu")[0];
            Assert.Equal(1, first.GetProperty("m_nSN").GetInt32());
            Assert.True(first.GetProperty("bFinish").GetBoolean());
        }

        GameRun.Do("tap " + Lobby + "/Pages/Chengjiu");
        Assert.Null(GameRun.Active(Lobby + "/BattlePage"));
        // Five rows, one per achievement in the default save.
        Assert.Equal(5, GameRun.Active(Lobby + "/ChengjiuPage/List").transform.childCount);
        Assert.NotNull(GameRun.Active(Lobby + "/ChengjiuPage/List/ChengJiu1/New"));
        // Only the reached achievement shows the New mark.
        Assert.Null(GameRun.Active(Lobby + "/ChengjiuPage/List/ChengJiu2/New"));
        Assert.Equal("三日不辍", GameRun.Text(Lobby + "/ChengjiuPage/List/ChengJiu2/Name"));

        GameRun.Do("tap " + Lobby + "/Pages/Battle");
        Assert.Null(GameRun.Active(Lobby + "/ChengjiuPage"));
        Assert.NotNull(GameRun.Active(Lobby + "/BattlePage"));
    }

    [Fact]
    public void TheBattlePageSetsTheModeAndCopeSceneTheBattleWillUse()
    {
        GameRun.Start();
        // Before any tap, the first normal cope scene is already chosen.
        Assert.Equal(T_CopeSceneType.E_Normal, PublicConst.m_eCurSceneType);
        Assert.Equal("PuTong1", PublicConst.m_aCurCopeScene.name);

        GameRun.Do("tap " + Lobby + "/BattlePage/Daluandou", "tap " + Lobby + "/BattlePage/CopeScene2");
        Assert.Equal(T_CopeSceneType.E_Daluandou, PublicConst.m_eCurSceneType);
        // CopeScene2 sets index 1, and the page shows the chosen scene's name.
        Assert.Equal(1, PublicConst.m_nCurCopeSceneIndex);
        Assert.Equal("Daluandou2", PublicConst.m_aCurCopeScene.name);
        Assert.Equal("Daluandou2", GameRun.Text(Lobby + "/BattlePage/CopeScene"));
    }
}
