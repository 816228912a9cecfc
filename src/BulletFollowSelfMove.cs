/*
 * Pins the bullet to its caster's position every frame; it has no movement of its own.
 */
using UnityEngine;

public class BulletFollowSelfMove : BulletBaseMove
{

    private void Start()
    {
    }

    void Update()
    {
        if (null != m_aBulletBase && null != m_aBulletBase.m_aControl)
        {
            transform.position = m_aBulletBase.m_aControl.transform.position;
        }
    }
}
