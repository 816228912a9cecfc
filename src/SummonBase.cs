using UnityEngine;

/// <summary>
/// Base behaviour for summons; its Start and Update do nothing.
/// </summary>
public class SummonBase : MonoBehaviour
{
    void Start()
    {
        
    }
   
    void Update()
    {
        
    }
}
