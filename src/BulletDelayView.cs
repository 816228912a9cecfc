/*
 * Waits fDestoryTime seconds, then spawns one object from strObjPath at this view's position
 * facing fStartAngle, and destroys the owning bullet. With bFollowSelfPos the view tracks the
 * caster's position every frame, so the delayed spawn appears wherever the caster stands at that
 * moment. Nothing is spawned when bDestoryTime is false.
 */
using UnityEngine;


[System.Serializable]
public class BulletDelayTimeData
{
    [Header("生产的物体路径")]
    public string strObjPath;
    [Header("是依据时间消失还是碰撞消失")]
    public bool bDestoryTime;   //是否依据时间消失
    [Header("销毁时间")]
    public float fDestoryTime;   //时间消失时才用这个
}

public class BulletDelayView : BulletBaseView {
    [SerializeField]
    public BulletDelayTimeData m_aBulletDelayTimeData;
    [Header("位置是否跟随释放者")]
    public bool bFollowSelfPos;

    private bool bDestoryTime;
    private float fTime = 0;   //时间统计
    private float fDelayTime = 0;

    public override void Init()
    {
        base.Init();
        bDestoryTime = m_aBulletDelayTimeData.bDestoryTime;
        fTime = 0;
        fDelayTime = 0;
    }

    public void Update () {
        if (bFollowSelfPos)
        {
            transform.position = m_aBulletBase.m_aControl.transform.position;
        }
        if (bDestoryTime)
        {
            fTime += PublicConst.fDeltaTime;
            if(fTime > m_aBulletDelayTimeData.fDestoryTime)
            {
                //刚进去的时候根据初始角度生成对应的子弹
                SpawBullet(m_aBulletDelayTimeData.strObjPath, transform.position, fStartAngle);
                m_aBulletBase.DoDestroy();
            }
        }      
    }

    /// <summary>
    /// Clears the timer so that the next Init starts counting from zero.
    /// </summary>
    public void OnDisable()
    {
        bDestoryTime = false;
        fTime = 0;
        fDelayTime = 0;
    }
}
