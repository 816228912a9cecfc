using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program in this process as a new run of it would: the engine's scene, the game's
/// singletons and the mode the lobby sets are dropped, then Program.Boot builds the boot scene and
/// runs the first frame. Each test gets a save folder of its own unless it starts again on the same.
/// </summary>
static class GameRun
{
    public static string SaveDir { get; private set; }

    public static void Start(bool bKeepSave = false)
    {
        if (!bKeepSave || SaveDir == null)
        {
            SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        }
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", SaveDir);
        PlayerLoop.Reset();
        foreach (Type t in typeof(Program).Assembly.GetTypes())
        {
            for (Type b = t.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
                    b.GetField("m_aInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        PublicConst.m_eCurSceneType = default;
        PublicConst.m_aCurCopeScene = null;
        PublicConst.m_nCurCopeSceneIndex = 0;
        Program.Boot();
    }

    public static PlayerControl Hero => Singleton<PlayerManager>.Instance.PlayerControlCom;

    /// <summary>
    /// A new run, or one on the same save, that starts a battle of the mode from the lobby, its
    /// randomness seeded and the day's global event the given one (0 draws one).
    /// </summary>
    public static void StartBattle(string strMode = "Normal", int nGlobeEvent = 1, bool bKeepSave = false)
    {
        Start(bKeepSave);
        UnityEngine.Random.InitState(1);
        Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.nGlobeEventType = nGlobeEvent;
        Do("tap UIRoot/MenuParent/NewLobbyUI/BattlePage/" + strMode, "tap UIRoot/MenuParent/NewLobbyUI/BattlePage/StartButton", "wait 0.1");
    }

    /// <summary>The living fighters not on the hero's side.</summary>
    public static List<ControlBase> Foes() =>
        Singleton<PlayerManager>.Instance.GetAllControlBase().FindAll(c => null != c && !c.bDie && c.m_eCamp != Hero.m_eCamp);

    /// <summary>The hero hits until the fighter is dead; a hit may be dodged.</summary>
    public static void Kill(ControlBase a)
    {
        while (!a.bDie)
        {
            Hero.HurtCharacter(Hero.m_ltSkill[0].m_nSkillId, 1E+07f, a);
        }
    }

    /// <summary>Waits for the next wave and has the hero kill it.</summary>
    public static List<ControlBase> KillWave()
    {
        Do("wait 2.5");
        List<ControlBase> ltWave = Foes();
        ltWave.ForEach(Kill);
        return ltWave;
    }

    /// <summary>Runs host commands, one a line.</summary>
    public static void Do(params string[] arrLines)
    {
        foreach (string strLine in arrLines) PlayerLoop.Execute(strLine);
    }

    public static GameObject Active(string strPath)
    {
        GameObject g = PlayerLoop.FindPath(strPath);
        return g != null && g.activeInHierarchy ? g : null;
    }

    public static string Text(string strPath) => Active(strPath).GetComponent<UnityEngine.UI.Text>().text;
}
