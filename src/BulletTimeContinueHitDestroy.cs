/*
 * Destroys the bullet after fAllContinueTime seconds measured with PublicConst.fDeltaTime. Release
 * zeroes the timer, so the next use counts from zero.
 */
using UnityEngine;

public class BulletTimeContinueHitDestroy : BulletBase {
    public float fAllContinueTime = 5f;
    protected float fCurTime = 0;

    protected void Update()
    {
        fCurTime += PublicConst.fDeltaTime;
        if (fCurTime >= fAllContinueTime)
        {
            DoDestroy();
        }
    }

    public override void Release()
    {
        base.Release();
        fCurTime = 0;
    }
}
