/*
 * Gives a shield a camp, so bullets of that camp pass through it.
 */
using UnityEngine;

public class BulletDun : MonoBehaviour
{
    public T_Camp m_eCamp;
}
