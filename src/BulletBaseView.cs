/*
 * Base for views that spawn objects on behalf of a bullet. Subclasses call SpawBullet with a
 * resource path, position and z angle. The object is loaded through ResouceLoadManager and set up
 * according to m_eSpawType, taking skill, damage, camp and owners from m_aBulletBase, which must
 * be set before spawning. Null is returned when the path is empty or loading fails.
 */
using UnityEngine;

public class BulletBaseView : MonoBehaviour
{
    [Header("生产的类型")]
    public T_SpawType m_eSpawType = T_SpawType.E_Bullet;
    [Header("数量是否技能等级影响")]
    public bool m_bSkillUp;    // 是否换算物体数量

    /// <summary>
    /// Applied in the spawned bullet's own rotated frame, so (1, 0) moves it one unit along its
    /// firing direction.
    /// </summary>
    public Vector2 vOffset = Vector2.zero;

    [HideInInspector]
    public Vector3 vStartPos; //初始位置
    [HideInInspector]
    public float fStartAngle;   //初始朝向
    [HideInInspector]
    public BulletBase m_aBulletBase; //自身指针

    protected int nAllNum = 0;

    public virtual void Init() { }

    protected GameObject SpawBullet(string strBulletPath, Vector3 vPos, float fAngleZ)
    {
        if (string.IsNullOrEmpty(strBulletPath))
        {
            return null;
        }
        GameObject objBullet = Singleton<ResouceLoadManager>.Instance.LoadObj(strBulletPath);
        if(objBullet == null)
        {
            return null;
        }

        objBullet.transform.position = vPos;
        // Only bullets take fAngleZ; summons and enemies are spawned unrotated.
        if (m_eSpawType == T_SpawType.E_Bullet)
        {
            objBullet.transform.rotation = Quaternion.Euler(new Vector3(0, 0, fAngleZ));
            objBullet.transform.Translate(vOffset, Space.Self);
            objBullet.GetComponent<BulletBase>().Init(m_aBulletBase.nSkillID, m_aBulletBase.nHurtValue, fAngleZ, m_aBulletBase.m_eCamp, m_aBulletBase.m_aOwn, m_aBulletBase.m_aControl,
                                                    m_aBulletBase.m_aEnemyControl, m_aBulletBase.nLevel, m_aBulletBase.m_fBulletNum);
        }
        else if(m_eSpawType == T_SpawType.E_Summon)
        {
            objBullet.transform.rotation = Quaternion.identity;
            SummonControl aSummonControl = objBullet.GetComponent<SummonControl>();
            aSummonControl.InitSummon(m_aBulletBase.m_eCamp, m_aBulletBase.m_aControl, m_aBulletBase.nSkillSN, m_aBulletBase.m_aEnemyControl);
            Singleton<PlayerManager>.Instance.AddControlBase(aSummonControl);
            // Set after registration and InitSummon, so the summon's attack ends up equal to this
            // bullet's damage.
            aSummonControl.m_aPlayerData.BaseAttack = m_aBulletBase.nHurtValue;
            Cmd_ControllSpawn aCmd_ControllSpawn = new Cmd_ControllSpawn();
            aCmd_ControllSpawn.SetData(true, false, aSummonControl);
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_ControllSpawn);
        }else if(m_eSpawType == T_SpawType.E_Enemy)
        {
            objBullet.transform.rotation = Quaternion.identity;
            EnemyControl aEnemyControl = objBullet.GetComponent<EnemyControl>();
            aEnemyControl.m_aEnemyControl = m_aBulletBase.m_aEnemyControl;
            aEnemyControl.m_eCamp = m_aBulletBase.m_eCamp;
            Singleton<PlayerManager>.Instance.AddControlBase(aEnemyControl);
            aEnemyControl.Init();
            // These are assigned after Init, so they are the values left in place. A caster with
            // CurMaxHP 300 spawns an enemy at 100 HP, and its attack is likewise a third of the
            // caster's.
            aEnemyControl.m_aPlayerData.CurHP = m_aBulletBase.m_aControl.m_aPlayerData.CurMaxHP / 3;
            aEnemyControl.m_aPlayerData.BaseAttack = m_aBulletBase.m_aControl.m_aPlayerData.CurAttack / 3;
            Cmd_ControllSpawn aCmd_ControllSpawn = new Cmd_ControllSpawn();
            aCmd_ControllSpawn.SetData(true, false, aEnemyControl);
            Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_ControllSpawn);
        }
        // Any other spawn type is only positioned.
        return objBullet;
    }

    internal void Release()
    {
       
    }
}
