using System;
using UnityEngine;

/// <summary>
/// One segment of a hook's chain: it grows from its start along its right side to fLength at
/// fForWardMoveSpeed, or shrinks back to nothing at fBackMoveSpeed, and says when it is done.
/// m_aEnd is its tip, where the hook's head sits.
/// </summary>
public class HookBodyCom : MonoBehaviour
{
    public Action OnMoveEndEvent;
    public Transform m_aBody;
    public Transform m_aEnd;
    public float fLength = 0.5f;
    public float fForWardMoveSpeed = 8f;
    public float fBackMoveSpeed = 8f;
    float fCurLength;
    bool bMove;
    bool bForward;

    public void Init()
    {
        fCurLength = 0;
        bMove = false;
        SetLength();
    }

    public void Move(bool _bForward = true)
    {
        bForward = _bForward;
        bMove = true;
    }

    public void Stop()
    {
        bMove = false;
    }

    void SetLength()
    {
        m_aBody.localScale = new Vector3(fCurLength, 1, 1);
        m_aEnd.localPosition = new Vector3(fCurLength, 0, 0);
    }

    void Update()
    {
        if (!bMove)
            return;
        // The end is told a frame after it is reached, once the hook's head has come to the tip.
        if (bForward ? fCurLength >= fLength : fCurLength <= 0)
        {
            bMove = false;
            OnMoveEndEvent?.Invoke();
            return;
        }
        fCurLength += (bForward ? fForWardMoveSpeed : -fBackMoveSpeed) * PublicConst.fDeltaTime;
        fCurLength = Mathf.Clamp(fCurLength, 0, fLength);
        SetLength();
    }
}
