using UnityEngine;
using BehaviorDesigner.Runtime;

/// <summary>
/// This currently adds no behaviour beyond PlayerControl.
/// </summary>
public class AIPlayerControl : PlayerControl
{
    // Start is called before the first frame update
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
