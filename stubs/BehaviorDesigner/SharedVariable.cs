// Stand-in for the Behavior Designer runtime: shared variables, values that tasks of one tree
// share when their fields name the same tree variable (see Behavior.cs).
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        internal abstract Type ValueType { get; }
        internal abstract void SetValue(object value);
    }

    public class SharedVariable<T> : SharedVariable
    {
        public T Value { get; set; }

        internal override Type ValueType => typeof(T);
        internal override void SetValue(object value) => Value = (T)value;
    }

    [Serializable]
    public class SharedFloat : SharedVariable<float>
    {
        public static implicit operator SharedFloat(float value) => new SharedFloat { Value = value };
    }

    [Serializable]
    public class SharedInt : SharedVariable<int>
    {
        public static implicit operator SharedInt(int value) => new SharedInt { Value = value };
    }

    [Serializable]
    public class SharedVector2 : SharedVariable<Vector2>
    {
        public static implicit operator SharedVector2(Vector2 value) => new SharedVector2 { Value = value };
    }
}
