using UnityEngine;

/// <summary>
/// One prop button of the props bar: shows how many of its prop the player owns.
/// </summary>
public class UIItemData : MonoBehaviour
{
	public EasyFontTextMesh numberText;

	[HideInInspector]
	public PlayerData.ItemType itemType;

	public void Init(PlayerData.ItemType type)
	{
		itemType = type;
		SetNumberText(PlayerData.Instance.GetItemNum(type));
	}

	public void SetNumberText(int num)
	{
		numberText.text = num.ToString();
	}
}
