using UnityEngine;

/// <summary>
/// Base of every character: the player, AI heroes, enemies, summons and scene hazards.
/// </summary>
public class ControlBase : MonoBehaviour
{
    public int nID;
    public T_Camp m_eCamp;
    /// <summary>
    /// The bullet of the auto attack; empty for the default bullet.
    /// </summary>
    public string strAutoSkillBulletPath;
}
