/*
 * Drives a stationary scene attacker that casts skills at player-side controls. Its attack comes
 * from the current cope scene's nSceneAttack and can be raised by a per-index factor. Each call to
 * GetRandomSkill arms one random skill, with chance fW, and restarts the delay timer. Tick then
 * fires that skill once fFirstCD seconds have passed, no skill is running and the skill is off
 * cooldown. Ticking stops in tower-defense scenes and after GameEndFun.
 */
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SceneControl : ControlBase
{
    /// <summary>
    /// Set in the inspector. InitSkill hands this list to the player data before the base skill
    /// setup runs.
    /// </summary>
    public List<SkillData> ltSkillData;
    private int nCurSkillCount;
    /// <summary>
    /// Seconds since the last GetRandomSkill. Compared against fFirstCD before a cast is allowed.
    /// </summary>
    private float fCurCD=0;
    /// <summary>
    /// Chance in 0..1 that GetRandomSkill arms a skill. The default 0.1 arms one about one call in
    /// ten.
    /// </summary>
    public float fW = 0.1f;
    public float fFirstCD = 2;
    [HideInInspector]
    public BaseSkill m_aCurRandomSkill;
    private bool m_bGameEnd;
    /// <summary>
    /// Marks this control as a non-boss scene player and gives it its own EnemyData.
    /// </summary>
    public override void Init()
    {
        base.Init();
        bIsBoss = false;
        bEnemyWave = false;
        m_PlayerType = T_PlayerType.Scene;
        m_aPlayerData = new EnemyData(this);
        m_aPlayerData.Init();
    }
    /// <summary>
    /// Left empty so the scene never changes position.
    /// </summary>
    public override void Move(float fTime)
    {
        
    }

    public override void InitSkill()
    {
        m_aPlayerData.m_ltSkillData = ltSkillData;
        base.InitSkill();
        m_aPlayerData.InitSkillData();
    }
    public void InitAttack()
    {
        m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.E_Attack] = PublicConst.m_aCurCopeScene.nSceneAttack;
    }
    /// <summary>
    /// Compounds the scene's growth rate nIndex times. Example: nSceneAttack 100 and
    /// fAddSceneAttackScale 0.1 at nIndex 3 give 100 × 1.1³ = 133.1. nIndex 0 gives the base
    /// attack.
    /// </summary>
    public void SetAttack(int nIndex)
    {
        float fScale =  1 + PublicConst.m_aCurCopeScene.fAddSceneAttackScale;
        fScale = (float)Math.Pow(fScale, nIndex);
        m_aPlayerData.m_mapBaseAttribute[T_BaseCharacterAttribute.E_Attack] = PublicConst.m_aCurCopeScene.nSceneAttack * fScale;
    }
    
    public override HurtAgs HurtCharacter(int nSkillID, float nHurtValue, ControlBase aControlBase)
    {
        return base.HurtCharacter(nSkillID, nHurtValue, aControlBase);
    }
    public override void BuffActiveKillControll(ControlBase aControlBase, int nSkillSN)
    {
    }
    private bool CanTick()
    {
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang)
        {
            return false;
        }

        if (m_bGameEnd)
        {
            return false;
        }

        return true;
    }
    protected override void Tick(float fdeltaTime)
    {
        // When ticking is blocked, cooldowns and the timer freeze as well.
        if (!CanTick()) return;
        if (m_aCurRandomSkill != null)
        {
            m_aCurRandomSkill.TickCD(fdeltaTime);
        }
        if (m_aCurSkill != null)
        {
            m_aCurSkill.Tick(fdeltaTime);
        }
        fCurCD += fdeltaTime;
        // All four conditions must hold together, so a running m_aCurSkill holds the random cast
        // back.
        if (fCurCD >= fFirstCD &&  m_aCurSkill == null &&m_aCurRandomSkill != null && !m_aCurRandomSkill.InCD())
        {
            UseRandomSkill();
        }
    }

    /// <summary>
    /// Clears m_aCurSkill first. It then either clears the armed skill, with chance 1 − fW, or arms
    /// one at random from m_ltSkill and restarts fCurCD.
    /// </summary>
    public void GetRandomSkill()
    {
        m_aCurSkill = null;
        if (UnityEngine.Random.Range(0f, 1f) > fW)
        {
            m_aCurRandomSkill = null;
            return;
        }
        int nIndex = UnityEngine.Random.Range(0, m_ltSkill.Count);
        Debug.Log("n = " + nIndex + " m_ltSkill.Count " + m_ltSkill.Count);
        m_aCurRandomSkill = m_ltSkill[nIndex];
        m_aCurRandomSkill.m_fCurCD = 0;
        fCurCD = 0;
       
    }

    void UseRandomSkill()
    {
        if (m_aCurRandomSkill == null)
        {
            return;
        }
        // The target is picked at random from PlayerManager, and the cast is aimed along the angle
        // from this control to it.
        ControlBase controlBase = Singleton<PlayerManager>.Instance.GetRandomCOntrolBase();
        Vector2 vAngle = Singleton<PlayerManager>.Instance.GetAngleByTwoControl(this, controlBase);
        UseSkill(m_aCurRandomSkill, vAngle, controlBase, controlBase.GetPos(), true);

    }

    /// <summary>
    /// After this, CanTick returns false for the rest of this object's life.
    /// </summary>
    internal void GameEndFun()
    {
        m_bGameEnd = true;
    }

}
