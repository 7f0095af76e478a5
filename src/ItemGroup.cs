/*
 * Builds one segment of track items from a text record looked up by id in ItemGroupData. It
 * chooses the segment length, places the exit collider at that length plus 5, and spawns items one
 * per frame from "name^x*y*z" entries separated by '|'. Reset later despawns the items one per
 * frame and raises isItemGroupFinishReset when it is done. Init must run before Reset, because the
 * pool and exit collider are fetched there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using System;

public class ItemGroup : MonoBehaviour
{

    /// <summary>
    /// Becomes true only when ResetSlow has despawned every item.
    /// </summary>
    public bool isItemGroupFinishReset;

    public string itemGroupDataContent = string.Empty;

    [HideInInspector]
    public List<Transform> itemList = new List<Transform>();

    public RoadType roadType;

    public float itemGroupLength;

    public int itemGroupId;

    private bool isModify = false;

    private SpawnPool itemPool;

    private Transform item;

    private Transform leaveItemGroup;

    private string[] itemArray;

    /// <summary>
    /// Length rule: for a special-event group outside WuJing mode, when no level gift is shown or
    /// the LiBao state is 1, the stored length is shortened by 128. For example, 300 becomes 172
    /// and isSpecialEventLong is cleared. Every other special-event case keeps the full length and
    /// sets the flag. Non-special groups keep the full length and leave the flag as it is.
    /// </summary>
    public void Init(int Id)
    {
        itemGroupId = Id;
        isModify = false;

        if (itemPool == null)
            itemPool = PoolManager.Pools["ItemPool"];
        // Looked up once and cached, because pooled groups are initialised again on reuse.
        if(leaveItemGroup==null)
        leaveItemGroup = transform.FindChild("LeaveItemGroupCollider");
        itemGroupDataContent = ItemGroupData.Instance.GetItemGroupContent(Id);
        if (ItemGroupData.Instance.GetSpeciaEvents(Id) == 1)
        {   
            if (!GameData.Instance.IsWuJingMode)
            {
                if (!LevelData.Instance.GetIsShowLevelGift(PlayerData.Instance.GetSelectedLevel()) || PlayerData.Instance.GetEveryLevelLiBaoState()==1)
                {
                    itemGroupLength = ItemGroupData.Instance.GetItemGroupLength(Id) - 128;
                    GameData.Instance.isSpecialEventLong = false;
                }
                  
                else
                {
                    itemGroupLength = ItemGroupData.Instance.GetItemGroupLength(Id);
                    GameData.Instance.isSpecialEventLong = true;
                }
            }
            else
            {
                itemGroupLength = ItemGroupData.Instance.GetItemGroupLength(Id);
                GameData.Instance.isSpecialEventLong = true;
            
            }

        }
        else
            itemGroupLength = ItemGroupData.Instance.GetItemGroupLength(Id);
        roadType = ItemGroupData.Instance.GetRoadType(Id);
        CreateItem();
    }

    private void CreateItem()
    {
        StartCoroutine(CreateItemSlow());
        // The collider is placed right away, before the coroutine has spawned any item. A length
        // of 300 puts it at z = 305.
        leaveItemGroup.localPosition = new Vector3(0, 0, itemGroupLength + 5);
    }


    private IEnumerator CreateItemSlow()
    {
        itemArray = ConvertTool.StringToAnyTypeArray<string>(itemGroupDataContent, '|');
        // On empty content this returns early, so itemList is not cleared and the mission prompt
        // check is skipped.
        if (itemArray == null || itemArray.Length == 0)
        {
            yield break;
        }
        itemList.Clear();
        for (int i = 0; i < itemArray.Length; i++)
        {
            // Entry format is name^position. The name is the pool prefab and also becomes the
            // object's name. The position is a Vector3 written as x*y*z.
            string[] itemInfo = itemArray[i].Split('^');
            item = itemPool.Spawn(itemInfo[0], transform);
            item.name = itemInfo[0];
            item.GetComponent<ItemBase>().Init();
            item.localPosition = ConvertTool.StringToVector3(itemInfo[1], '*');
            itemList.Add(item);
            // Spawning one item per frame spreads the cost of a large group over several frames.
            yield return new WaitForEndOfFrame();
        }
        // Runs only after every item has been spawned, so the check sees the full itemList.
        MissionPromptCheckManager.Instance.CheckItemGroup(this);
        yield return 0;

    }

    /// <summary>
    /// Lays randomly chosen units end to end along z, shifting each unit by the total length of the
    /// units before it. With units 20 and 30 long, the second unit's items shift by 20 and the
    /// collider lands at 55.
    /// </summary>
    private void CreateItemUnit()
    {

        int[] itemUnitTypeIds = ItemGroupData.Instance.GetItemUnitTypeIds(itemGroupId);

        Vector3 itemPos = Vector3.zero;
        string itemUnitContent;
        float itemUnitLength = 0;
        float itemLength = 0;

        foreach (var itemUnit in itemUnitTypeIds)
        {
            itemUnitContent = ItemUnitTypeData.Instance.GetRandomItemUnit(itemUnit, out itemUnitLength);
            string[] itemArray = ConvertTool.StringToAnyTypeArray<string>(itemUnitContent, '|');
            for (int i = 0; i < itemArray.Length; i++)
            {
                string[] itemInfo = itemArray[i].Split('^');
                item = itemPool.Spawn(itemInfo[0], transform);
                item.name = itemInfo[0];
                item.GetComponent<ItemBase>().Init();
                item.localPosition = itemPos + ConvertTool.StringToVector3(itemInfo[1], '*');
                itemList.Add(item);
            }
            itemPos += new Vector3(0, 0, itemUnitLength);
            itemLength += itemUnitLength;

        }

        leaveItemGroup.localPosition = new Vector3(0, 0, itemLength + 5);

    }


    /// <summary>
    /// Returns the length at once, while the despawning goes on across later frames.
    /// </summary>
    public float Reset()
    {
        StartCoroutine(ResetSlow());
        return itemGroupLength;

    }

    private IEnumerator ResetSlow()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            // Each item is reset before it goes back to the pool, so it comes out clean when
            // spawned again.
            itemList[i].GetComponent<ItemBase>().Reset();
            itemPool.Despawn(itemList[i], itemPool.transform);
            yield return new WaitForEndOfFrame();
        }
        itemList.Clear();
        isItemGroupFinishReset = true;
        yield return 0;
    }

}
