using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program in this process as a new run of it would: the engine's scene and the game's
/// singletons are dropped, then Program.Boot builds the boot scene and runs the first frame.
/// </summary>
static class GameRun
{
    public static void Start()
    {
        PlayerLoop.Reset();
        foreach (Type t in typeof(Program).Assembly.GetTypes())
        {
            for (Type b = t.BaseType; b != null; b = b.BaseType)
                if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(Singleton<>))
                    b.GetField("m_aInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        Program.Boot();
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
}
