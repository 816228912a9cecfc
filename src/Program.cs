using System;
using UnityEngine;

/// <summary>
/// The start, as the player starts the first scene: it builds the boot scene's objects, adds the
/// lobby scene logic, runs the first frame and then runs frames on host commands from standard
/// input until quit or the end of the input.
/// </summary>
public class Program
{
    public static void Main(string[] args)
    {
        Boot();
        PlayerLoop.Run(Console.In);
    }

    public static void Boot()
    {
        GameObject aCamera = new GameObject("Main Camera", typeof(Camera));
        aCamera.tag = PublicConst.MAIN_CAMERA;
        GameObject aUIRoot = new GameObject("UIRoot", typeof(RectTransform), typeof(Canvas));
        aUIRoot.tag = PublicConst.TAG_UIROOT;
        aUIRoot.GetComponent<Canvas>().worldCamera = aCamera.GetComponent<Camera>();
        foreach (string strName in new[] { "HUDParent", "MenuParent", "PopUIParent", "MsgBoxParent", "LowLoading", "LoadingParent", "TopParent" })
        {
            new GameObject(strName, typeof(RectTransform)).transform.SetParent(aUIRoot.transform, false);
        }
        new GameObject("Hide").tag = PublicConst.TAG_UIHIDEROOT;
        new GameObject("Spawn");
        new GameObject("SceneLogic").AddComponent<LobbySceneLogic>();
        PlayerLoop.Step();
    }
}
