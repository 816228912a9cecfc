// Stand-in for the Unity player: the scene's root objects, the frame loop (Start, FixedUpdate,
// collisions, Update, Invoke, LateUpdate, end-of-frame Destroy) at a fixed step, and the host commands that stand
// in for the touch screen and the display (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> m_ltRoots = new List<GameObject>();
        static readonly List<(MonoBehaviour b, string strMethod, float fAt)> s_ltInvokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Object> s_ltToDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> s_mapMethods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> AllObjects() => m_ltRoots.ToArray().SelectMany(g => g.Subtree());

        static List<Behaviour> ActiveBehaviours() =>
            AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.m_ltComponents.OfType<Behaviour>()).ToList();

        /// <summary>One frame of Time.unscaledDeltaTime.</summary>
        public static void Step()
        {
            Time.Advance();
            StartPending();
            foreach (Behaviour b in ActiveBehaviours())
                if (b.m_bStarted && b.isActiveAndEnabled) Send(b, "FixedUpdate");
            Physics2D.Step();
            foreach (Behaviour b in ActiveBehaviours())
                if (b.m_bStarted && b.isActiveAndEnabled) Send(b, "Update");
            foreach (var inv in s_ltInvokes.Where(i => i.fAt <= Time.time).ToList())
            {
                s_ltInvokes.Remove(inv);
                if (inv.b != null) Send(inv.b, inv.strMethod);
            }
            foreach (Behaviour b in ActiveBehaviours())
                if (b.m_bStarted && b.isActiveAndEnabled) Send(b, "LateUpdate");
            foreach (Object o in s_ltToDestroy.ToList()) DestroyNow(o);
            s_ltToDestroy.Clear();
            StartPending();
        }

        /// <summary>
        /// Sends Start to active behaviours that have not had it, again for those their Start made,
        /// so that what a frame or a touch created has started before the next touch or display.
        /// </summary>
        static void StartPending()
        {
            List<Behaviour> lt;
            while ((lt = ActiveBehaviours().Where(b => !b.m_bStarted && b.isActiveAndEnabled).ToList()).Count > 0)
            {
                foreach (Behaviour b in lt)
                {
                    b.m_bStarted = true;
                    Send(b, "Start");
                }
            }
        }

        /// <summary>A method declared on the class or, failing that, a base class, of any access; null if none.</summary>
        internal static MethodInfo FindMethod(Type type, string strMethod)
        {
            if (!s_mapMethods.TryGetValue((type, strMethod), out MethodInfo mi))
            {
                for (Type t = type; t != null && mi == null; t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == strMethod);
                s_mapMethods[(type, strMethod)] = mi;
            }
            return mi;
        }

        /// <summary>Calls a message method of the object's class or a base class, of any access.</summary>
        internal static void Send(Component c, string strMethod, params object[] args)
        {
            MethodInfo mi = FindMethod(c.GetType(), strMethod);
            if (mi == null || mi.GetParameters().Length != args.Length) return;
            try { mi.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogError(e); }
        }

        internal static void AddInvoke(MonoBehaviour b, string strMethod, float fTime) => s_ltInvokes.Add((b, strMethod, Time.time + fTime));
        internal static void CancelInvoke(MonoBehaviour b, string strMethod) =>
            s_ltInvokes.RemoveAll(i => ReferenceEquals(i.b, b) && (strMethod == null || i.strMethod == strMethod));

        internal static void Destroy(Object obj)
        {
            if (obj != null && !s_ltToDestroy.Contains(obj)) s_ltToDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            var ltGone = go != null ? go.Subtree().SelectMany(g => g.m_ltComponents).ToList() : new List<Component> { (Component)obj };
            foreach (Behaviour b in ltGone.OfType<Behaviour>())
            {
                if (b.isActiveAndEnabled && b.m_bAwoken) Send(b, "OnDisable");
                if (b.m_bAwoken) Send(b, "OnDestroy");
            }
            foreach (Component c in ltGone) c.m_bDestroyed = true;
            if (go == null)
            {
                ((Component)obj).gameObject.m_ltComponents.Remove((Component)obj);
                return;
            }
            foreach (GameObject g in go.Subtree()) g.m_bDestroyed = true;
            if (go.transform.m_aParent != null) go.transform.m_aParent.m_ltChildren.Remove(go.transform);
            m_ltRoots.Remove(go);
        }

        /// <summary>Drops the whole scene, pending calls, time and loaded assets, as a new start of the player would.</summary>
        public static void Reset()
        {
            foreach (GameObject g in AllObjects().ToList())
            {
                g.m_bDestroyed = true;
                foreach (Component c in g.m_ltComponents) c.m_bDestroyed = true;
            }
            m_ltRoots.Clear();
            s_ltInvokes.Clear();
            s_ltToDestroy.Clear();
            Time.Reset();
            Physics2D.Reset();
            Resources.Reset();
        }

        /// <summary>
        /// An object by a path of names from a root object. Where names repeat, an active object is
        /// taken before an inactive one.
        /// </summary>
        public static GameObject FindPath(string strPath)
        {
            IEnumerable<GameObject> ltLevel = m_ltRoots;
            GameObject found = null;
            foreach (string strName in strPath.Split('/'))
            {
                var ltNamed = ltLevel.Where(g => g.name == strName).ToList();
                found = ltNamed.FirstOrDefault(g => g.activeInHierarchy) ?? ltNamed.FirstOrDefault();
                if (found == null) return null;
                ltLevel = found.transform.m_ltChildren.Select(t => t.gameObject);
            }
            return found;
        }

        /// <summary>Runs host commands, one a line, until quit or the end of the input.</summary>
        public static void Run(TextReader input)
        {
            string strLine;
            while ((strLine = input.ReadLine()) != null && Execute(strLine)) { }
        }

        /// <summary>Runs one host command; false once it is quit.</summary>
        public static bool Execute(string strLine)
        {
            string[] args = strLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (args.Length == 0 || args[0].StartsWith("#")) return true;
            try
            {
                switch (args[0])
                {
                    case "quit":
                        return false;
                    case "wait":
                        int nFrames = (int)Math.Round(float.Parse(args[1], CultureInfo.InvariantCulture) / Time.unscaledDeltaTime);
                        for (int i = 0; i < nFrames; i++) Step();
                        break;
                    case "show":
                        if (args.Length == 1) foreach (GameObject g in m_ltRoots.ToArray()) Show(g, 0);
                        else Show(Target(args[1]), 0);
                        break;
                    case "tap":
                        Tap(Target(args[1]));
                        StartPending();
                        break;
                    case "move":
                        Target(args[1]).GetComponent<ETCJoystick>().Push(new Vector2(
                            float.Parse(args[2], CultureInfo.InvariantCulture), float.Parse(args[3], CultureInfo.InvariantCulture)));
                        break;
                    case "release":
                        Target(args[1]).GetComponent<ETCJoystick>().Release();
                        StartPending();
                        break;
                    default:
                        Console.Error.WriteLine("unknown command: " + strLine);
                        break;
                }
            }
            catch (Exception e)
            {
                // As the player logs a fault in a handler and goes on; a wrong path or number is
                // told in a line.
                Console.Error.WriteLine($"command '{strLine}' failed: " + (e is ArgumentException || e is FormatException ? e.Message : e.ToString()));
            }
            return true;
        }

        static GameObject Target(string strPath)
        {
            GameObject g = FindPath(strPath);
            if (g == null || !g.activeInHierarchy) throw new ArgumentException("no active object at " + strPath);
            return g;
        }

        static void Tap(GameObject g)
        {
            if (g.GetComponent<Button>() is Button button) button.onClick.Invoke();
            else if (g.GetComponent<Toggle>() is Toggle toggle) toggle.Tap();
            else if (g.GetComponent<ETCButton>() is ETCButton etc) etc.Tap();
            else throw new ArgumentException(g.name + " has no Button, Toggle or ETCButton");
        }

        static void Show(GameObject g, int nDepth)
        {
            if (!g.activeInHierarchy) return;
            string str = new string(' ', nDepth * 2) + g.name;
            if (g.GetComponent<Text>() is Text text) str += " \"" + text.text + "\"";
            if (g.GetComponent<Image>() is Image image && image.sprite != null) str += " [" + image.sprite.name + "]";
            if (g.GetComponent<Slider>() is Slider slider) str += " value=" + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
            if (g.GetComponent<Toggle>() is Toggle toggle) str += toggle.isOn ? " on" : " off";
            if (!(g.transform is RectTransform)) str += " at " + ((Vector2)g.transform.position).ToString();
            Console.WriteLine(str);
            foreach (Transform t in g.transform.m_ltChildren.ToArray()) Show(t.gameObject, nDepth + 1);
        }
    }
}
