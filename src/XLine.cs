using UnityEngine;

/// <summary>
/// A bullet's aiming line. Nothing is drawn here; it keeps the layer it must not stop at, the
/// shooter's own.
/// </summary>
public class XLine : MonoBehaviour
{
    public int nIgnoreLayer;

    public void SetIginoLayer(int nLayer)
    {
        nIgnoreLayer = nLayer;
    }
}
