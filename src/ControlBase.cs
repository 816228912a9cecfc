using UnityEngine;

/// <summary>
/// Base of every character: the player, AI heroes, enemies, summons and scene hazards.
/// </summary>
public class ControlBase : MonoBehaviour
{
    public int nID;
    public T_Camp m_eCamp;
}
