/*
 * Inspector settings for spawning nNum objects from strObjPath across an nAngle spread, with an
 * interval time and optional timed destruction.
 */
using UnityEngine;

[System.Serializable]
public class BulletIntervalTimeAngleData
{
    [Header("生产的物体路径")]
    public string strObjPath;
    [Header("数量")]
    public int nNum;       //子弹个数
    [Header("角度")]
    [Range(1, 180)]
    public int nAngle;           //夹角角度，取值范围1~180
    [Header("间隔时间")]
    public float fIntervalTime;        //每次产生的延迟时间，后续为间隔时间（就该类而言）
    [Header("是依据时间消失还是碰撞消失")]
    public bool bDestoryTime;   //是否依据时间消失
    [Header("销毁时间")]
    public float fDestoryTime;   //时间消失时才用这个
}
