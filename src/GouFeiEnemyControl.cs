/*
 * Holds the settings for the hook-style attack in RouGouAgs and hands them to this enemy's
 * bullets. On Init, GouFeiEnemyControl copies the pawn's RouGouAgs reference into its bullet
 * arguments, and FreeBullet defers entirely to EnemyControl.
 */
using System;
using UnityEngine;
[Serializable]
public class RouGouAgs
{
    public int nLen;
    public float fForWardMoveSpeed;
    public float fBackMoveSpeed;
    public float fHeadScale;
    public float fHurtScale;

    public RouGouAgs() { }
    /// <summary>
    /// Copies all five value fields, so changing the copy leaves the source untouched.
    /// </summary>
    public RouGouAgs(RouGouAgs aRouGouAgs)
    {
        nLen = aRouGouAgs.nLen;
        fForWardMoveSpeed = aRouGouAgs.fForWardMoveSpeed;
        fBackMoveSpeed = aRouGouAgs.fBackMoveSpeed;
        fHeadScale = aRouGouAgs.fHeadScale;
        fHurtScale = aRouGouAgs.fHurtScale;
    }
}
public class GouFeiEnemyControl : EnemyControl
{
    public override void Init()
    {
        base.Init();
        // RouGouAgs is a class, so the bullet arguments and the pawn share one instance. Changes
        // through either one are seen by both.
        m_aBulletAgs.m_aRouGouAgs = m_aPawn.m_aRouGouAgs;
    }
    public override void FreeBullet(ControlBase enemy, int nSkillID, GameObject obj, float nHurtValue, float fStartAngle, int nLv, float fBulletNum)
    {
        base.FreeBullet(enemy, nSkillID, obj, nHurtValue, fStartAngle, nLv, fBulletNum);
    }
   
}
