/*
 * Spawns pooled item groups one after another along the track and removes them as they pass. Init
 * resets the counters, reads how many groups the selected level has, and calls
 * CreateRandomItemGroup. That method gets each ID from GetGroupId, and CreateItemGroup spawns,
 * initialises and lists the group and builds its road. RemoveItemGroup resets a group and
 * subtracts its length. Removing the level's last group makes the next CreateRandomItemGroup start
 * the win check.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class CreateItemGroupManage : MonoSingletonBase<CreateItemGroupManage> {
	
	private SpawnPool itemPool;
	private Transform itemGroupTran;   //场景对象障碍组
	private ItemGroup itemGroup;      //场景对象脚本
    
	public Vector3 nextItemGroupPos = new Vector3(0,0,CreateRoadManage.EachRoadLength);            //上一个场景对象的位置
	private float itemGroupLengthCount= 0;  //长度计数器
	[HideInInspector]
	public List<Transform> itemGroupList=new List<Transform>();  //障碍组列表
	
	//是不是新手第一次障碍关卡(只是第一个障碍是新手的，生成器是固定的，第二个开始根据表格才是固定的)
	private bool isNewPlayerState = true;
	
	public float minItemGroupLength;   //最短长度
	public float maxItemGroupLength = 0;   //最大长度
	public float curItemGroupLength = 0;  //当前长度
	private int curOrderIndex = 0;  //障碍组的ID
	private readonly int newPlayerItemGroupId = 2;  //障碍组的ID


    private readonly int winItemGroupId = 1;  //障碍组的ID
	
	private int levelTotalItemGroupCount=0;  //关卡中障碍组的数量
	private bool isLevelOver = false;
	private bool IsStart = true;
	public override void Init () {
		if(itemPool==null)
		{
			itemPool = PathologicalGames.PoolManager.Pools["ItemPool"];
		}
		curItemGroupLength = 0;
		minItemGroupLength = 100;
		maxItemGroupLength = 0;
		isNewPlayerState = true;
		isLevelOver = false;
		curOrderIndex = 0;
		int selectedLevel = PlayerData.Instance.GetSelectedLevel();
		// Level table key: level 3 gives 2000000 + 30000 + 100 + 1 = 2030101, and the
		// difficulty-type count under that key is the number of groups in the level.
		int curItemGroupLevel = 2000000+ selectedLevel * 10000 + 100+ 1;
		levelTotalItemGroupCount = ItemGroupData.Instance.GetDifficultyTypeCount(curItemGroupLevel);
		IsStart = true;
		CreateRandomItemGroup();
	}
	
	public void CreateRandomItemGroup()
	{
		if(GameData.Instance.isWin)
		{
			return;
		}
		
		if(isLevelOver)   //关卡结束了
		{
			//检测过关
			StartCoroutine(MissionState.Instance.DelayCheckWin());
			return;
		}	
		
		int orderId = 0;
		itemGroupLengthCount = 0;
			
		// Keeps spawning until the groups made in this call reach minItemGroupLength, or until the
		// live total passes maxItemGroupLength. With groups of length 40 the totals run 40 (max
		// 80), 80, then 120, which ends the loop after three groups.
		while(itemGroupLengthCount < minItemGroupLength)
		{
			//长度最多生成比nextItemGroupLength基础上大one的障碍组，防止某些障碍组比较短，这样会导致过后生成快
			if(curItemGroupLength > maxItemGroupLength)
			{
				break;
			}
			
			orderId = GetGroupId();
			int count = CreateItemGroup(orderId);
			// Moves the next spawn point past every road piece CreateRoad built, so consecutive
			// groups don't overlap.
			nextItemGroupPos += new Vector3(0,0,count*CreateRoadManage.EachRoadLength );
		}
	}
	
	private int GetGroupId()
	{
		// The new-player group is handed out at most once per Init.
		if (PlayerData.Instance.GetNewPlayerState() && isNewPlayerState)
		{
			isNewPlayerState = false;
			return newPlayerItemGroupId;
		}
		
		//这是正常关卡生成的
		if(!GameData.Instance.IsWuJingMode)
		{
			int selectedLevel = PlayerData.Instance.GetSelectedLevel();
			int curItemGroupLevelTemp = 2000000+ selectedLevel * 10000 ;
            //是第一个障碍组(如果不是新手的话，第一个障碍组是固定ID:2)
            if (IsStart)
            {
                curItemGroupLevelTemp += 100;
                //把障碍组生成表里面的障碍组生成完，就跳到diffltypeindex为0的障碍组，也就是直接着车
                if(curOrderIndex<=levelTotalItemGroupCount)
                {
                    curOrderIndex++;
                }
                if (curOrderIndex > levelTotalItemGroupCount)
                {
                    //生成星星或者桥梁（这两个有特别设置，不能使用这个障碍组）（0改成9，0是生成器障碍组固定的id）
                    RoadType rt = ItemGroupData.Instance.GetRoadType(curItemGroupLevelTemp + levelTotalItemGroupCount);
                    if (rt == default(RoadType) || rt == RoadType.MBridge || rt == RoadType.Cross || rt == RoadType.Bridge || rt == RoadType.CityTunnel || rt == RoadType.FToCStraight)
                    {
                        return 9;
                    }
                    else {
                        return 3;
                    }
                }
                return  curItemGroupLevelTemp + curOrderIndex;
            }

		} 
		//生成无尽模式的障碍组
		else
		{
			int curItemGroupLevelTemp = 2990100;
			int levelTotalItemGroupCountTemp = ItemGroupData.Instance.GetDifficultyTypeCount(curItemGroupLevelTemp+ 1);
			// Endless mode cycles through indices 1 to the count, wrapping back to 1 after the
			// end.
			if(curOrderIndex<=levelTotalItemGroupCountTemp)
			{
				curOrderIndex ++;
			}
			
			if(curOrderIndex>levelTotalItemGroupCountTemp)
			{
				curOrderIndex =1;
			}
			
			return  curItemGroupLevelTemp + curOrderIndex;
		}
		
		return 0;
	}


    //返回多少个子场景
	private int CreateItemGroup(int itemGroupId)
	{
		itemGroupTran = itemPool.Spawn("ItemGroup",transform);
		//parent 一定要在位置初始化之前
		itemGroupTran.parent = transform;
		itemGroupTran.localPosition = nextItemGroupPos;
		for (int i=0,k=itemGroupTran.childCount; i<k; i++)
		{
			itemGroupTran.GetChild(i).gameObject.SetActive(true);
		}

        //根据障碍组ID初始化障碍组所有参数
		itemGroup = itemGroupTran.GetComponent<ItemGroup>();
		itemGroup.Init(itemGroupId);
        //障碍组长度
		itemGroupLengthCount += itemGroup.itemGroupLength;
		curItemGroupLength += itemGroup.itemGroupLength;
		itemGroupList.Add(itemGroupTran);
		
		// maxItemGroupLength only grows, to twice the longest group spawned since Init.
		if(itemGroup.itemGroupLength*2 > maxItemGroupLength)
		{
			maxItemGroupLength = itemGroup.itemGroupLength*2;
		}

        //道路初始化
		return CreateRoadManage.Instance.CreateRoad(itemGroup.roadType, itemGroup.itemGroupLength,false);
	}

    //障碍组删除
	public void RemoveItemGroup(Transform itemGroupTemp)
	{
		if(itemGroupList.Contains(itemGroupTemp))
		{
			ItemGroup itemGroup = itemGroupTemp.GetComponent<ItemGroup>();
			float tempLength = itemGroup.Reset();

			if(!GameData.Instance.IsWuJingMode)
			{
				// Group IDs end in their order index, so 2030105 % 100 = 5 marks the last group of
				// a five-group level.
				if(itemGroup.itemGroupId % 100 ==levelTotalItemGroupCount)
				{
					isLevelOver = true;
				}
			}
			
			curItemGroupLength-=tempLength;
			StartCoroutine(DelayDespawnItemGroup(itemGroupTemp));
		}
	}
	
	IEnumerator DelayDespawnItemGroup(Transform itemGroupTemp)
	{
		ItemGroup itemGroup = itemGroupTemp.GetComponent<ItemGroup>();
		// Waits until the group's isItemGroupFinishReset flag is true. It then despawns the group,
		// drops it from the list and clears the flag so the pooled instance starts fresh.
		while(!itemGroup.isItemGroupFinishReset)
		{
			yield return 0;
		}
		itemPool.Despawn(itemGroupTemp);
		itemGroupList.Remove(itemGroupTemp);
		itemGroup.isItemGroupFinishReset = false;
	}

    //障碍组全部删除
	public void RemoveAllItemGroup()
	{
		// Unlike RemoveItemGroup, this despawns at once, without waiting for the reset to finish
		// or checking for the level's end.
		for (int i=0;i<itemGroupList.Count;i++)
		{
			float tempLength = itemGroupList[i].GetComponent<ItemGroup>().Reset();
			curItemGroupLength-=tempLength;
			itemPool.Despawn(itemGroupList[i]);
		}
		itemGroupList.Clear();
	}

    public void Win()
    {
        RemoveAllItemGroup();
        itemGroupTran = itemPool.Spawn("ItemGroup", transform);
        itemGroup = itemGroupTran.GetComponent<ItemGroup>();
        itemGroup.Init(winItemGroupId);
        // The win group is placed one group length ahead of the player and is not added to
        // itemGroupList.
        itemGroupTran.localPosition = new Vector3(0, 0, PlayerController.Instance.transform.localPosition.z + itemGroup.itemGroupLength);
    }
}
