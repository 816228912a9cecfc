// Stand-in for UnityEngine's assets: Resources, ScriptableObject, TextAsset, SpriteAtlas and
// Object.Instantiate. Assets are files under Resources/ beside the binaries, in the JSON formats that
// README describes; art is a blank placeholder named after what was asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;
using UnityEngine.U2D;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        /// <summary>
        /// A class name that matches no loaded type throws InvalidDataException here, through
        /// FindType, while Unity logs an error and returns null.
        /// </summary>
        public static ScriptableObject CreateInstance(string className) => CreateInstance(Prefab.FindType(className));

        internal static ScriptableObject CreateInstance(Type t)
        {
            var so = (ScriptableObject)Activator.CreateInstance(t, true);
            // The new instance is named after its type, unlike Unity, where an instance made this
            // way starts with an empty name.
            so.name = t.Name;
            return so;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static readonly string[] s_arrExtensions = { ".prefab", ".asset", ".json", ".txt" };
        static readonly Type[] s_arrPlaceholders = { typeof(Sprite), typeof(SpriteAtlas), typeof(Material) };
        static readonly Dictionary<string, Object> s_mapLoaded = new Dictionary<string, Object>();

        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>Every asset of the type in the folder at the path and below it, in path order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string strDir = Path.Combine(Root, path);
            if (!Directory.Exists(strDir)) return Load(path, typeof(T)) is T one ? new[] { one } : new T[0];
            return Directory.GetFiles(strDir, "*", SearchOption.AllDirectories)
                .Where(f => s_arrExtensions.Contains(Path.GetExtension(f))).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Path.ChangeExtension(Path.GetRelativePath(Root, f), null).Replace('\\', '/'))
                .Select(p => Load(p, typeof(T))).OfType<T>().ToArray();
        }

        internal static Object Load(string path, Type t)
        {
            string strKey = path + "|" + (s_arrPlaceholders.Contains(t) ? t.Name : "");
            if (s_mapLoaded.TryGetValue(strKey, out Object cached)) return t.IsInstanceOfType(cached) ? cached : null;
            string strFile = s_arrExtensions.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
            Object o = null;
            if (strFile != null) o = Prefab.LoadFile(strFile);
            else if (s_arrPlaceholders.Contains(t))
            {
                // Where no file exists, a Sprite, SpriteAtlas or Material request gives a blank
                // object named after the last segment of the path, and that object is cached like
                // a real asset. Unity returns null for a missing asset.
                o = (Object)Activator.CreateInstance(t);
                o.name = path.Substring(path.LastIndexOf('/') + 1);
            }
            s_mapLoaded[strKey] = o;
            return t.IsInstanceOfType(o) ? o : null;
        }

        internal static void Reset() => s_mapLoaded.Clear();
    }

    /// <summary>Reads prefab and asset files, and clones object trees for Instantiate.</summary>
    internal static class Prefab
    {
        static readonly Dictionary<string, Type> s_mapTypes = new Dictionary<string, Type>();
        static readonly Dictionary<Type, FieldInfo[]> s_mapSerialized = new Dictionary<Type, FieldInfo[]>();
        const BindingFlags AllInstance = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>A class by its name, in any loaded assembly.</summary>
        internal static Type FindType(string strName)
        {
            if (!s_mapTypes.TryGetValue(strName, out Type t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .FirstOrDefault(x => (x.FullName == strName || x.Name == strName) && typeof(Object).IsAssignableFrom(x));
                s_mapTypes[strName] = t ?? throw new InvalidDataException("no class named " + strName);
            }
            return t;
        }

        internal static Object LoadFile(string strFile)
        {
            string strName = Path.GetFileNameWithoutExtension(strFile);
            if (strFile.EndsWith(".json") || strFile.EndsWith(".txt"))
                return new TextAsset { name = strName, text = File.ReadAllText(strFile) };
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(strFile));
            JsonElement e = doc.RootElement;
            if (strFile.EndsWith(".asset"))
            {
                ScriptableObject so = ScriptableObject.CreateInstance(FindType(e.GetProperty("type").GetString()));
                so.name = strName;
                Populate(so, e, null);
                return so;
            }
            var ltFields = new List<(object, JsonElement)>();
            GameObject go = Build(e, null, ltFields);
            go.name = strName;
            foreach (var (c, json) in ltFields) Populate(c, json, go);
            return go;
        }

        /// <summary>The tree first, so that the fields filled after it can point anywhere inside it.</summary>
        static GameObject Build(JsonElement e, Transform parent, List<(object, JsonElement)> ltFields)
        {
            JsonElement[] arrComponents = e.TryGetProperty("components", out JsonElement cs) ? cs.EnumerateArray().ToArray() : new JsonElement[0];
            Type[] arrTypes = arrComponents.Select(c => FindType(c.GetProperty("type").GetString())).ToArray();
            var go = new GameObject(e.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject", true,
                arrTypes.Contains(typeof(RectTransform)) ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (e.TryGetProperty("layer", out JsonElement layer)) go.layer = layer.GetInt32();
            if (e.TryGetProperty("active", out JsonElement active)) go.m_bActiveSelf = active.GetBoolean();
            for (int i = 0; i < arrTypes.Length; i++)
                ltFields.Add((typeof(Transform).IsAssignableFrom(arrTypes[i]) ? go.transform : go.AddQuiet(arrTypes[i]), arrComponents[i]));
            if (parent != null) Attach(go, parent);
            if (e.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, ltFields);
            return go;
        }

        static void Attach(GameObject go, Transform parent)
        {
            go.transform.m_aParent = parent;
            parent.m_ltChildren.Add(go.transform);
        }

        internal static void Populate(object target, JsonElement e, GameObject root)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "type") continue;
                MemberInfo m = null;
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                    m = (MemberInfo)t.GetField(p.Name, AllInstance) ?? t.GetProperty(p.Name, AllInstance);
                if (m is FieldInfo f) f.SetValue(target, Convert(p.Value, f.FieldType, root));
                else if (m is PropertyInfo pi && pi.CanWrite) pi.SetValue(target, Convert(p.Value, pi.PropertyType, root));
                else throw new InvalidDataException(target.GetType().Name + " has no field " + p.Name);
            }
        }

        static object Convert(JsonElement e, Type t, GameObject root)
        {
            if (e.ValueKind == JsonValueKind.Null) return null;
            if (t == typeof(string)) return e.GetString();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsPrimitive) return System.Convert.ChangeType(e.GetDouble(), t);
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector3Int) || t == typeof(Color))
            {
                float[] v = e.EnumerateArray().Select(x => (float)x.GetDouble()).Concat(new[] { 0f, 0f, 1f }).ToArray();
                if (t == typeof(Vector2)) return new Vector2(v[0], v[1]);
                if (t == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
                if (t == typeof(Vector3Int)) return new Vector3Int((int)v[0], (int)v[1], (int)v[2]);
                return new Color(v[0], v[1], v[2], e.GetArrayLength() > 3 ? v[3] : 1);
            }
            if (typeof(Object).IsAssignableFrom(t)) return Reference(e.GetString(), t, root);
            if (typeof(UnityEventBase).IsAssignableFrom(t))
            {
                var ev = (UnityEventBase)Activator.CreateInstance(t, true);
                foreach (JsonElement call in e.EnumerateArray())
                {
                    string[] arrMethod = call.GetProperty("method").GetString().Split('.');
                    ev.m_ltCalls.Add(new PersistentCall
                    {
                        target = Reference(call.GetProperty("target").GetString(), FindType(arrMethod[0]), root),
                        method = arrMethod[1],
                        arg = call.TryGetProperty("arg", out JsonElement arg) ? arg.ToString() : null,
                    });
                }
                return ev;
            }
            if (t.IsArray)
            {
                JsonElement[] arr = e.EnumerateArray().ToArray();
                Array a = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) a.SetValue(Convert(arr[i], t.GetElementType(), root), i);
                return a;
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement x in e.EnumerateArray()) list.Add(Convert(x, t.GetGenericArguments()[0], root));
                return list;
            }
            object o = Activator.CreateInstance(t, true);
            Populate(o, e, root);
            return o;
        }

        /// <summary>A path inside the prefab ("" is its root), else a resource path.</summary>
        static Object Reference(string strPath, Type t, GameObject root)
        {
            bool bInScene = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
            Transform tr = root == null || !bInScene ? null : strPath == "" ? root.transform : root.transform.Find(strPath);
            Object o = tr != null ? tr.gameObject : Resources.Load(strPath, bInScene ? typeof(GameObject) : t);
            if (o is GameObject go && t != typeof(GameObject)) o = go.GetComponent(t);
            return o ?? throw new InvalidDataException($"no {t.Name} at {strPath}");
        }

        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(src, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
            GameObject.ChangeActivation(copy, () =>
            {
                foreach (GameObject g in copy.Subtree()) g.m_bAsset = false;
                if (parent != null) Attach(copy, parent);
                else PlayerLoop.m_ltRoots.Add(copy);
            });
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true, src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            { tag = src.tag, layer = src.layer, m_bActiveSelf = src.m_bActiveSelf };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.m_ltComponents.Skip(1)) map[c] = go.AddQuiet(c.GetType());
            foreach (Transform t in src.transform.m_ltChildren) Attach(CloneTree(t.gameObject, map), go.transform);
            return go;
        }

        /// <summary>Copies what Unity serializes: public or [SerializeField] fields of serializable types.</summary>
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            Type type = from.GetType();
            if (!s_mapSerialized.TryGetValue(type, out FieldInfo[] arr))
            {
                var lt = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                    lt.AddRange(t.GetFields(AllInstance).Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly &&
                        (f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType)));
                s_mapSerialized[type] = arr = lt.ToArray();
            }
            foreach (FieldInfo f in arr) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool IsSerializable(Type t)
        {
            if (t.IsArray) return IsSerializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) ? IsSerializable(t.GetGenericArguments()[0]) : typeof(UnityEventBase).IsAssignableFrom(t);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == "UnityEngine") || (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return v;
                case Array a:
                    Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                    return copy;
                case IList list:
                    var lt = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in list) lt.Add(CopyValue(x, map));
                    return lt;
            }
            if (v.GetType().IsValueType) return v;
            object o2 = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, o2, map);
            return o2;
        }
    }
}

namespace UnityEngine.U2D
{
    /// <summary>Hands out a blank sprite for any name.</summary>
    public class SpriteAtlas : Object
    {
        /// <summary>
        /// Every call returns a new blank sprite under the given name and never null, unlike Unity,
        /// whose atlas returns null for a name it does not hold.
        /// </summary>
        public Sprite GetSprite(string name) => new Sprite { name = name };
    }
}
