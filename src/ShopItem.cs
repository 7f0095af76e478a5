/*
 * Drives one row of the in-game shop. Setup calls store the row's buy type and gift type, and the
 * text, icon and count calls then read them to decide which of the four count panels to show and
 * how to fill it. A click plays a sound and pays at once or opens the shared SureBox confirmation,
 * depending on a PayJsonData flag. The payment callback grants the purchase to PlayerData only on
 * an exact "Success" result, in two steps: first the bought amount by buy type, then the bonus by
 * gift type.
 */
using UnityEngine;
using System.Collections.Generic;
using PayBuild;

public class ShopItem : MonoBehaviour {
    public GameObject DiscountGO;
    public EasyFontTextMesh DiscountText;//折扣
    public EasyFontTextMesh PowerText;   //体力
    public EasyFontTextMesh BuyButtonText;
    public tk2dSprite IconSprite; //Icon图片
    public GameObject DoubleCoin;
    public GameObject CoinGiftCount;
    public GameObject JewelGiftCount;
    public GameObject JewelCount;

    [HideInInspector]
    public  int ItemId;
    /// <summary>
    /// SetNumberText sets buyCount and giftCount only for Coin and Jewel rows, so on any other row
    /// they stay 0 when PayCallBack grants them.
    /// </summary>
    int buyCount;
    int giftCount;
    int cost;
    /// <summary>
    /// Selects the payment entry sent to PayBuildPayManage.Pay; it stays 0 until SetPayCodeIndex is
    /// called.
    /// </summary>
    int payCodeIndex;
    ShopItemType buyType;
    ShopItemType giftType;

    public SureBox SureBoxScr;
    static Dictionary<string, int> ItemIdDictionary = new Dictionary<string, int>()
    {
        {"DoubleCoin",0},
        {"Gold6" ,1},
        {"Jewel12",2},
        {"Call2",3},
        {"Gold30",4},
        {"Gold98",5},
        {"Jewel25",6},
        {"Jewel88",7},
        {"Jewel188",8},
        {"Jewel288",9},
        {"Jewel488",10},
        {"Gold3" ,11},
        {"AddStrength",12},
    };

    static Dictionary<string, int> ItemTypeDictionary = new Dictionary<string, int>()
    {
        {"Null",0}, //无
        {"Coin",1}, //金币
        {"Jewel",2}, //钻石
        {"Power",3}, //体力
        {"DoubleCoin",4}, //金币翻倍
    };
    
    /// <summary>
    /// This reads giftType, so SetGiftType must run first or a Power gift shows in the discount
    /// label instead of the power label.
    /// </summary>
    public void SetDiscountText( string text )
    {
        // A text of exactly "0" means no discount, so the whole badge is hidden and neither label
        // is touched.
        if ( text.CompareTo("0") == 0)
        {
            DiscountGO.SetActive( false );
        }
        else
        {
            DiscountGO.SetActive(true);
            if (giftType == ShopItemType.Power)
            {
                DiscountText.gameObject.SetActive(false);
                PowerText.gameObject.SetActive(true);
                PowerText.text = text;
            }
            else
            {
                PowerText.gameObject.SetActive(false);
                DiscountText.gameObject.SetActive(true);
                DiscountText.text = text;
            }
        }
    }

    public void SetBuyButtonText( int cost)
    {
        if (buyType == ShopItemType.DoubleCoin )
        {
            // A row already permanently activated shows the activated label and returns early, so
            // the passed cost is not stored.
            if ( PlayerData.Instance.GetForeverMultipleCoin() == 1 ) //永久激活
            {
                BuyButtonText.text = "已激活";
                return;
            }
        }
        this.cost = cost;
        BuyButtonText.text = cost + "元";
    }
    
    public void SetIconSprite( string name )
    {
        // Only the DoubleCoin icon is drawn at 1.2 scale; every other type resets to unit scale,
        // so a reused row does not keep an old scale.
        if ( buyType == ShopItemType.DoubleCoin )
        {
            IconSprite.scale = new Vector3(1.2f, 1.2f, 1.2f);
        }
        else
        {
            IconSprite.scale = Vector3.one;
        }
        IconSprite.SetSprite( name );
    }

    /// <summary>
    /// This branches on buyType, so SetBuyType must run first. For Null or Power no case matches
    /// and no panel is changed. int.Parse throws FormatException if a Coin or Jewel count is not
    /// numeric.
    /// </summary>
    public void SetNumberText( string buyCount, string giftCount, string buyIconName , string giftIconName)
    {
        switch (buyType)
        {
            case ShopItemType.DoubleCoin:
                DoubleCoin.GetComponent<EasyFontTextMesh>().text = buyCount;
                DoubleCoin.SetActive(true);
                JewelCount.SetActive(false);
                JewelGiftCount.SetActive(false);
                CoinGiftCount.SetActive(false);
                break;
            case ShopItemType.Coin:
                this.buyCount = int.Parse(buyCount);
                this.giftCount = int.Parse(giftCount);
                CoinGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
                CoinGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+" + giftCount;
                CoinGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
                CoinGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>().SetSprite(giftIconName);
                DoubleCoin.SetActive(false);
                JewelCount.SetActive(false);
                JewelGiftCount.SetActive(false);
                CoinGiftCount.SetActive(true);
                break;
            case ShopItemType.Jewel:
                this.buyCount = int.Parse(buyCount);
                this.giftCount = int.Parse(giftCount);
                // A Jewel item with no gift uses the simpler JewelCount panel. Any gift type uses
                // JewelGiftCount, which has a second count and icon.
                if ( giftType == ShopItemType.Null)
                {
                    JewelCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
                    JewelCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
                    DoubleCoin.SetActive(false);
                    JewelCount.SetActive(true);
                    JewelGiftCount.SetActive(false);
                    CoinGiftCount.SetActive(false);
                }
                else
                {
                    JewelGiftCount.transform.FindChild("BuyCountText").GetComponent<EasyFontTextMesh>().text = buyCount;
                    JewelGiftCount.transform.FindChild("GiftCountText").GetComponent<EasyFontTextMesh>().text = "+"+ giftCount;
                    JewelGiftCount.transform.FindChild("BuyIconSprite").GetComponent<tk2dSprite>().SetSprite(buyIconName);
                    tk2dSprite spr = JewelGiftCount.transform.FindChild("GiftIconSprite").GetComponent<tk2dSprite>();
                    spr.SetSprite(giftIconName);
                    // The power gift icon is drawn at 0.6 scale and every other gift icon at 0.4.
                    if ( giftIconName.CompareTo("power") == 0)
                    {
                        spr.scale = new Vector3(0.6f, 0.6f, 0.6f);
                    }
                    else
                    {
                        spr.scale = new Vector3(0.4f, 0.4f, 0.4f);
                    }
                    DoubleCoin.SetActive(false);
                    JewelCount.SetActive(false);
                    JewelGiftCount.SetActive(true);
                    CoinGiftCount.SetActive(false);
                }
                
                break;
        }
    }


    /// <summary>
    /// An unrecognized string leaves buyType unchanged, and "Power" is not accepted as a buy type.
    /// </summary>
    public void SetBuyType( string typeStr)
    {
        switch ( typeStr)
        {
            case "Null":
                buyType = ShopItemType.Null; 
            break;
            case "DoubleCoin":
                buyType = ShopItemType.DoubleCoin; 
            break;
            case "Coin":
                buyType = ShopItemType.Coin;
            break;
            case "Jewel":
                buyType = ShopItemType.Jewel;
            break;
        }
    }
    /// <summary>
    /// "DoubleCoin" is not accepted as a gift type, and any unknown string keeps the previous
    /// giftType.
    /// </summary>
    public void SetGiftType(string typeStr)
    {
        switch (typeStr)
        {
            case "Null":
                giftType = ShopItemType.Null;
                break;
            case "Power":
                giftType = ShopItemType.Power;
                break;
            case "Coin":
                giftType = ShopItemType.Coin;
                break;
            case "Jewel":
                giftType = ShopItemType.Jewel;
                break;
        }
    }

    public void SetPayCodeIndex( int index )
    {
        payCodeIndex = index;
    }
    /// <summary>
    /// A click on an already active DoubleCoin row still plays the sound but then returns without
    /// any payment.
    /// </summary>
    private void BuyOnClick()
    {
        AudioManger.Instance.PlaySound( AudioManger.SoundName.CashMachine );
        if ( buyType == ShopItemType.DoubleCoin)
        {
            if (PlayerData.Instance.GetForeverMultipleCoin() == 1)
            {
                return;
            }
        }

        // When shop payment is not in the activated state, the confirmation box is skipped and
        // payment starts at once.
        if (!PayJsonData.Instance.GetIsActivedState(PayType.Shop))
        {
            SureBuyOnClick();
            return;
        }
        SureBoxScr.Show(ItemId, transform.localPosition, buyType);
    }
     private void SureBuyOnClick()
     {
         Debug.Log(string.Empty + payCodeIndex);
         AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
         // PayCallBack runs with the payment result string.
         PayBuildPayManage.Instance.Pay(payCodeIndex, PayCallBack);
     }

    private void PayCallBack( string result)
    {
        // Any result other than the exact string "Success" grants nothing and only logs.
        if (result.CompareTo("Success") == 0)
        {
            // Hide runs even if the payment came through the direct path and the box was never
            // shown.
            SureBoxScr.Hide();
            // Example: a Coin row with buyCount 30 and giftCount 5 adds 30 coins here and reports
            // a count of "35". The giftType switch below then adds the 5.
            switch (buyType)
            {
                case ShopItemType.DoubleCoin:
                    PlayerData.Instance.SetForeverMultipleCoin();
                    CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Purchase_DoubleCoin_forever,
                                               "用户钻石数",
                                               PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString());
                    Debug.Log(CollectInfoEvent.EventType.Purchase_DoubleCoin_forever + "用户钻石数" + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString());
                    BuyButtonText.text = "已激活";
                    break;
                case ShopItemType.Coin:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, buyCount);
                    CollectInfoEvent.SendEventWithCount(CollectInfoEvent.EventType.Purchase_Gold_, (buyCount + giftCount).ToString(),
                                                        "用户钻石数", PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString());
                    Debug.Log(CollectInfoEvent.EventType.Purchase_Gold_ + (buyCount + giftCount).ToString() +
                                                        "用户钻石数" + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString());
                    break;
                case ShopItemType.Jewel:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, buyCount);
                    CollectInfoEvent.SendEventWithCount(CollectInfoEvent.EventType.Purchase_Jewel_, (buyCount + giftCount).ToString(),
                                                        "用户钻石数",PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString());
                    Debug.Log(CollectInfoEvent.EventType.Purchase_Jewel_ + (buyCount + giftCount).ToString() +
                                                        "用户钻石数" + PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel).ToString());
                    break;
            }

            // The bonus is granted separately from the bought amount, so a Jewel row with a Power
            // gift adds jewels and then strength.
            switch (giftType)
            {
                case ShopItemType.Null:
                    break;
                case ShopItemType.Coin:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, giftCount);
                    break;
                case ShopItemType.Jewel:
                    PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, giftCount);
                    break;
                case ShopItemType.Power:
                    PlayerData.Instance.AddStrength(giftCount);
                    break;
            }
        }
        else
        {
            Debug.Log("Fail");
        }
    }
}
