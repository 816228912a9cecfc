/*
 * Extends a hook as a chain of body segments loaded from m_aBodyPath. Each segment moves out and
 * raises OnMoveEndEvent when done, which spawns the next segment until m_nMaxCount exist or a
 * character is caught. The segments then retract newest first and apply damage and buffs as they
 * return; the hook is destroyed when none remain. The head rides the current segment's end and
 * drags any caught target with it. Release returns every segment to the loader.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

//伸缩子弹
public class BulletHook : BulletBase {
	/// <summary>
	/// Number of segments spawned before retraction starts; replaced by the args' nLen when
	/// present.
	/// </summary>
	public int m_nMaxCount = 10;
    public GameObject m_aHead;
    public string m_aBodyPath;
    /// <summary>
    /// Weight of the caster's normalised move input added to the segment direction, so forward (1,
    /// 0) with input (0, 1) gives (1, 0.3).
    /// </summary>
    public float OwnMoveScale = 0.3f; // 自身的移动所占比例

    [Header("要添加的buff，比如眩晕buff")]
    public List<BuffDataBase> ltBuffDataBase = new List<BuffDataBase>();

    [HideInInspector]
    public ControlBase m_aHurtControl;
    private HookBodyCom m_aCurBody = null;
    private List<HookBodyCom> m_ltBody = new List<HookBodyCom>();
    /// <summary>
    /// Set once retraction begins, either by reaching m_nMaxCount or by catching a character; wall
    /// bounces are ignored after that.
    /// </summary>
    private bool bBack = false;
    RouGouAgs aRouGouAgs;

    private float fHitTime = 0.5f;  //反弹的时间
    private float fAllHitTime = 0.5f;  //反弹的延迟时间
    /// <summary>
    /// True from a wall bounce until the wall collision exits; while it is set, move input does not
    /// steer new segments.
    /// </summary>
    private bool bHit = false;

    public override void Init()
	{
        base.Init();
        bHit = false;
        // The args, and with them head scale, length and segment speeds, are only taken in the
        // E_Goufei scene.
        if (m_aBulletAgs != null && PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)  //如果是玩家释放的这个技能
        {
            aRouGouAgs = m_aBulletAgs.m_aRouGouAgs;
        }
        if(aRouGouAgs != null)
        {
            m_aHead.transform.localScale = new Vector3(aRouGouAgs.fHeadScale, aRouGouAgs.fHeadScale, 1);
            m_nMaxCount = aRouGouAgs.nLen;
        }
        SpawnBody();
	}

    private void OnEnable()
    {
        bBack = false;
        aRouGouAgs = null;
        bHit = false;
        fHitTime = 0;
    }

    private void SpawnBody(bool bBounce =false)
    {
        GameObject aBody = Singleton<ResouceLoadManager>.Instance.LoadObj(m_aBodyPath);
        HookBodyCom aHookBodyCom = aBody.GetComponent<HookBodyCom>();
        m_ltBody.Add(aHookBodyCom);
        if(null != m_aCurBody)
        {
            m_aCurBody.Stop();
            //如果头也在移动，则依据摇杆调整出生位置的方向
            if(!bHit && !bBounce && m_aControl.MoveVector != Vector2.zero)  
            {
                Vector2 vMoveDir = m_aControl.MoveVector;
                vMoveDir.Normalize();
                vMoveDir *= OwnMoveScale;
                Vector3 vCurBodyFoward = m_aCurBody.m_aBody.right;
                Vector2 vNewBodyFoward = new Vector2(vCurBodyFoward.x, vCurBodyFoward.y);
                vNewBodyFoward.Normalize();
                vNewBodyFoward += vMoveDir;
                //如何将2维的Vector2转成欧拉角
                float fNewAngle = MyTools.GetAngleByDir(vNewBodyFoward);
                m_aHead.transform.rotation = Quaternion.Euler(new Vector3(0, 0, fNewAngle));
            }
        }
        aHookBodyCom.Init();
        aBody.name = m_ltBody.Count.ToString();
        aBody.transform.SetParent(transform);
        aBody.transform.position = m_aHead.transform.position;
        aBody.transform.rotation = m_aHead.transform.rotation;
        m_aCurBody = aBody.GetComponent<HookBodyCom>();
        if (null != aRouGouAgs)
        {
            m_aCurBody.fForWardMoveSpeed = aRouGouAgs.fForWardMoveSpeed;
            m_aCurBody.fBackMoveSpeed = aRouGouAgs.fBackMoveSpeed;
        }
        //第一帧结束的时候开始前进
        m_aCurBody.OnMoveEndEvent = OnMoveEndEvent;
        m_aCurBody.Move();
    }

    void OnMoveEndEvent()
    {
        if(null == m_aCurBody){
            return;
        }
        //回去了，将收回的新生成新的物体
        if (bBack)
	    {
            // The retracted segment is returned. The previous one, now last in the list, then runs
            // backward with the head aimed along it.
            Singleton<ResouceLoadManager>.Instance.DestroyObj(m_aCurBody.transform);
            m_ltBody.Remove(m_aCurBody);
            m_aCurBody = null;
            if(m_ltBody.Count > 0){
                // With a caught target, this deals damage and buffs again for every retracted
                // segment, plus once more when the last one returns.
                AddBuff();
                m_aCurBody = m_ltBody[m_ltBody.Count -1];
                m_aHead.transform.rotation = m_aCurBody.transform.rotation;
                m_aCurBody.Move(false);
            }
            //收回消失
            else
            {
                AddBuff();
                DoDestroy();
			}
	    }
	    else
	    {
            //前进结束，开始回来
            if(m_ltBody.Count >= m_nMaxCount){
                // For example, with m_nMaxCount 10 the tenth segment's end reverses it instead of
                // spawning an eleventh.
                bBack = true;
                m_aCurBody.Move(false);
            }
            //否则生成新的体模型
            else
            {
                SpawnBody();
            }
	    }
    }

    void Update()
    {
        if(null != m_aCurBody){
            m_aHead.transform.position = m_aCurBody.m_aEnd.position;
            if (null != m_aHurtControl){
                // Moving the caught target onto the head each frame is what pulls it in during
                // retraction.
                m_aHurtControl.SetPos(m_aHead.transform.position);
            }
        }
    }

    protected override void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Wall")
        {
            bHit = false;
        }
    }

    /// <summary>
    /// Ignores other bullets and Finish tags, the caster's own collider, dead controls and
    /// same-camp controls. A character is hooked only if none is held yet, and bBack makes the next
    /// segment end start retraction. Any other tag goes to the bounce logic.
    /// </summary>
    protected override  void OnCollisionEnter2D(Collision2D collision)
    {
        string strTag = collision.collider.tag;
        if(strTag == "Bullet" || strTag == "Finish")
            return;

        ControlBase aControlBase = collision.transform.GetComponent<ControlBase>();
        //发射者的碰撞体可能会和自己发生碰撞，这里排除掉
        if (null != aControlBase && aControlBase == m_aControl)
        {
            return;
        }

        if (null != aControlBase && aControlBase.bDie)
        {
            return;
        }

        //不能击中同阵营的目标
        if(null != aControlBase && aControlBase.m_eCamp == m_aControl.m_eCamp){
            return;
        }

        if(strTag == "Player" || strTag == "Enemy" || strTag == "Summon")
        {
            if (null != m_aHurtControl){
                return;
            }
            bBack = true;
            AttackHurtControl(aControlBase);
        }
        else
        {
            HookBounceFun(collision.contacts[0], strTag);
        }
    }

    //反弹函数
    protected void HookBounceFun(ContactPoint2D contactPoint,string _collidertag)
    {
        if (bBack){
            return;
        }
        if(_collidertag == "Wall" && bBounce)
        {
            if(null == m_aCurBody){
                return;
            }
            bHit = true;
            fHitTime = fAllHitTime;
            Vector3 vRealReflectVec = Vector3.Reflect(m_aCurBody.transform.TransformDirection(Vector3.right),contactPoint.normal);
            m_aHead.transform.rotation = Quaternion.FromToRotation(Vector3.right, vRealReflectVec);
            SpawnBody(true);
        }
    }






    /// <summary>
    /// A target flagged bGouFei dies at once: the caster's kill buffs fire, a special hurt text
    /// with value 0 is queued, and the target is released so it is not dragged. Otherwise damage
    /// and buffs apply now and the target stays held.
    /// </summary>
    private void AttackHurtControl(ControlBase com) 
    {
        m_aHurtControl = com;
        if (m_aHurtControl.bGouFei)
        {
            if (null != m_aControl)
            {
                m_aControl.BuffActiveKillControll(m_aHurtControl, nSkillSN);
            }
            m_aHurtControl.Die();
            Cmd_ShowHurtValue aCmd_ShowHurtValue = new Cmd_ShowHurtValue();
            aCmd_ShowHurtValue.nType = Cmd_ShowHurtValue.HurtType.E_Spe;
            aCmd_ShowHurtValue.fValue = 0;
            aCmd_ShowHurtValue.vPos = transform.position;
            aCmd_ShowHurtValue.strDes = StringData.goufei_2;
            Singleton<CommandManager>.Instance.VQueueCommand(aCmd_ShowHurtValue);
            m_aHurtControl.bGouFei = false;
            m_aHurtControl = null;
        }
        else
        {
            AddBuff();
        }
    }

    void AddBuff()
    {
        // Clears the target and does nothing when it is gone, dead or has no player data.
        if(null == m_aHurtControl || m_aHurtControl.bDie || m_aHurtControl.m_aPlayerData == null){
            m_aHurtControl = null;
            return;
        }
        float fRealValue = nHurtValue;
        if (null != aRouGouAgs)
        {
            // fHurtScale is added, not multiplied, so 10 damage with 0.5 gives 10.5.
            fRealValue += aRouGouAgs.fHurtScale;
        }
        if (null != m_aControl)
        {
            m_aControl.HurtCharacter(nSkillID, fRealValue, m_aHurtControl);
        }

        foreach(var item in ltBuffDataBase)
        {
            BaseBuff aBaseBuff = new BaseBuff(item, m_nOweId, nLevel, nSkillSN);
            m_aHurtControl.AddBuff(aBaseBuff);
        }
    }

    public override void Release()
    {
        base.Release();
        foreach(var item in m_ltBody)
        {
            Singleton<ResouceLoadManager>.Instance.DestroyObj(item.transform);
        }
        // The current segment is the chain's last entry, already returned above.
        if (null != m_aCurBody && !m_ltBody.Contains(m_aCurBody))
        {
            Singleton<ResouceLoadManager>.Instance.DestroyObj(m_aCurBody.transform);
        }
        m_ltBody.Clear();
        m_aCurBody = null;
        // The head is reset to the hook's origin so the next use starts from the hook's own
        // position.
        m_aHead.transform.localPosition = Vector3.zero;
        m_aHead.transform.localRotation = Quaternion.identity;
        m_aHurtControl = null;
    }
}
