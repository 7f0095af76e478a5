/*
 * A marker prop: touching it does nothing, and reset uses PropsBase.
 */
using UnityEngine;

public class SpeciaEventIsLong : PropsBase
{

    public override void GetItem()
    {
        
    }

    public override void Reset()
    {
        base.Reset();

    }
}
