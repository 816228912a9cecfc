/*
 * Keeps pending calls as pairs of remaining time and action. The owner drives it through Tick,
 * which counts each one down and runs those that reach zero.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Calls functions after a delay, counted in the battle's ticks (so a paused battle waits too).
/// </summary>
public class DelayTimer
{
    List<KeyValuePair<float, Action>> m_ltDelay = new List<KeyValuePair<float, Action>>();

    public void StartDelayFunction(float fDelay, Action aFun)
    {
        m_ltDelay.Add(new KeyValuePair<float, Action>(fDelay, aFun));
    }

    public void Tick(float fDeltaTime)
    {
        List<KeyValuePair<float, Action>> ltDue = new List<KeyValuePair<float, Action>>();
        for (int i = 0; i < m_ltDelay.Count; i++)
        {
            // A KeyValuePair cannot be changed in place, so the entry is replaced with the lowered
            // time.
            m_ltDelay[i] = new KeyValuePair<float, Action>(m_ltDelay[i].Key - fDeltaTime, m_ltDelay[i].Value);
            if (m_ltDelay[i].Key <= 0)
                ltDue.Add(m_ltDelay[i]);
        }
        // Due calls leave the list before any runs, so a call that starts a new delay adds it
        // untouched by this tick.
        m_ltDelay.RemoveAll(ltDue.Contains);
        foreach (KeyValuePair<float, Action> a in ltDue)
            a.Value();
    }

    public void Clear()
    {
        // Pending calls are dropped without running.
        m_ltDelay.Clear();
    }
}
