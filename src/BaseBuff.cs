/*
 * Holds one buff's live state on a character. The constructor copies tuning values from a
 * BuffDataBase and scales them by level. The owner then drives the buff through Tick for elapsed
 * time, AttackTick and SecondTick for counted triggers, and the hurt and kill hooks. Each trigger
 * raises OnEffectEvent with its type and the buff itself, so the effect logic belongs to whoever
 * subscribes. A buff ends only by being flagged with SetNeedDel; removing it is left to the
 * caller, which can check IsBuffActive.
 */
using System;
using UnityEngine;

public class BaseBuff
{
    /// <summary>
    /// Raised with the trigger type and this buff; if nothing subscribes, triggers only update
    /// counters.
    /// </summary>
    public Action<T_BuffActiveType, BaseBuff> OnEffectEvent;

    public int m_nBuffId;
    public T_TargetType m_eOwn;
    public int m_nOwnId;
    public int nSkillSN;
    public BuffDataBase m_aBuffData;

    public bool m_bActive = true;
    /// <summary>
    /// Seconds accumulated by Tick while the buff is active, compared against m_fAllTime.
    /// </summary>
    private float m_fCurTime;

    public bool m_bNeedDel = false;

    public int m_nCurSecond;
    public int m_nCurAttackNum;
    public float m_fCurValue = 0;
    public int nCurPercent;

    public GameObject m_aEffectObj;
    public float m_fAllTime;

    public float m_fValue;
    public float m_fStepValue;
    public int m_nAttackNum;
    public float m_fPercentValue;

    public int nLevel = 0;
    public float fActiveWeight = 0;

    public BaseBuff(BuffDataBase _aBuffData, int _nOwnId, int nLv, int nSkillSN)
    {
        m_nOwnId = _nOwnId;
        this.nSkillSN = nSkillSN;

        m_aBuffData = _aBuffData;

        nLevel = nLv;

        Init();
    }

    private void Init()
    {
        m_fAllTime = m_aBuffData.m_fAllTime;
        m_fValue = m_aBuffData.m_fValue;
        m_fStepValue = m_aBuffData.m_fStepValue;
        m_nAttackNum = m_aBuffData.m_nAttackNum;
        m_fPercentValue = m_aBuffData.fPercentValue;
        fActiveWeight = m_aBuffData.m_fActiveWeight;

        if (m_aBuffData.arrBuffUPData == null)
        {
            // 没有升级数据，直接返回
            return;
        }

        // Level 1 adds nothing, so the data-table values are the level-1 values, and each level
        // above adds one fStep.
        int nSkillLV = nLevel - 1;

        for (int i = 0; i < m_aBuffData.arrBuffUPData.Length; i++)
        {
            var buffUPData = m_aBuffData.arrBuffUPData[i];
            // fStep splits the start-to-end range into nCount steps: start 0, end 10 and nCount 5
            // give 2, so level 3 adds 4 to the chosen field.
            buffUPData.fStep = (buffUPData.fEndValue - buffUPData.fStartValue) / buffUPData.nCount;

            switch (buffUPData.m_eType)
            {
                case T_BuffUp.E_AllTime:
                    m_fAllTime = nSkillLV * buffUPData.fStep + m_fAllTime;
                    break;
                case T_BuffUp.E_Value:
                    m_fValue = nSkillLV * buffUPData.fStep + m_fValue;
                    break;
                case T_BuffUp.E_StepValue:
                    m_fStepValue = nSkillLV * buffUPData.fStep + m_fStepValue;
                    break;
                case T_BuffUp.E_AttackNum:
                    // The sum is truncated toward zero when cast back to int.
                    m_nAttackNum = (int)(nSkillLV * buffUPData.fStep + m_nAttackNum);
                    break;
                case T_BuffUp.E_PercentValue:
                    m_fPercentValue = nSkillLV * buffUPData.fStep + m_fPercentValue;
                    break;
                case T_BuffUp.E_ActiveWeight:
                    fActiveWeight = nSkillLV * buffUPData.fStep + fActiveWeight;
                    break;
                default:
                    break;
            }
        }
    }

    public bool IsBuffActive()
    {
        // A buff paused with SetActive(false) or flagged for removal counts as inactive.
        return m_bActive && !m_bNeedDel;
    }

    public void SetNeedDel()
    {
        m_bNeedDel = true;
    }

    public virtual void SetActive(bool bActive)
    {
        m_bActive = bActive;
    }

    public bool bChangeBaseAttribute()
    {
        // HP and MP buffs count as touching base attributes even when the flag is off.
        return m_aBuffData.m_bBaseAttribute || 
            m_aBuffData.m_eBaseCharacterAttribute == T_BaseCharacterAttribute.E_HP ||
            m_aBuffData.m_eBaseCharacterAttribute == T_BaseCharacterAttribute.E_MP;
    }

    public bool bDependBaseAttribute()
    {
        return m_aBuffData.m_bDependBaseAttribute ||
            m_aBuffData.m_eBaseCharacterAttribute == T_BaseCharacterAttribute.E_HP ||
            m_aBuffData.m_eBaseCharacterAttribute == T_BaseCharacterAttribute.E_MP;
    }

    public virtual void Tick(float fTime)
    {
        // Paused or flagged buffs do not age, so pausing also stops the duration clock.
        if (!IsBuffActive())
        {
            return;
        }

        m_fCurTime += fTime;

        // 这次时间到了
        if(m_fAllTime >= 0 && m_fCurTime >= m_fAllTime)
        {
            // A negative m_fAllTime never expires by time; with 3 and one-second ticks, the buff
            // is flagged on the third tick.
            SetNeedDel();
        }
    }

    //根据不同的类型，触发Buff
    public void OnSomeTypeTrigger(T_BuffActiveType eType)
    {
        OnEffectEvent?.Invoke(eType, this);
    }

    public virtual void BeHurTick()
    {
        OnEffectEvent?.Invoke(T_BuffActiveType.E_BeHurt, this);
    }

    public virtual void ActiveHurTick()
    {
        OnEffectEvent?.Invoke(T_BuffActiveType.E_ActiveHurt, this);
    }

    public virtual void OnKillEnemyTick()
    {
        OnEffectEvent?.Invoke(T_BuffActiveType.E_KillEnemy, this);
    }

    public virtual void AttackTick()
    {
        // Only attack-type buffs count attacks; with m_nAttackNum 3, the first two attacks raise
        // the effect and the third flags removal without raising it.
        if(m_aBuffData.m_eBuffActiveType == T_BuffActiveType.E_Attack)
        {
            m_nCurAttackNum++;
            if(m_nCurAttackNum >= m_nAttackNum)
            {
                // 这次攻击了Buff需要删除
                SetNeedDel();
            }
            else
            {
                // 攻击触发特效
                AttackEffect();
            }
        }
    }

    public virtual void AttackEffect()
    {
        OnEffectEvent?.Invoke(T_BuffActiveType.E_Attack, this);
    }

    public virtual void SecondTick()
    {
        // Only second-type buffs count here; m_nCurSecond records how many of these ticks have
        // fired.
        if (m_aBuffData.m_eBuffActiveType == T_BuffActiveType.E_Second)
        {
            m_nCurSecond++;
            OnEffectEvent?.Invoke(T_BuffActiveType.E_Second, this);
        }
    }
}
