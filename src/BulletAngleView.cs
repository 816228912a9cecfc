/*
 * Fires a fan of objects loaded from strObjPath, spread evenly around fStartAngle, once when Init
 * runs. Each spawned object is either placed fCurR from this view's position or reparented under
 * aParent at fChildR along its own x axis. When bDestoryTime is set, Update counts time and
 * destroys the owning bullet after fDestoryTime seconds. OnDisable clears the timer and returns
 * every child of aParent to the resource loader.
 */
using UnityEngine;

[System.Serializable]
public class BulletAngleViewData
{
    [Header("生产的物体路径")]
    public string strObjPath;
    [Header("数量")]
    public int nNum;       //子弹个数
    [Header("角度")]
    [Range(1, 180)]
    public int nAngle;           //夹角角度，取值范围1~180
    [Header("是依据时间消失还是碰撞消失")]
    public bool bDestoryTime;   //是否依据时间消失
    [Header("销毁时间")]
    public float fDestoryTime;   //时间消失时才用这个
    public float fCurR = 0;
    public bool bChild = false;      //是不是挂在另外一个物体上
    public float fChildR = 2;          //当是子物体时这个起作用
    public Transform aParent;      //父节点挂在的transorm，记录下来，方便和bChild配合使用
}

public class BulletAngleView : BulletBaseView
{
    [SerializeField]
    public BulletAngleViewData m_aBulletBaseViewData;
    protected bool bDestoryTime; 
    protected float fTime = 0;   //时间统计

    public override void Init()
    {
        base.Init();
        nAllNum = m_aBulletBaseViewData.nNum;
        if (m_bSkillUp){
            // With m_bSkillUp the count is scaled by the bullet's m_fBulletNum and truncated, so 3
            // bullets at 1.5 become 4.
            nAllNum = (int)(nAllNum * m_aBulletBase.m_fBulletNum);
        }
        bDestoryTime = m_aBulletBaseViewData.bDestoryTime;
        fTime = 0;
        //刚进去的时候根据初始角度生成对应的子弹
        int nLastAllNum = nAllNum;
        // Clamping only protects the division. The loop below still runs nAllNum times, so a zero
        // count spawns nothing.
        if (nLastAllNum <= 0)
        {
            nLastAllNum = 1;
        }
        // The step is 2 × (nAngle / count), using integer division, and the fan is centred on the
        // start angle. For example, nAngle 60 and 3 bullets give a step of 40, so the bullets fire
        // at start-40, start and start+40; a single bullet fires at the start angle.
        int nStep = m_aBulletBaseViewData.nAngle / nLastAllNum;
        nStep *= 2;
        for (int i = 0; i < nAllNum; i++){
            float fAngle = fStartAngle + (i - (nAllNum - 1) / 2f) * nStep;
            SpwanBulletByAngle(fAngle);
        }
    }


    protected void SpwanBulletByAngle(float fAngle)
    {
        float fCurR = 0;
        // Child objects get a zero radius because their position is overwritten after reparenting.
        if (!m_aBulletBaseViewData.bChild)
        {
            fCurR = m_aBulletBaseViewData.fCurR;
        }

        //实时获取半径位置，为了排列在（xy）坐标轴对应类型为椭圆
        Vector3 pos = MyTools.GetPosByAngle(fAngle, fCurR);
        GameObject go = SpawBullet(m_aBulletBaseViewData.strObjPath, transform.position + pos, fAngle);
        if(null != go && m_aBulletBaseViewData.bChild){
            // Passing false keeps the spawned rotation as a local rotation, so Translate pushes
            // the object fChildR along its own x axis from the parent's origin.
            go.transform.SetParent(m_aBulletBaseViewData.aParent, false);
            go.transform.localPosition = Vector3.zero;
            go.transform.Translate(Vector3.right * m_aBulletBaseViewData.fChildR,Space.Self);
        }
    }

    public void Update()
    {
        if (bDestoryTime)
        {
            fTime += PublicConst.fDeltaTime;
            if (fTime > m_aBulletBaseViewData.fDestoryTime)
            {
                m_aBulletBase.DoDestroy();
            }
        }
    }

    public void OnDisable()
    {
        bDestoryTime = false;
        fTime = 0;
        if(null != m_aBulletBaseViewData && null != m_aBulletBaseViewData.aParent)
        {
            int nChildCount = m_aBulletBaseViewData.aParent.childCount;
            for (int i = 0; i < nChildCount; i++)
            {
                Transform trans = m_aBulletBaseViewData.aParent.GetChild(i);
                Singleton<ResouceLoadManager>.Instance.DestroyObj(trans);
            }
        }
    }
}
