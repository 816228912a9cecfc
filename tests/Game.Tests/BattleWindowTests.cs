/*
 * Plays battles through to their windows and checks both what each window shows and what reaches
 * the save in GameData. WinLevel kills waves through GameRun until the end screen is active. Items
 * then reads the end screen's reward rows, which tests read after tapping the chest. Some tests
 * change shared state before playing: the ad flag, drop weights, the culture, the crystal count or
 * the random seed. The ad flag and the culture are restored in finally blocks.
 */
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle's windows: pause, the end screen and its rewards, the crystal reward, the endless
/// buff pick, and the lobby's hero page.
/// </summary>
public class BattleWindowTests
{
    /// <summary>
    /// Scene paths of the lobby, the HUD, the pause box and the end screen. GameRun.Active and
    /// GameRun.Text take these paths and their children's paths.
    /// </summary>
    const string Lobby = "UIRoot/MenuParent/NewLobbyUI";
    const string Hud = "UIRoot/HUDParent/MainUI";
    const string Pause = "UIRoot/MsgBoxParent/PauseUI";
    const string End = "UIRoot/MenuParent/EndUI";

    /// <summary>The reward rows of the end screen.</summary>
    static List<VictoryItemCom> Items()
    {
        // Throws if the content object is inactive, since Active then returns null, so call this
        // only while the rewards are shown.
        Transform aContent = GameRun.Active(End + "/RealShow/Content").transform;
        List<VictoryItemCom> lt = new List<VictoryItemCom>();
        // Every child is read, so a row without VictoryItemCom adds a null to the list.
        for (int i = 0; i < aContent.childCount; i++)
            lt.Add(aContent.GetChild(i).GetComponent<VictoryItemCom>());
        return lt;
    }

    /// <summary>Has the hero kill every enemy as it comes until the victory screen opens.</summary>
    static void WinLevel()
    {
        // At most 8 waves are killed, and the loop stops as soon as the end screen is active. If 8
        // are not enough, the caller goes on without the end screen and fails on its first read of
        // it.
        for (int i = 0; i < 8 && null == GameRun.Active(End); i++)
        {
            GameRun.KillWave();
        }
        // Two more seconds let the end screen settle before tests read it.
        GameRun.Do("wait 2");
    }

    [Fact]
    public void PauseStopsTheBattleUntilResumeAndBackGoesToTheLobby()
    {
        GameRun.StartBattle();
        // The wait lets the first wave appear, so its positions can be recorded while paused.
        GameRun.Do("wait 2.5", "tap " + Hud + "/PauseButton");
        Assert.Equal("600", GameRun.Text(Pause + "/HP/Value"));
        List<Vector2> ltPos = GameRun.Foes().ConvertAll(a => a.GetPos());

        GameRun.Do("wait 2");
        // Equal positions after 2 s of paused time show that no enemy moved.
        Assert.Equal(ltPos, GameRun.Foes().ConvertAll(a => a.GetPos()));

        GameRun.Do("tap " + Pause + "/ResumeButton", "wait 2");
        Assert.Null(GameRun.Active(Pause));
        // After resuming, at least one enemy must have moved. The lists compare element by
        // element, in the order Foes returns.
        Assert.NotEqual(ltPos, GameRun.Foes().ConvertAll(a => a.GetPos()));

        GameRun.Do("tap " + Hud + "/PauseButton", "tap " + Pause + "/BackButton", "wait 0.1");
        Assert.NotNull(GameRun.Active(Lobby));
        Assert.Null(GameRun.Active(Hud));
    }

    [Fact]
    public void AWonLevelShowsItsRewardsSavedAndTheAdRewardStaysClosed()
    {
        GameRun.StartBattle();
        WinLevel();
        Assert.Equal("第1层通关！", GameRun.Text(End + "/Result/Victory/Text"));
        // The gold the hero collected in the level must already be in the save before the end
        // screen is touched.
        int nGold = GameRun.Hero.m_amapItemData[PublicConst.JinbiKaSN];
        Assert.Equal(nGold, Singleton<GameData>.Instance.m_aSaveData.nGoldNum);
        GameRun.Do("tap " + End + "/Chest");
        // A gold row must show exactly the collected amount.
        Assert.Contains(Items(), a => a.m_nSN == PublicConst.JinbiKaSN && a.m_nNum == nGold);

        // No ad is watched here, so the tripled reward is not given.
        GameRun.Do("tap " + End + "/ADButton");
        Assert.Null(GameRun.Active(End + "/ADBackButton"));
        Assert.Equal(nGold, Singleton<GameData>.Instance.m_aSaveData.nGoldNum);

        GameRun.Do("tap " + End + "/BackButton", "wait 0.1");
        Assert.NotNull(GameRun.Active(Lobby));
        Assert.Equal(nGold, Singleton<GameData>.Instance.m_aSaveData.nGoldNum);
        // Going back keeps the gold unchanged, and clearing the first level sets nOpenCopeScene to
        // 1.
        Assert.Equal(1, Singleton<GameData>.Instance.m_aSaveData.nOpenCopeScene);
    }

    [Fact]
    public void DropsFollowTheWeightsIntoSkillCardsAndPetFragmentsInTheSave()
    {
        GameRun.StartBattle();
        // Each enemy drops one draw, a card of a first-quality skill or a white pet fragment.
        foreach (ItemRandomWeight a in Singleton<AllSkillData>.Instance.m_aConfigData.ltPuTongWeight)
        {
            // Gold and hero draws get zero weight, so only skill and pet draws remain.
            a.fGoldWeight = a.fHeroWeight = 0;
            a.ltRandomNumWeight = new List<int> { 0, 1 };
            a.ltRandomSkillWeight = new List<float> { 1, 0, 0, 0, 0, 1, 0 };
            a.ltRandomPetWeight = new List<float> { 1, 0, 0, 0 };
        }
        WinLevel();
        // This is the hero's own dictionary, not a copy. The Remove below edits the hero's live
        // item data, which the test no longer needs.
        Dictionary<int, int> mapItem = GameRun.Hero.m_amapItemData;
        Assert.True(mapItem[PublicConst.PetDebris0SN] > 0);
        Assert.Equal(mapItem[PublicConst.PetDebris0SN], Singleton<GameData>.Instance.m_aSaveData.ltPetDebrisNum[0]);
        // With the fragment entry gone, every remaining key must be a skill card.
        mapItem.Remove(PublicConst.PetDebris0SN);
        Assert.NotEmpty(mapItem);
        foreach (KeyValuePair<int, int> a in mapItem)
        {
            Assert.Equal(T_Quality.E_Lev1, Singleton<AllSkillData>.Instance.GetSkillDataBySN(a.Key).m_eQuality);
            // A skill starts at level 1 and each card adds one, so 2 cards must give level 3.
            Assert.Equal(1 + a.Value, Singleton<GameData>.Instance.GetSkillLvBySN(a.Key));
        }
    }

    [Fact]
    public void AWatchedAdTriplesTheShownRewardAndSavesTheExtra()
    {
        GameRun.StartBattle();
        WinLevel();
        int nGold = Singleton<GameData>.Instance.m_aSaveData.nGoldNum;
        // Setting the static flag makes the AD button act as if an ad was watched. The finally
        // block clears it, so a failing tap cannot leave it set for later tests.
        ADButton.bAdWatched = true;
        try
        {
            GameRun.Do("tap " + End + "/ADButton");
        }
        finally
        {
            ADButton.bAdWatched = false;
        }
        Assert.NotNull(GameRun.Active(End + "/ADBackButton"));
        // The saved gold triples, for example 40 to 120, so twice the reward was added at once.
        Assert.Equal(3 * nGold, Singleton<GameData>.Instance.m_aSaveData.nGoldNum);
        GameRun.Do("tap " + End + "/Chest");
        Assert.Contains(Items(), a => a.m_nSN == PublicConst.JinbiKaSN && a.m_nNum == 3 * nGold);
    }

    [Fact]
    public void TheLastCrystalOpensTheCrystalRewardOnTheWayBack()
    {
        GameRun.Start();
        // One crystal short of the total, so clearing this level brings the count to AllShuijin.
        Singleton<GameData>.Instance.Tongguangshuijin = PublicConst.AllShuijin - 1;
        // Start seeds nothing, unlike StartBattle, so the seed is set here.
        UnityEngine.Random.InitState(1);
        // The battle is started by tapping instead of through StartBattle. StartBattle calls
        // Start, which would drop the GameData singleton and the crystal count set above.
        GameRun.Do("tap " + Lobby + "/BattlePage/StartButton", "wait 0.1");
        WinLevel();
        Assert.Equal(PublicConst.AllShuijin, Singleton<GameData>.Instance.Tongguangshuijin);
        int nGold = Singleton<GameData>.Instance.m_aSaveData.nGoldNum;

        GameRun.Do("tap " + Hud + "/RestButton");
        // Tapping RestButton after this win opens the crystal reward: the count goes back to 0,
        // one crystal unlocks and gold is added.
        Assert.NotNull(GameRun.Active("UIRoot/MsgBoxParent/ShuijinReawardUI/VictoryUI"));
        Assert.Equal(0, Singleton<GameData>.Instance.Tongguangshuijin);
        Assert.Equal(1, Singleton<GameData>.Instance.UnLockShuiJinCount);
        Assert.True(Singleton<GameData>.Instance.m_aSaveData.nGoldNum > nGold);

        GameRun.Do("tap UIRoot/MsgBoxParent/ShuijinReawardUI/CloseButton", "wait 0.1");
        Assert.NotNull(GameRun.Active(Lobby));
    }

    [Fact]
    public void AnEndlessLayerClearedOffersABuffForTheHero()
    {
        // WuJin selects the endless mode on the battle page.
        GameRun.StartBattle("WuJin");
        // One cleared wave clears the layer and opens a pick of three buffs.
        GameRun.KillWave();
        GameRun.Do("wait 2");
        SelectBuffDev aPick = GameRun.Active(Hud + "/SelectBuff").GetComponent<SelectBuffDev>();
        Assert.Equal(3, aPick.ltBuffDataBase.Count);
        Assert.Equal(1, Singleton<GameData>.Instance.EndLessLayerNew);
        BuffDataBase aBuff = aPick.ltBuffDataBase[0];
        // The value of the attribute the first offered buff affects is read before the pick, to
        // compare with afterwards.
        float fBefore = GameRun.Hero.m_aPlayerData.GetBaseOrCurAttributeByType(aBuff.m_eBaseCharacterAttribute);

        GameRun.Do("tap " + Hud + "/SelectBuff/Buff1", "wait 0.1");
        Assert.Null(GameRun.Active(Hud + "/SelectBuff"));
        Assert.NotEqual(fBefore, GameRun.Hero.m_aPlayerData.GetBaseOrCurAttributeByType(aBuff.m_eBaseCharacterAttribute));
        // Picking a buff moves the HUD to the next layer, and its foes are present after the usual
        // 2.5 s.
        Assert.Equal("第2关", GameRun.Text(Hud + "/bgNormal/Layer"));
        GameRun.Do("wait 2.5");
        Assert.NotEmpty(GameRun.Foes());
    }

    [Fact]
    public void TheHeroPageShowsTheSelectedHerosStats()
    {
        GameRun.Start();
        // The culture is switched only around the tap that fills the hero page, and the finally
        // block restores it even if the tap throws.
        CultureInfo aCulture = CultureInfo.CurrentCulture;
        // A device whose decimal separator is a comma reads the table's numbers all the same.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            GameRun.Do("tap " + Lobby + "/Pages/Hero");
        }
        finally
        {
            CultureInfo.CurrentCulture = aCulture;
        }
        // The expected strings must hold even though the page was filled under a culture that
        // writes decimals with a comma.
        Assert.Equal("600", GameRun.Text("UIRoot/MsgBoxParent/ShowHeroDataUI/Data/HP/Value"));
        Assert.Equal("40", GameRun.Text("UIRoot/MsgBoxParent/ShowHeroDataUI/Data/Attack/Value"));
        Assert.Equal("10%", GameRun.Text("UIRoot/MsgBoxParent/ShowHeroDataUI/Data/baoji/Value"));

        GameRun.Do("tap UIRoot/MsgBoxParent/ShowHeroDataUI/CloseButton");
        Assert.Null(GameRun.Active("UIRoot/MsgBoxParent/ShowHeroDataUI"));
    }
}
