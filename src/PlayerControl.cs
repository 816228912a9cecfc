/*
 * Player character controller and its data model. PlayerControl subscribes to attack and victory
 * commands and turns movement and skill joystick input into stored direction vectors. Each frame
 * it ticks the active skill or, when none is active, fires slot 0 automatically on an interval set
 * by attack speed. It counts skill uses for achievement checks and, on kills, queues commands that
 * depend on the scene mode. PlayerData is built inside Init, before InitSkill runs: it adds
 * random-event and pet attributes, fills the skill data list for the scene type, creates the
 * genius and extra skills, and applies pet buffs.
 */
using System;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;

public class PlayerControl : ControlBase
{
    /// <summary>
    /// Created only in E_TaFang scenes; when present it is ticked every frame and refreshed by
    /// RefreshSkillCD.
    /// </summary>
    PlayerAICom m_aPlayerAICom;
    public CinemachineImpulseSource m_aImpulseSource;
    public GameObject m_aBullet;
    public string strNormalBulletPath;
   
    /// <summary>
    /// Signed angle in degrees from PublicConst.Right to the latest movement input, exposed through
    /// JoystickAngle.
    /// </summary>
    float m_fJoystickAngle;
    public BaseSkill m_aGeniusSkill;//天赋技能

    public BaseSkill m_aExtendSkill;//额外技能

    /// <summary>
    /// Grows by the frame time on every Tick, even while a skill is running; AutoSkillUpdate
    /// compares it with CurCD and resets it to zero when it fires.
    /// </summary>
    float fAutoSkillCD;
    public PlayerMoveState m_aPlayerMoveState;
    /// <summary>
    /// Normalized direction of the last skill joystick release; FreeBullet uses it to aim
    /// arrow-type skills while it is non-zero.
    /// </summary>
    Vector2 SkillInputVector;
    float m_fSkillJoystickAngle;
    Vector3 SkillInputPos;
    public bool bUseAuto = true;

    /// <summary>
    /// Maps skill SN to a use count. Passive skills are seeded with 1 in InitSkill, UseSkill
    /// increments the count, and the achievement manager reads the map.
    /// </summary>
    public Dictionary<int, int> m_aMapUseSkill = new Dictionary<int, int>();

    /// <summary>
    /// Last bullet spawned by FreeBullet; OnSkillJokQua rotates it and SkillEnd clears it.
    /// </summary>
    GameObject m_aCurSkillBullet;
    /// <summary>
    /// Passed as the bUseAI flag on automatic casts; Init sets it to true only in tower defense
    /// scenes.
    /// </summary>
    bool m_bUseAI = true;

    public PlayerData GetPlayerData()
    {
        return m_aPlayerData as PlayerData;
    }

    public float JoystickAngle { get => m_fJoystickAngle; }
    /// <summary>
    /// Seconds between automatic attacks, the inverse of the attack speed; for an attack speed of
    /// 2.0 this is 0.5 seconds.
    /// </summary>
    public float CurCD => 1/m_aPlayerData.CurAttackSpeed;

    /// <summary>
    /// In E_Goufei scenes the bullet arguments take the pawn's RouGouAgs, so bullets fired later
    /// carry them.
    /// </summary>
    void SpecialCopeDataInit() {
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
        {
            m_aBulletAgs.m_aRouGouAgs = m_aPawn.m_aRouGouAgs;
        }
    }
    /// <summary>
    /// Order matters: PlayerData must be built and initialised before InitSkill. m_bUseAI is forced
    /// off, then turned back on together with the AI component only for E_TaFang.
    /// </summary>
    public override void Init()
    {
        base.Init();
        SpecialCopeDataInit();
        m_aImpulseSource = GetComponent<CinemachineImpulseSource>();
        m_PlayerType = T_PlayerType.Player;
        m_aPlayerData = new PlayerData(this);
        m_aPlayerData.Init();
        InitSkill();

        m_bUseAI = false;
        m_aPlayerMoveState = new PlayerMoveState(this);
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang) {
            m_aPlayerAICom = gameObject.AddComponent<PlayerAICom>();
            m_bUseAI = true;
        }
    }
    /// <summary>
    /// Passive skills get a use count of 1 without ever being cast. The ContainsKey check stops a
    /// second skill with the same SN from throwing on Add.
    /// </summary>
    public override void InitSkill()
    {
        base.InitSkill();
        foreach (var item in m_ltSkill)
        {
            if (null != item && item.NormalBeiDong() && !m_aMapUseSkill.ContainsKey(item.m_aSkillData.nSN))
            {
                m_aMapUseSkill.Add(item.m_aSkillData.nSN, 1);
            }
        }
        // In E_Daluandou, slot 0's object path is replaced when strAutoSkillBulletPath is set;
        // this assumes m_ltSkill has at least one entry.
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou && !string.IsNullOrEmpty(strAutoSkillBulletPath))
        {
            m_ltSkill[0].ObjPath = strAutoSkillBulletPath;
        }
        //上报技能数据
        foreach (var item in m_ltSkill)
        {
            if (null != item)
            {
                Dictionary<string, object> kvs = new Dictionary<string, object>();
                kvs.Add("使用技能", item.m_aSkillData.m_strSkillName);
                if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_PuTong)
                {
                    TalkingDataGA.OnEvent("技能_普通闯关_第" + PublicConst.m_nCurCopeSceneIndex + "关", kvs);//记录技能使用数据
                    TalkingDataGA.OnEvent("技能_普通闯关_总计", kvs);//记录技能使用数据
                }
                else if(PublicConst.m_eCurSceneType == T_CopeSceneType.E_WuJin)
                {
                    TalkingDataGA.OnEvent("技能_无尽副本", kvs);//记录技能使用数据
                }
            }
        }
    }

    /// <summary>
    /// The five handlers registered here must match the five removed in RemoveListener, or a
    /// handler outlives this object.
    /// </summary>
    protected override void AddListener()
    {
        base.AddListener();
        Singleton<CommandManager>.Instance.VAddListener(OnAttackDown, CommandType.CmdType_AttackDown);
        Singleton<CommandManager>.Instance.VAddListener(OnAttackPressed, CommandType.CmdType_AttackPressed);
        Singleton<CommandManager>.Instance.VAddListener(OnAttackPressedValue, CommandType.CmdType_AttackPressedValue);
        Singleton<CommandManager>.Instance.VAddListener(OnAttackUp, CommandType.CmdType_AttackUp);
        Singleton<CommandManager>.Instance.VAddListener(OnPlayerVictory, CommandType.CmdType_PlayerVictory);
    }
    protected override void RemoveListener()
    {
        base.RemoveListener();
        Singleton<CommandManager>.Instance.VRemoveListener(OnAttackDown, CommandType.CmdType_AttackDown);
        Singleton<CommandManager>.Instance.VRemoveListener(OnAttackPressed, CommandType.CmdType_AttackPressed);
        Singleton<CommandManager>.Instance.VRemoveListener(OnAttackPressedValue, CommandType.CmdType_AttackPressedValue);
        Singleton<CommandManager>.Instance.VRemoveListener(OnAttackUp, CommandType.CmdType_AttackUp);
        Singleton<CommandManager>.Instance.VRemoveListener(OnPlayerVictory, CommandType.CmdType_PlayerVictory);
    }


    /// <summary>
    /// Clearing the current skill makes the next Tick fall back to AutoSkillUpdate.
    /// </summary>
    void OnPlayerVictory(IEngineCommandData cmd) {
        m_aCurSkill = null;
    }
    /// <summary>
    /// A null SkillData still adds a null entry, which keeps slot indexes aligned with the skill
    /// data list that RefreshSkill addresses by index. The saved level is replaced by the full
    /// level while the E_SkillFull event is active for a Player.
    /// </summary>
    protected override  void  AddSkill(SkillData a)
    {
        if (null == a)
        {
            m_ltSkill.Add(null);
            return;
        }
        int nLv = Singleton<GameData>.Instance.GetSkillLvBySN(a.nSN);
        if (m_PlayerType == T_PlayerType.Player && Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.E_SkillFull)) {
            nLv = MyTools.GetSkillFullLv(a.nSN);
        }
        BaseSkill aBaseSkill = new BaseSkill();
        aBaseSkill.m_nSkillId = MyTools.GetGeneralID();
        aBaseSkill.Init(a, this, nLv);
        //添加技能数值
        AddSkillCharacterAttribute(a, nLv);
        m_ltSkill.Add(aBaseSkill);
    }
    /// <summary>
    /// When the E_ExtendSkill event is active, one random skill of show type E_Beidong becomes the
    /// extra skill, and its attributes and self buffs are applied immediately. Random.Range with
    /// int bounds excludes the upper bound, so the index runs from 0 to Count-1. An empty list
    /// returns without touching m_aExtendSkill.
    /// </summary>
    public void AddExtendSkill()
    {
        if (Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.E_ExtendSkill)) {
            List<SkillData> ltSkillData = Singleton<AllSkillData>.Instance.GetSkillDataByShow_SkillType(T_Show_SkillType.E_Beidong);
            if( ltSkillData.Count == 0)
            {
                return;
            }
            int nIndex = UnityEngine.Random.Range(0, ltSkillData.Count);
            SkillData randomSkillData = ltSkillData[nIndex];
            int nLv = Singleton<GameData>.Instance.GetSkillLvBySN(randomSkillData.nSN);
            m_aExtendSkill = new BaseSkill();
            m_aExtendSkill.m_nSkillId = MyTools.GetGeneralID();
            m_aExtendSkill.Init(randomSkillData, this, nLv);
            //添加技能数值
            AddSkillCharacterAttribute(randomSkillData, nLv);
            foreach (BuffDataBase b in randomSkillData.arrSelfBaseBuff)
            {
                BaseBuff aBuff = new BaseBuff(b, nID, 1, randomSkillData.nSN);
                AddBuff(aBuff);
            }


        }
        else {
            m_aExtendSkill = null;
        }
    }
    /// <summary>
    /// Rotates the most recently fired bullet; does nothing if no bullet is tracked.
    /// </summary>
    public void OnSkillJokQua(Quaternion a)
    {
        if (null !=  m_aCurSkillBullet)
        {
            m_aCurSkillBullet.transform.rotation = a;
        }
    }


    void OnAttackUp(IEngineCommandData cmd)
    {

    }
    void OnAttackPressedValue(IEngineCommandData cmd)
    {

    }
    void OnAttackPressed(IEngineCommandData cmd)
    {
    }
    /// <summary>
    /// Only skills that fire immediately are cast here; other skills are cast when the skill
    /// joystick is released. By default the aim points at the nearest enemy at any range. For
    /// UseMoveDir skills the current input wins, then the last input, then Vector2.one. With no
    /// enemy the current input is used, which is zero if the stick is idle.
    /// </summary>
    void OnAttackDown(IEngineCommandData cmd)
    {
        if (bCanAttack())
        {
            Cmd_AttackDown aCmd = cmd as Cmd_AttackDown;
            Vector2 vAngle;
            ControlBase enemy = null;
            vAngle = Singleton<PlayerManager>.Instance.GetAngleByNearEnemyControlBase(this, float.MaxValue, out enemy);
            BaseSkill aSkill = GetSkillById(aCmd.nAttackIndex);
            if (aSkill.IsFreeSkillImmediately())
            {
                if (aSkill.m_aSkillData.UseMoveDir)
                {
                    vAngle = Vector2.one;
                    if (LastInputVector != Vector2.zero)
                    {
                        vAngle = LastInputVector;
                    }
                    if (inputVector != Vector2.zero)
                    {
                        vAngle = inputVector;
                    }
                }
                else if (null == enemy)//如果没有攻击目标，则朝向当前移动方向
                {
                    vAngle = inputVector;
                }
              
                UseSkill(aSkill, vAngle, enemy, GetPos());
            }
        }
    }
    internal void RemoveTempBuff()
    {
        m_aPlayerData.RemoveTempBuff();
    }

    /// <summary>
    /// Keeps the last non-zero direction so UseMoveDir skills still have a facing after the stick
    /// is released.
    /// </summary>
    public void OnJoystickMoveEnd()
    {
        if (inputVector != Vector2.zero) {
            LastInputVector = inputVector;
        }
        inputVector = Vector2.zero;
    }
    /// <summary>
    /// The angle is taken from the normalized vector and lies within -180 to 180 degrees.
    /// </summary>
    public void OnJoystickMove(Vector2 vDir)
    {
        inputVector = vDir.normalized;
        m_fJoystickAngle = Vector2.SignedAngle(PublicConst.Right, inputVector);
        inputVector = Vector2.ClampMagnitude(inputVector, 1.0f);
    }
    /// <summary>
    /// If attacking is blocked, any pending skill is dropped. A pending skill is finished with the
    /// release direction and with either the joystick world position (for E_Pos skills) or the
    /// player position, then PressUp is called. Otherwise a skill that does not fire immediately is
    /// cast now. The nearest-enemy lookup supplies only the target; the angle comes from the
    /// joystick.
    /// </summary>
    public void OnSkillJoystickMoveEnd(Vector2 vDir, Vector3 vPos, int nSkillID)
    {
        SkillInputVector = vDir.normalized;
        SkillInputPos = vPos;
        m_fSkillJoystickAngle = Vector2.SignedAngle(PublicConst.Right, SkillInputVector);
        SkillInputVector = Vector2.ClampMagnitude(SkillInputVector, 1.0f);
        if (!bCanAttack()) {
            m_aCurSkill = null;
            return;
        }
        if (null != m_aCurSkill)
        {
            if (m_aCurSkill.m_aSkillData.m_aT_SkillDirectionType == T_SkillDirectionType.E_Pos)
            {
                m_aCurSkill.m_aSkillPos = SkillInputPos;
            }
            else
            {
                m_aCurSkill.m_aSkillPos = GetPos();
            }
            m_aCurSkill.vAngle = SkillInputVector;
            m_aCurSkill.PressUp();
        }
        else
        {
            BaseSkill aSkill = GetSkillById(nSkillID);
            if (!aSkill.IsFreeSkillImmediately())
            {
                ControlBase enemy = null;
                Vector3 vSkillPos = GetPos();
                Singleton<PlayerManager>.Instance.GetAngleByNearEnemyControlBase(this, float.MaxValue, out enemy);
                if (aSkill.m_aSkillData.m_aT_SkillDirectionType == T_SkillDirectionType.E_Pos)
                {
                    vSkillPos = SkillInputPos;
                }
                UseSkill(aSkill, SkillInputVector, enemy, vSkillPos);
            }
        }
    }
    public void OnSkillJoystickMove(Vector2 vDir, Vector3 vPos, int nSkillID)
    {

    }

    /// <summary>
    /// The genius skill sits outside m_ltSkill, so its cooldown is ticked here unless it is a plain
    /// passive. Because fAutoSkillCD grows during an active skill, an auto attack can fire on the
    /// first frame after the skill ends. Movement ticks only when no skill is active or the active
    /// skill allows movement.
    /// </summary>
    protected override void Tick(float fdeltaTime)
    {

        if (!bCanTick()) return;
        if (m_aGeniusSkill != null && !m_aGeniusSkill.NormalBeiDong())
        {
            m_aGeniusSkill.TickCD(fdeltaTime);
        }

        base.Tick(fdeltaTime);

        fAutoSkillCD += fdeltaTime;
        if (null != m_aCurSkill)
        {
            m_aCurSkill.Tick(fdeltaTime);
        }
        else
        {
            AutoSkillUpdate(fdeltaTime);
        }

        //如果技能不存在或者技能可以移动
        if (null == m_aCurSkill || m_aCurSkill.CanMove())
        {
            m_aPlayerMoveState.Tick(fdeltaTime);
        }
        if (null != m_aPlayerAICom)
        {
            m_aPlayerAICom.Tick(fdeltaTime);
        }
        Move(fdeltaTime);
    }

    /// <summary>
    /// The use count goes into this object's map, but the achievement check is given the map held
    /// by PlayerManager.PlayerControlCom. If the new current skill forbids movement, the player is
    /// put into the standing state.
    /// </summary>
    public override void UseSkill(BaseSkill aSkill, Vector2 vAngle, ControlBase enemy, Vector3 vSkillPos, bool bUseAI = true)
    {
        base.UseSkill(aSkill, vAngle, enemy, vSkillPos, bUseAI);
        if (!m_aMapUseSkill.ContainsKey(aSkill.m_aSkillData.nSN)) {
            m_aMapUseSkill.Add(aSkill.m_aSkillData.nSN, 0);
        }
        m_aMapUseSkill[aSkill.m_aSkillData.nSN] = m_aMapUseSkill[aSkill.m_aSkillData.nSN]+1;
        Singleton<ChengJiuManager>.Instance.CheckUseSkill(Singleton<PlayerManager>.Instance.PlayerControlCom.m_aMapUseSkill,false);

        if (null != m_aCurSkill && !m_aCurSkill.CanMove())
        {
            m_aPlayerMoveState.Stand();
        }
    }
    /// <summary>
    /// Adds the genius skill to the list of skills triggered on death, since the base list cannot
    /// see it.
    /// </summary>
    protected override List<BaseSkill> GetBeiDongDieType()
    {
        List<BaseSkill> ltBaseSkill = base.GetBeiDongDieType();
        if (null != m_aGeniusSkill && m_aGeniusSkill.DieBeiDong()) {
            ltBaseSkill.Add(m_aGeniusSkill);
        }
        return ltBaseSkill;
    }
    /// <summary>
    /// Clears temporary buffs and the current skill, and sets the cooldown of every non-null slot
    /// and of the genius skill to zero.
    /// </summary>
    public void RefreshSkillCD()
    {
        RemoveTempBuff();
        m_aCurSkill = null;
        foreach (BaseSkill a in m_ltSkill)
        {
            if (null != a)
            {
                a.m_fCurCD = 0.0f;
            }
        }
        if(null != m_aGeniusSkill)
        {
            m_aGeniusSkill.m_fCurCD = 0.0f;
        }
        if (null != m_aPlayerAICom)
        {
            m_aPlayerAICom.RefreshData();
        }
    }
    /// <summary>
    /// Skipped in E_Goufei. The timer resets before the target search, so if no enemy is within
    /// fViewDis, the next attempt waits a full interval; with CurCD 0.5 that is another 0.5
    /// seconds.
    /// </summary>
    protected override void AutoSkillUpdate(float deltaTime)
    {
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
        {
            return;
        }
        if (!bCanAttack())
        {
            return;
        }
        if (fAutoSkillCD >= CurCD)
        {
            fAutoSkillCD = 0.0f;
            ControlBase aControlBase = null;
            Vector2 vAngle = Singleton<PlayerManager>.Instance.GetAngleByNearEnemyControlBase(this, fViewDis, out aControlBase);
            if (null != aControlBase)
            {
                UseSkill(m_ltSkill[0], vAngle, aControlBase, GetPos(), m_bUseAI);
            }
        }
    }
    /// <summary>
    /// Pins the z position to 2.0 on every physics step, whatever the movement does to it.
    /// </summary>
    private void FixedUpdate()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, 2.0f);
    }
    /// <summary>
    /// Dropping the bullet reference stops OnSkillJokQua from rotating a bullet whose skill has
    /// finished.
    /// </summary>
    public override void SkillEnd()
    {
        base.SkillEnd();
        m_aCurSkillBullet = null;
    }
    /// <summary>
    /// Arrow-type skills aim along the skill joystick once it has recorded a direction. If the
    /// stick angle was 90, the bullet's z rotation is 90 whatever fStartAngle came in as. The
    /// bullet is also remembered for later rotation.
    /// </summary>
    public override void FreeBullet(ControlBase enemy, int nSkillID, GameObject obj, float nHurtValue, float fStartAngle, int nLv, float fBulletNum)
    {
        BaseSkill aSkill = GetSkillById(nSkillID);
        if (SkillInputVector != Vector2.zero && aSkill.m_aSkillData.m_aT_SkillDirectionType == T_SkillDirectionType.E_Arrows)
        {
            fStartAngle = m_fSkillJoystickAngle;
        }
        obj.transform.rotation = Quaternion.Euler(new Vector3(0, 0, fStartAngle));
        BulletBase aBulletBase = obj.GetComponent<BulletBase>();
        m_aCurSkillBullet = obj;
        aBulletBase.Init(nSkillID, nHurtValue, fStartAngle, m_eCamp, m_PlayerType, this, enemy, nLv, fBulletNum, m_aBulletAgs);
    }
    /// <summary>
    /// The camera impulse fires only when the shake setting in the save is on, the hit comes from a
    /// shake skill or is a crit or instant kill, and the player's crit is below 0.75. At a crit of
    /// 0.8, no hit shakes the camera. If the skill cannot be found, the base result is returned
    /// unchanged.
    /// </summary>
    public override HurtAgs HurtCharacter(int nSkillID, float nHurtValue, ControlBase aControlBase)
    {
        bool bShake = Singleton<GameData>.Instance.m_aSaveData.bShake;
        HurtAgs ags = base.HurtCharacter(nSkillID, nHurtValue, aControlBase);
        BaseSkill skill = GetSkillById(nSkillID);
        if (null == skill || null == skill.m_aSkillData)
        {
            return ags;
        }
        if (skill.m_aSkillData.bShake || ags.bCrit || ags.bMiaoSha)
        {
            if (m_aPlayerData.CurCrit < 0.75 && bShake)
            {
                m_aImpulseSource.GenerateImpulse();
            }
        }
        return ags;
    }

    /// <summary>
    /// The body runs only while m_bDie is false. Tower defense hides the object and drops temporary
    /// buffs, and it skips both death-count achievement checks.
    /// </summary>
    public override void Die()
    {
        if (!m_bDie)
        {
            base.Die();
            if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang) {
                gameObject.SetActive(false);
                m_aPlayerData.RemoveTempBuff();
            }
            Cmd_PlayerDie aCmd = new Cmd_PlayerDie();
            aCmd.nID = nID;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
            m_aCurSkill = null;
            m_aPlayerMoveState.Stand();
            if (PublicConst.m_eCurSceneType != T_CopeSceneType.E_TaFang)
            {
                Singleton<ChengJiuManager>.Instance.CheckLeiJiDieNum();
                Singleton<ChengJiuManager>.Instance.CheckOneCopeDieNum(PublicConst.m_eCurSceneType);
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
    }


    /// <summary>
    /// Entry i of _ltSN targets skill slot i+1, and 0 leaves that slot alone. For example, {0,
    /// 2005} keeps slot 1 and replaces slot 2. Self buffs of the old non-initiative skill are
    /// removed first. If the new SN resolves to null, the old slot stays but has lost its buffs.
    /// The level is 1 outside normal and endless scenes. The refresh command is queued even when
    /// nothing changed.
    /// </summary>
    public void RefreshSkill(List<int> _ltSN)
    {
        for (int i = 0; i < _ltSN.Count; i++)
        {
            int nIndex = i + 1;//0位置是给的普攻技能/或者职业技能
            if (_ltSN[i] == 0)
            {
                continue;
            }
            SkillData aSkillData = m_aPlayerData.m_ltSkillData[nIndex];
            if(null != aSkillData && !aSkillData.m_bInitiative)
            {               
                foreach (BuffDataBase a in aSkillData.arrSelfBaseBuff)
                {
                    DelBuffBySN(a.nSN);
                }
            }
            SkillData aNewSkillData = Singleton<AllSkillData>.Instance.GetSkillDataBySN(_ltSN[i]);
            int nLv = 1;
            if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_PuTong || PublicConst.m_eCurSceneType == T_CopeSceneType.E_WuJin) {
                nLv = Singleton<GameData>.Instance.GetSkillLvBySN(_ltSN[i]);
                if (m_PlayerType == T_PlayerType.Player && Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.E_SkillFull))
                {
                    nLv = MyTools.GetSkillFullLv(_ltSN[i]);
                }
            }
            if (null != aNewSkillData)
            {
                m_aPlayerData.m_ltSkillData[nIndex] = aNewSkillData;
                if (!aNewSkillData.m_bInitiative && aNewSkillData.m_eBeiDongType == T_SkillBeiDongType.E_NotBeiDong)
                {
                    foreach (BuffDataBase a in aNewSkillData.arrSelfBaseBuff)
                    {
                        BaseBuff aBuff = new BaseBuff(a, nID, nLv, 0);
                        AddBuff(aBuff);
                    }
                }
                BaseSkill aBaseSkill = new BaseSkill();
                aBaseSkill.m_nSkillId = MyTools.GetGeneralID();
                aBaseSkill.Init(aNewSkillData, this, nLv);
                if (nIndex < m_ltSkill.Count)
                {
                    m_ltSkill[nIndex] = aBaseSkill;
                }
                else
                {
                    m_ltSkill.Add(aBaseSkill);
                }

            }
        }
        Cmd_RefreshPlayerSkill aCmd = new Cmd_RefreshPlayerSkill();
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
    }

    /// <summary>
    /// In E_Goufei a buff-selection command is queued after each kill until nKillNum reaches
    /// GouFeiNum. Both branches of that mode and both early returns in E_Daluandou leave the method
    /// before the item spawn at the end.
    /// </summary>
    public override void BuffActiveKillControll(ControlBase aControlBase,int nSkillSN)
    {
        base.BuffActiveKillControll(aControlBase, nSkillSN);
        Singleton<ChengJiuManager>.Instance.CheckKillEnemy(PublicConst.m_eCurSceneType, aControlBase.nSN, nSkillSN);
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei) {
            if (nKillNum >= Singleton<AllSkillData>.Instance.m_aConfigData.GouFeiNum) {
                return;
            }
            Cmd_GouFeiSelectBuff aCmd = new Cmd_GouFeiSelectBuff();
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
        } else if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou) {
            if (!aControlBase.bEnemyWave) {
                return;
            }
           if( Singleton<PlayerManager>.Instance.GetEnemyWaveCount() == 0)
            {
                return;
            }
            // The current skill SNs are listed from slot 1 on, with 0 for empty slots.
            List<int> ltCurSkill = new List<int>();
            List<int> ltSelectSkill = new List<int>();
            Cmd_ShowDaLuanDouSelectSkill aCmd = new Cmd_ShowDaLuanDouSelectSkill();
            for (int i = 1; i < Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData.Count; i++) {
                if (null != Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i]) {
                    ltCurSkill.Add(Singleton<PlayerManager>.Instance.PlayerControlCom.m_aPlayerData.m_ltSkillData[i].nSN);
                } else {
                    ltCurSkill.Add(0);
                }
            }
            // Picks up to three distinct SNs from the killed enemy's slots 1 and up. The 100-try
            // limit ends the loop when the enemy has fewer than three distinct skills, so the
            // offer can be shorter.
            int nCount = 100;
            while (nCount > 0) {
                nCount--;
                int nIndex = UnityEngine.Random.Range(1, aControlBase.m_aPlayerData.m_ltSkillData.Count);
                int nSN = aControlBase.m_aPlayerData.m_ltSkillData[nIndex].nSN;
                if (!ltSelectSkill.Contains(nSN)) {
                    ltSelectSkill.Add(nSN);
                    if (ltSelectSkill.Count >= 3) {
                        break;
                    }
                }
            }
            aCmd.ltCurSkillData = ltCurSkill;
            aCmd.ltSkillData = ltSelectSkill;
            aCmd.bKill = true;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd);
        }
        // Wave enemies and enemies with a positive nSpeiceType drop items. This command is
        // triggered directly rather than queued.
        EnemyControl enemyControl = aControlBase as EnemyControl;
        if (aControlBase.bEnemyWave || (null != enemyControl && enemyControl.nSpeiceType>0))
        {
            Cmd_SpawnItem aSpawnCmd = new Cmd_SpawnItem();
            aSpawnCmd.nBlengID = nID;
            aSpawnCmd.nID = aControlBase.nID;
            Singleton<CommandManager>.Instance.VTriggerCommand(aSpawnCmd);
        }
    }
    /// <summary>
    /// Shows floating text for the gained item. The fixed SNs are checked first; any other SN below
    /// SkillSNStart is named as a pet fragment, and the rest are looked up as skills.
    /// </summary>
    internal override void AddItem(int nSN, int nNum)
    {
        base.AddItem(nSN, nNum);
        Cmd_ShowHurtValue aCmd = new Cmd_ShowHurtValue();
        aCmd.nType = Cmd_ShowHurtValue.HurtType.E_Spe;
        aCmd.fValue = 0;
        aCmd.vPos = transform.position;
        if (nSN == PublicConst.JinbiKaSN) {
            string name = "+" + nNum;
            aCmd.strDes = string.Format(StringData.daoju_4,name);
        } else if (nSN == PublicConst.DaodanKaSN) {
            string name = "+捣蛋卡";
            aCmd.strDes = string.Format(StringData.daoju_4,name);
        } else if (nSN == PublicConst.HeroDebrisSN) {
            string name = "+冒险家碎片";
            aCmd.strDes = string.Format(StringData.daoju_4, name);
        }  else if (nSN < PublicConst.SkillSNStart) {
            string name = "+"+MyTools.GetPetSuiPianName(nSN);
            aCmd.strDes = string.Format(StringData.daoju_4, name);
        } else {
            SkillData data = Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSN);
            string name = "+" + data.m_strSkillName;
            aCmd.strDes = string.Format(StringData.daoju_4, name);
        }
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd);

    }
    internal int GetMoShiItem()
    {
        return nMoShiNum;
    }
    public int nMoShiNum = 0;

    public int nRandomBuffNum = 0;
}
/// <summary>
/// Per-player attribute and skill data, built by PlayerControl.Init and linked back to its
/// controller.
/// </summary>
public class PlayerData : BaseData
{
    public PlayerControl m_aPlayerControl;
    public PetData m_aCurPetData;
    public PetSaveData m_aPetSaveData;//指向存档
    /// <summary>
    /// Casts the owning control once, so later steps can reach player-only members.
    /// </summary>
    public PlayerData(ControlBase aControlBase) : base(aControlBase)
    {
        m_aPlayerControl = m_aControl as PlayerControl;
    }
    /// <summary>
    /// Attributes are added before the skill list is built. InitSkillData then creates the genius
    /// and extra skills, and pet buffs come last. Tower defense builds six slots: the hero's normal
    /// skill, one random tower skill and four empty slots. Other modes assign the list held by
    /// AllSkillData.SelectPlayerSkill.
    /// </summary>
    public override void Init()
    {
        base.Init();
        GetRandmoEventArtt();
        AddPetAttribute();
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang) {
            var aPlayerCharacterJson = Singleton<AllSkillData>.Instance.m_aAllHeroData[m_aPlayerControl.nSN.ToString()];
            int nHeroSkill = int.Parse(aPlayerCharacterJson["m_nNormalSkillSN"].Value);
            SkillData aHeroSkillData = Singleton<AllSkillData>.Instance.HeroSkill.Find(b => b.nSN == nHeroSkill);
            m_ltSkillData.Add(aHeroSkillData);
            int nSkillIndex = UnityEngine.Random.Range(0, Singleton<AllSkillData>.Instance.arrTaFangSkillSN.Count);
            int nSkillSN = Singleton<AllSkillData>.Instance.arrTaFangSkillSN[nSkillIndex];
            SkillData aSkillData = Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSkillSN);
            m_ltSkillData.Add(aSkillData);
            for (int i = 0; i < 4; i++)
            {
                m_ltSkillData.Add(null);
            }
        }
        else {
            m_ltSkillData = Singleton<AllSkillData>.Instance.SelectPlayerSkill;
        }
        InitSkillData();//天赋额外技能
        InitPetData();

    }

    /// <summary>
    /// Each active random event id from 1 through 42 is cast to an attribute type and adds its
    /// configured value.
    /// </summary>
    void GetRandmoEventArtt()
    {
        for (int i = 1; i < 43; i++) {
            if (Singleton<RandomEventManager>.Instance.HasKey(i)) {
                AddBaseAttributeByType((T_BaseCharacterAttribute)i, Singleton<RandomEventManager>.Instance.mapRandomEventAtrr[i]);
            }
        }
    }
    //宠物增强属性
    void AddPetAttribute()
    {
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_PuTong || PublicConst.m_eCurSceneType == T_CopeSceneType.E_WuJin)
        {
            foreach (var a in Singleton<AllSkillData>.Instance.m_mapPetAddAttribute.Keys)
            {
                AddBaseAttributeByType(a, Singleton<AllSkillData>.Instance.m_mapPetAddAttribute[a]);
            }
        }
    }
    /// <summary>
    /// A missing key starts at 0. Raising a maximum also sets the current value to the new maximum;
    /// MaxHP 100 plus 20 makes both MaxHP and HP 120.
    /// </summary>
    void AddBaseAttributeByType(T_BaseCharacterAttribute eType, float fValue)
    {
        if (!m_mapBaseAttribute.ContainsKey(eType))
        {
            m_mapBaseAttribute.Add(eType, 0);
        }
        m_mapBaseAttribute[eType] += fValue;
        if (eType == T_BaseCharacterAttribute.E_MaxHP)
        {
            m_mapBaseAttribute[T_BaseCharacterAttribute.E_HP] = m_mapBaseAttribute[eType];
        }
        else if (eType == T_BaseCharacterAttribute.E_MaxMP)
        {
            m_mapBaseAttribute[T_BaseCharacterAttribute.E_MP] = m_mapBaseAttribute[eType];
        }
    }
    /// <summary>
    /// No pet in E_Daluandou, E_Goufei or E_TaFang scenes, and an SN of 0 means none is selected.
    /// Pet buffs are applied at level 1 before the pet's save data is looked up.
    /// </summary>
    void InitPetData()
    {
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou)
        {
            return;
        }
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
        {
            return;
        }
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang) {
            return;
        }
        int nPetSN = Singleton<GameData>.Instance.SelectPetSN;
        if (nPetSN == 0)
        {
            return;
        }
        m_aCurPetData = Singleton<AllSkillData>.Instance.ltPetData.Find(b => b.nSN == nPetSN);
        if (null == m_aCurPetData || m_aCurPetData.arrBaseBuff == null)
        {
            return;
        }
        foreach (BuffDataBase a in m_aCurPetData.arrBaseBuff)
        {
            BaseBuff aBuff = new BaseBuff(a, m_aPlayerControl.nID, 1, 0);
            m_aPlayerControl.AddBuff(aBuff);
        }
        m_aPetSaveData = Singleton<GameData>.Instance.GetPetBySN(nPetSN);
    }
    /// <summary>
    /// AddExtendSkill runs whether or not the hero has an extra skill configured. The genius skill
    /// is built at level 1 but skipped in E_Daluandou and E_Goufei. Its self buffs apply only when
    /// it is neither initiative nor of a passive trigger type.
    /// </summary>
    public override void InitSkillData()
    {
        base.InitSkillData();
        var aPlayerCharacterJson = Singleton<AllSkillData>.Instance.m_aAllHeroData[m_aControl.nSN.ToString()];
        var aExtraSkillSN = aPlayerCharacterJson["m_nExtraSkillSN"];
        SkillData aSkillData = Singleton<AllSkillData>.Instance.HeroSkill.Find(b => b.nSN == aExtraSkillSN);
        m_aPlayerControl.AddExtendSkill();
        if (null != aSkillData)
        {
            if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou || PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
            {
                return;
            }
            m_aPlayerControl.m_aGeniusSkill = new BaseSkill();
            m_aPlayerControl.m_aGeniusSkill.m_nSkillId = MyTools.GetGeneralID();
            m_aPlayerControl.m_aGeniusSkill.Init(aSkillData, m_aPlayerControl, 1);
            if (!aSkillData.m_bInitiative && aSkillData.m_eBeiDongType == T_SkillBeiDongType.E_NotBeiDong)
            {
                foreach (BuffDataBase b in aSkillData.arrSelfBaseBuff)
                {
                    BaseBuff aBuff = new BaseBuff(b, m_aControl.nID, 1, aSkillData.nSN);
                    m_aControl.AddBuff(aBuff);
                }
            }
        }
    }
}


public class BaseContinueSkill
{
   
}
