/*
 * Flies forward for fHalfTime seconds and optionally holds still for fAllStandTime. It then turns
 * toward the caster each frame and flies back, destroying the bullet within one unit of it.
 */
using UnityEngine;

/// <summary>
/// 该类设计是为了让子弹达到一段时间后往回①
/// </summary>
public class BulletPingPongMove : BulletBaseMove {
    [Header("移动时间的一半")]
    public float fHalfTime = 2;
    private float fCurTime = 0;
    private bool bGo = true;

    public float fAllStandTime = 0;
    private bool bStand = false;
    private float fCurStandTime = 0;

    private void Update()
    {
        fCurTime += PublicConst.fDeltaTime;

        Vector3 translation = Vector3.right * fRealSpeed * PublicConst.fDeltaTime;
        // The turn happens on the first frame past fHalfTime; with fAllStandTime 0, the return
        // starts that same frame.
        if (bGo && fCurTime > fHalfTime)
        {
            bGo = false;
            if (fAllStandTime > 0)
            {
                bStand = true;
            }
        }
        if (bStand)
        {
            fCurStandTime += PublicConst.fDeltaTime;
            if (fCurStandTime >= fAllStandTime)
            {
                bStand = false;
            }
            // Returning skips the translation, so the bullet holds its place while standing.
            return;
        }
        else if (!bGo && null != m_aBulletBase.m_aControl)
        {
            //计算返回时指向释放者的方向
            Vector2 vDir = MyTools.GetAngleByTwoPos(transform.position, m_aBulletBase.m_aControl.transform.position);
            fStartAngle = MyTools.GetAngleByDir(vDir);
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, fStartAngle)); //前置方向
            if (Vector2.Distance(transform.position, m_aBulletBase.m_aControl.transform.position) <= 1)
            {
                m_aBulletBase.DoDestroy();
                return;
            }
        }
        // Also reached when the caster is null after the turn, so the bullet then keeps flying
        // along its last heading.
        transform.Translate(translation, Space.Self);
    }

    public void OnDisable()
    {
        bGo = true;
        fCurTime = 0;
        bStand = false;
        fCurStandTime = 0;
    }
}
