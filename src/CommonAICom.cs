/*
 * AI component that adds nothing to AIComBase; Tick only forwards to the base.
 */
using UnityEngine;

public class CommonAICom : AIComBase
{
   
    public override void Tick(float fTime)
    {
        base.Tick(fTime);
    }

}
