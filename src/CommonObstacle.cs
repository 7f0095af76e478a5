/*
 * After the base reset, this reactivates each child obstacle and moves it back to its parent's
 * origin.
 */
using UnityEngine;

public class CommonObstacle : ObstacleBase {
	
	public override void Reset()
	{
		base.Reset();
		//这个算特殊情况，如果有两个障碍，那就把每个障碍的放回原位置
		
		for (int i=0, k=transform.childCount;i<k; i++)
		{
			transform.GetChild(i).gameObject.SetActive(true);
			transform.GetChild(i).localPosition = Vector3.zero;
		}
	}
}
