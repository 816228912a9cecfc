/*
 * A bullet that the shooter sets up through the parameterised Init. That Init registers the bullet
 * with PlayerManager, copies damage, camp and owner data, and then runs the virtual Init to hand
 * angle and start position to optional sibling move and view components. When a collision passes
 * the camp and tag filters, it either bounces off a wall or goes to Hurt. Hurt deals damage to one
 * target or to everything in a radius, then pierces, bounces to a new target or destroys the
 * bullet. DoDestroy spawns an effect, calls Release to unregister the bullet and release move and
 * view, and hands the object to the resource manager.
 */
using System.Collections.Generic;
using UnityEngine;

public class BulletBase : MonoBehaviour
{
    [HideInInspector]
    public int nSkillID;
    //技能的编号
    public int nSkillSN;
    [HideInInspector]
    public float nHurtValue;
    [HideInInspector]
    public float fStartAngle;
    [HideInInspector]
    public T_PlayerType m_aOwn;
    [HideInInspector]
    public T_Camp m_eCamp;
    [HideInInspector]
    public ControlBase m_aControl;
    [HideInInspector]
    public int m_nOweId;
    [HideInInspector]
    public ControlBase m_aEnemyControl;
    [HideInInspector]
    public BulletBaseMove m_aBulletBaseMove;
    [HideInInspector]
    public BulletBaseView m_aBulletBaseView;
    [Header("是否生效，一般都是勾选。特殊的需要条件生效就不勾选。比如说黑洞")]
    public bool bActive = true;
    [HideInInspector]
    public SummonBase m_aSummonBase;
    [Header("消失时候的特效路径")]
    public string strDestroyPath;
    [Header("是否旋转。一般都勾选。特效不用旋转的子弹才勾选")]
    public bool bUseStartAngle = true;
    [Header("用自己的阵营。一般都不勾选。中立那种召唤怪物才勾选")]
    public bool bUseSelfCamp;
    [Header("是否多次伤害")]
    public bool bMuplitHurt;
    [HideInInspector]
    public int nLevel;
    [HideInInspector]
    public float m_fBulletNum;
    
    protected BulletAgs m_aBulletAgs;
    protected int nLayer;
    protected XLine m_axLine;
    public bool bBounce;
    public int nAllBounceCount = 2;
    protected int nBounceCount = 0;
    public float fHurtR;
    private bool m_bCanHurt = true;
    public bool bChuanTou;
    public int nChuanTouOrTanTiaoCount = 1;
    public bool bTanTiao;
    public float fChuanTouOrTanTiaoCountScale = 0.5f;
    private int nCurChuanTouOrTanTiaoCount;
    public string strChuanTouOrTanTiaoEffect;

    /// <summary>
    /// Call this after placing the bullet. The shooter provides the layer, owner id and skill
    /// serial number; each falls back to 0 when the shooter is null or has no skill with this ID.
    /// The bullet's registration is undone in Release.
    /// </summary>
    public void Init(int _nSkillID, float _nHurtValue, float _fStartAngle, T_Camp _eCamp, T_PlayerType _aOwn, ControlBase _aControl, ControlBase _aEnemyControl, int nLv, float fBulletNum, BulletAgs aBulletAgs = null)
    {
        Singleton<PlayerManager>.Instance.AddBullet(this);
        m_bCanHurt = true;
        m_aBulletAgs = aBulletAgs;
        nLevel = nLv;
        m_fBulletNum = fBulletNum;
        nSkillID = _nSkillID;
        nHurtValue = _nHurtValue;
        fStartAngle = _fStartAngle;
        // With rotation off, the transform is reset to no rotation, but fStartAngle is still
        // stored and passed on to the move and view components.
        if (!bUseStartAngle)
        {
            transform.rotation = Quaternion.identity;
        }
        m_aOwn = _aOwn;
        // With bUseSelfCamp set, the camp set on the prefab is kept and the shooter's camp is
        // ignored.
        if (!bUseSelfCamp)
        {
            m_eCamp = _eCamp;
        }
        
        m_aControl = _aControl;
        if (m_aControl != null)
        {
            nLayer = m_aControl.gameObject.layer;
        }
        else
        {
            nLayer =0;
        }
        
        m_nOweId = m_aControl != null ? m_aControl.nID : 0;
        m_aEnemyControl = _aEnemyControl;
        BaseSkill aCurSkill = m_aControl?.GetSkillById(nSkillID);
        nSkillSN = 0;
        if (aCurSkill!=null)
        {
            nSkillSN = aCurSkill.m_aSkillData.nSN;
        }
        Init();
    }
    void Start()
    {
        
    }

    /// <summary>
    /// The counters and the damage flag are reset each time the object is enabled, because the
    /// fields otherwise keep the values left by an earlier DoDestroy.
    /// </summary>
    private void OnEnable()
    {
        nBounceCount = 0;
        nCurChuanTouOrTanTiaoCount = 0;
        m_bCanHurt = true;
    }

    /// <summary>
    /// Each part is optional. Move and view take the current position as their start, so the bullet
    /// must already be placed. OnTanTiao repeats the move setup to retarget the bullet.
    /// </summary>
    public virtual void Init()
    {
        m_axLine = GetComponentInChildren<XLine>();
        if (null != m_axLine)
        {
            // The line ignores the shooter's own layer, which the parameterised Init stored in
            // nLayer.
            m_axLine.SetIginoLayer(nLayer);
        }
        
        m_aBulletBaseMove = GetComponent<BulletBaseMove>();
        if (null != m_aBulletBaseMove)
        {
            m_aBulletBaseMove.fStartAngle = fStartAngle;
            m_aBulletBaseMove.vStartPos = transform.position;
            m_aBulletBaseMove.aEnemy = m_aEnemyControl;
            m_aBulletBaseMove.Init(this);
        }
        m_aBulletBaseView = GetComponent<BulletBaseView>();
        if (null != m_aBulletBaseView)
        {
            m_aBulletBaseView.m_aBulletBase = this;
            m_aBulletBaseView.fStartAngle = fStartAngle;
            m_aBulletBaseView.vStartPos = transform.position;
            m_aBulletBaseView.Init();
        }

        m_aSummonBase = GetComponent<SummonBase>();
    }

    /// <summary>
    /// After DoDestroy, collisions are ignored. Bullets, Finish and Item tags, same-camp characters
    /// and same-camp shields are skipped. Player, Enemy and Summon go to Hurt. A Wall bounces the
    /// bullet while bounces remain, and anything else goes to Hurt(null), which applies any area
    /// damage and destroys the bullet.
    /// </summary>
    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if(!m_bCanHurt)
        {
            return;
        }
        string strTag = collision.collider.tag;
        if(strTag == "Bullet" || strTag == "Finish" || strTag == "Item")
        {
            return;
        }

        ControlBase aControl = collision.transform.GetComponent<ControlBase>();
        if (null != aControl && aControl.m_eCamp == m_eCamp)
        {
            return;
        }

        if (strTag == "Dun")
        {
            BulletDun aBulletDun = collision.transform.GetComponent<BulletDun>();
            if (null != aBulletDun && aBulletDun.m_eCamp == m_eCamp)
            {
                return;
            }
        }

        if (strTag == "Player" || strTag == "Enemy" || strTag == "Summon")
        {
            
            // If a tagged object has no ControlBase, aControl is null, and Hurt then treats the
            // hit like a non-character hit.
            Hurt(aControl);
        }
        else if (BounceFun(collision.contacts[0], strTag))
        {
            
        }
        else
        {
            Hurt(null);
        }
    }

    protected virtual void OnCollisionExit2D(Collision2D collision)
    {

    }

    /// <summary>
    /// m_bCanHurt is cleared first so that later collision callbacks return early. The destroy
    /// effect spawns at the bullet's position before Release runs.
    /// </summary>
    public void DoDestroy()
    {
        m_bCanHurt = false;
        if (!string.IsNullOrEmpty(strDestroyPath))
        {
            GameObject aGameObject = Singleton<ResouceLoadManager>.Instance.LoadObj(strDestroyPath);
            aGameObject.transform.position = transform.position;
        }
        Release();
        Singleton<ResouceLoadManager>.Instance.DestroyObj(transform);
    }

    public virtual void Release()
    {
        Singleton<PlayerManager>.Instance.DelBullet(this);
        nBounceCount = 0;
        nCurChuanTouOrTanTiaoCount = 0 ;
        if (null != m_aBulletBaseMove)
        {
            m_aBulletBaseMove.Release();
        }
        if (null != m_aBulletBaseView)
        {
            m_aBulletBaseView.Release();
        }
    }
    
    /// <summary>
    /// Reflects the bullet's local right about the contact normal and turns the bullet to face the
    /// result. For example, heading (1,0) into a normal of (-1,0) gives (-1,0), so the bullet turns
    /// to face left. Each bounce uses one of nAllBounceCount, and the method returns false for
    /// non-walls or once bounces are used up.
    /// </summary>
    protected bool BounceFun(ContactPoint2D contactPoint, string _collidertag)
    {
        if (_collidertag == "Wall" && bBounce && nBounceCount < nAllBounceCount)
        {
            Vector3 vReflectDir = Vector3.Reflect(transform.TransformDirection(Vector3.right), contactPoint.normal);
            transform.rotation = Quaternion.FromToRotation(Vector3.right, vReflectDir);
            nBounceCount += 1;
            return true;
        }
        return false;
    }

    /// <summary>
    /// When fHurtR is 0 and there is a target, only that target is hit. Otherwise the result is
    /// every enemy of the shooter within fHurtR of the bullet, as PlayerManager returns them; a
    /// null target with radius 0 also falls through to that query.
    /// </summary>
    protected List<ControlBase> GetHurtControlBase(ControlBase com)
    {
        List<ControlBase> ltHurtControlBase = new List<ControlBase>();
        
        if (fHurtR == 0)
        {
            if (null != com)
            {
                ltHurtControlBase.Add(com);
                return ltHurtControlBase;
            }
        }
        ltHurtControlBase = Singleton<PlayerManager>.Instance.GetEnemyByDis(transform.position, fHurtR, m_aControl);
        return ltHurtControlBase;
    }

    /// <summary>
    /// Damage goes through the shooter, so none is dealt when the shooter is null. After a
    /// character hit with pierce or bounce on, the bullet survives up to nChuanTouOrTanTiaoCount
    /// hits, and damage is scaled after each one. For example, with count 1, scale 0.5 and damage
    /// 100, the first hit deals 100, the second deals 50 and then destroys the bullet. Every other
    /// hit destroys it at once.
    /// </summary>
    protected virtual void Hurt(ControlBase com)
    {
        List<ControlBase> ltHurtControlBase = GetHurtControlBase(com);
        foreach (ControlBase aHurtControlBase in ltHurtControlBase)
        {
            if (null != aHurtControlBase && !aHurtControlBase.bDie && null != m_aControl)
            {
                m_aControl.HurtCharacter(nSkillID, nHurtValue, aHurtControlBase);
            }
        }
        if (null != com)
        {
            if (bChuanTou || bTanTiao)
            {
                nCurChuanTouOrTanTiaoCount++;
                if (nCurChuanTouOrTanTiaoCount <= nChuanTouOrTanTiaoCount)
                {
                    if (!string.IsNullOrEmpty(strChuanTouOrTanTiaoEffect))
                    {
                        GameObject aGameObject = Singleton<ResouceLoadManager>.Instance.LoadObj(strChuanTouOrTanTiaoEffect);
                        aGameObject.transform.position = transform.position;
                    }
                    nHurtValue = nHurtValue * fChuanTouOrTanTiaoCountScale;
                    if (bTanTiao)
                    {
                        // A bounce needs a new target; if none is found, the bullet is destroyed.
                        if (!OnTanTiao(com))
                        {
                            DoDestroy();
                            return;
                        }
                    }
                }
                else
                {
                    DoDestroy();
                }
                return;
            }
        }
        
        DoDestroy();
    }

    /// <summary>
    /// Looks for the shooter's nearest enemy other than the one just hit, passing 10 to the search.
    /// It then aims at that enemy's collider and restarts the move component from the current
    /// position. It returns false when there is no target or no move component.
    /// </summary>
    private bool OnTanTiao(ControlBase com)
    {
        List<ControlBase> aList = new List<ControlBase>();
        aList.Add(com);
        ControlBase aControlBase = Singleton<PlayerManager>.Instance.GetNearEnemyExitListControlBase(m_aControl, aList, 10);
        if (null != aControlBase)
        {
            Vector2 vPos = new Vector2(transform.position.x, transform.position.y);
            float fDirAngle = MyTools.GetAngleByDir(aControlBase.GetColliderPos() - vPos);
            if(null != m_aBulletBaseMove)
            {
                m_aEnemyControl = aControlBase;
                fStartAngle = fDirAngle;
                m_aBulletBaseMove.fStartAngle = fStartAngle;
                m_aBulletBaseMove.vStartPos = transform.position;
                m_aBulletBaseMove.aEnemy = m_aEnemyControl;
                m_aBulletBaseMove.Init(this);
                return true;
            }
            
        }
        return false;
    }
}
