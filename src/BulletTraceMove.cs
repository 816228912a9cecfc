/*
 * Homes on aEnemy: each frame it faces the target's collider position and steps forward at
 * fRealSpeed, so its path bends continuously.
 */
using UnityEngine;

public class BulletTraceMove : BulletBaseMove
{
    Vector2 vLastDir;

    private void Start()
    {
    }

    void Update()
    {
        //重新找目标
        if (null != aEnemy && aEnemy.bDie)
        {
            // A dead target is replaced by the caster's nearest enemy at unlimited range. With
            // none left, or no target at all, the bullet is destroyed.
            aEnemy = Singleton<PlayerManager>.Instance.GetNearEnemyControlBase(m_aBulletBase.m_aControl, float.MaxValue);
            if (null == aEnemy)
            {
                m_aBulletBase.DoDestroy();
                return;
            }
        }
        else if(null == aEnemy)
        {
            m_aBulletBase.DoDestroy();
            return;
        }
        Vector2 vToEnemy = aEnemy.GetColliderPos() - new Vector2(transform.position.x, transform.position.y);
        float fZ = Vector2.SignedAngle(PublicConst.Right, vToEnemy);
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, fZ));
        transform.Translate(Vector3.right * fRealSpeed * PublicConst.fDeltaTime, Space.Self);
    }
}
