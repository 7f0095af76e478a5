/*
 * Turns a world position into a position on the UI layer and spawns a named UI item there from the
 * shared "ItemPool" pool. It also counts collected drops in GameData. Instance is only assigned
 * once Start runs, so callers must not use it earlier.
 */
using UnityEngine;
using PathologicalGames;

public class ItemDrop : MonoBehaviour
{
    public static ItemDrop Instance;

    public SpawnPool itemPool;

    public Camera sceneCamera;

    public Camera uiCarema;

    public Vector3 playerPlanePos;

    void Start()
    {
        Instance = this;
        itemPool = PoolManager.Pools["ItemPool"];
        playerPlanePos = new Vector3(-195,350,0);
    }

    /// <summary>
    /// Projects pos through the scene camera to screen space, then back through the UI camera into
    /// UI-camera world space. It spawns the mapped prefab under this transform, flattens z to 0,
    /// and lifts the result 30 units along y.
    /// </summary>
    public Transform PlaceItem(ItemDropType type, Vector3 pos)
    {

        Vector3 screenPos = sceneCamera.WorldToScreenPoint(pos);
        Vector3 uiPos = uiCarema.ScreenToWorldPoint(screenPos);
        string itemType = GetItemTypeNameByType(type);
        // The prefab name comes from GetItemTypeNameByType, which returns an empty string for any
        // type it does not map.
        Transform item = itemPool.Spawn(itemType, transform);
        uiPos = new Vector3(uiPos.x, uiPos.y, 0) + Vector3.up * 30;
        item.localPosition = uiPos;

        return item;
    }

    /// <summary>
    /// Only the five element types add one to their GameData counters. Coin, jewel and the other
    /// types fall through the switch and change nothing.
    /// </summary>
    public void CalculateDrop(ItemDropType type)
    {
        switch (type)
        {
            case ItemDropType.DiQiXi:
                GameData.Instance.DiQiXiCount ++;

                break;
            case ItemDropType.FengQiXi:
                GameData.Instance.FengQiXiCount ++;
                break;
            case ItemDropType.GuangQiXi:
                GameData.Instance.GuangQiXiCount +=1;
                break;
            case ItemDropType.HuoQiXi:
                GameData.Instance.HuoQiXiCount += 1;
                break;
            case ItemDropType.JinQiXi:
                GameData.Instance.JinQiXiCount++;

                break;
        }


    }

    /// <summary>
    /// Maps each drop type to its UI prefab name in the pool. Types not listed here, if there are
    /// any, return string.Empty.
    /// </summary>
    private string GetItemTypeNameByType(ItemDropType type)
    {
        if (type == ItemDropType.Coin)
            return "UICoin";
        else if (type == ItemDropType.Jewel)
            return "UIJewel";
        else if (type == ItemDropType.ProtectShield)
            return "UISheild";
        else if (type == ItemDropType.Aircraft)
            return "UIAircraft";
        else if (type == ItemDropType.MultipleCoin)
            return "UIMultipleCoin";
        else if (type == ItemDropType.MustKill)
            return "UIMustKill";
        else if (type == ItemDropType.Magnet)
            return "UIMagnet";
        else if (type == ItemDropType.HuoQiXi)
            return "UIHuoQiXi";
        else if (type == ItemDropType.DiQiXi)
            return "UIDiQiXi";
        else if (type == ItemDropType.JinQiXi)
            return "UIJinQiXi";
        else if (type == ItemDropType.FengQiXi)
            return "UIFengQiXi";
        else if (type == ItemDropType.GuangQiXi)
            return "UIGuangQiXi";
        else
            return string.Empty;
    }

}
