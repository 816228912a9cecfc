/*
 * A summoned totem that casts each of its skills once at its own spot as soon as it is
 * initialised. Every bullet it frees is recorded, its z position is held at 2 on every physics
 * step, and Die destroys the recorded bullets so none outlive the totem.
 */
using System.Collections.Generic;
using UnityEngine;

public class TuTengControl : SummonControl
{
    List<BulletBase> m_ltBulletBase = new List<BulletBase>();
    public override void Init()
    {
        base.Init();
        // Cleared before AutoUseSkill, so the tracked list holds only bullets freed from this Init
        // on.
        m_ltBulletBase.Clear();
        AutoUseSkill();
    }

    void AutoUseSkill()
    {
        foreach (BaseSkill aSkill in m_ltSkill)
        {
            // Cast with no target and a zero angle, from the totem's own position.
            UseSkill(aSkill, Vector2.zero, null, transform.position,true);
        }
        
    }

    void FixedUpdate()
    {
        // Only z is forced, so x and y moves made elsewhere are kept.
        transform.position = new Vector3(transform.position.x, transform.position.y, 2);
    }
    public override void FreeBullet(ControlBase enemy, int nSkillID, GameObject obj, float nHurtValue, float fStartAngle, int nLv, float fBulletNum)
    {
        base.FreeBullet(enemy, nSkillID, obj, nHurtValue, fStartAngle, nLv, fBulletNum);
        BulletBase aBulletBase = obj.GetComponent<BulletBase>();
        // The bullet's BulletBase is kept so Die can destroy it later.
        m_ltBulletBase.Add(aBulletBase);
    }

    public override HurtAgs HurtCharacter(int nSkillID, float nHurtValue, ControlBase aControlBase)
    {
        return base.HurtCharacter(nSkillID, nHurtValue, aControlBase);
        


    }

    protected override void Tick(float fdeltaTime)
    {
        base.Tick(fdeltaTime);
        
    }

    public override void Die()
    {
        base.Die();
        // Destroys tracked bullets after the base death logic has run, then empties the list.
        foreach (BulletBase bulletBase in m_ltBulletBase)
        {
            bulletBase.DoDestroy() ;
        }
        m_ltBulletBase.Clear();
    }
    
}
