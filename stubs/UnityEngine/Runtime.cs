// Stand-in for UnityEngine's runtime services and components that draw or sound nothing here: Time,
// Debug, Screen, Input, Application, Camera, Canvas, RectTransformUtility, renderers, the Animator,
// AudioSource, tilemaps and the inspector attributes.
using System;
using System.IO;

namespace UnityEngine
{
    /// <summary>Frames advance by a fixed 1/30 s, so that runs repeat.</summary>
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float unscaledDeltaTime => 1f / 30;
        public static float deltaTime => unscaledDeltaTime * timeScale;
        /// <summary>Scaled seconds since the start.</summary>
        public static float time { get; private set; }

        internal static void Advance() => time += deltaTime;
        internal static void Reset() { time = 0; timeScale = 1; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    /// <summary>There is no keyboard: the axes rest at zero.</summary>
    public static class Input
    {
        public static float GetAxis(string axisName) => 0;
    }

    public static class Application
    {
        /// <summary>The folder in GAME_SAVE_DIR, else save/ beside the binaries.</summary>
        public static string persistentDataPath =>
            Environment.GetEnvironmentVariable("GAME_SAVE_DIR") is string str && str != "" ? str : Path.Combine(AppContext.BaseDirectory, "save");
    }

    /// <summary>An orthographic camera mapping world units to screen pixels, the screen's height spanning twice orthographicSize.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float fPixelsPerUnit => Screen.height / (2 * orthographicSize);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x * fPixelsPerUnit + Screen.width / 2f, d.y * fPixelsPerUnit + Screen.height / 2f, d.z);
        }

        internal Vector3 ScreenToWorldPoint(Vector2 screen) => transform.position +
            new Vector3((screen.x - Screen.width / 2f) / fPixelsPerUnit, (screen.y - Screen.height / 2f) / fPixelsPerUnit, 0);
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    /// <summary>UI positions are screen pixels measured from the centre of the screen.</summary>
    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - new Vector2(Screen.width / 2f, Screen.height / 2f) - (Vector2)rect.position;
            return true;
        }

        /// <summary>With a camera, the world point under the screen point; without, the point in UI space.</summary>
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam != null ? cam.ScreenToWorldPoint(screenPoint) : (Vector3)(screenPoint - new Vector2(Screen.width / 2f, Screen.height / 2f));
            worldPoint.z = rect.position.z;
            return true;
        }
    }

    public class Renderer : Behaviour
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    /// <summary>Blank: nothing is drawn.</summary>
    public class Sprite : Object { }

    /// <summary>Blank: keeps no values, as nothing is drawn.</summary>
    public class Material : Object
    {
        public void SetColor(string name, Color value) { }
        public void SetFloat(string name, float value) { }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    /// <summary>No animation plays: parameters are taken and dropped.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public void SetBool(string name, bool value) { }
        public void SetFloat(string name, float value) { }
        public void SetTrigger(string name) { }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();
    }

    public struct AnimatorStateInfo { }
    public class Animation : Behaviour { }
    /// <summary>Assets, not components: GetComponent finds none.</summary>
    public class RuntimeAnimatorController : Object { }
    public class AnimatorOverrideController : RuntimeAnimatorController { }

    public class Grid : Behaviour { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class MultilineAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { public string menuName { get; set; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object { }

    /// <summary>Holds the cells its prefab lists in m_ltCell, each with one blank tile; nothing is drawn.</summary>
    public class Tilemap : Behaviour
    {
        public System.Collections.Generic.List<Vector3Int> m_ltCell = new System.Collections.Generic.List<Vector3Int>();
        static readonly TileBase s_aTile = new TileBase();
        public TileBase GetTile(Vector3Int position) => m_ltCell.Contains(position) ? s_aTile : null;
    }
}
