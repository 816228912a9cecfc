/*
 * Behaviour-tree shared variable holding a ControlBase so tasks can pass a target between them;
 * the implicit conversion lets fields be assigned a control directly.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;


[System.Serializable]
public class SharedControlBase : SharedVariable<ControlBase>
{
    public static implicit operator SharedControlBase(ControlBase value) { return new SharedControlBase { Value = value }; }
}
