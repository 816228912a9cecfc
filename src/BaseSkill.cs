using UnityEngine;

/// <summary>
/// A fighter's skill at its level: cooldown, mana cost and the cast. A cast waits the skill's
/// sing time, then gives the caster its self buffs and fires its bullets (ObjPath, nBulletNum)
/// through the owner's FreeBullet, and ends after its continue time.
/// </summary>
public class BaseSkill
{
    public int m_nSkillId;
    public SkillData m_aSkillData;
    public int nLv;
    public float m_fAllCD;
    public float m_fCurCD;
    public int m_nMagicCost;
    public Vector3 m_aSkillPos;
    public Vector2 vAngle;
    public string ObjPath { get; set; }
    ControlBase m_aOwner;
    ControlBase m_aEnemy;
    float fTime;
    bool bFired;

    public void Init(SkillData aSkillData, ControlBase aOwner, int _nLv)
    {
        m_aSkillData = aSkillData;
        m_aOwner = aOwner;
        nLv = _nLv;
        ObjPath = aSkillData.ObjPath;
        m_nMagicCost = aSkillData.m_nMagicCost;
        m_fAllCD = aSkillData.m_fCD * (null != aOwner.m_aPlayerData ? aOwner.m_aPlayerData.CurSkillCDScale : 1);
        m_fCurCD = 0;
    }

    public bool NormalBeiDong()
    {
        return !m_aSkillData.m_bInitiative && m_aSkillData.m_eBeiDongType == T_SkillBeiDongType.E_NotBeiDong;
    }

    public bool DieBeiDong()
    {
        return !m_aSkillData.m_bInitiative && m_aSkillData.m_eBeiDongType == T_SkillBeiDongType.E_DieBeiDong;
    }

    public bool IsFreeSkillImmediately()
    {
        return m_aSkillData.m_eUseType == T_UseType.E_Immediately;
    }

    public bool InCD()
    {
        return m_fCurCD > 0;
    }

    public void TickCD(float fTime)
    {
        m_fCurCD = Mathf.Max(0, m_fCurCD - fTime);
    }

    public bool CanMove()
    {
        return m_aSkillData.m_eMoveType == T_MoveType.E_Move;
    }

    /// <summary>
    /// Starts the cast toward vDir (or at vPos for position skills) and starts the cooldown.
    /// </summary>
    public void Use(Vector2 vDir, ControlBase enemy, Vector3 vPos)
    {
        vAngle = vDir;
        m_aEnemy = enemy;
        m_aSkillPos = vPos;
        m_fCurCD = m_fAllCD;
        fTime = 0;
        bFired = false;
        if (m_aSkillData.m_fSingTime <= 0)
            Fire();
    }

    public void Tick(float fDeltaTime)
    {
        fTime += fDeltaTime;
        if (!bFired && fTime >= m_aSkillData.m_fSingTime)
            Fire();
        if (bFired && fTime >= Mathf.Max(m_aSkillData.m_fSingTime, m_aSkillData.m_fContinueTime))
            m_aOwner.SkillEnd();
    }

    /// <summary>
    /// A held skill fires when it is let go.
    /// </summary>
    public void PressUp()
    {
        if (!bFired)
            Fire();
        m_aOwner.SkillEnd();
    }

    void Fire()
    {
        bFired = true;
        if (null != m_aSkillData.arrSelfBaseBuff)
        {
            foreach (BuffDataBase a in m_aSkillData.arrSelfBaseBuff)
                m_aOwner.AddBuff(new BaseBuff(a, m_aOwner.nID, nLv, m_aSkillData.nSN));
        }
        if (m_aSkillData.nBulletNum <= 0 || string.IsNullOrEmpty(ObjPath))
            return;
        float fHurt = m_aOwner.m_aPlayerData.GetBaseOrCurAttributeByType(m_aSkillData.m_eHurtDependCharacterAttribute) * m_aSkillData.m_fHurtDependValue
            + Random.Range(m_aSkillData.m_fAttackHurtMinValue, m_aSkillData.m_fAttackHurtMaxValue);
        float fAngle = vAngle == Vector2.zero ? 0 : MyTools.GetAngleByDir(vAngle);
        Vector3 vStart = m_aSkillPos;
        // Several bullets fan out 15 degrees apart around the aim.
        for (int i = 0; i < m_aSkillData.nBulletNum; i++)
        {
            GameObject obj = Singleton<ResouceLoadManager>.Instance.LoadObj(ObjPath);
            obj.transform.position = new Vector3(vStart.x, vStart.y, obj.transform.position.z);
            float fBulletAngle = fAngle + (i - (m_aSkillData.nBulletNum - 1) / 2f) * 15;
            m_aOwner.FreeBullet(m_aEnemy, m_nSkillId, obj, fHurt, fBulletAngle, nLv, m_aSkillData.nBulletNum);
        }
    }
}
