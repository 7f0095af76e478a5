/*
 * On pickup, it shows the special-event text for this item's type.
 */
using UnityEngine;

public class SpeciaEvents : PropsBase 
{
    public override void GetItem()
    {
        TipPoolManager.Instance.ShowSpecialEventsText(itemType);
    }
}
