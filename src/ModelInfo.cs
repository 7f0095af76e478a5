/*
 * Fills a model's detail panel from ModelData and handles its bottom button, which either unlocks
 * (summons) the model or opens the upgrade part. Init first derives which data row to show, then
 * puts the button into one of three states (locked, upgradeable, max level) and may switch the
 * model's voice from the previously played one. UpgradeOnClick relies on the level, upgradeType
 * and upgradeCount that Init stored, so Init must run before any click. The two purchase callbacks
 * add fixed amounts of currency when the result is "Success".
 */
using UnityEngine;

public class ModelInfo : MonoBehaviour
{

    public int modelId = 0, modelShowId = 0;
    /// <summary>
    /// level comes from IDTool.GetLevel(modelId); maxLevel is read from the row of the shown id.
    /// </summary>
    private int level = 0, maxLevel = 0;
    public ModelBox modelBox;

    public EasyFontTextMesh nameText;
    public EasyFontTextMesh LVText;
    public EasyFontTextMesh skillText;
    public EasyFontTextMesh skillPercent;

    public EasyFontTextMesh upgradeTips;
    public EasyFontTextMesh upgradeText;
    public BoxCollider upgradeBtn;
    public UpgradePart upgradePart;

    public tk2dSprite upgradeTypeSprite;
    public tk2dTextMesh upgradeCountText;
    /// <summary>
    /// upgradeCount and upgradeType hold the cost of the next action. At level 0 this is the unlock
    /// cost; otherwise it is the next level's cost.
    /// </summary>
    private int upgradeCount;
    private string upgradeType;

    public GameObject UpgradeBtObj;
    public GameObject ManjiObj;

    /// <summary>
    /// The shown id whose voice last played. Init only updates it when it runs to its end, so the
    /// early returns leave the older id in place.
    /// </summary>
    public int preModelShowId = 101;

    public EasyFontTextMesh CoinAddText;

    public Transform hpFront;

    public void Init(int Id,bool playSound = true)
    {
        modelId = Id;
        level = IDTool.GetLevel(modelId);

        // A locked model shows the next row's data. For example, a level-0 modelId of 100 displays
        // the row stored under 101.
        if (level == 0)
        {
            modelShowId = modelId + 1;
        }
        else
        {
            modelShowId = modelId;
        }

        upgradeType = ModelData.Instance.GetUpgradeType(modelShowId);
        upgradeCount = ModelData.Instance.GetUpgradeCount(modelShowId);

        nameText.text = ModelData.Instance.GetName(modelShowId);
        LVText.text = "LV." + ModelData.Instance.GetLevel(modelShowId);

        // The percent is stored as a fraction and scaled for display, so 0.5 is shown as "金币
        // +50%".
        CoinAddText.text = "金币 +" + ModelData.Instance.GetCoinAddPercent(modelShowId) * 100 + "%";

        skillText.text = ModelData.Instance.GetSkill(modelShowId);

        float skillAddProportion = ModelData.Instance.GetSkillProportion(modelShowId);

        // A zero proportion hides the label. Otherwise the value is truncated after scaling, so
        // 0.125 becomes 12.5 and is shown as "+12%".
        if (skillAddProportion != 0.0f)
        {
            skillAddProportion *= 100;

            skillPercent.gameObject.SetActive(true);
            skillPercent.text = "+" + ((int)skillAddProportion) + "%";
        }
        else
        {
            skillPercent.gameObject.SetActive(false);
        }

        maxLevel = ModelData.Instance.GetMaxLevel(modelShowId);

        SetStep(hpFront, IDTool.GetHPStep(ModelData.Instance.GetHP(modelShowId)));

        if (level == 0)
        {
            UpgradeBtObj.SetActive(true);
            ManjiObj.SetActive(false);

            upgradeText.text = "召唤";
            upgradeTips.gameObject.SetActive(false);
            upgradeBtn.enabled = true;
            upgradeTypeSprite.gameObject.SetActive(true);
            upgradeCountText.text = upgradeCount.ToString();

            // "Money" hides the currency icon. Any other unmatched type leaves the sprite as it
            // was last set.
            if (upgradeType.CompareTo("Coin") == 0)
            {
                upgradeTypeSprite.SetSprite("golden");
            }
            else if (upgradeType.CompareTo("Jewel") == 0)
            {
                upgradeTypeSprite.SetSprite("jewel");
            }else if(upgradeType.CompareTo("Money") == 0)
            {
                upgradeTypeSprite.gameObject.SetActive(false);
            }
        }
        else if (level != maxLevel)
        {
            // The upgrade cost comes from the next row, modelShowId + 1, and replaces the values
            // read above.
            upgradeType = ModelData.Instance.GetUpgradeType(modelShowId  + 1);
            upgradeCount = ModelData.Instance.GetUpgradeCount(modelShowId + 1);

            upgradeTypeSprite.gameObject.SetActive(true);

            if (upgradeType.CompareTo("Coin") == 0)
            {
                upgradeTypeSprite.SetSprite("golden");
            }
            else if (upgradeType.CompareTo("Jewel") == 0)
            {
                upgradeTypeSprite.SetSprite("jewel");
            }

            upgradeCountText.text = upgradeCount.ToString();

            UpgradeBtObj.SetActive(true);
            ManjiObj.SetActive(false);

            upgradeText.text = "升级";

            // Shows how many levels remain. For example, level 3 of a maximum of 5 shows "2".
            upgradeTips.text = (maxLevel - level).ToString();
            upgradeTips.gameObject.SetActive(true);

            upgradeBtn.enabled = true;
        }
        else //满级
        {
            // Max level hides the cost button and disables the collider, so UpgradeOnClick cannot
            // be triggered.
            UpgradeBtObj.SetActive(false);
            ManjiObj.SetActive(true);

            upgradeText.text = "满级";

            upgradeTips.gameObject.SetActive(false);

            upgradeBtn.enabled = false;
        }

        // The voice plays only when the model box is the current box and the AoteJiaZhu mode is
        // off.
        if (UIController.Instance.curBoxType != UIBoxType.ModelBox)
            return;

        if (AoteJiaZhuBoxControl.Instance.isAoteJiaZhu)
        {
            return;
        }

        if (playSound)
        {
            AudioManger.Instance.StopSoundByName(ModelData.Instance.GetAudioName(preModelShowId));
            AudioManger.Instance.PlaySoundByName(ModelData.Instance.GetAudioName(modelShowId));
        }

        preModelShowId = modelShowId;
    }

    /// <summary>
    /// Activates the children whose index is below num. With 5 children and num 3, children 0 to 2
    /// are shown and 3 to 4 are hidden.
    /// </summary>
    private void SetStep(Transform frontParent, int num)
    {
        for (int i = 0; i < frontParent.childCount; i++)
        {
            frontParent.GetChild(i).gameObject.SetActive(i < num);
        }
    }


    /// <summary>
    /// 对应底部按钮的点击事件
    /// ①升级
    /// ②召唤（解锁）
    /// </summary>
    void UpgradeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        
        // Only the level-0 path charges currency. A "Money" type, or any other unmatched type,
        // charges nothing here and goes straight on to unlock.
        if (level == 0)
        {
            if (upgradeType.CompareTo("Coin") == 0)
            {
                // If the player cannot afford it, a gift box for that currency opens and the
                // method returns before anything changes.
                if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin))
                {
                    GiftBox.Instance.Show(PlayerData.ItemType.Coin, false);
                    return;
                }
                else
                {
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
                    PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Coin,upgradeCount);
                }
            }
            else if (upgradeType.CompareTo("Jewel") == 0 )
            {
                if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel))
                {
                    GiftBox.Instance.Show(PlayerData.ItemType.Jewel, false);
                    return;
                }
                else
                {
                    AudioManger.Instance.PlaySound(AudioManger.SoundName.CashMachine);
                    PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Jewel, upgradeCount);
                }
            }

            // The incremented id is what gets unlocked. This object's level and display are not
            // refreshed here.
            modelId++;

            PlayerData.Instance.UpdateModelState(modelId);

            // Integer division applies, so 23 rows give 4. The aoteJiazhu object is shown only
            // when that quotient exceeds the model-state count and the AoteFamily purchase is
            // active.
            if(((ModelData.Instance.GetDataRow() / 5) > PlayerData.Instance.GetModelState().Length)
                 && PayJsonData.Instance.GetIsActivedState(PayType.AoteFamily))
            {
                ModelBox.Instance.aoteJiazhu.gameObject.SetActive(true);
            }
            else
            {
                ModelBox.Instance.aoteJiazhu.gameObject.SetActive(false);
            }

            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Upgrade_aoteman, new string[] { 
                "召唤奥特曼情况",ModelData.Instance.GetName(modelId) + "_" + modelId } );
        }
        else
        {
            // An unlocked model hands its id to upgradePart before the box switches to that view.
            upgradePart.Init(modelId);
            modelBox.ChangeToUpgradePart();
        }
    }

    /// <summary>
    /// A result equal to "Success" grants 200 jewels; any other result only logs.
    /// </summary>
    private void BuyJewelCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            PlayerData.Instance.AddItemNum(PlayerData.ItemType.Jewel, 200);
        }
        else
        {
            Debug.Log("支付失败");
        }
    }

    /// <summary>
    /// Same as the jewel callback, but a "Success" result grants 10000 coins.
    /// </summary>
    private void BuyCoinCallBack(string result)
    {
        if (result.CompareTo("Success") == 0)
        {
            PlayerData.Instance.AddItemNum(PlayerData.ItemType.Coin, 10000);
        }
        else
        {
            Debug.Log("支付失败");
        }
    }
}
