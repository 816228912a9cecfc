/*
 * Moves the owner along an A* path to MoveToTargetPos. OnStart runs SeekPath, which looks up grid
 * nodes for the target and the owner, builds the node list and takes the first node. OnUpdate then
 * walks node by node: it drops the current node once within one frame's step or fStopDis, and
 * pulls the next node when none is current. The task succeeds when the path is used up, when a
 * "Stop" event arrives, or, with bStopNearTarget, when within the owner's attack distance of
 * aTarget. It fails while the owner cannot move.
 */
using UnityEngine;
using System.Collections.Generic;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

public class MoveToPos : BTActiveBase
{
    /// <summary>
    /// 停止
    /// </summary>
    public float fStopDis = 0.3f;
    public bool bStopNearTarget = false;

    public SharedControlBase aTarget;

    public SharedVector2 MoveToTargetPos;

    private Vector2 vEndPos;

    private List<NodeItem> ltNode;


    private float fStandTime = 0;
    bool bStand = true;
    float fAllStandTime = 2;
    private NodeItem m_aCurNode;
    private bool bStop = false;

    public override void OnAwake()
    {
        base.OnAwake();

        // The handler is registered once on awake; the flag it sets is cleared in OnStart, so a
        // Stop only ends the current run.
        MyBehaviorTree.RegisterEvent("Stop", Stop);

    }

    public override void OnStart()
    {
       

        SeekPath();

        bStop = false;
    }

    private void Stop()
    {
        bStop = true;
    }

    public override  TaskStatus OnUpdate()
    {

        if (bStop)
        {
            return TaskStatus.Success;
        }

        if (!MyBehaviorTree.m_OwnControl.bCanMove())
        {
            return TaskStatus.Failure;
        }


        if (null != m_aCurNode)
        {
            // 更新移动速度

            
            MyBehaviorTree.m_OwnControl.GetCurMoveSpeedByNode(m_aCurNode);
            // 方向
            Vector2 vMove = MyBehaviorTree.m_OwnControl.MoveVector * PublicConst.fDeltaTime;

            float fDis = Vector2.Distance(MyBehaviorTree.m_OwnControl.GetPos(), m_aCurNode.vPos);
            // A node counts as reached when it is closer than this frame's step or than fStopDis;
            // for example, a MoveVector of length 5 with fDeltaTime 0.02 gives a 0.1 step.
            if (fDis <= vMove.magnitude  || fDis <= fStopDis)
            {
                m_aCurNode = null;
            }

            // The target distance is only checked while a node is current, so the run can also end
            // by exhausting the path before the owner gets near.
            if (bStopNearTarget && null != aTarget.Value)
            {
                fDis = Vector2.Distance(MyBehaviorTree.m_OwnControl.GetPos(), aTarget.Value.GetPos());
                if (fDis < MyBehaviorTree.m_OwnControl.fAttackDis)
                {
                    m_aCurNode = null;
                    MyBehaviorTree.m_OwnControl.MoveVector = Vector2.zero;

                    // 判定离目标点距离，如果到目标点，退出
                    return TaskStatus.Success;
                }
            }
        }
        else
        {
            // With no current node, the next one is taken; once the list is exhausted, GetNextNode
            // zeroes MoveVector and the task succeeds.
            if ( !GetNextNode())
            {
                return TaskStatus.Success;
            }
        }


        return TaskStatus.Running;
    }

 

    void SeekPath()
    {
        // Cleared first so that an unreachable target leaves no stale path or node behind, and the
        // next update succeeds at once.
        ltNode = null;
        m_aCurNode = null;

        NodeItem ItemTarget = Singleton<AStartFindPath>.Instance.getItem(MoveToTargetPos.Value);
        NodeItem ItemOwner = Singleton<AStartFindPath>.Instance.getItem(MyBehaviorTree.m_OwnControl.GetPos());

        if (ItemTarget == null)
            return;

        // This is the centre of the target cell: cell (3, 7) gives (3.5, 7.5).
        vEndPos = new Vector2((ItemTarget.x + 0.5f), (ItemTarget.y + 0.5f));
        ltNode = Singleton<AStartFindPath>.Instance.FindingPath(ItemOwner, ItemTarget,  MyBehaviorTree.m_OwnControl.fPlayerR);
        GetNextNode();
    }

    bool GetNextNode()
    {
        if (null != ltNode && ltNode.Count > 0) {
            // Nodes are popped from the front, so they are visited in path order.
            m_aCurNode = ltNode[0];
            ltNode.RemoveAt(0);
            return true;
        }
        else
        {
            m_aCurNode = null;
            MyBehaviorTree.m_OwnControl.MoveVector = Vector2.zero;
            return false;
        }
    }

    

}
