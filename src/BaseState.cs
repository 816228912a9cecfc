/*
 * Base for per-controller states: the constructor binds the owning control, EnterState stores the
 * incoming data, and subclasses override Tick and ExitState.
 */
using UnityEngine;

public class BaseState
{
    protected ControlBase m_aControlBase;
    protected IEngineStateData m_iStateData;
    public T_StateType m_eStateType;

    /// <summary>
    /// This uses an as cast, so it is null when the control is not a PlayerControl; EnemyControlCom
    /// works the same way.
    /// </summary>
    protected PlayerControl PlayerControlCom
    {
        get
        {
            return m_aControlBase as PlayerControl;
        }
    }

    protected EnemyControl EnemyControlCom
    {
        get
        {
            return m_aControlBase as EnemyControl;
        }
    }

    public BaseState(ControlBase aControlBase)
    {
        m_aControlBase = aControlBase;
    }

    public virtual void EnterState(IEngineStateData ags)
    {
        m_iStateData = ags;
    }

    public virtual void Tick(float fTime)
    {
    }

    public virtual void ExitState()//退出状态
    {
    }

    public T_StateType GetStateTypt()
    {
        return m_eStateType;
    }
}
