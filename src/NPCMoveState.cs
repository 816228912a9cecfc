/*
 * Enemy wandering state that alternates between standing on a countdown and walking a path to a
 * random map node. SeekPath requests an A* path and switches to walking, and Tick steps through
 * the returned nodes one at a time. When the list runs out a new path is requested at once, so
 * standing resumes only when Stand is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCMoveState : BaseState
{
    private Vector2 vEndPos;                    //结束的位置
    private List<NodeItem> ltNode;              //寻路获得的节点列表
    private float fStandTime;                   
    private NodeItem m_aCurNode;                //当前寻路到的节点
    private bool bStand = true;                 //当前状态
    private float fAllStandTime = 2f;           //当前站立等待总时间

    public NPCMoveState(ControlBase aControlBase) : base(aControlBase)
    {
        m_eStateType = T_StateType.E_NPCMove;
    }

    /// <summary>
    /// This does not call the base, so m_iStateData is not stored for this state.
    /// </summary>
    public override void EnterState(IEngineStateData ags)
    {
    }

    public override void Tick(float fTime)
    {
        // While movement is blocked the velocity is zeroed, and neither the stand timer nor the
        // path advances.
        if (!m_aControlBase.bCanMove())
        {
            EnemyControlCom.MoveVector = Vector2.zero;
            return;
        }
        if (bStand)//站立
        {
            // fStandTime starts at 0, so the first Tick already drops below zero and starts a
            // path.
            fStandTime -= fTime;
            if (fStandTime <= 0)
                SeekPath();//设置寻路的节点信息
        }
        else // 巡逻状态
        {
            if (null != m_aCurNode)//到达下一步节点
            {
                EnemyControlCom.GetCurMoveSpeedByNode(m_aCurNode);//现在走在哪儿  //m_aCurNode是要去的
                if (EnemyControlCom.IsMovetoTargetPos(m_aCurNode.vPos))
                {
                    EnemyControlCom.inputVector = Vector2.zero; 
                    GetNextNode();
                }
            }
            else//去下一个节点
                GetNextNode();
        }
    }

    private void GetNextNode()
    {
        if (ltNode != null && ltNode.Count > 0)
        {
            m_aCurNode = ltNode[0];
            ltNode.RemoveAt(0);
        }
        else
        {
            m_aCurNode = null;
            SeekPath();
        }
    }

    private void SeekPath()
    {
        NodeItem node = MapManager.Instance.GetRandomNode();//随机地图上的一个点
        //起点
        NodeItem itemStart = AStartFindPath.Instance.getItem(EnemyControlCom.GetPos());
        //终点
        vEndPos = new Vector2(node.x + 0.5f, node.y + 0.5f);
        ltNode = AStartFindPath.Instance.FindingPath(itemStart, node, EnemyControlCom.fPlayerR);
        bStand = false;
        fStandTime = 0;
    }

    public void Stand(float fTime)
    {
        // The path is cleared only on the switch from walking to standing; calling Stand while
        // already standing just resets the timer.
        fStandTime = fTime;
        if (!bStand)
        {
            bStand = true;
            m_aCurNode = null;
            ltNode = null;
        }
    }

    public override void ExitState()
    {
    }
}
