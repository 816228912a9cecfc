/*
 * Flies like the base movement, but stops once it is fAllDistance from vStartPos and then marks
 * the bullet active.
 */
using UnityEngine;

public class BulletDistanceMove : BulletBaseMove {

    [Header("移动距离")]
    public float fAllDistance = 5;

    private float fCurDis = 0;

    private void Update()
    {
        if (bMove)
        {
            Vector3 translation = Vector3.right * fRealSpeed * PublicConst.fDeltaTime;
            transform.Translate(translation, Space.Self);
            // The distance includes the fInitR offset, so fAllDistance 5 with fInitR 1 travels 4
            // more units.
            if(Vector3.Distance(transform.position, vStartPos) >= fAllDistance)
            {
                bMove = false;
                m_aBulletBase.bActive = true;
            }
        }
    }

    public void OnDisable()
    {
        bMove = true;
        fCurDis = 0;
    }
}
