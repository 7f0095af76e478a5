/*
 * Shows a discount gift offer in two modes. In level-gift mode (isGuanqiaLibao true) it appears
 * during play with a countdown, and otherwise it appears at the end of a level. DelayShow decides
 * whether to show the offer, sets the back-key state, fills the buttons, hint and item slots from
 * GamePayGiftData, and scales the box in. A purchase runs BuyDisountGift, then the payment, then
 * BuyDisountGiftCall, which grants the items, saves them, plays the effect and hides the box. Hide
 * unpauses the game and scales the box to zero, then HideCall sets the back-key state for the
 * mode. The shared flags IsGuanqiaLibao and ClickGetGift decide what Hide and HideCall do.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class GamePayBox : MonoBehaviour 
{
	public static GamePayBox Instance;
	public GameObject DiscountGiftBox;

	public EasyFontTextMesh PayBtText;
	public EasyFontTextMesh SpecialPayBtText;
	public tk2dSprite CountDownText;
	public tk2dSprite CloseBtSprite;
	public GameObject CloseBtGObj;

	public GameObject CancelBtGObj;
	public GameObject NormalGetBtGObj;
	public GameObject SpecialGetBtGObj;

	[HideInInspector]
	public GamePayGiftData.GamePayGiftType GiftType;
	/// <summary>
	/// True once a get button was pressed. Hide then skips its handling for a box closed without
	/// buying.
	/// </summary>
	private bool ClickGetGift = false;

	public ParticleSystem DiscountKuiZengPS;

	public Transform GiftItem;
	public EasyFontTextMesh GiftPriceHintText;

	public DiscountGiftEffect discountGiftEffect;

	private Vector3 hidePos = new Vector3 (0, 250, 0);
	private Vector3 showPos = new Vector3 (0, 177, 0);
	/// <summary>
	/// Positions of slots Item1 to Item5, indexed by slot number minus one.
	/// </summary>
	private Vector3[] ItemPosArr = {new Vector3(0,110,0),new Vector3(-70,110,0),new Vector3(70,110,0),new Vector3(-140,93,0),new Vector3(140,93,0)};
    
    /// <summary>
    /// Mode of the box shown last. Init starts it as true, and DelayShow overwrites it.
    /// </summary>
    bool IsGuanqiaLibao;
    int ItemCount;

    /// <summary>
    /// Set only after a successful grant and never reset in this class. It stops BackOnClick from
    /// buying again on levels 1 and 2.
    /// </summary>
    bool isGeted = false;

	/// <summary>
	/// Seconds left in the level-gift countdown.
	/// </summary>
	int CountDown;

	float playTime = 0.4f;


	public void Init()
	{
		Instance = this;
		IsGuanqiaLibao = true;
	}

	/// <summary>
	/// Returns at once. The checks and the display happen in the coroutine after its delay.
	/// </summary>
	public void Show(bool isGuanqiaLibao =false)
	{
		StartCoroutine (DelayShow (isGuanqiaLibao));
	}

	public IEnumerator DelayShow(bool isGuanqiaLibao =false)
	{		
		if (isGuanqiaLibao) 
		{
			// A non-zero state for the level means the gift was already granted, since a purchase
			// sets it to 1, so the box is not shown again for that level.
			if (PlayerData.Instance.GetLevelKuiZengState (PlayerData.Instance.GetSelectedLevel ()) != 0) 
			{
				yield break;
			}
		}

		// WaitForSeconds follows Time.timeScale, so this delay stretches or stalls with it.
		yield return new WaitForSeconds(0.5f);
		
		ClickGetGift = false;
		IsGuanqiaLibao = isGuanqiaLibao;
		int tempLevel = PlayerData.Instance.GetSelectedLevel ();
		if(!isGuanqiaLibao)
		{
			// At the end of a level the box appears only if the level is configured for it and the
			// score gift state is 0. Otherwise the score box is told the pay box is closed, and
			// nothing is shown.
			if (LevelData.Instance.GetIsShowEndLevelGift(tempLevel)&& PlayerData.Instance.GetEveryLevelScoreLiBaoState()==0) 
			{
				
				InitDiscountGift(GamePayGiftData.GamePayGiftType.MiChang);
				GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.GamePayBox;
				GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
			}else
			{
				GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Null;
				GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
				ScoreBox.Instance.payBoxHide = true;
				yield break;
			}
		}else//关卡礼包
		{
			GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.GamePayBox;
			GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
			// Level 2 gets the free variant. Every other level gets the paid one, with button text
			// from the JSON config when it controls buttons and from PayData otherwise.
			if (tempLevel == 2) 
			{
				PayBtText.text = PayData.Instance.GetPayBtName(PayItemType.FreeKuiZheng);
				SpecialPayBtText.text = "领取";
				InitDiscountGift(GamePayGiftData.GamePayGiftType.FreeKuiZheng);
			}else
			{
                if(PayJsonData.Instance.GetIsJsonCtrlBt()){
                    PayBtText.text = PayJsonData.Instance.GetButtonText(PayType.KuiZengGiftBag, PayData.Instance.GetCost(PayItemType.KuiZheng));
                }else{
				    PayBtText.text = PayData.Instance.GetPayBtName(PayItemType.KuiZheng);
                }
				SpecialPayBtText.text = "购买";
				InitDiscountGift(GamePayGiftData.GamePayGiftType.PayKuiZheng);
			}
			GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.Dialog);

			// The coroutine is started by name so that StopCoroutine("StartCountDown") elsewhere
			// can stop it. With 3 it shows the sprites "3", "2" and "1" two seconds apart.
			CountDown = 3;
			StartCoroutine("StartCountDown");
		}

		// The score box's buttons are disabled before the box appears.
		ScoreBox.Instance.SetButtonDisable ();
		
		this.gameObject.SetActive (true);
		if (QualitySetting.IsHighQuality) 
		{
			// Hide scales the box to zero, so each show grows it back from zero.
			HOTween.To(DiscountGiftBox.transform,0.3f,new TweenParms().Prop("localPosition",showPos));
			HOTween.To(DiscountGiftBox.transform,0.3f,new TweenParms().Prop("localScale",new Vector3(1, 1, 1)).Ease(EaseType.EaseOutBack));
		} else 
		{
			HOTween.To(DiscountGiftBox.transform,0.3f,new TweenParms().Prop("localPosition",showPos));
			HOTween.To(DiscountGiftBox.transform,0.3f,new TweenParms().Prop("localScale",new Vector3(1, 1, 1)));
		}
	}

	IEnumerator StartCountDown()
	{
		while (CountDown > 0) 
		{
			CountDownText.transform.parent.gameObject.SetActive(true);
			// The sprite name is the number itself.
			CountDownText.SetSprite(CountDown.ToString());
			AudioManger.Instance.PlaySound(AudioManger.SoundName.CountDown);
			CountDownText.transform.localScale = new Vector3(2.8f,2.8f,2.8f);
			HOTween.To(CountDownText.transform,0.5f,new TweenParms().Prop("localScale",new Vector3(0.8f,0.8f,0.8f)).Ease(EaseType.EaseInOutBack));
			yield return new WaitForSeconds(2);
			CountDown --;
		}

		CountDownText.transform.parent.gameObject.SetActive(false);

		// When the countdown ends, the game is paused while the box stays open.
		GameData.Instance.IsPause = true;
	}
	public void Hide()
	{
        // A box closed without pressing get either restores the UI event layer (level gift) or
        // tells the score box it has closed (end-level gift).
        if (IsGuanqiaLibao) 
		{
			if(!ClickGetGift)
			{
				GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.UI);
			}
        } else 
		{
            if(!ClickGetGift)
			{
				ScoreBox.Instance.payBoxHide = true;
			}
        }

		// Unpauses on every close, including after the countdown paused the game, and stops a
		// countdown still running so it cannot pause the game after the box has closed.
		StopCoroutine ("StartCountDown");
		CountDownText.transform.parent.gameObject.SetActive(false);
		GameData.Instance.IsPause = false;
		// HideCall runs after this 0.2 second shrink.
		HOTween.To(DiscountGiftBox.transform,0.2f,new TweenParms().Prop("localScale",new Vector3(0, 0, 0)).OnComplete(HideCall));
		
	}

	void HideCall()
	{
		AudioManger.Instance.StopSound(AudioManger.SoundName.FireWorkLoop);
		// Level-gift mode returns the back key to play, with PauseBox as the previous screen.
		// End-level mode clears both.
		if(IsGuanqiaLibao)
		{
			GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Game;
			GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.PauseBox;
		}else
		{
			GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.Null;
			GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
		}
		// Only the gift panel is deactivated; this object stays active.
		DiscountGiftBox.SetActive (false);
	}

	void InitDiscountGift(GamePayGiftData.GamePayGiftType type)
	{
		GiftType = type;

		// The special version shows the get and cancel buttons and hides the close button.
		// Otherwise the close button is shown except for the free variant.
		if (PlatformSetting.isSpecialVersion) 
		{
			CloseBtGObj.SetActive(false);
			NormalGetBtGObj.SetActive(false);
			SpecialGetBtGObj.SetActive(true);
			
			CancelBtGObj.SetActive(true);
		} else 
		{
			if(type==GamePayGiftData.GamePayGiftType.FreeKuiZheng)
			{
				CloseBtGObj.SetActive(false);
			}else
			{
				CloseBtGObj.SetActive(true);
			}
			NormalGetBtGObj.SetActive(true);
			SpecialGetBtGObj.SetActive(false);
			
			CancelBtGObj.SetActive(false);		
			
		}
		
		// The particles and the firework loop play only on high quality, and HideCall stops the
		// loop.
		if (QualitySetting.IsHighQuality) 
		{
			AudioManger.Instance.PlaySound(AudioManger.SoundName.FireWorkLoop);
			DiscountKuiZengPS.gameObject.SetActive(true);
			DiscountKuiZengPS.Play();
		} 
		else 
		{
			DiscountKuiZengPS.gameObject.SetActive(false);
		}
		DiscountGiftBox.SetActive (true);

		float tempScale = PayJsonData.Instance.GetCloseBtScale(PayType.AoteFamily);

		CloseBtSprite.scale = new Vector3 (tempScale , tempScale , tempScale);
		// The hint quotes PayBtText, so the button text has to be set before this call. DelayShow
		// does that in level-gift mode.
		if(GiftType == GamePayGiftData.GamePayGiftType.FreeKuiZheng)
		{
			GiftPriceHintText.text = "\""+PayBtText.text +"\""+ PayData.Instance.GetPayTips (PayItemType.FreeKuiZheng);
		}else if(PayJsonData.Instance.GetHintTextDependOnBt())
        {
			GiftPriceHintText.text = "\"" + PayBtText.text + "\"" + PayJsonData.Instance.GetHintText(PayType.KuiZengGiftBag);
        }
        else{
 			GiftPriceHintText.text = PayJsonData.Instance.GetHintText(PayType.KuiZengGiftBag);           
        }

		SetNormalDiscountGiftItem ();
	}

	/// <summary>
	/// Reads a gift string of entries of the form id=count joined by '|'. For example,
	/// "101=5|102=2" gives ItemCount 2: Item1 shows the icon for 101 with "X5" at (0,110), Item2
	/// shows the icon for 102 with "X2" at (-70,110), and Item3 to Item5 are hidden. There are five
	/// slots and five positions, so the string must hold at most five entries.
	/// </summary>
	private void SetNormalDiscountGiftItem()
	{
		string gifts = GamePayGiftData.Instance.GetGiftStr (GiftType);
		string[] giftNum = gifts.Split ('|');
		ItemCount = giftNum.Length;
		for (int i=1; i<=ItemCount; i++) 
		{
			string[] itemStr= giftNum[i-1].Split('=');
			string itemIcon = AwardData.Instance.GetIcon(int.Parse(itemStr[0]));
			string itemNum = itemStr[1];
			GiftItem.FindChild("Item"+i).gameObject.SetActive(true);
			GiftItem.FindChild("Item"+i).localPosition = ItemPosArr[i-1];
			GiftItem.FindChild("Item"+i).GetComponent<tk2dSprite>().SetSprite(itemIcon);
			GiftItem.FindChild("Item"+i).FindChild("Count").GetComponent<tk2dTextMesh>().text = "X"+itemNum;

			// The same icon and count are copied to the matching child of the effect, but the
			// effect's unused children are not hidden.
			discountGiftEffect.transform.FindChild("Item"+i).GetComponent<tk2dSprite>().SetSprite(itemIcon);
			discountGiftEffect.transform.FindChild("Item"+i).FindChild("Count").GetComponent<tk2dTextMesh>().text = "X" + itemNum;
		}
		for(int i=ItemCount+1;i<=5;i++)
		{
			GiftItem.FindChild("Item"+i).gameObject.SetActive(false);
		}
	}


	private void BuyDisountGift()
	{
		CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.KuiZeng_ClickBuy, new string[]{"用户钻石数",
		                                                                                            PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString()});

		// The free variant skips payment: it runs the success callback directly and then records
		// the level gift state.
		if (GiftType == GamePayGiftData.GamePayGiftType.FreeKuiZheng) 
		{
			BuyDisountGiftCall ("Success");

			PlayerData.Instance.SetGuanqiaLibaoState(true);

			return;
		}
        
		int payid = GamePayGiftData.Instance.GetPayId (GiftType);
		// The game is paused for the payment. If it fails, the game stays paused until Hide clears
		// the pause.
		GameData.Instance.IsPause = true;
		PayBuild.PayBuildPayManage.Instance.Pay (payid, BuyDisountGiftCall);
	}
    private void BuyDisountGiftCall(string result)
    {
        // On any result other than "Success" nothing is granted and the box stays open, so its
        // next close is not one caused by the purchase.
        if (result.CompareTo("Success") != 0)
        {
            Debug.Log("Buy Discount Gift Fail");
            ClickGetGift = false;
            return;
        }
		// On success the game is unpaused before the grant.
		GameData.Instance.IsPause = false;
		
		isGeted = true;

		AudioManger.Instance.PlaySound (AudioManger.SoundName.Magnet);

        // Level-gift mode marks the level's state as 1, which makes DelayShow skip this level
        // later. End-level mode marks the score gift instead.
        if (IsGuanqiaLibao)
        {
			PlayerData.Instance.SetEveryLevelLiBaoState(true);
			PlayerData.Instance.SetLevelKuiZengState(PlayerData.Instance.GetSelectedLevel(),1);
        }else
		{
			PlayerData.Instance.SetEveryLevelScoreLiBaoState(true);
		}

		PlayerData.Instance.SaveData();

		string gifts = GamePayGiftData.Instance.GetGiftStr (GiftType);
		string[] giftNum = gifts.Split ('|');
		// Each entry is parsed in the same id=count format as in SetNormalDiscountGiftItem, and
		// its count is added to the item type mapped from the id.
		for (int i=1; i<=giftNum.Length; i++) 
		{
			string[] itemStr= giftNum[i-1].Split('=');
			int itemNum = int.Parse(itemStr[1]);
			string itemType = AwardData.Instance.GetItemType(int.Parse(itemStr[0]));

			PlayerData.Instance.AddItemNum(itemType,itemNum);
		}

		// The Android back key is turned off before the effect plays.
		GameBackClickManage.Instance.AndroidBackKeyEnable = false;
		discountGiftEffect.ShowDiscountGiftEffect ((int)GiftType ,IsGuanqiaLibao);

		Hide ();
		CollectInfoEvent.SendEventWithCount (CollectInfoEvent.EventType.Purchase_light_, ((int)GiftType-2).ToString(), new string[]{
			"用户钻石数.",PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString()
		});
    }
	public void BackOnClick()
    {
		CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.KuiZeng_Close, new string[]{"用户钻石数",
			PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString()});

		// In level-gift mode on levels 1 and 2, if nothing has been granted yet, back runs the
		// purchase path instead of closing. Level 2 has the free variant, so there it grants the
		// gift.
		StopCoroutine ("StartCountDown");
        if (IsGuanqiaLibao)
        {
            if (PlayerData.Instance.GetSelectedLevel() == 1 || PlayerData.Instance.GetSelectedLevel() == 2)
            {
				if(!isGeted)
				{
	                BuyDisountGift();
	                return;
				}
            }
        }
		ScoreBox.Instance.payBoxHide = true;
        Hide();
    }
	/// <summary>
	/// In level-gift mode on levels 1 and 2, close always runs the purchase path, whatever isGeted
	/// holds. In every other case it closes the box, and in level-gift mode it also resumes the
	/// game. Hide stops the countdown.
	/// </summary>
	void CloseBtOnClick()
	{
		CollectInfoEvent.SendEvent (CollectInfoEvent.EventType.KuiZeng_Close, new string[]{"用户钻石数",
			PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString()});

        if (IsGuanqiaLibao)
        {
            if (PlayerData.Instance.GetSelectedLevel() == 1 || PlayerData.Instance.GetSelectedLevel() == 2)
            {
                BuyDisountGift();
                return;
            }
        }
        			
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);

		ScoreBox.Instance.payBoxHide = true;
		
		Hide();
        if (IsGuanqiaLibao)
        {
            GameResumeBox.Instance.ResumeGame();
        }
	}
	/// <summary>
	/// Sets ClickGetGift before buying, so the Hide that runs after success skips its handling for
	/// a box closed without buying. This path also stops the countdown at once.
	/// </summary>
	void GetDiscountGfitOnClick()
	{
		AudioManger.Instance.PlaySound (AudioManger.SoundName.CashMachine);
		
		ClickGetGift = true;
		StopCoroutine ("StartCountDown");
		BuyDisountGift ();
	}

	/// <summary>
	/// Same as GetDiscountGfitOnClick, except that the countdown keeps running until Hide stops it.
	/// </summary>
	void GetBtOnClick()
	{
		AudioManger.Instance.PlaySound (AudioManger.SoundName.CashMachine);

		ClickGetGift = true;
		BuyDisountGift ();
	}

	/// <summary>
	/// Closes without buying, hides the black background, and resumes play in level-gift mode.
	/// </summary>
	void QuitBtOnClick()
	{
		ScoreBox.Instance.payBoxHide = true;
		
		Hide ();
		BlackBGControl.Instance.HideBlackBG (0.15f, null);
        if (IsGuanqiaLibao)
        {
            GameResumeBox.Instance.ResumeGame();
        }
	}
	void HideQuitSureBox()
	{
	}
}
