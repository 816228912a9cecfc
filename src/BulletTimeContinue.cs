using System.Collections.Generic;
using UnityEngine;

public class BulletTimeContinue : BulletBase
{
    /// <summary>
    /// A negative value makes the bullet never expire on its own.
    /// </summary>
    public float fAllContinueTime = 5f;
    protected float fCurTime = 0;

    protected void Update()
    {
        if(fAllContinueTime < 0){
            return;
        }
        fCurTime += PublicConst.fDeltaTime;
        if(fCurTime >= fAllContinueTime)
        {
            DoDestroy();
        }
    }

    public override void Release()
    {
        base.Release();
        fCurTime = 0;
    }

    /// <summary>
    /// Damages every target returned by GetHurtControlBase, skipping null and dead ones; a bullet
    /// with no caster deals no damage.
    /// </summary>
    protected override void Hurt(ControlBase com)
    {
        List<ControlBase> aHurtControlBases = GetHurtControlBase(com);
        foreach (var item in aHurtControlBases)
        {
            if (null != item && !item.bDie && null != m_aControl)
            {
                m_aControl.HurtCharacter(nSkillID, nHurtValue, item);
            }
        }
    }
}
