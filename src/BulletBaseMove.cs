/*
 * Moves a bullet straight along its local x axis at fRealSpeed units per second while bMove is
 * true. vStartPos and fStartAngle must be set before Init. Init places the bullet there, faces it
 * to the angle and pushes it fInitR forward, so fInitR 1 at 90 degrees starts it one unit straight
 * up. It then scales the speed by the monster-speed random event for any camp other than Player.
 */
using UnityEngine;

public class BulletBaseMove : MonoBehaviour {

    [Header("移动速度")]
    public float fSpeed;

    [HideInInspector]
    public Vector3 vStartPos;
    [HideInInspector]
    public float fStartAngle;
    [HideInInspector]
    public ControlBase aEnemy;
    [HideInInspector]
    public BulletBase m_aBulletBase;
    [HideInInspector]
    public bool bMove = true;

    public float fInitR = 0;
    protected float fRealSpeed = 0;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_aBulletBase">所属子弹</param>
    public virtual void Init(BulletBase _aBulletBase)
    {
        m_aBulletBase = _aBulletBase;
        transform.position = vStartPos;
        transform.rotation = Quaternion.Euler(new Vector3(0, 0, fStartAngle));
        Vector3 vInitR = Vector3.right * fInitR;
        transform.Translate(vInitR, Space.Self);
        fRealSpeed = fSpeed;
        //受随机事件影响
        if (Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.E_MonsterSpeed) && m_aBulletBase.m_eCamp != T_Camp.Player)
        {
            fRealSpeed *= Singleton<RandomEventManager>.Instance.GetCurGlobeEventDataByType(T_Globe_Event.E_MonsterSpeed);
        }
    }

    private void Update()
    {
        if (bMove)
        {
            Vector3 translation = Vector3.right * fRealSpeed * PublicConst.fDeltaTime;
            transform.Translate(translation, Space.Self);
        }
    }

    internal virtual void Release()
    {
       
    }
}
