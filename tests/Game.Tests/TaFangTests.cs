/*
 * Drives tower-defence runs through GameRun's scripted taps, waits and kills, then checks UI text,
 * hero state and the save file. Each test starts its own TaFang battle and picks the first hero,
 * so later steps follow that order: pick, clear the level, then shop and the next level. Shop
 * items are read from the shop panel's button list, and an item's list index maps to a one-based
 * Item path. Prices are parsed from each item's level label, so that label must hold an integer.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Xunit;

/// <summary>
/// Tower defence: the hero pick, the AI heroes, the shop paid in MoShi, and the end.
/// </summary>
public class TaFangTests
{
    /// <summary>
    /// Base paths of the HUD and the pick window; tests append child names to reach buttons and
    /// labels.
    /// </summary>
    const string Hud = "UIRoot/HUDParent/MainUI";
    const string Pick = "UIRoot/MenuParent/TaFangSelectHero";

    /// <summary>Has the hero kill the level's enemies; the next window follows.</summary>
    static void ClearLevel()
    {
        GameRun.KillWave();
        // The two-second wait gives the game time to open the next window before callers look for
        // it.
        GameRun.Do("wait 2");
    }

    /// <summary>
    /// Looks up the shop panel on every call, so the list matches the shop as currently shown.
    /// </summary>
    static List<TaFangButtonSkillDev> ShopItems() =>
        GameRun.Active(Pick + "/Shop").GetComponent<TaFangSelectSkillUIDev>().ltSkillBtn;

    [Fact]
    public void ALevelStartsAfterTheHeroPickWithItsLayerAndMoShiShown()
    {
        GameRun.StartBattle("TaFang");
        // Before the pick, the pick window shows its own header text and the HUD skills panel is
        // not active.
        Assert.Equal("第0关", GameRun.Text(Pick + "/Heroes/TopText"));
        Assert.Null(GameRun.Active(Hud + "/Skills"));

        // The short wait lets the pick window close and the HUD show the first level and zero
        // MoShi.
        GameRun.Do("tap " + Pick + "/Heroes/Hero1", "wait 0.1");
        Assert.Null(GameRun.Active(Pick));
        Assert.Equal("第1关", GameRun.Text(Hud + "/TaFangLayer/Text"));
        Assert.Equal("0", GameRun.Text(Hud + "/MoShi/Text"));
    }

    [Fact]
    public void ThePickedHeroFightsAsAnAIHero()
    {
        GameRun.StartBattle("TaFang");
        GameRun.Do("tap " + Pick + "/Heroes/Hero1");
        // Index 1 of the AI list is taken as the picked hero; only its type is asserted.
        PlayerControl aAIHero = Singleton<PlayerManager>.Instance.m_ltAIPlayerControl[1];
        Assert.IsType<AIPlayerControl>(aAIHero);

        // The enemies come from the far side; the AI hero attacks them when they are in view.
        GameRun.Do("wait 15");
        // Any entry in the hero's skill-use map counts as proof that it attacked.
        Assert.NotEmpty(aAIHero.m_aMapUseSkill);
    }

    [Fact]
    public void AnAIHeroGoesBackForAnEnemyBehindIt()
    {
        GameRun.StartBattle("TaFang");
        GameRun.Do("tap " + Pick + "/Heroes/Hero1", "wait 2.5");
        PlayerControl aAIHero = Singleton<PlayerManager>.Instance.m_ltAIPlayerControl[1];
        List<ControlBase> ltFoe = GameRun.Foes();
        // All foes but the first are killed, so one target remains.
        ltFoe.GetRange(1, ltFoe.Count - 1).ForEach(GameRun.Kill);
        ControlBase aEnemy = ltFoe[0];
        // Huge HP keeps this enemy alive through the wait, so the hero must still be chasing it.
        aEnemy.m_aPlayerData.CurHP = aEnemy.m_aPlayerData.BaseMaxHP = 1E+07f;
        aEnemy.SetPos(new UnityEngine.Vector2(4, 7.5f));
        // Enemy at x 4 and hero at x 12 start 8 units apart on the same row; the hero passes if it
        // ends within its view distance.
        aAIHero.SetPos(new UnityEngine.Vector2(12, 7.5f));
        GameRun.Do("wait 5");
        Assert.True(UnityEngine.Vector2.Distance(aAIHero.GetPos(), aEnemy.GetPos()) <= aAIHero.fViewDis);
    }

    [Fact]
    public void ABoughtSkillCostsItsPriceAndTheHeroUsesItThenTheRunEnds()
    {
        GameRun.StartBattle("TaFang");
        GameRun.Do("tap " + Pick + "/Heroes/Hero1");
        ClearLevel();
        // After the first level comes the shop, with the MoShi the level paid.
        Assert.Null(GameRun.Active(Pick + "/Heroes"));
        Assert.Equal(Singleton<AllSkillData>.Instance.m_aConfigData.TaFangAddMoShi, GameRun.Hero.nMoShiNum);
        // Takes the first skill, not buff, whose price fits the MoShi the level granted.
        int nItem = ShopItems().FindIndex(a => a.bSkill && int.Parse(a.m_aLv.text) <= GameRun.Hero.nMoShiNum);
        TaFangButtonSkillDev aItem = ShopItems()[nItem];
        int nPrice = int.Parse(aItem.m_aLv.text);

        // Item paths are one-based, hence nItem + 1; the second tap puts the bought skill in slot
        // 2, which is why m_ltSkill[2] is read below.
        GameRun.Do("tap " + Pick + "/Shop/Items/Item" + (nItem + 1) + "/UseButton", "tap " + Pick + "/Shop/LeftDown/Slot2");
        // If the level grants 10 MoShi and the item costs 6, 4 must remain.
        Assert.Equal(Singleton<AllSkillData>.Instance.m_aConfigData.TaFangAddMoShi - nPrice, GameRun.Hero.nMoShiNum);
        BaseSkill aBought = GameRun.Hero.m_ltSkill[2];
        Assert.Equal(aItem.m_aSkillData.nSN, aBought.m_aSkillData.nSN);

        // Twenty seconds of the next level give the hero time to cast the bought skill, found by
        // its SN.
        GameRun.Do("tap " + Pick + "/Shop/NextButton", "wait 20");
        Assert.True(GameRun.Hero.m_aMapUseSkill.ContainsKey(aBought.m_aSkillData.nSN));
    }

    [Fact]
    public void TheEndScreenOfAWonRunOpensWithItsRewardsSaved()
    {
        GameRun.StartBattle("TaFang");
        GameRun.Do("tap " + Pick + "/Heroes/Hero1");
        ClearLevel();
        GameRun.Do("tap " + Pick + "/Shop/NextButton");
        // The last level's boss carries TrashAICom, whose death sends a victory of its own.
        Assert.Contains(GameRun.KillWave(), a => a.GetComponent<TrashAICom>() != null);
        // Advances the game in 0.05 s steps until the end screen becomes active.
        while (null == GameRun.Active("UIRoot/MenuParent/EndUI"))
        {
            GameRun.Do("wait 0.05");
        }
        Assert.Equal(StringData.tafang_1, GameRun.Text("UIRoot/MenuParent/EndUI/Result/Victory/Text"));
        using (JsonDocument save = JsonDocument.Parse(File.ReadAllText(Path.Combine(GameRun.SaveDir, "save.json"))))
        {
            // Saved gold must equal the hero's JinbiKaSN item count, and the victory tally must be
            // exactly 1.
            Assert.Equal(GameRun.Hero.m_amapItemData[PublicConst.JinbiKaSN], save.RootElement.GetProperty("nGoldNum").GetInt32());
            Assert.Equal(1, save.RootElement.GetProperty("m_aPlayGameSaveData").GetProperty("m_nLeiJiTaFangVictory").GetInt32());
        }
    }

    [Fact]
    public void ABuyWithTooLittleMoShiIsRefused()
    {
        GameRun.StartBattle("TaFang");
        GameRun.Do("tap " + Pick + "/Heroes/Hero1");
        ClearLevel();
        // Takes the first item of any kind priced above the hero's MoShi.
        int nItem = ShopItems().FindIndex(a => int.Parse(a.m_aLv.text) > GameRun.Hero.nMoShiNum);
        GameRun.Do("tap " + Pick + "/Shop/Items/Item" + (nItem + 1) + "/UseButton", "wait 0.1");
        Assert.Equal(StringData.moshibugou, GameRun.Text("UIRoot/LoadingParent/TipsUI/MidTips/Text"));
        // A refused buy shows the tip, leaves MoShi at the level's grant and does not open the
        // shop background.
        Assert.Equal(Singleton<AllSkillData>.Instance.m_aConfigData.TaFangAddMoShi, GameRun.Hero.nMoShiNum);
        Assert.Null(GameRun.Active(Pick + "/Shop/BG"));
    }

    [Fact]
    public void TheShopDrawsByTheCopeScenesWeightsAtItsPrices()
    {
        GameRun.StartBattle("TaFang");
        // Only skills are drawn when the buff and god skill weights are 0.
        PublicConst.m_aCurCopeScene.ltTaFangSkillBuffW = new List<int> { 0, 1, 0 };
        GameRun.Do("tap " + Pick + "/Heroes/Hero1");
        ClearLevel();
        foreach (TaFangButtonSkillDev a in ShopItems())
        {
            Assert.True(a.bSkill);
            Assert.Contains(a.m_aSkillData.nSN, Singleton<AllSkillData>.Instance.arrTaFangSkillSN);
            // The price label must match the scene's price list, indexed by the skill quality's
            // integer value.
            Assert.Equal(PublicConst.m_aCurCopeScene.ltTaFangSkillPrice[(int)a.m_aSkillData.m_eQuality].ToString(), a.m_aLv.text);
        }
    }
}
