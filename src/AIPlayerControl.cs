using UnityEngine;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks.Movement;
using BehaviorDesigner.Runtime.Tasks.Unity.UnityInput;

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
