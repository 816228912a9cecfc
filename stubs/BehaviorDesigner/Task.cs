// Stand-in for the Behavior Designer runtime: tasks, their status, and the Sequence and Selector
// composites. Behavior.cs runs them.
using System.Collections.Generic;
using System.Linq;

namespace BehaviorDesigner.Runtime.Tasks
{
    /// <summary>What a task's update says.</summary>
    public enum TaskStatus { Failure, Success, Running }

    /// <summary>
    /// A node of a tree. OnAwake once when the tree starts; OnStart when the task begins to run;
    /// OnUpdate every tick while it runs; OnEnd when it finishes with Success or Failure;
    /// OnBehaviorComplete on every task when the whole tree finishes.
    /// </summary>
    public class Task
    {
        public Behavior Owner;
        internal readonly List<Task> m_ltChildren = new List<Task>();
        /// <summary>A lower-priority abort: while a later sibling runs, this task's leading conditionals are checked every tick.</summary>
        internal bool m_bAbortLower;
        bool m_bRunning;

        public virtual void OnAwake() { }
        public virtual void OnStart() { }
        public virtual TaskStatus OnUpdate() => TaskStatus.Success;
        public virtual void OnEnd() { }
        public virtual void OnBehaviorComplete() { }

        /// <summary>One tick: starts the task if it is not running, runs it, ends it unless it is still Running.</summary>
        internal TaskStatus Tick()
        {
            if (!m_bRunning)
            {
                m_bRunning = true;
                OnStart();
            }
            TaskStatus e = Run();
            if (e != TaskStatus.Running)
            {
                m_bRunning = false;
                OnEnd();
            }
            return e;
        }

        internal virtual TaskStatus Run() => OnUpdate();

        /// <summary>Ends the task, and the running ones below it, before its time.</summary>
        internal virtual void Abort()
        {
            foreach (Task child in m_ltChildren) child.Abort();
            if (!m_bRunning) return;
            m_bRunning = false;
            OnEnd();
        }

        /// <summary>Whether the conditionals this task starts with all succeed now; they are only updated.</summary>
        internal bool ConditionsPass()
        {
            List<Task> lt = m_ltChildren.TakeWhile(t => t is Conditional).ToList();
            return lt.Count > 0 && lt.All(t => t.OnUpdate() == TaskStatus.Success);
        }

        /// <summary>This task and those below it, parents first.</summary>
        internal IEnumerable<Task> Subtree()
        {
            yield return this;
            foreach (Task child in m_ltChildren)
                foreach (Task t in child.Subtree()) yield return t;
        }
    }

    public class Action : Task { }

    public class Conditional : Task { }

    /// <summary>Runs its one child and says what the child says.</summary>
    public class Decorator : Task
    {
        internal override TaskStatus Run() => m_ltChildren[0].Tick();
    }

    /// <summary>
    /// Runs its children in order, going on to the next in the same tick while each ends with the
    /// status that does not stop it; a Running child is taken up again on the next tick.
    /// </summary>
    public class Composite : Task
    {
        int m_nCurrent;

        internal override void Abort()
        {
            base.Abort();
            m_nCurrent = 0;
        }

        /// <summary>The child status that ends the composite with that status: Failure for a Sequence, Success for a Selector.</summary>
        internal virtual TaskStatus StopsOn => TaskStatus.Failure;

        internal override TaskStatus Run()
        {
            // A higher-priority child whose conditions now hold takes over from the running one.
            for (int i = 0; i < m_nCurrent && m_nCurrent < m_ltChildren.Count; i++)
            {
                if (m_ltChildren[i].m_bAbortLower && m_ltChildren[i].ConditionsPass())
                {
                    m_ltChildren[m_nCurrent].Abort();
                    m_nCurrent = i;
                }
            }
            for (; m_nCurrent < m_ltChildren.Count; m_nCurrent++)
            {
                TaskStatus e = m_ltChildren[m_nCurrent].Tick();
                if (e == TaskStatus.Running) return e;
                if (e == StopsOn)
                {
                    m_nCurrent = 0;
                    return e;
                }
            }
            m_nCurrent = 0;
            return StopsOn == TaskStatus.Failure ? TaskStatus.Success : TaskStatus.Failure;
        }
    }

    /// <summary>Succeeds when every child succeeds; fails at the first child that fails.</summary>
    public class Sequence : Composite { }

    /// <summary>Succeeds at the first child that succeeds; fails when every child fails.</summary>
    public class Selector : Composite
    {
        internal override TaskStatus StopsOn => TaskStatus.Success;
    }
}
