// Stand-in for UnityEngine's scene graph: Object (with its null semantics), GameObject, Component,
// Behaviour, MonoBehaviour, Transform and RectTransform. Hierarchy, tags, activation and the messages
// Awake/OnEnable/OnDisable/OnDestroy are sent here; the frame loop is in PlayerLoop.cs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_bDestroyed;
        string m_strName;

        /// <summary>A component answers with its GameObject's name.</summary>
        public string name
        {
            get => this is Component c ? c.gameObject.m_strName : m_strName;
            set { if (this is Component c) c.gameObject.m_strName = value; else m_strName = value; }
        }

        /// <summary>A destroyed object compares equal to null.</summary>
        public static bool operator ==(Object x, Object y) => IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object exists) => !IsNull(exists);
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_bDestroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        /// <summary>
        /// Unity also appends the type in brackets, as in "Cube (UnityEngine.GameObject)", while
        /// this stub returns the name alone.
        /// </summary>
        public override string ToString() => name;

        /// <summary>There is one scene here and the engine unloads nothing, so every object already survives.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>Destroyed at the end of the frame.</summary>
        public static void Destroy(Object obj) => PlayerLoop.Destroy(obj);

        public static T Instantiate<T>(T original) where T : Object => Prefab.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Prefab.Clone(original, parent);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_ltComponents = new List<Component>();
        internal bool m_bActiveSelf = true;
        /// <summary>A prefab template: outside the scene, it gets no messages.</summary>
        internal bool m_bAsset;

        /// <summary>
        /// This stub keeps any string. Unity throws when the tag set is not defined in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Unity accepts only layers 0 to 31 and reports an error otherwise, while this stub stores
        /// any int.
        /// </summary>
        public int layer { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        /// <summary>Like Unity, a RectTransform among the types replaces the Transform.</summary>
        public GameObject(string name, params Type[] components) : this(name, false, components) { }
        public GameObject() : this("New Game Object") { }

        internal GameObject(string name, bool bAsset, params Type[] components)
        {
            this.name = name;
            m_bAsset = bAsset;
            transform = (Transform)AddQuiet(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            if (!bAsset) PlayerLoop.m_ltRoots.Add(this);
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public bool activeInHierarchy =>
            m_bActiveSelf && !m_bDestroyed && (transform.parent == null ? !m_bAsset : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (m_bActiveSelf == value) return;
            ChangeActivation(this, () => m_bActiveSelf = value);
        }

        /// <summary>Runs a change, then sends OnEnable/OnDisable (and a first Awake) where it turned an object on or off.</summary>
        internal static void ChangeActivation(GameObject go, Action change)
        {
            var ltBefore = go.Subtree().Select(g => (g, g.activeInHierarchy)).ToList();
            change();
            foreach (var (g, bWas) in ltBefore)
            {
                if (g.activeInHierarchy == bWas) continue;
                foreach (Behaviour b in g.m_ltComponents.OfType<Behaviour>().ToArray())
                {
                    if (bWas) b.Deactivated(); else b.Activated();
                }
            }
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (Transform t in transform.m_ltChildren.ToArray())
                foreach (GameObject g in t.gameObject.Subtree()) yield return g;
        }

        internal Component AddQuiet(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.m_aGameObject = this;
            m_ltComponents.Add(c);
            return c;
        }

        public Component AddComponent(Type componentType)
        {
            Component c = AddQuiet(componentType);
            if (c is Behaviour b && activeInHierarchy) b.Activated();
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Any type may be asked for; one no component has gives null.</summary>
        public T GetComponent<T>()
        {
            foreach (Component c in m_ltComponents)
                if (c is T t && !c.m_bDestroyed) return t;
            return default;
        }

        internal Component GetComponent(Type t) => m_ltComponents.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.m_bDestroyed);

        /// <summary>Searches this object and its children, depth first, active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            foreach (GameObject g in Subtree())
            {
                if (!g.activeInHierarchy) continue;
                T t = g.GetComponent<T>();
                if (t != null) return t;
            }
            return default;
        }

        /// <summary>An active object by name, or by a path of names from a root.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/')) return PlayerLoop.FindPath(name) is GameObject g && g.activeInHierarchy ? g : null;
            return PlayerLoop.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            PlayerLoop.AllObjects().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject m_aGameObject;
        public GameObject gameObject => m_aGameObject;
        public Transform transform => m_aGameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_bEnabled = true;
        internal bool m_bAwoken, m_bStarted;

        public bool enabled
        {
            get => m_bEnabled;
            set
            {
                if (m_bEnabled == value) return;
                m_bEnabled = value;
                if (m_bAwoken && gameObject.activeInHierarchy) PlayerLoop.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool isActiveAndEnabled => m_bEnabled && !m_bDestroyed && gameObject.activeInHierarchy;

        internal void Activated()
        {
            if (!m_bAwoken)
            {
                m_bAwoken = true;
                PlayerLoop.Send(this, "Awake");
            }
            if (m_bEnabled) PlayerLoop.Send(this, "OnEnable");
        }

        internal void Deactivated()
        {
            if (m_bEnabled && m_bAwoken) PlayerLoop.Send(this, "OnDisable");
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the named method of this object, of any access, after the given seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => PlayerLoop.AddInvoke(this, methodName, time);
        public void CancelInvoke() => PlayerLoop.CancelInvoke(this, null);
        public void CancelInvoke(string methodName) => PlayerLoop.CancelInvoke(this, methodName);
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        [SerializeField] internal Vector3 m_vLocalPosition;
        [SerializeField] internal Quaternion m_qLocalRotation = Quaternion.identity;
        [SerializeField] internal Vector3 m_vLocalScale = Vector3.one;
        internal Transform m_aParent;
        internal readonly List<Transform> m_ltChildren = new List<Transform>();

        public Transform parent { get => m_aParent; set => SetParent(value); }
        public int childCount => m_ltChildren.Count;
        public Transform GetChild(int index) => m_ltChildren[index];

        public Vector3 localPosition { get => m_vLocalPosition; set => m_vLocalPosition = value; }
        public Quaternion localRotation { get => m_qLocalRotation; set => m_qLocalRotation = value; }
        public Vector3 localScale { get => m_vLocalScale; set => m_vLocalScale = value; }

        internal Vector3 lossyScale => m_aParent == null ? m_vLocalScale : Vector3.Scale(m_aParent.lossyScale, m_vLocalScale);

        public Vector3 position
        {
            get => m_aParent == null ? m_vLocalPosition : m_aParent.TransformPoint(m_vLocalPosition);
            set => m_vLocalPosition = m_aParent == null ? value : m_aParent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => m_aParent == null ? m_qLocalRotation : m_aParent.rotation * m_qLocalRotation;
            set => m_qLocalRotation = m_aParent == null ? value : Quaternion.Inverse(m_aParent.rotation) * value;
        }

        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.FromToRotation(Vector3.right, value);
        }

        internal Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        internal Vector3 InverseTransformPoint(Vector3 p) => Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);

        /// <summary>A zero scale maps to zero instead of dividing by it.</summary>
        static Vector3 Divide(Vector3 a, Vector3 s) =>
            new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Translate(Vector3 translation, Space relativeTo = Space.Self) =>
            position += relativeTo == Space.World ? translation : TransformDirection(translation);

        public void Rotate(Vector3 eulers) => m_qLocalRotation = m_qLocalRotation * Quaternion.Euler(eulers);

        /// <summary>A child by name, or by a path of names; inactive children are found too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string strName in n.Split('/'))
            {
                t = t.m_ltChildren.FirstOrDefault(c => c.name == strName);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 vPos = position, vScale = lossyScale;
            Quaternion qRot = rotation;
            GameObject.ChangeActivation(gameObject, () =>
            {
                if (m_aParent != null) m_aParent.m_ltChildren.Remove(this);
                else PlayerLoop.m_ltRoots.Remove(gameObject);
                m_aParent = p;
                if (p != null) p.m_ltChildren.Add(this);
                else if (!gameObject.m_bAsset) PlayerLoop.m_ltRoots.Add(gameObject);
            });
            if (!worldPositionStays) return;
            position = vPos;
            rotation = qRot;
            m_vLocalScale = p == null ? vScale : Divide(vScale, p.lossyScale);
        }
    }

    /// <summary>UI units are screen pixels, with the UI root at the centre of the screen.</summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Unity measures anchoredPosition from the anchors' reference point. Here it is the local
        /// x and y, with no anchors involved.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>
        /// Unity derives rect from the pivot and from anchors that may stretch over the parent.
        /// Here the rect is always centred and its size is sizeDelta, which matches Unity only for
        /// a centred pivot with both anchors at one point.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
