/*
 * Shows a bar with the coin and jewel counts that drops in from above and forwards its back button
 * to a handler supplied by the caller. While the bar is enabled it listens to PlayerData's coin
 * and jewel change events. It tweens the displayed number from what is on screen to the new total
 * over one second. The add buttons open either the gift box or the shop, depending on the player's
 * pay type.
 */
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;
public class GameMoneyBox : MonoBehaviour 
{
	public delegate void BackOnClickHandler();

	/// <summary>
	/// Holds one handler at a time. Each Show replaces it and Hide clears it.
	/// </summary>
	BackOnClickHandler BackOnClickEvent;
	public static GameMoneyBox Instance;
	public EasyFontTextMesh goldenCount;
	public EasyFontTextMesh jewelCount;

	[HideInInspector]
	public int goldenNum;
	[HideInInspector]
	public int jewelNum;

	float playTime = 0.3f;

	public void Init()
	{
		Instance = this;
	}

	public void Show(BackOnClickHandler backOnClick)
	{
		BackOnClickEvent = backOnClick;
		this.gameObject.SetActive (true);
		this.transform.localPosition = new Vector3 (0, 120, 0);
		// The bar starts 120 units up and tweens to its resting position in a way that ignores
		// time scale. The chosen duration is kept for Hide.
		if (QualitySetting.IsHighQuality) 
		{
			playTime = 0.5f;
			HOTween.To(this.transform,playTime,new TweenParms().Prop("localPosition",Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutElastic));
		}else
		{
			playTime = 0.3f;
			HOTween.To(this.transform,playTime,new TweenParms().Prop("localPosition",Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		}
	}

	public void Hide()
	{
		BackOnClickEvent = null;
		// Passes along the duration used by the latest Show.
		BlackBGControl.Instance.ShowBlackBG (30,playTime,0.5f,EventLayer.UI);
		this.gameObject.SetActive (false);
	}
	public void BackOnClick()
	{
		// The handler runs while the bar is still active, and Hide follows.
		if (BackOnClickEvent != null) 
		{
			BackOnClickEvent();
		}
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		Hide();
	}

	void AddGoldenOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		if (PlayerData.Instance.GetGiftPayType()) 
		{
			GameGiftBox.Instance.Show(PlayerData.ItemType.Coin,false);
		}else
		{
			GameShopBox.Instance.Show();
		}
	}
	void AddJewelOnClick()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
		if (PlayerData.Instance.GetGiftPayType()) 
		{
			GiftBox.Instance.Show(PlayerData.ItemType.Jewel,false);
		}else
		{
			GameShopBox.Instance.Show();
		}
	}

	/// <summary>
	/// The counts are refreshed on enable, because changes made while the bar was disabled raised
	/// no events here.
	/// </summary>
	void OnEnable()
	{
		goldenCount.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin).ToString();
		jewelCount.text = PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString();
		
		PlayerData.Instance.CoinChangeEvent += ChangeGolden;
		PlayerData.Instance.JewelChangeEvent += ChangeJewel;
	}

	void OnDisable()
	{
		PlayerData.Instance.CoinChangeEvent -= ChangeGolden;
		PlayerData.Instance.JewelChangeEvent -= ChangeJewel;
	}

	void ChangeGolden(int golden)
	{
		// The tween starts from the number on screen. For example, if 100 is shown and the new
		// total is 250, goldenNum runs from 100 to 250 over one second, and each update writes the
		// current value to the text.
		goldenNum = int.Parse(goldenCount.text);
		if(goldenNum==golden)
		{
			return;
		}
		HOTween.To(this,1,new TweenParms().Prop("goldenNum",golden).OnUpdate(ChangeGoldenAnim)
		           );
	}

	void ChangeGoldenAnim()
	{
		goldenCount.text = goldenNum.ToString ();
	}

	void ChangeJewel(int jewel)
	{
		// Same as the coin path: it starts from the displayed jewel count and skips when that
		// already equals the new total.
		jewelNum =  int.Parse(jewelCount.text);
		if(jewelNum==jewel)
		{
			return;
		}
		HOTween.To(this,1,new TweenParms().Prop("jewelNum",jewel).OnUpdate(ChangeJewelAnim));
	}

	void ChangeJewelAnim()
	{
		jewelCount.text = jewelNum.ToString ();
	}
}
