using UnityEngine;

/// <summary>
/// Base of the design-data assets; nSN is the serial number they are found by.
/// </summary>
public class DesignDataBase : ScriptableObject
{
    public int nSN;
}
