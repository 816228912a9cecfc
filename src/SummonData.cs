/*
 * Data for a summon: the constructor keeps the base control, cast with as, as a typed
 * SummonControl reference, which is null for any other control type.
 */
using UnityEngine;

public class SummonData : BaseData
{
    public SummonControl m_aSummonControl;

    public SummonData(ControlBase aControlBase) : base(aControlBase)
    {
        m_aSummonControl = m_aControl as SummonControl;
    }
    public override void Init()
    {
        base.Init();
    }
}
