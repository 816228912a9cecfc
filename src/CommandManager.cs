using System;
using System.Collections.Generic;

/// <summary>
/// The message bus. VTriggerCommand hands a command to its listeners at once; VQueueCommand holds it
/// until the scene logic next ticks the bus.
/// </summary>
public class CommandManager : Singleton<CommandManager>
{
    Dictionary<CommandType, List<Action<IEngineCommandData>>> m_mapListener = new Dictionary<CommandType, List<Action<IEngineCommandData>>>();
    List<IEngineCommandData> m_ltQueue = new List<IEngineCommandData>();

    public void VAddListener(Action<IEngineCommandData> handler, CommandType eType)
    {
        if (!m_mapListener.ContainsKey(eType))
        {
            m_mapListener.Add(eType, new List<Action<IEngineCommandData>>());
        }
        m_mapListener[eType].Add(handler);
    }

    public void VRemoveListener(Action<IEngineCommandData> handler, CommandType eType)
    {
        if (m_mapListener.ContainsKey(eType))
        {
            m_mapListener[eType].Remove(handler);
        }
    }

    public void VTriggerCommand(IEngineCommandData cmd)
    {
        if (!m_mapListener.ContainsKey(cmd.VGetCommandType())) return;
        // A listener may add or remove listeners while the command is handed out.
        foreach (Action<IEngineCommandData> handler in m_mapListener[cmd.VGetCommandType()].ToArray())
        {
            handler(cmd);
        }
    }

    public void VQueueCommand(IEngineCommandData cmd)
    {
        m_ltQueue.Add(cmd);
    }

    /// <summary>
    /// Commands queued while the queue is handed out wait for the next tick.
    /// </summary>
    public void Tick(float deltaTime)
    {
        List<IEngineCommandData> ltQueue = m_ltQueue;
        m_ltQueue = new List<IEngineCommandData>();
        foreach (IEngineCommandData cmd in ltQueue)
        {
            VTriggerCommand(cmd);
        }
    }
}
