/*
 * Drives whole battles through GameRun: each test boots a fresh run with its own save folder,
 * seeds randomness and taps into a normal level. It then steps simulated time with wait commands
 * and reads the scene's objects and the hero's data. Tests reach into fighters' positions and
 * attributes to set up cases the waves alone would not give, such as an enemy at a fixed offset or
 * the hero left at 1 HP. Waits of 2.5 s come before Foes is read, the same gap KillWave uses
 * before it takes a wave.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// A normal level started from the lobby: the HUD and the hero, moving, the attack button, the
/// waves, the victory and the death, and back to the lobby.
/// </summary>
public class BattleTests
{
    /// <summary>
    /// Root path of the battle HUD; tests append child paths to it. GameRun.Active returns null for
    /// it once the HUD is inactive, which is how the return to the lobby is checked.
    /// </summary>
    const string Hud = "UIRoot/HUDParent/MainUI";

    /// <summary>The commands of the kind that the battle sends from now on.</summary>
    static List<IEngineCommandData> Listen(CommandType eType)
    {
        List<IEngineCommandData> lt = new List<IEngineCommandData>();
        // The listener is the list's own Add, so every command of this type triggered after the
        // call is appended in order. Commands sent before registering are not seen, so call this
        // before the steps that cause them.
        Singleton<CommandManager>.Instance.VAddListener(lt.Add, eType);
        return lt;
    }

    [Fact]
    public void StartShowsTheHudAndTheHeroAndRestGoesBack()
    {
        GameRun.StartBattle();
        // Active returns null for an object that is missing or inactive, so this passes whether
        // the lobby was hidden or removed.
        Assert.Null(GameRun.Active("UIRoot/MenuParent/NewLobbyUI"));
        Assert.Equal("600/600", GameRun.Text(Hud + "/PlayerHP/Text"));
        // The cast to Vector2 drops z, so only the spawn point's x and y are compared.
        Assert.Equal(new Vector2(3, 7.5f), (Vector2)GameRun.Active("Spawn/Hero1").transform.position);
        Assert.Equal("第1关", GameRun.Text(Hud + "/bgNormal/Layer"));

        GameRun.Do("tap " + Hud + "/RestButton", "wait 0.1");
        Assert.NotNull(GameRun.Active("UIRoot/MenuParent/NewLobbyUI"));
        Assert.Null(GameRun.Active(Hud));
        Assert.Null(GameRun.Active("Spawn/Hero1"));
    }

    [Fact]
    public void TheMoveJoystickMovesTheHero()
    {
        GameRun.StartBattle();
        GameRun.Do("move " + Hud + "/MoveJoystick 1 0", "wait 0.5", "release " + Hud + "/MoveJoystick");
        Vector2 vPos = GameRun.Hero.GetPos();
        // Precision 1 compares to one decimal place. The expected x is the spawn x of 3 plus speed
        // times the 0.5 s the stick was held; a speed of 4 gives 5.0. Since the stick pushed only
        // along x, y must stay at 7.5.
        Assert.Equal(3 + GameRun.Hero.m_aPlayerData.CurMoveSpeed * 0.5f, vPos.x, 1);
        Assert.Equal(7.5f, vPos.y, 3);

        // Another half second after the release must leave the position unchanged, so the hero
        // does not drift once input stops.
        GameRun.Do("wait 0.5");
        Assert.Equal(vPos, GameRun.Hero.GetPos());
    }

    [Fact]
    public void TheAttackButtonsSkillHurtsAnEnemyInRange()
    {
        GameRun.StartBattle();
        // Gives the first wave time to appear so Foes has an enemy to take.
        GameRun.Do("wait 2.5");
        ControlBase aEnemy = GameRun.Foes()[0];
        // Out of the hero's view, so the auto attack stays quiet, and strong enough to live.
        aEnemy.SetPos(GameRun.Hero.GetPos() + new Vector2(4.5f, 0));
        // Max HP is raised before current HP so the 1000 fits. The enemy then survives the hit,
        // and the bar shows a ratio below 1.
        aEnemy.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxHP] = 1000;
        aEnemy.m_aPlayerData.CurHP = 1000;
        GameRun.Do("tap " + Hud + "/Skills/AttackButton/Button", "wait 0.4");

        Assert.True(aEnemy.m_aPlayerData.CurHP < aEnemy.m_aPlayerData.CurMaxHP);
        MonsterHP aBar = GameRun.Active(Hud + "/MonsterHPParent").GetComponentInChildren<MonsterHP>();
        Assert.Equal(aEnemy.nID, aBar.nID);
        // The bar must belong to this enemy, and its slider value must match the ratio of current
        // to max HP to three places.
        Assert.Equal(aEnemy.m_aPlayerData.CurHP / aEnemy.m_aPlayerData.CurMaxHP, aBar.m_aHP.value, 3);
        Assert.NotNull(GameRun.Active(Hud + "/HurtFont/HurtFontPre"));
    }

    [Fact]
    public void AHeroLeftIdleAmongEnemiesDiesAndTheDefeatShows()
    {
        GameRun.StartBattle();
        // Registered before the hero is put at risk, so the single death command is caught.
        List<IEngineCommandData> ltDie = Listen(CommandType.CmdType_PlayerDie);
        GameRun.Do("wait 2.5");
        foreach (ControlBase a in GameRun.Foes())
        {
            a.SetPos(GameRun.Hero.GetPos() + new Vector2(2, 0));
        }
        // With no regeneration and 1 HP left, one enemy hit during the 12 s wait is enough to kill
        // the hero.
        GameRun.Hero.m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.E_RevertHP] = 0;
        GameRun.Hero.m_aPlayerData.CurHP = 1;
        GameRun.Do("wait 12");

        Assert.True(GameRun.Hero.bDie);
        Assert.Equal("0/600", GameRun.Text(Hud + "/PlayerHP/Text"));
        // Assert.Single fails if the death command came zero times or several times, and its nID
        // must be the hero's.
        Assert.Equal(GameRun.Hero.nID, ((Cmd_PlayerDie)Assert.Single(ltDie)).nID);
        Assert.Equal(StringData.shibai_1, GameRun.Text("UIRoot/MenuParent/EndUI/Result/Victory/Text"));
    }

    [Fact]
    public void AnEnemyWithEnemyAIComWalksFromFarOffToAnIdleHero()
    {
        GameRun.StartBattle();
        GameRun.Do("wait 2.5");
        // Find yields null when no foe carries EnemyAICom, which would make the next line throw.
        ControlBase aWalker = GameRun.Foes().Find(a => a.GetComponent<EnemyAICom>() != null);
        aWalker.SetPos(GameRun.Hero.GetPos() + new Vector2(12, 0));
        GameRun.Do("wait 5");
        // Starting 12 units away, the enemy must close to within its own view distance of the hero
        // in 5 s.
        Assert.True(Vector2.Distance(aWalker.GetPos(), GameRun.Hero.GetPos()) <= aWalker.fViewDis);
    }

    [Fact]
    public void ClearingAWaveBringsTheNextWave()
    {
        GameRun.StartBattle();
        // KillWave waits 2.5 s, takes the living foes, kills each and returns them, so their types
        // can still be read after death.
        List<ControlBase> ltFirst = GameRun.KillWave();
        GameRun.Do("wait 0.5");
        Assert.Equal(new[] { 0, 0 }, ltFirst.ConvertAll(a => ((EnemyControl)a).nEnemyType));

        GameRun.Do("wait 2.5");
        List<ControlBase> ltSecond = GameRun.Foes();
        // The second wave holds a type-0 and a type-1 enemy in that order; index 1 below relies on
        // the order Foes returns.
        Assert.Equal(new[] { 0, 1 }, ltSecond.ConvertAll(a => ((EnemyControl)a).nEnemyType));
        // The cope scene's values for an elite replace the prefab's.
        Assert.Equal(250, ltSecond[1].m_aPlayerData.CurMaxHP);
    }
}
