// Stand-in for the Behavior Designer runtime: the Behavior component, which builds its tree from the
// description in its serialized field `root` and ticks it every frame, and that description's format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    /// <summary>
    /// A task of the tree, as a prefab describes it: the task's class name, values for its fields and
    /// its children (for a Composite, or the one child of a Decorator).
    /// </summary>
    [Serializable]
    public class TaskNode
    {
        public string task;
        public List<TaskField> fields = new List<TaskField>();
        public List<TaskNode> children = new List<TaskNode>();
        /// <summary>While a later sibling runs, this task's leading conditionals are checked each tick and take over when they hold.</summary>
        public bool abortLowerPriority;
    }

    /// <summary>
    /// A value for a task's field. `value` is text: a number, true/false, an enum name or "x,y" (or "[x, y]") for
    /// a Vector2. A field of a SharedVariable type may instead, or as well, name a tree `variable`: every
    /// field naming it holds the same variable, and a value given with it sets the variable.
    /// </summary>
    [Serializable]
    public class TaskField
    {
        public string name;
        public string value;
        public string variable;
    }

    public class Behavior : MonoBehaviour
    {
        const BindingFlags AllInstance = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<string, Type> s_mapTaskTypes = new Dictionary<string, Type>();

        /// <summary>The tree's root task, as the prefab describes it.</summary>
        public TaskNode root;

        Task m_aRoot;
        readonly Dictionary<string, SharedVariable> m_mapVariables = new Dictionary<string, SharedVariable>();
        readonly Dictionary<string, System.Action> m_mapEvents = new Dictionary<string, System.Action>();

        protected virtual bool CanStart => true;

        /// <summary>
        /// Builds the tree and calls OnAwake on its tasks; from the next Update on it runs. Does
        /// nothing once the tree is built, so the player loop's Start message and a call may both come.
        /// </summary>
        public void Start()
        {
            if (m_aRoot != null || root == null || !CanStart) return;
            m_aRoot = Build(root);
            foreach (Task t in m_aRoot.Subtree()) t.OnAwake();
        }

        /// <summary>
        /// One tick from the root down to the running task. When the root finishes, every task gets
        /// OnBehaviorComplete and the next tick starts the tree over.
        /// </summary>
        void Update()
        {
            if (m_aRoot != null && m_aRoot.Tick() != TaskStatus.Running)
                foreach (Task t in m_aRoot.Subtree()) t.OnBehaviorComplete();
        }

        public void RegisterEvent(string name, System.Action handler)
        {
            m_mapEvents.TryGetValue(name, out System.Action a);
            m_mapEvents[name] = a + handler;
        }

        /// <summary>The tree variable of the name, made of the type when it is new.</summary>
        internal SharedVariable Variable(string name, Type type)
        {
            if (!m_mapVariables.TryGetValue(name, out SharedVariable v)) m_mapVariables[name] = v = (SharedVariable)Activator.CreateInstance(type);
            if (!type.IsInstanceOfType(v)) throw new InvalidDataException($"tree variable {name} is a {v.GetType().Name}, not a {type.Name}");
            return v;
        }

        Task Build(TaskNode node)
        {
            Type type = TaskType(node.task);
            var task = (Task)Activator.CreateInstance(type);
            task.Owner = this;
            task.m_bAbortLower = node.abortLowerPriority;
            foreach (TaskField f in node.fields ?? new List<TaskField>()) Set(task, f);
            // A shared field that names no variable and has no initial value gets one of its own.
            foreach (FieldInfo fi in Fields(type).Where(x => typeof(SharedVariable).IsAssignableFrom(x.FieldType) && x.GetValue(task) == null))
                fi.SetValue(task, Activator.CreateInstance(fi.FieldType));
            foreach (TaskNode child in node.children ?? new List<TaskNode>()) task.m_ltChildren.Add(Build(child));
            int n = task.m_ltChildren.Count;
            if (task is Decorator ? n != 1 : n > 0 && !(task is Composite))
                throw new InvalidDataException($"{node.task} cannot have {n} children");
            return task;
        }

        void Set(Task task, TaskField f)
        {
            FieldInfo fi = Fields(task.GetType()).FirstOrDefault(x => x.Name == f.name)
                ?? throw new InvalidDataException(task.GetType().Name + " has no field " + f.name);
            if (!typeof(SharedVariable).IsAssignableFrom(fi.FieldType))
            {
                if (f.variable != null) throw new InvalidDataException($"{task.GetType().Name}.{f.name} is not a shared variable");
                fi.SetValue(task, Parse(f.value, fi.FieldType));
                return;
            }
            SharedVariable v = f.variable != null ? Variable(f.variable, fi.FieldType)
                : (SharedVariable)fi.GetValue(task) ?? (SharedVariable)Activator.CreateInstance(fi.FieldType);
            if (f.value != null) v.SetValue(Parse(f.value, v.ValueType));
            fi.SetValue(task, v);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Task); t = t.BaseType)
                foreach (FieldInfo fi in t.GetFields(AllInstance)) yield return fi;
        }

        static object Parse(string s, Type t)
        {
            if (t == typeof(string)) return s;
            if (t == typeof(bool)) return bool.Parse(s);
            if (t.IsEnum) return Enum.Parse(t, s);
            if (t.IsPrimitive) return Convert.ChangeType(double.Parse(s, CultureInfo.InvariantCulture), t);
            if (t == typeof(Vector2))
            {
                float[] v = s.Trim('[', ']').Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                return new Vector2(v[0], v[1]);
            }
            throw new InvalidDataException("a " + t.Name + " cannot be written as a value");
        }

        /// <summary>A Task class by its full or plain name, in any loaded assembly.</summary>
        static Type TaskType(string name)
        {
            if (!s_mapTaskTypes.TryGetValue(name, out Type t))
            {
                Type[] arr = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .Where(x => typeof(Task).IsAssignableFrom(x) && !x.IsAbstract).ToArray();
                t = arr.FirstOrDefault(x => x.FullName == name) ?? arr.FirstOrDefault(x => x.Name == name);
                s_mapTaskTypes[name] = t ?? throw new InvalidDataException("no task class named " + name);
            }
            return t;
        }
    }
}
