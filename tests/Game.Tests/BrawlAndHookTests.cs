/*
 * Covers the brawl and hook modes through GameRun, reading the HUD, the skill-swap popup and the
 * end screen, and editing fighters' data to force cases. HeroHook scans the Spawn root's children
 * for an active BulletHook owned by the hero. It tells the hero's hook apart from enemies' hooks
 * and returns null once the hook is inactive. Brawl tests first close the swap popup, by swapping
 * or skipping, and wait 2.5 s for the brawlers. Hook tests tune an enemy's HP and position or the
 * hero's RouGouAgs, then step time in small waits.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The brawl (free-for-all with a skill swap, kill tips and rank) and the hook mode.
/// </summary>
public class BrawlAndHookTests
{
    const string Hud = "UIRoot/HUDParent/MainUI";
    const string Swap = "UIRoot/PopUIParent/DaLuanDouSelectSkillUI";
    const string End = "UIRoot/MenuParent/EndUI";

    /// <summary>The hero's hook, while it is out; the enemies throw hooks too.</summary>
    static BulletHook HeroHook()
    {
        // Throws if Spawn is inactive, since Active then returns null.
        Transform aSpawn = GameRun.Active("Spawn").transform;
        for (int i = 0; i < aSpawn.childCount; i++)
        {
            BulletHook a = aSpawn.GetChild(i).GetComponent<BulletHook>();
            // An inactive hook is skipped, so one back in the pool no longer counts, and the owner
            // check drops hooks thrown by enemies.
            if (null != a && a.gameObject.activeInHierarchy && a.m_aControl == GameRun.Hero)
                return a;
        }
        return null;
    }

    [Fact]
    public void ABrawlStartsWithASkillSwapAndTheBrawlersLeft()
    {
        GameRun.StartBattle("Daluandou");
        DaLuanDouSelectSkillDev aSwap = GameRun.Active(Swap).GetComponent<DaLuanDouSelectSkillDev>();
        // The first offered skill's name is kept to check which skill ends up in the hero's slot.
        string strSkill = aSwap.ltSkillText[0].text;
        // Tapping Skill1 and then Slot2 puts that skill at index 2 of the hero's skill list.
        GameRun.Do("tap " + Swap + "/Skills/Skill1", "tap " + Swap + "/Slots/Slot2", "wait 2.5");

        Assert.Null(GameRun.Active(Swap));
        Assert.Equal(strSkill, GameRun.Hero.m_ltSkill[2].m_aSkillData.m_strSkillName);
        Assert.Equal(string.Format(StringData.daluandou_1, 3), GameRun.Text(Hud + "/bgDaluandou/Shengyu"));
        List<ControlBase> ltBrawler = GameRun.Foes();
        Assert.Equal(3, ltBrawler.Count);
        // A set of the three brawlers' camps must have three members, so no two brawlers share a
        // camp.
        Assert.Equal(3, new HashSet<T_Camp>(ltBrawler.ConvertAll(a => a.m_eCamp)).Count);
        // No brawler has the hero's SN.
        Assert.DoesNotContain(ltBrawler, a => a.nSN == GameRun.Hero.nSN);
    }

    [Fact]
    public void TheLastBrawlerStandingWinsWithKillTips()
    {
        GameRun.StartBattle("Daluandou");
        // Skip closes the swap popup without changing skills.
        GameRun.Do("tap " + Swap + "/SkipButton", "wait 2.5");
        ControlBase aFirst = GameRun.Foes()[0];
        GameRun.Kill(aFirst);
        GameRun.Do("wait 0.1");
        // The kill tip fills daluandou_3 with a fixed killer name and the fallen brawler's item
        // name, looked up by its SN in the hero table.
        Assert.Equal(string.Format(StringData.daluandou_3, "剑客", Singleton<AllSkillData>.Instance.m_aAllHeroData[aFirst.nSN.ToString()]["m_strItemName"].Value),
            GameRun.Text(Hud + "/DaluandouKillTips/Text"));
        // A kill offers the fallen brawler's skills.
        GameRun.Do("tap " + Swap + "/SkipButton");

        foreach (ControlBase a in GameRun.Foes())
        {
            // Kill repeats hero hits of 1E+07 until each brawler is dead, so dodged hits are
            // simply retried.
            GameRun.Kill(a);
        }
        GameRun.Do("wait 2");
        Assert.Equal(string.Format(StringData.daluandou_4, 1), GameRun.Text(End + "/Result/Victory/Text"));
        Assert.Equal(1, Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.m_nLeiJiDaLuanDouVictory);
    }

    [Fact]
    public void AHeroFallingBeforeTheOthersIsDefeated()
    {
        GameRun.StartBattle("Daluandou");
        GameRun.Do("tap " + Swap + "/SkipButton", "wait 2.5");
        List<IEngineCommandData> ltDefeat = new List<IEngineCommandData>();
        // Listening starts before the fatal hit, so Assert.Single below can check that exactly one
        // defeat command came.
        Singleton<CommandManager>.Instance.VAddListener(ltDefeat.Add, CommandType.CmdType_ShowPlayerDefeat);
        // The first brawler deals the hero a single hit of 1E+07.
        GameRun.Foes()[0].HurtCharacter(0, 1E+07f, GameRun.Hero);
        GameRun.Do("wait 2");

        Assert.Single(ltDefeat);
        Assert.NotNull(GameRun.Active(End + "/Result/Defeat"));
        Assert.Null(GameRun.Active(End + "/Result/Victory"));
    }

    [Fact]
    public void TheHookGoesOutPullsAnEnemyBackAndReturns()
    {
        GameRun.StartBattle("Goufei");
        GameRun.Do("wait 2.5");
        ControlBase aEnemy = GameRun.Foes()[0];
        // The enemy's bGouFei flag is cleared and its HP raised to 10000, so the hook's damage can
        // be seen without killing it.
        aEnemy.bGouFei = false;
        aEnemy.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxHP] = 10000;
        aEnemy.m_aPlayerData.CurHP = 10000;
        // The enemy starts 2.5 units out along x. The pull is confirmed below when the distance
        // drops under that starting gap.
        aEnemy.SetPos(GameRun.Hero.GetPos() + new Vector2(2.5f, 0));
        GameRun.Do("tap " + Hud + "/Skills/AttackButton/Button", "wait 0.1");
        // 0.1 s after the tap, the hero's hook must be active among Spawn's children.
        BulletHook aHook = HeroHook();
        Assert.NotNull(aHook);

        GameRun.Do("wait 0.5");
        Assert.True(aEnemy.m_aPlayerData.CurHP < 10000);
        Assert.True(Vector2.Distance(aEnemy.GetPos(), GameRun.Hero.GetPos()) < 2.5f);

        // Back in the pool, or thrown again by an enemy.
        GameRun.Do("wait 2");
        Assert.Null(HeroHook());
    }

    [Fact]
    public void AHookKillOffersTheBuffPick()
    {
        GameRun.StartBattle("Goufei");
        GameRun.Do("wait 2.5");
        // Killing the first foe opens the buff pick 0.1 s later.
        GameRun.Kill(GameRun.Foes()[0]);
        GameRun.Do("wait 0.1");
        SelectBuffDev aPick = GameRun.Active(Hud + "/SelectBuff").GetComponent<SelectBuffDev>();
        BuffDataBase aBuff = aPick.ltBuffDataBase[0];

        GameRun.Do("tap " + Hud + "/SelectBuff/Buff1", "wait 0.1");
        // The picked buff is found on the hero by its SN, and the rank text shows goufei_3 filled
        // with 1.
        Assert.NotNull(GameRun.Hero.m_aPlayerData.GetBuffBySN(aBuff.nSN));
        Assert.Equal(string.Format(StringData.goufei_3, 1), GameRun.Text(Hud + "/GouFeiRank/Text"));
    }

    [Fact]
    public void TheHooksLengthAndSpeedsComeFromTheHerosRouGouAgs()
    {
        GameRun.StartBattle("Goufei");
        RouGouAgs aAgs = GameRun.Hero.m_aBulletAgs.m_aRouGouAgs;
        // Assert.Same checks that the bullet arguments and the pawn hold one shared RouGouAgs
        // object, so the edits below reach both.
        Assert.Same(GameRun.Hero.m_aPawn.m_aRouGouAgs, aAgs);
        // Values unlike the hook's and its segments' own.
        aAgs.nLen = 4;
        aAgs.fForWardMoveSpeed = 12;
        aAgs.fBackMoveSpeed = 6;
        GameRun.Do("tap " + Hud + "/Skills/AttackButton/Button");
        Transform aHook = HeroHook().transform;
        int nMost = 0;
        // Samples every 0.05 s for at most 90 steps (4.5 s) and stops once the hook object goes
        // inactive. The transform is taken once, so the loop keeps following that same object.
        for (int i = 0; i < 90 && aHook.gameObject.activeInHierarchy; i++)
        {
            List<HookBodyCom> ltBody = new List<HookBodyCom>();
            for (int j = 0; j < aHook.childCount; j++)
            {
                HookBodyCom aBody = aHook.GetChild(j).GetComponent<HookBodyCom>();
                // Only active HookBodyCom children count, so inactive segments do not add to the
                // length.
                if (null != aBody && aBody.gameObject.activeInHierarchy)
                    ltBody.Add(aBody);
            }
            nMost = System.Math.Max(nMost, ltBody.Count);
            // Every live segment must carry the speeds set above, not its own.
            Assert.All(ltBody, a => Assert.Equal(aAgs.fBackMoveSpeed, a.fBackMoveSpeed));
            Assert.All(ltBody, a => Assert.Equal(aAgs.fForWardMoveSpeed, a.fForWardMoveSpeed));
            GameRun.Do("wait 0.05");
        }
        // The largest count seen across the samples must equal nLen, 4 here.
        Assert.Equal(aAgs.nLen, nMost);
    }
}
