/*
 * Holds one character's combat numbers and buffs: a base map seeded from the pawn, a temp map of
 * buff-derived deltas, and buff lists split by activation type. Most Cur* reads return base plus
 * temp, and some of them are clamped by MyTools.GetShangXianByType. AddBuff only queues a buff;
 * TickBuff moves the queue into the live lists, ticks every buff and removes finished ones through
 * the owning control. CalculateTempAttributeByType rebuilds one attribute's temp value from all
 * matching buffs, and DelBuff calls it so a removal takes effect at once. Init must run before any
 * attribute or active-type lookup, because InitBaseAttribute creates the dictionary keys those
 * lookups index.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Works through m_aControl, which supplies the pawn stats, the id given to new buffs, and the
/// AddBuff, DelBuff and MaxHpChange calls made from here.
/// </summary>
public class BaseData
{
    public ControlBase m_aControl;
    //基础属性
    public Dictionary<T_BaseCharacterAttribute, float> m_mapBaseAttribute = new Dictionary<T_BaseCharacterAttribute, float>();
    //临时属性
    public Dictionary<T_BaseCharacterAttribute, float> m_mapTempAttribute = new Dictionary<T_BaseCharacterAttribute, float>();
    //技能
    public List<SkillData> m_ltSkillData = new List<SkillData>();
    //增益效果
    public List<BaseBuff> m_ltAllBuff = new List<BaseBuff>();
    /// <summary>
    /// Keyed by T_BuffActiveType 1 through 10 once InitBaseAttribute has run; each list holds the
    /// same buff objects as m_ltAllBuff, split by activation type so each per-event trigger scans
    /// only its own buffs.
    /// </summary>
    protected Dictionary<T_BuffActiveType, List<BaseBuff>> m_mapActiveTypeBuff = new Dictionary<T_BuffActiveType, List<BaseBuff>>();
    public List<BaseBuff> m_ltAddToOtherBuff = new List<BaseBuff>();
    /// <summary>
    /// Stores the owner only; both attribute maps stay empty until Init runs.
    /// </summary>
    public BaseData(ControlBase aControl)
    {
        m_aControl = aControl;
    }
    /// <summary>
    /// Resets all attributes first; the extra owner-side buff setup runs only when the current
    /// scene type is E_Daluandou.
    /// </summary>
    public virtual void Init()
    {
        InitBaseAttribute();
        if(PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou)
        {
            m_aControl.InitDaLuanDouBuff();
        }
    }
    /// <summary>
    /// Applies passive skills: only non-null entries that are not m_bInitiative and whose
    /// m_eBeiDongType is E_NotBeiDong are used. Each template in arrSelfBaseBuff becomes a new
    /// BaseBuff built with the owner's id, the skill level and the skill SN, and is handed to the
    /// owning control's AddBuff.
    /// </summary>
    public virtual void InitSkillData()
    {
        foreach (var item in m_ltSkillData)
        {
            if(item!=null && !item.m_bInitiative && item.m_eBeiDongType == T_SkillBeiDongType.E_NotBeiDong)
            {
                // The level is looked up once per skill, and every self buff of that skill gets
                // the same level.
                int nSkillLv = Singleton<GameData>.Instance.GetSkillLvBySN(item.nSN);
                //如果玩家技能全满事件，是玩家并且玩家有这个事件，则用最大等级
                if (m_aControl.m_PlayerType == T_PlayerType.Player && Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.E_SkillFull))
                {
                    nSkillLv = MyTools.GetSkillFullLv(item.nSN);
                }
                foreach (var aBuffDataBase in item.arrSelfBaseBuff)
                {
                    BaseBuff aBaseBuff = new BaseBuff(aBuffDataBase, m_aControl.nID, nSkillLv, item.nSN);
                    m_aControl.AddBuff(aBaseBuff);
                }
            }
        }
    }
    /// <summary>
    /// Clears all three maps and reseeds keys 1 through 42 with 0 in both attribute maps, so the
    /// indexers used by the Cur* properties find every key; a read of a key that was never added
    /// would throw KeyNotFoundException. HP and MP start at their maxima rather than at 0.
    /// </summary>
    protected virtual void InitBaseAttribute()
    {
        m_mapBaseAttribute.Clear();
        m_mapTempAttribute.Clear();
        m_mapActiveTypeBuff.Clear();
        for (int i = 1; i < 43; i++)
        {
            m_mapBaseAttribute.Add((T_BaseCharacterAttribute)i, 0);
            m_mapTempAttribute.Add((T_BaseCharacterAttribute)i, 0);
        }
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_MoveSpeed] = m_aControl.m_aPawn.MoveSpeed;
        // In E_TaFang scenes the base move speed is one less than the pawn's, e.g. a pawn speed of
        // 5 gives a base of 4.
        if(PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang)
        {
            m_mapBaseAttribute[T_BaseCharacterAttribute.E_MoveSpeed] = m_aControl.m_aPawn.MoveSpeed - 1;
        }
        
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_AttackSpeed] = m_aControl.m_aPawn.AttackSpeed;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxHP] = m_aControl.m_aPawn.MaxHP;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_HP] = m_aControl.m_aPawn.MaxHP;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_PhysicsDefense] = m_aControl.m_aPawn.PhysicsDefense;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_Attack] = m_aControl.m_aPawn.AttackValue;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxMP] = m_aControl.m_aPawn.MaxMP;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_MP] = m_aControl.m_aPawn.MaxMP;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_RevertHP] = m_aControl.m_aPawn.RevertHP;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_RevertMP] = m_aControl.m_aPawn.RevertMP;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_Dodge] = m_aControl.m_aPawn.Dodge;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_Miaosha] = m_aControl.m_aPawn.Miaosha;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_CritValue] = m_aControl.m_aPawn.CritValue;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_MingZhong] = m_aControl.m_aPawn.MingZhong;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_Crit] = m_aControl.m_aPawn.Crit;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_SuckBlood] = m_aControl.m_aPawn.SuckBlood;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_GaiLvWuDi] = m_aControl.m_aPawn.fGaiLvWuDi;
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_SkillCDScale] = m_aControl.m_aPawn.fSkillCDScale;
        // E_HurtScale is seeded with 1 rather than 0 and is not taken from the pawn.
        m_mapBaseAttribute[T_BaseCharacterAttribute.E_HurtScale] = 1;
        // Creates one empty list for each active type from 1 through 10; GetBuffByBuffActiveType,
        // TickBuff and DelBuff index these lists directly.
        for (int i = 1; i < 11; i++)
        {
            m_mapActiveTypeBuff.Add((T_BuffActiveType)i, new List<BaseBuff>());
        }
    }
    //各种属性
    public float CurGaiLvWuDi { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_GaiLvWuDi] + m_mapTempAttribute[T_BaseCharacterAttribute.E_GaiLvWuDi];}
    public float CurSkillCDScale { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_SkillCDScale] + m_mapTempAttribute[T_BaseCharacterAttribute.E_SkillCDScale]; }
    public float CurMianyikongzhi { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_Mianyikongzhi] + m_mapTempAttribute[T_BaseCharacterAttribute.E_Mianyikongzhi]; }
    public float CurShanghaifanzhuan { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_Shanghaifanzhuan] + m_mapTempAttribute[T_BaseCharacterAttribute.E_Shanghaifanzhuan]; }
    public float CurSuoXue { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_Suoxue] + m_mapTempAttribute[T_BaseCharacterAttribute.E_Suoxue]; }
    /// <summary>
    /// Caps base plus temp at the E_MingZhong upper bound; there is no lower bound, so a negative
    /// sum is returned unchanged.
    /// </summary>
    public float CurMingZhong
    {
        get
        {
            float fTemp = m_mapBaseAttribute[T_BaseCharacterAttribute.E_MingZhong] + m_mapTempAttribute[T_BaseCharacterAttribute.E_MingZhong];
            if (fTemp >= MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_MingZhong))
            {
                fTemp = MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_MingZhong);
            }
            return fTemp;
        }
    }
    /// <summary>
    /// Floors base plus temp at 0 and applies no upper cap: a base of 3 with a temp of -5 reads 0.
    /// </summary>
    public float CurMoveSpeed
    {
        get
        {
            float fTemp = m_mapBaseAttribute[T_BaseCharacterAttribute.E_MoveSpeed] + m_mapTempAttribute[T_BaseCharacterAttribute.E_MoveSpeed];
            if (fTemp < 0)
            {
                fTemp = 0;
            }
            return fTemp;
        }
    }
    /// <summary>
    /// Returns the E_Attack upper bound when base plus temp exceeds it, and otherwise the uncapped
    /// sum, which may be negative.
    /// </summary>
    public float CurAttack
    {
        get
        {
            if (m_mapBaseAttribute[T_BaseCharacterAttribute.E_Attack] + m_mapTempAttribute[T_BaseCharacterAttribute.E_Attack] > MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_Attack))
            {
                return MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_Attack);
            }
            return m_mapBaseAttribute[T_BaseCharacterAttribute.E_Attack] + m_mapTempAttribute[T_BaseCharacterAttribute.E_Attack];
        } 
    }
    public float CurAttackSpeed { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_AttackSpeed] + m_mapTempAttribute[T_BaseCharacterAttribute.E_AttackSpeed]; }
    /// <summary>
    /// Reads and writes the base map only; temp HP is never added here.
    /// </summary>
    public float CurHP
    {
        get
        {
            // A stored HP above the cap is clamped in the map, and this read returns the cap.
            if (m_mapBaseAttribute[T_BaseCharacterAttribute.E_HP] > MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_HP))
            {
                m_mapBaseAttribute[T_BaseCharacterAttribute.E_HP] = MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_HP);
                return m_mapBaseAttribute[T_BaseCharacterAttribute.E_HP];
            }
            else
            {
                return m_mapBaseAttribute[T_BaseCharacterAttribute.E_HP];
            }
        }
        set
        {
            m_mapBaseAttribute[T_BaseCharacterAttribute.E_HP] = value;
        }
    }
    /// <summary>
    /// Returns base plus temp capped at the E_MaxHP bound. When MyTools.FloatLessZore is true for
    /// the sum, the property returns 1 instead, and that 1 is what SecondTick divides by.
    /// </summary>
    public float CurMaxHP
    {
        get
        {
            float Temp = m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxHP] + m_mapTempAttribute[T_BaseCharacterAttribute.E_MaxHP];
            if (Temp > MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_MaxHP))
            {
                return MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_MaxHP);
            }

            if (MyTools.FloatLessZore(Temp)) return 1;

            return Temp;
        }
    }
    /// <summary>
    /// Like CurHP, MP is kept only in the base map, and no temp value or cap applies to it.
    /// </summary>
    public float CurMP { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_MP]; 
        set
        {
            m_mapBaseAttribute[T_BaseCharacterAttribute.E_MP] = value;
        }
    }
    public float CurMaxMP { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxMP] + m_mapTempAttribute[T_BaseCharacterAttribute.E_MaxMP]; }
    /// <summary>
    /// Capped from above at the E_PhysicsDefense bound; there is no lower bound.
    /// </summary>
    public float CurDefense
    {
        get
        {
            if (m_mapBaseAttribute[T_BaseCharacterAttribute.E_PhysicsDefense] + m_mapTempAttribute[T_BaseCharacterAttribute.E_PhysicsDefense] > MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_PhysicsDefense))
            {
                return MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_PhysicsDefense);
            }
            else
            {
                return m_mapBaseAttribute[T_BaseCharacterAttribute.E_PhysicsDefense] + m_mapTempAttribute[T_BaseCharacterAttribute.E_PhysicsDefense];
            }
        }
    }
    public float CurRevertHPSpeed { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_RevertHP]+m_mapTempAttribute[T_BaseCharacterAttribute.E_RevertHP]; }
    public float CurSuckBlood { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_SuckBlood] + m_mapTempAttribute[T_BaseCharacterAttribute.E_SuckBlood]; }
    public float CurRevertMPSpeed { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_RevertMP] + m_mapTempAttribute[T_BaseCharacterAttribute.E_RevertMP]; }
    /// <summary>
    /// Follows the same pattern as CurMingZhong, capped at the E_Dodge bound.
    /// </summary>
    public float CurDodge
    {
        get
        {
            float fTemp = m_mapBaseAttribute[T_BaseCharacterAttribute.E_Dodge] + m_mapTempAttribute[T_BaseCharacterAttribute.E_Dodge];
            if (fTemp >= MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_Dodge))
            {
                fTemp = MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_Dodge);
            }
            return fTemp;
        }
    }
    public float CurMiaosha { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_Miaosha] + m_mapTempAttribute[T_BaseCharacterAttribute.E_Miaosha]; }
    /// <summary>
    /// Capped at the E_Crit bound; values at or above the cap read as the cap.
    /// </summary>
    public float CurCrit
    {
        get
        {
            float fTemp = m_mapBaseAttribute[T_BaseCharacterAttribute.E_Crit] + m_mapTempAttribute[T_BaseCharacterAttribute.E_Crit];
            if(fTemp >= MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_Crit))
            {
                fTemp = MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_Crit);
            }
            return fTemp;
        }
    }
    public float CurCritValue { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_CritValue] + m_mapTempAttribute[T_BaseCharacterAttribute.E_CritValue]; }
    public float CurCutHurtValue { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_CutHurtValue] + m_mapTempAttribute[T_BaseCharacterAttribute.E_CutHurtValue]; }
    /// <summary>
    /// 永久的无敌(不是增益效果里的)
    /// </summary>
    public bool Invincible { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_Invincible] + m_mapTempAttribute[T_BaseCharacterAttribute.E_Invincible] > 0; }

    //基础值
    public float BaseMoveSpeed { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_MoveSpeed]; set=>m_mapBaseAttribute[T_BaseCharacterAttribute.E_MoveSpeed] = value; }
    /// <summary>
    /// The Base* accessors touch only the base map and skip the caps. A change here shows up in
    /// temp values only after CalculateTempAttributeByType runs again for that attribute, because
    /// that method scales from the base value.
    /// </summary>
    public float BaseAttack { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_Attack]; set => m_mapBaseAttribute[T_BaseCharacterAttribute.E_Attack] = value; }
    public float BaseAttackSpeed { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_AttackSpeed];set => m_mapBaseAttribute[T_BaseCharacterAttribute.E_AttackSpeed] = value; }
    public float BaseMaxHP { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxHP]; set => m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxHP] = value; }
    public float BaseMaxMP { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxMP]; set => m_mapBaseAttribute[T_BaseCharacterAttribute.E_MaxMP] = value; }
    public float BaseDefense { get => m_mapBaseAttribute[T_BaseCharacterAttribute.E_PhysicsDefense]; set => m_mapBaseAttribute[T_BaseCharacterAttribute.E_PhysicsDefense] = value; }
    /// <summary>
    /// 通过技能SN获取技能Buff
    /// </summary>
    public BaseBuff GetBuffBySN(int nSN)
    {
        // Searches only m_ltAllBuff, so a buff still queued in ltAddBuff is not found; returns
        // null when nothing matches.
        return m_ltAllBuff.Find(a => a.m_aBuffData.nSN == nSN);
    }
    /// <summary>
    /// 行动类型获取所有Buff
    /// </summary>
    public List<BaseBuff> GetBuffByBuffActiveType(T_BuffActiveType eType)
    {
        // Returns the stored list itself, not a copy, and throws for a type that InitBaseAttribute
        // did not add as a key.
        return m_mapActiveTypeBuff[eType];
    }
    //添加Buff 此处添加的Buff需要在下一个TICK生效对属性的改变 出TICK前一帧这些Buff没路过任何逻辑处理
    private List<BaseBuff> ltAddBuff = new List<BaseBuff>();
    /// <summary>
    /// 添加Buff 此处添加的Buff需要在下一个TICK生效对属性的改变 出TICK前一帧这些Buff没路过任何逻辑处理
    /// </summary>
    public void AddBuff(BaseBuff aBaseBuff)
    {
        ltAddBuff.Add(aBaseBuff);
        // The buff is marked active right away, even though it joins m_ltAllBuff only at the next
        // TickBuff.
        aBaseBuff.SetActive(true);
    }
    /// <summary>
    /// 删除玩家的一个BUFF  此函数会此帧立刻生效
    /// </summary>
    public void DelBuff(BaseBuff aBaseBuff)
    {
        // A buff that is unknown or already removed is ignored, so deleting twice does nothing; a
        // buff still waiting in ltAddBuff is not removed by this call.
        if (m_ltAllBuff.Contains(aBaseBuff))
        {
            m_ltAllBuff.Remove(aBaseBuff);
            m_mapActiveTypeBuff[aBaseBuff.m_aBuffData.m_eBuffActiveType].Remove(aBaseBuff);
            // Recomputing the buff's attribute removes its contribution from the temp map within
            // the same frame.
            CalculateTempAttributeByType(aBaseBuff.m_aBuffData.m_eBaseCharacterAttribute);
        }
    }
    //攻击类型的Tick
    public void BuffAttackTick()
    {
        // Iterates the live list for E_Attack, so each attack buff runs AttackTick once, in
        // insertion order.
        List<BaseBuff> ltAttackBuffs = GetBuffByBuffActiveType(T_BuffActiveType.E_Attack);
        foreach (var aBaseBuff in ltAttackBuffs)
        {
            aBaseBuff.AttackTick();
        }
    }
    //受击类型的Tick
    public void BuffBeHurTick()
    {
        List<BaseBuff> ltBeHurtBuffs = GetBuffByBuffActiveType(T_BuffActiveType.E_BeHurt);
        foreach (var aBaseBuff in ltBeHurtBuffs)
        {
            aBaseBuff.BeHurTick();
        }
    }
    /// <summary>
    /// 此处的Miss包括了闪避和免疫所有伤害
    /// </summary>
    public void BuffMissTypeTrigger()
    {
        List<BaseBuff> ltMissBuffs = GetBuffByBuffActiveType(T_BuffActiveType.E_Miss);
        foreach (var aBaseBuff in ltMissBuffs)
        {
            // Each E_Miss buff is notified through OnSomeTypeTrigger with that type, rather than
            // through a tick method.
            aBaseBuff.OnSomeTypeTrigger(T_BuffActiveType.E_Miss);
        }
    }
    //触发类型的Tick
    public void BuffActiveHurTick()
    {
        List<BaseBuff> ltActiveHurtBuffs = GetBuffByBuffActiveType(T_BuffActiveType.E_ActiveHurt);
        foreach (var aBaseBuff in ltActiveHurtBuffs)
        {
            aBaseBuff.ActiveHurTick();
        }
    }
    //清理临时Beff
    private List<BaseBuff> ltDelBuff = new List<BaseBuff>();
    /// <summary>
    /// Removes every buff whose m_fAllTime is zero or more and keeps those with a negative value.
    /// It then rebuilds the temp map as keys 1 through 42 set to 0. Deletions go through the owning
    /// control and are collected first, because removing items from m_ltAllBuff inside its foreach
    /// would throw InvalidOperationException.
    /// </summary>
    public void RemoveTempBuff()
    {
        //清除全部临时的buff
        foreach (var item in m_ltAllBuff)
        {
            if (item.m_fAllTime >= 0)
            {
                ltDelBuff.Add(item);
            }

        }
        foreach (var item in ltDelBuff)
        {
            m_aControl.DelBuff(item);
        }
        ltDelBuff.Clear();

        // Any temp keys outside 1 to 42 that SetTempAttributeByType added are dropped here.
        m_mapTempAttribute.Clear();
        for (int i = 1; i < 43; i++)
        {
            m_mapTempAttribute.Add((T_BaseCharacterAttribute)i, 0);
        }
    }
    /// <summary>
    /// Runs once per frame. It moves queued buffs into m_ltAllBuff and into their active-type
    /// lists, ticks each live buff with fDalteTime, and collects the buffs whose m_bNeedDel is set.
    /// Deletion happens after the loop through the owning control, because changing m_ltAllBuff
    /// inside the foreach would throw.
    /// </summary>
    public void TickBuff(float fDalteTime)
    {
        foreach (var item in ltAddBuff)
        {
            m_ltAllBuff.Add(item);
            m_mapActiveTypeBuff[item.m_aBuffData.m_eBuffActiveType].Add(item);
        }
        // Cleared before the tick so each queued buff is moved exactly once, and a buff queued by
        // AddBuff during this tick's loop waits for the next tick.
        ltAddBuff.Clear();
        foreach (var item in m_ltAllBuff)
        {
            item.Tick(fDalteTime);
            if (item.m_bNeedDel)
            {
                ltDelBuff.Add(item);
            }
        }
        foreach (var item in ltDelBuff)
        {
            m_aControl.DelBuff(item);
        }
        ltDelBuff.Clear();
    }
    /// <summary>
    /// 1s的Tick 比如闪电天降这样的需要1s触发一次10%当前生命值的Buff
    /// </summary>
    public void SecondTick()
    {
        //获取当前血量百分比
        if (CurMaxHP > 0)
        {
            // Runs only when CurMaxHP is positive. For example, HP 30 of a max of 120 stores 0.25
            // as E_CurHPPercentValue and 0.75 as E_SubHPPercentValue in the temp map.
            float fCurHpPercentValue = CurHP / CurMaxHP;
            float fSubHpPercentValue = (CurMaxHP - CurHP) / CurMaxHP;
            SetTempAttributeByType(T_BaseCharacterAttribute.E_CurHPPercentValue, fCurHpPercentValue);
            SetTempAttributeByType(T_BaseCharacterAttribute.E_SubHPPercentValue, fSubHpPercentValue);
        }
        // E_Second buffs advance m_nCurSecond and fire their effect event on every call. Other
        // non-immediate buffs fire only once per attribute per call, because ltSecondTemp records
        // the attributes already handled; with two such E_Attack buffs, only the first in
        // m_ltAllBuff order fires. Immediate buffs that are not E_Second do nothing here.
        foreach (var item in m_ltAllBuff)
        {
            if (item.m_aBuffData.m_eBuffActiveType == T_BuffActiveType.E_Second)
            {
                item.m_nCurSecond++;
                item.OnEffectEvent?.Invoke(T_BuffActiveType.E_Second, item);
                continue;
            }
            if (!item.m_aBuffData.m_bImmediately)
            {
                if (ltSecondTemp.Contains(item.m_aBuffData.m_eBaseCharacterAttribute))
                {
                    continue;
                }
                ltSecondTemp.Add(item.m_aBuffData.m_eBaseCharacterAttribute);
                item.OnEffectEvent?.Invoke(T_BuffActiveType.E_Second, item);
            }
        }
        // Emptied so that the next call starts with no attribute marked.
        ltSecondTemp.Clear();
    }
    /// <summary>
    /// Scratch list reused by SecondTick; it holds attributes only during a single call.
    /// </summary>
    List<T_BaseCharacterAttribute> ltSecondTemp = new List<T_BaseCharacterAttribute>();

    /// <summary>
    /// Returns the first matching buff in m_ltAllBuff, or null if there is none.
    /// </summary>
    public BaseBuff GetBuffByBuffAttribute(T_BaseCharacterAttribute eType)
    {
        return m_ltAllBuff.Find(m => m.m_aBuffData.m_eBaseCharacterAttribute == eType);
    }
    /// <summary>
    /// Returns a new list, so CalculateTempAttributeByType can AddRange onto the result without
    /// altering the source list.
    /// </summary>
    public List<BaseBuff> GetBuffByBuffAttribute(T_BaseCharacterAttribute eType, List<BaseBuff> ltBaseBuff)
    {
        return ltBaseBuff.Where(m => m.m_aBuffData.m_eBaseCharacterAttribute == eType).ToList();
    }
    /// <summary>
    /// Filters by the attribute a buff depends on, not the attribute it changes, and builds a new
    /// list on each call.
    /// </summary>
    public List<BaseBuff> GetBuffByDependAttribute(T_BaseCharacterAttribute eType, List<BaseBuff> ltBaseBuff)
    {

        return ltBaseBuff.Where(m => m.m_aBuffData.m_eDependCharacterAttribute == eType).ToList();
    }
    /// <summary>
    /// 根据属性类型获取一个属性值(可选是否获取基础值)
    /// </summary>
    /// <param name="eType">属性类型</param>
    /// <param name="bBase">是否获取基础值,默认为false</param>
    /// <returns>返回属性结果</returns>
    public float GetBaseOrCurAttributeByType(T_BaseCharacterAttribute eType, bool bBase = false)
    {
        // With bBase set, reads the base map alone; otherwise returns base plus temp with no caps,
        // unlike the clamped Cur* properties.
        if (bBase)
        {
            return m_mapBaseAttribute[eType];
        }
        else
        {
            return m_mapBaseAttribute[eType] + m_mapTempAttribute[eType];
        }
    }
    /// <summary>
    /// 临时属性
    /// </summary>
    public float GetTempAttributeByType(T_BaseCharacterAttribute eType)
    {
        // A missing key yields 0 instead of throwing.
        if (m_mapTempAttribute.ContainsKey(eType))
        {
            return m_mapTempAttribute[eType];
        }
        return 0;
    }
    /// <summary>
    /// 设置一个临时属性的值
    /// </summary>
    public void SetTempAttributeByType(T_BaseCharacterAttribute eType, float fValue)
    {
        // Adds the key when it is missing, so keys beyond the seeded range can be stored.
        if (!m_mapTempAttribute.ContainsKey(eType))
        {
            m_mapTempAttribute.Add(eType, 0);
        }
        m_mapTempAttribute[eType] = fValue;
    }
    public void AddAttributeByType(T_BaseCharacterAttribute eType, float fValue, bool bBase)
    {
        // bBase selects the map that receives the delta; a missing key starts at 0.
        Dictionary<T_BaseCharacterAttribute, float> mapSelectDic = bBase ? m_mapBaseAttribute : m_mapTempAttribute;
        if (!mapSelectDic.ContainsKey(eType))
        {
            mapSelectDic.Add(eType, 0);
        }
        // HP goes through CurHP whatever bBase says, so additions to temp HP still land in the
        // base map and skip the PublicConst.MaxValue clamp below.
        if (eType == T_BaseCharacterAttribute.E_HP)
        {
            CurHP += fValue;
            return;
        }
        else
        {
            mapSelectDic[eType] += fValue;
        }
        // Only an upper clamp to PublicConst.MaxValue is applied; a large negative delta is kept
        // as it is.
        if (mapSelectDic[eType] > PublicConst.MaxValue)
        {
            mapSelectDic[eType] = PublicConst.MaxValue;
        }
    }
    /// <summary>
    /// 临时属性计算,每次刷新BUFF时调用,不推荐事件逻辑中主动调用
    /// 因为BUFF中会直接引用这个值,如果计算次数过多会导致BUFF受到其他BUFF影响
    /// </summary>
    /// <param name="eType">属性类型</param>
    /// <returns>返回重新计算后的临时属性值</returns>
    public float CalculateTempAttributeByType(T_BaseCharacterAttribute eType)
    {
        // Gathers buffs on eType from both the live list and the queue, so a buff added this frame
        // already counts. Buffs whose bChangeBaseAttribute() is true are skipped in the loop
        // below.
        List<BaseBuff> ltSelectTypes = GetBuffByBuffAttribute(eType, m_ltAllBuff);
        ltSelectTypes.AddRange(GetBuffByBuffAttribute(eType, ltAddBuff));
        //基础值
        float fBaseNum = GetBaseOrCurAttributeByType(eType, true);
        //加法累加值
        float fAddValue = 0;
        //乘法累积值 初始必须为1
        float fMulitValue = 1f;
        foreach (var item in ltSelectTypes)
        {
            //修改非BaseCharacterAttribute 的属性
            if (!item.bChangeBaseAttribute())
            {
                //依赖Buff的值
                float fDependMulit = 1f;
                //如果设定依赖值  
                if (item.m_aBuffData.m_eDependCharacterAttribute != T_BaseCharacterAttribute.E_Null)
                {
                    // The depend multiplier is the base or current value of the depended
                    // attribute, as chosen by bDependBaseAttribute(); with E_Null it stays 1.
                    fDependMulit = GetBaseOrCurAttributeByType(item.m_aBuffData.m_eDependCharacterAttribute, item.bDependBaseAttribute());
                }
                // Immediate buffs add m_fCurValue unchanged, ignore the depend multiplier and
                // never take part in the multiplication.
                if (item.m_aBuffData.m_bImmediately)
                {
                    fAddValue += item.m_fCurValue;
                }
                else
                {
                    if (!item.m_aBuffData.m_bBeishu)
                    {
                        //如果非倍数  此时是加
                        fAddValue += fDependMulit * item.m_fCurValue;
                    }
                    else
                    {
                        //如果是倍数此时要乘
                        fMulitValue *= (1f + fDependMulit * item.m_fCurValue);
                    }
                }

            }
        }
        // Temp equals base times (product minus 1) plus the additive sum times the product, so
        // base plus temp is (base plus add) times product. For example, base 100 with an additive
        // buff of 10 and a Beishu buff of 0.2 gives 100*0.2+10*1.2=32, a total of 132=110*1.2; two
        // Beishu buffs of 0.2 compound to a product of 1.44.
        float fTempResult = fBaseNum * (fMulitValue - 1) + fAddValue * fMulitValue;
        //获取之前的值
        float fBeforeValue = GetBaseOrCurAttributeByType(eType);
        //保存值
        SetTempAttributeByType(eType, fTempResult);
        //获取之后的值
        float fAfterValue = GetBaseOrCurAttributeByType(eType);
        //特殊类型：当最大生命发生改变时要额外处理附加改变
        if (eType == T_BaseCharacterAttribute.E_MaxHP)
        {
            // The owner receives the change in uncapped base plus temp and the earlier value;
            // going from 100 to 132 passes 32 and 100.
            float fdisplacement = fAfterValue - fBeforeValue;
            m_aControl.MaxHpChange(fdisplacement, fBeforeValue, m_aControl.nID);
        }
        return fTempResult;
    }
    /// <summary>
    /// 获取一个Buff的倍数值
    /// </summary>
    public float GetRealValueFormOneBuff(BaseBuff aBaseBuff)
    {
        // Returns one buff's contribution before any product is applied: an immediate buff gives
        // m_fCurValue alone, and any other buff gives it times the depend value, which is 1 for
        // E_Null. For a Beishu buff this is its rate, not its effect on the total.
        if(aBaseBuff.m_aBuffData.m_bImmediately)
        {
            return aBaseBuff.m_fCurValue;
        }
        float fDependMulit = 1;
        if (aBaseBuff.m_aBuffData.m_eDependCharacterAttribute != T_BaseCharacterAttribute.E_Null)
        {
            fDependMulit = GetBaseOrCurAttributeByType(aBaseBuff.m_aBuffData.m_eDependCharacterAttribute, aBaseBuff.bDependBaseAttribute());
        }
        return fDependMulit * aBaseBuff.m_fCurValue;
    }
}
