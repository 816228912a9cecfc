using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fighter on the map: the hero, an enemy, a summon or the scene. It holds the stats (m_aPlayerData
/// over the prefab's Pawn), the skills, the movement intent and the buffs, and ticks them every
/// frame by PublicConst.fDeltaTime once Init has run.
/// </summary>
public class ControlBase : MonoBehaviour
{
    public int nID;
    public int nSN;
    public T_Camp m_eCamp;
    public T_PlayerType m_PlayerType;
    public string strAutoSkillBulletPath;
    public bool bIsBoss;
    /// <summary>
    /// A fighter that one hook tears apart.
    /// </summary>
    public bool bGouFei;
    /// <summary>
    /// Who dealt the killing hit, for the kill tips.
    /// </summary>
    [HideInInspector]
    public ControlBase m_aKiller;
    [HideInInspector]
    public bool bEnemyWave;
    [HideInInspector]
    public Pawn m_aPawn;
    [HideInInspector]
    public BaseData m_aPlayerData;
    [HideInInspector]
    public BulletAgs m_aBulletAgs;
    [HideInInspector]
    public List<BaseSkill> m_ltSkill = new List<BaseSkill>();
    [HideInInspector]
    public BaseSkill m_aCurSkill;
    [HideInInspector]
    public Dictionary<int, int> m_amapItemData = new Dictionary<int, int>();
    [HideInInspector]
    public int nKillNum;
    [HideInInspector]
    public float fViewDis;
    [HideInInspector]
    public float fAttackDis;
    [HideInInspector]
    public float fPlayerR;
    [HideInInspector]
    public Vector2 inputVector;
    [HideInInspector]
    public Vector2 LastInputVector;
    [HideInInspector]
    public Vector2 MoveVector;
    [HideInInspector]
    public bool bGlissade;
    protected bool m_bDie;
    public bool bDie { get { return m_bDie; } set { m_bDie = value; } }
    bool m_bInit;
    float fSecondTime;

    public virtual void Init()
    {
        m_aPawn = GetComponent<Pawn>();
        m_aBulletAgs = new BulletAgs();
        nID = MyTools.GetGeneralID();
        m_bDie = false;
        m_aKiller = null;
        // A pooled fighter counts toward a wave only when its spawner says so again.
        bEnemyWave = false;
        m_aCurSkill = null;
        m_ltSkill.Clear();
        m_amapItemData.Clear();
        nKillNum = 0;
        fSecondTime = 0;
        inputVector = LastInputVector = MoveVector = Vector2.zero;
        fViewDis = PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang ? m_aPawn.fTaFangViewDis : m_aPawn.fViewDis;
        fAttackDis = m_aPawn.fAttackDis;
        fPlayerR = m_aPawn.fR;
        if (string.IsNullOrEmpty(strAutoSkillBulletPath))
        {
            strAutoSkillBulletPath = m_aPawn.strAutoSkillBulletPath;
        }
        if (!m_bInit)
        {
            AddListener();
        }
        m_bInit = true;
    }

    public virtual void InitSkill()
    {
        m_ltSkill.Clear();
        foreach (SkillData a in m_aPlayerData.m_ltSkillData)
        {
            AddSkill(a);
        }
    }

    protected virtual void AddSkill(SkillData a)
    {
        if (null == a)
        {
            m_ltSkill.Add(null);
            return;
        }
        BaseSkill aBaseSkill = new BaseSkill();
        aBaseSkill.m_nSkillId = MyTools.GetGeneralID();
        aBaseSkill.Init(a, this, 1);
        AddSkillCharacterAttribute(a, 1);
        m_ltSkill.Add(aBaseSkill);
    }

    /// <summary>
    /// A skill's level-scaled attribute bonuses (arrUpCharacterAttribute) go into the base values.
    /// </summary>
    public void AddSkillCharacterAttribute(SkillData a, int nLv)
    {
        if (null == a.arrUpCharacterAttribute)
            return;
        foreach (SkillUPCharacterAttributeData b in a.arrUpCharacterAttribute)
        {
            float fValue = MyTools.GetCurLevelValue(b.fStartValue, b.fEndValue, b.nCount, nLv);
            m_aPlayerData.AddAttributeByType(b.m_eCharacterAttribute, fValue, true);
        }
    }

    protected virtual void AddListener()
    {
    }

    protected virtual void RemoveListener()
    {
    }

    /// <summary>
    /// Late in the frame, so that a subclass's own Update (AIPlayerControl's is empty) does not stop it.
    /// </summary>
    private void LateUpdate()
    {
        if (m_bInit)
            Tick(PublicConst.fDeltaTime);
    }

    protected bool bCanTick()
    {
        return m_bInit && !m_bDie && null != m_aPlayerData;
    }

    protected virtual void Tick(float fdeltaTime)
    {
        if (!bCanTick())
            return;
        foreach (BaseSkill a in m_ltSkill)
        {
            if (null != a)
                a.TickCD(fdeltaTime);
        }
        m_aPlayerData.TickBuff(fdeltaTime);
        fSecondTime += fdeltaTime;
        if (fSecondTime >= 1)
        {
            fSecondTime -= 1;
            m_aPlayerData.AddAttributeByType(T_BaseCharacterAttribute.E_HP, Mathf.Min(m_aPlayerData.CurRevertHPSpeed, m_aPlayerData.CurMaxHP - m_aPlayerData.CurHP), true);
            m_aPlayerData.AddAttributeByType(T_BaseCharacterAttribute.E_MP, Mathf.Min(m_aPlayerData.CurRevertMPSpeed, m_aPlayerData.CurMaxMP - m_aPlayerData.CurMP), true);
            m_aPlayerData.SecondTick();
        }
    }

    protected virtual void AutoSkillUpdate(float deltaTime)
    {
    }

    public bool bCanMove()
    {
        return !m_bDie && (null == m_aCurSkill || m_aCurSkill.CanMove());
    }

    public bool bCanAttack()
    {
        return !m_bDie && null == m_aCurSkill && m_ltSkill.Count > 0;
    }

    public virtual void Move(float fdeltaTime)
    {
        if (!bCanMove() || MoveVector == Vector2.zero)
            return;
        Vector2 vNext = GetPos() + MoveVector * fdeltaTime;
        // A step into a wall or off the map is not taken.
        if (null == Singleton<AStartFindPath>.Instance.getItem(vNext) || Singleton<AStartFindPath>.Instance.getItem(vNext).bWall)
            return;
        SetPos(vNext);
    }

    public Vector2 GetPos()
    {
        return transform.position;
    }

    public void SetPos(Vector2 vPos)
    {
        transform.position = new Vector3(vPos.x, vPos.y, transform.position.z);
    }

    public Vector2 GetColliderPos()
    {
        return GetPos() + m_aPawn.vOffsetPos;
    }

    /// <summary>
    /// Points MoveVector at the node's centre at the current move speed.
    /// </summary>
    public void GetCurMoveSpeedByNode(NodeItem aNode)
    {
        Vector2 vDir = aNode.vPos - GetPos();
        inputVector = vDir.normalized;
        MoveVector = inputVector * m_aPlayerData.CurMoveSpeed;
    }

    /// <summary>
    /// True once the position is within this frame's step of the target.
    /// </summary>
    public bool IsMovetoTargetPos(Vector2 vPos)
    {
        return Vector2.Distance(GetPos(), vPos) <= Mathf.Max(m_aPlayerData.CurMoveSpeed * PublicConst.fDeltaTime, 0.05f);
    }

    public BaseSkill GetSkillById(int nSkillId)
    {
        BaseSkill a = m_ltSkill.Find(b => null != b && b.m_nSkillId == nSkillId);
        PlayerControl aPlayer = this as PlayerControl;
        if (null == a && null != aPlayer)
        {
            if (null != aPlayer.m_aGeniusSkill && aPlayer.m_aGeniusSkill.m_nSkillId == nSkillId)
                return aPlayer.m_aGeniusSkill;
            if (null != aPlayer.m_aExtendSkill && aPlayer.m_aExtendSkill.m_nSkillId == nSkillId)
                return aPlayer.m_aExtendSkill;
        }
        return a;
    }

    public List<BaseSkill> GetNotInCDSkills()
    {
        return m_ltSkill.FindAll(a => null != a && a.m_aSkillData.m_bInitiative && !a.InCD());
    }

    public virtual void UseSkill(BaseSkill aSkill, Vector2 vAngle, ControlBase enemy, Vector3 vSkillPos, bool bUseAI = true)
    {
        if (null == aSkill || aSkill.InCD() || m_aPlayerData.CurMP < aSkill.m_nMagicCost)
            return;
        m_aPlayerData.CurMP -= aSkill.m_nMagicCost;
        m_aCurSkill = aSkill;
        aSkill.Use(vAngle, enemy, vSkillPos);
    }

    public virtual void SkillEnd()
    {
        m_aCurSkill = null;
    }

    public virtual void FreeBullet(ControlBase enemy, int nSkillID, GameObject obj, float nHurtValue, float fStartAngle, int nLv, float fBulletNum)
    {
        obj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, fStartAngle));
        obj.GetComponent<BulletBase>().Init(nSkillID, nHurtValue, fStartAngle, m_eCamp, m_PlayerType, this, enemy, nLv, fBulletNum, m_aBulletAgs);
    }

    /// <summary>
    /// Hurts aControlBase with this fighter's skill: hit against dodge, then crit, instant kill,
    /// defence and damage cuts as the two sides' BaseData give them; the hit's buffs go on the target.
    /// </summary>
    public virtual HurtAgs HurtCharacter(int nSkillID, float nHurtValue, ControlBase aControlBase)
    {
        HurtAgs ags = new HurtAgs();
        BaseData aData = aControlBase.m_aPlayerData;
        if (aControlBase.bDie || aData.Invincible)
            return ags;
        if (Random.Range(0f, 1f) < aData.CurDodge - m_aPlayerData.CurMingZhong || Random.Range(0f, 1f) < aData.CurGaiLvWuDi)
        {
            aData.BuffMissTypeTrigger();
            ShowHurt(aControlBase, 0, Cmd_ShowHurtValue.HurtType.E_Miss);
            return ags;
        }
        float fHurt = nHurtValue;
        ags.bCrit = Random.Range(0f, 1f) < m_aPlayerData.CurCrit;
        if (ags.bCrit)
            fHurt *= 1 + m_aPlayerData.CurCritValue;
        ags.bMiaoSha = !aControlBase.bIsBoss && Random.Range(0f, 1f) < m_aPlayerData.CurMiaosha;
        if (ags.bMiaoSha)
            fHurt = aData.CurHP;
        else
            fHurt = Mathf.Max(1, fHurt * PublicConst.nDefenseScale / (PublicConst.nDefenseScale + Mathf.Max(0, aData.CurDefense)) - aData.CurCutHurtValue);
        ags.fHurt = fHurt;
        BaseSkill aSkill = GetSkillById(nSkillID);
        if (null != aSkill && null != aSkill.m_aSkillData.arrOtherBaseBuff)
        {
            foreach (BuffDataBase b in aSkill.m_aSkillData.arrOtherBaseBuff)
                aControlBase.AddBuff(new BaseBuff(b, nID, aSkill.nLv, aSkill.m_aSkillData.nSN));
        }
        m_aPlayerData.BuffAttackTick();
        m_aPlayerData.BuffActiveHurTick();
        aData.BuffBeHurTick();
        if (m_aPlayerData.CurSuckBlood > 0)
            m_aPlayerData.AddAttributeByType(T_BaseCharacterAttribute.E_HP, Mathf.Min(fHurt * m_aPlayerData.CurSuckBlood, m_aPlayerData.CurMaxHP - m_aPlayerData.CurHP), true);
        ShowHurt(aControlBase, fHurt, ags.bCrit ? Cmd_ShowHurtValue.HurtType.E_Crit : Cmd_ShowHurtValue.HurtType.E_Normal);
        aData.CurHP = Mathf.Max(aData.CurHP - fHurt, 0);
        if (aData.CurHP <= 0)
        {
            aControlBase.m_aKiller = this;
            aControlBase.Die();
            nKillNum++;
            BuffActiveKillControll(aControlBase, null != aSkill ? aSkill.m_aSkillData.nSN : 0);
        }
        return ags;
    }

    void ShowHurt(ControlBase aControlBase, float fValue, Cmd_ShowHurtValue.HurtType eType)
    {
        Cmd_ShowHurtValue aCmd = new Cmd_ShowHurtValue();
        aCmd.nType = eType;
        aCmd.fValue = fValue;
        aCmd.vPos = aControlBase.transform.position;
        aCmd.strDes = "";
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
    }

    public virtual void BuffActiveKillControll(ControlBase aControlBase, int nSkillSN)
    {
        foreach (BaseBuff a in m_aPlayerData.GetBuffByBuffActiveType(T_BuffActiveType.E_KillEnemy))
            a.OnKillEnemyTick();
    }

    /// <summary>
    /// Passives that fire on death (T_SkillBeiDongType.E_DieBeiDong).
    /// </summary>
    protected virtual List<BaseSkill> GetBeiDongDieType()
    {
        return m_ltSkill.FindAll(a => null != a && a.DieBeiDong());
    }

    public virtual void Die()
    {
        List<BaseSkill> ltDie = GetBeiDongDieType();
        foreach (BaseSkill a in ltDie)
        {
            a.Use(Vector2.right, null, GetPos());
        }
        m_bDie = true;
        m_aCurSkill = null;
        MoveVector = inputVector = Vector2.zero;
        Cmd_ControllSpawn aCmd = new Cmd_ControllSpawn();
        aCmd.SetData(false, bIsBoss, this);
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
    }

    public virtual void Release()
    {
        if (m_bInit)
            RemoveListener();
        m_bInit = false;
    }

    private void OnDestroy()
    {
        Release();
    }

    /// <summary>
    /// A buff's value comes from its level-scaled m_fValue. A buff on a temporary attribute changes
    /// it while it lasts (recalculated when it comes and goes); one on a base attribute acts each
    /// time it is triggered. The effect it names is shown while it lasts.
    /// </summary>
    public void AddBuff(BaseBuff aBuff)
    {
        if (m_bDie || null == m_aPlayerData)
            return;
        aBuff.m_fCurValue = aBuff.m_fValue;
        aBuff.OnEffectEvent = OnBuffEffect;
        m_aPlayerData.AddBuff(aBuff);
        m_aPlayerData.CalculateTempAttributeByType(aBuff.m_aBuffData.m_eBaseCharacterAttribute);
        if (!string.IsNullOrEmpty(aBuff.m_aBuffData.EffectPath))
        {
            aBuff.m_aEffectObj = Singleton<ResouceLoadManager>.Instance.LoadObj(aBuff.m_aBuffData.EffectPath);
            aBuff.m_aEffectObj.transform.SetParent(transform, false);
        }
        if (aBuff.m_aBuffData.bAddOtherBuff && null != aBuff.m_aBuffData.aOtherBuff)
        {
            AddBuff(new BaseBuff(aBuff.m_aBuffData.aOtherBuff, aBuff.m_nOwnId, aBuff.nLevel, aBuff.nSkillSN));
        }
    }

    public void DelBuff(BaseBuff aBuff)
    {
        m_aPlayerData.DelBuff(aBuff);
        if (null != aBuff.m_aEffectObj)
        {
            Singleton<ResouceLoadManager>.Instance.DestroyObj(aBuff.m_aEffectObj.transform);
            aBuff.m_aEffectObj = null;
        }
    }

    public void DelBuffBySN(int nBuffSN)
    {
        BaseBuff a = m_aPlayerData.GetBuffBySN(nBuffSN);
        if (null != a)
            DelBuff(a);
    }

    /// <summary>
    /// A triggered buff on a base attribute changes it by its value (plus its step each time) once
    /// per trigger; one on a temporary attribute already counts through its recalculation.
    /// </summary>
    void OnBuffEffect(T_BuffActiveType eType, BaseBuff aBuff)
    {
        if (m_bDie || !aBuff.bChangeBaseAttribute())
            return;
        if (Random.Range(0f, 1f) > aBuff.fActiveWeight)
            return;
        float fValue = m_aPlayerData.GetRealValueFormOneBuff(aBuff);
        // Healing stops at the maximum.
        if (aBuff.m_aBuffData.m_eBaseCharacterAttribute == T_BaseCharacterAttribute.E_HP)
            fValue = Mathf.Min(fValue, m_aPlayerData.CurMaxHP - m_aPlayerData.CurHP);
        m_aPlayerData.AddAttributeByType(aBuff.m_aBuffData.m_eBaseCharacterAttribute, fValue, true);
        aBuff.m_fCurValue += aBuff.m_fStepValue;
        if (m_aPlayerData.CurHP <= 0)
            Die();
    }

    /// <summary>
    /// When the max HP changes, the current HP moves with it.
    /// </summary>
    public void MaxHpChange(float fDisplacement, float fBeforeValue, int nID)
    {
        if (fDisplacement > 0)
            m_aPlayerData.CurHP += fDisplacement;
        else if (m_aPlayerData.CurHP > m_aPlayerData.CurMaxHP)
            m_aPlayerData.CurHP = m_aPlayerData.CurMaxHP;
    }

    public void InitDaLuanDouBuff()
    {
        BuffDataBase[] arrBuff = Singleton<ResouceLoadManager>.Instance.LoadAllNoInstance<BuffDataBase>(PublicConst.DaluandouBuffPath);
        if (null == arrBuff)
            return;
        foreach (BuffDataBase a in arrBuff)
            AddBuff(new BaseBuff(a, nID, 1, 0));
    }

    /// <summary>
    /// Counts a picked-up item by its serial number.
    /// </summary>
    internal virtual void AddItem(int nSN, int nNum)
    {
        if (!m_amapItemData.ContainsKey(nSN))
            m_amapItemData.Add(nSN, 0);
        m_amapItemData[nSN] += nNum;
    }
}
