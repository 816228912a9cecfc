// Stand-in for Unity's 2D physics as the game meets it: box and circle colliders on active objects;
// each frame, pairs that begin to overlap get OnCollisionEnter2D and pairs that stop get
// OnCollisionExit2D. Nothing is pushed apart; the game moves its objects itself.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    /// <summary>Marks the body a child's colliders belong to: their collision messages reach it too.</summary>
    public class Rigidbody2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct ContactPoint2D
    {
        /// <summary>Points from the other collider toward this one.</summary>
        public Vector2 normal { get; internal set; }
    }

    public class Collision2D
    {
        /// <summary>The other collider.</summary>
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
        public ContactPoint2D[] contacts { get; internal set; }
    }

    internal static class Physics2D
    {
        static Dictionary<(Collider2D, Collider2D), Vector2> s_mapTouching = new Dictionary<(Collider2D, Collider2D), Vector2>();

        internal static void Reset() => s_mapTouching.Clear();

        internal static void Step()
        {
            Collider2D[] arr = PlayerLoop.AllObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_ltComponents.OfType<Collider2D>()).Where(c => c.enabled).ToArray();
            var mapNow = new Dictionary<(Collider2D, Collider2D), Vector2>();
            // Unity reports collisions only where at least one of the two colliders has a
            // Rigidbody2D. This stub pairs any two enabled colliders on different objects, with or
            // without a body.
            for (int i = 0; i < arr.Length; i++)
                for (int j = i + 1; j < arr.Length; j++)
                    if (arr[i].gameObject != arr[j].gameObject && Overlap(arr[i], arr[j], out Vector2 n)) mapNow[(arr[i], arr[j])] = n;
            var mapBefore = s_mapTouching;
            s_mapTouching = mapNow;
            foreach (var pair in mapNow.Where(p => !mapBefore.ContainsKey(p.Key)).ToList()) Tell(pair.Key, pair.Value, "OnCollisionEnter2D");
            foreach (var pair in mapBefore.Where(p => !mapNow.ContainsKey(p.Key)).ToList()) Tell(pair.Key, pair.Value, "OnCollisionExit2D");
        }

        static void Tell((Collider2D a, Collider2D b) pair, Vector2 n, string strMessage)
        {
            Send(pair.a, pair.b, n, strMessage);
            Send(pair.b, pair.a, -n, strMessage);
        }

        static void Send(Collider2D self, Collider2D other, Vector2 n, string strMessage)
        {
            // Unity, with Physics2D.callbacksOnDisable on by default, sends the exit message when
            // a collider is destroyed. Here a pair ended by destruction tells neither side,
            // because the destroyed collider compares equal to null.
            if (self == null || other == null) return;
            var collision = new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { normal = n } } };
            foreach (MonoBehaviour b in self.gameObject.m_ltComponents.OfType<MonoBehaviour>().ToArray())
                PlayerLoop.Send(b, strMessage, collision);
            // A collider on a child of a body also tells the body.
            Transform aBody = self.transform.parent;
            while (aBody != null && aBody.GetComponent<Rigidbody2D>() == null) aBody = aBody.parent;
            if (aBody != null && self.GetComponent<Rigidbody2D>() == null)
                foreach (MonoBehaviour b in aBody.gameObject.m_ltComponents.OfType<MonoBehaviour>().ToArray())
                    PlayerLoop.Send(b, strMessage, collision);
        }

        /// <summary>n is the normal from b toward a.</summary>
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 n)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector2 d = Center(a) - Center(b);
                n = d.magnitude > 1E-05f ? d.normalized : Vector2.right;
                return d.magnitude < Radius(ca) + Radius(cb);
            }
            if (a is CircleCollider2D c1 && b is BoxCollider2D b1) return CircleBox(c1, b1, out n);
            if (a is BoxCollider2D b2 && b is CircleCollider2D c2)
            {
                bool bHit = CircleBox(c2, b2, out n);
                n = -n;
                return bHit;
            }
            if (a is BoxCollider2D ba && b is BoxCollider2D bb) return BoxBox(ba, bb, out n);
            n = Vector2.zero;
            return false;
        }

        static Vector2 Center(Collider2D c) => c.transform.TransformPoint(c.offset);
        static float Radius(CircleCollider2D c) => c.radius * Math.Max(Math.Abs(c.transform.lossyScale.x), Math.Abs(c.transform.lossyScale.y));
        static Vector2 Half(BoxCollider2D b) => new Vector2(Math.Abs(b.size.x * b.transform.lossyScale.x), Math.Abs(b.size.y * b.transform.lossyScale.y)) / 2;
        static Vector2 Axis(Collider2D c, bool bY) => c.transform.rotation * (bY ? new Vector3(0, 1, 0) : Vector3.right);
        static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;

        static bool CircleBox(CircleCollider2D c, BoxCollider2D b, out Vector2 n)
        {
            Vector2 ax = Axis(b, false), ay = Axis(b, true), half = Half(b), d = Center(c) - Center(b);
            var local = new Vector2(Dot(d, ax), Dot(d, ay));
            var closest = new Vector2(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y));
            Vector2 away = local - closest;
            if (away.magnitude > 1E-05f)
            {
                n = (away.x * ax + away.y * ay).normalized;
                return away.magnitude < Radius(c);
            }
            // The centre is inside the box: out through the nearest side.
            bool bX = half.x - Math.Abs(local.x) < half.y - Math.Abs(local.y);
            n = bX ? Mathf.Sign(local.x) * ax : Mathf.Sign(local.y) * ay;
            return true;
        }

        static bool BoxBox(BoxCollider2D a, BoxCollider2D b, out Vector2 n)
        {
            Vector2 d = Center(a) - Center(b), ha = Half(a), hb = Half(b);
            Vector2[] arrA = { Axis(a, false), Axis(a, true) }, arrB = { Axis(b, false), Axis(b, true) };
            n = Vector2.zero;
            float fLeast = float.MaxValue;
            foreach (Vector2 axis in arrA.Concat(arrB))
            {
                float ra = ha.x * Math.Abs(Dot(arrA[0], axis)) + ha.y * Math.Abs(Dot(arrA[1], axis));
                float rb = hb.x * Math.Abs(Dot(arrB[0], axis)) + hb.y * Math.Abs(Dot(arrB[1], axis));
                float fDepth = ra + rb - Math.Abs(Dot(d, axis));
                if (fDepth <= 0) return false;
                if (fDepth < fLeast)
                {
                    fLeast = fDepth;
                    n = Mathf.Sign(Dot(d, axis)) * axis;
                }
            }
            return true;
        }
    }
}
