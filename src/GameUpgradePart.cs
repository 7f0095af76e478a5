/*
 * Shows the upgrade panel for one model: current and next level, coin bonus, HP bars and the cost
 * of the next step. Data for the next level is read with modelId + 1, and the full-level jump
 * rebuilds the id as (modelId / 100) * 100 + maxLevel, so consecutive levels use consecutive ids
 * within a block of 100. Init rebuilds the whole panel and runs again after every upgrade. Paying
 * with coins or jewels goes through UpgradeOnClick then UpgradeModel. The one-key path opens a
 * confirm box, calls the pay manager and, on "Success", jumps to maxLevel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween;
using PayBuild;

public class GameUpgradePart : MonoBehaviour
{
    [HideInInspector]
    public static GameUpgradePart Instance;

    public GameModelBox modelBox;

    public tk2dSprite upgradeText;
    public BoxCollider upgradeBtn;
    public EasyFontTextMesh upgradeTips;
    public EasyFontTextMesh origTitle;
    public EasyFontTextMesh upgradeTitle;
    public EasyFontTextMesh OrAdditionText;
    public EasyFontTextMesh UpAdditionText;

    public GameObject upgradeFullLevel;
    
    public GameObject ManjiObj;//满级的物体

    public GameObject upgradeUpgradeGObj;
    public GameObject upgradeAttribute;
    public tk2dSprite upgradeTypeSprite;
    public tk2dSprite moneySprite;
    public tk2dTextMesh upgradeCountText;

    public EasyFontTextMesh FullLevelPersentText;//满级百分比

    public GameOneKeyFullLevelBox gameOneKeyFullLevelBox;

    public Transform hpOrigFront;
    public Transform hpUpgradeFront;

    private int modelId;
    private int level;
    private int maxLevel;
    private int upgradeCount;
    private string upgradeType;

    private int ManJiPercent;//满级的百分比的数字

    [HideInInspector]
    public tk2dSprite manjiSpr;

    /// <summary>
    /// Can be called repeatedly; each call overwrites the cached id, level and cost and resets
    /// every widget, so the panel always matches the id passed in.
    /// </summary>
    public void Init(int id)
    {
        Instance = this;
        gameOneKeyFullLevelBox.Init();

        modelId = id;
        level = IDTool.GetLevel(modelId);
        ManJiPercent = PlayerData.Instance.GetManJiPercent(IDTool.GetModelKind(modelId));
        maxLevel = ModelData.Instance.GetMaxLevel(modelId);

        if (level != maxLevel)
        {
            origTitle.text = "LV." + level;
            upgradeTitle.text = "LV." + (level + 1);
            OrAdditionText.text = ModelData.Instance.GetCoinAddPercent(modelId) * 100 + "%";
            UpAdditionText.text = ModelData.Instance.GetCoinAddPercent(modelId + 1) * 100 + "%";
            upgradeType = ModelData.Instance.GetUpgradeType(modelId + 1);
            upgradeCount = ModelData.Instance.GetUpgradeCount(modelId + 1);

            // Shows the number of levels left, for example level 3 of max 10 shows 7.
            upgradeTips.text = (maxLevel - level).ToString();
            upgradeTips.gameObject.SetActive(true);
            upgradeBtn.enabled = true;

            //附魔升级后的坐标按钮
            if(PayJsonData.Instance.GetIsActivedState(PayType.OneKeyToFullLevel))
            {
                // With one-key full level active, the upgrade button moves left to -115 so the
                // full-level button fits beside it; otherwise it sits centered at x 0.
                upgradeUpgradeGObj.transform.localPosition = new Vector3(-115,-80,0);
                upgradeFullLevel.SetActive(true);
            }
            else
            {
                upgradeUpgradeGObj.transform.localPosition = new Vector3(0, -80, 0);
                upgradeFullLevel.SetActive(false);
            }
            upgradeUpgradeGObj.SetActive(true);

            upgradeAttribute.SetActive(true);
           
            ManjiObj.SetActive(false);

            //满级的百分比
            FullLevelPersentText.text = ManJiPercent +"% 小伙伴已满级";

            // The current HP bar is drawn without highlight; the next-level bar gets both HP
            // values so its last segment flashes when HP rises.
            SetStep(hpOrigFront, IDTool.GetHPStep(ModelData.Instance.GetHP(modelId)));
            SetStep(hpUpgradeFront, IDTool.GetHPStep(ModelData.Instance.GetHP(modelId + 1)), ModelData.Instance.GetHP(modelId), ModelData.Instance.GetHP(modelId + 1));

            // Coin and Jewel show a currency icon with the count; any other type hides the count
            // icon and shows the sprite ModelData gives for the next level.
            if (upgradeType.CompareTo("Coin") == 0)
            {
                upgradeTypeSprite.SetSprite("golden");
                upgradeTypeSprite.gameObject.SetActive(true);
                moneySprite.gameObject.SetActive(false);
                upgradeCountText.text = upgradeCount.ToString();
            }
            else if (upgradeType.CompareTo("Jewel") == 0)
            {
                upgradeTypeSprite.SetSprite("jewel");
                upgradeTypeSprite.gameObject.SetActive(true);
                moneySprite.gameObject.SetActive(false);
                upgradeCountText.text = upgradeCount.ToString();
            }
            else
            {
                upgradeTypeSprite.gameObject.SetActive(false);
                moneySprite.gameObject.SetActive(true);
                moneySprite.SetSprite(ModelData.Instance.GetUpgradeTypeSprite(modelId + 1));
            }
        }
        else
        {
            // Max level: only the full-level badge stays visible and the upgrade button collider
            // is disabled so it cannot be clicked.
            ManjiObj.transform.localPosition = new Vector3(0,-230,0);
            ManjiObj.SetActive(true);

            //满级动画
            if (this.gameObject.activeInHierarchy)
            {
                // Unity cannot start a coroutine on an inactive object, so the pop animation is
                // skipped when the panel is hidden.
                this.StartCoroutine("ManjiEffect");
            }

            upgradeTips.gameObject.SetActive(false);
            upgradeBtn.enabled = false;
            upgradeUpgradeGObj.SetActive(false);
            upgradeFullLevel.SetActive(false);
            upgradeAttribute.SetActive(false);
            upgradeTypeSprite.gameObject.SetActive(false);
            moneySprite.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Pops the full-level badge to 1.6 scale in 0.1 s, holds 0.6 s, then settles back to 1 over
    /// 0.4 s.
    /// </summary>
    IEnumerator ManjiEffect()
    {
        manjiSpr = ManjiObj.transform.GetComponent<tk2dSprite>();

        HOTween.To(manjiSpr, 0.1f, new TweenParms().Prop("scale", new Vector3(1.6f,1.6f,1.6f))
                      .Ease(EaseType.EaseOutBack));

        yield return new WaitForSeconds(0.6f);

        HOTween.To(manjiSpr, 0.4f, new TweenParms().Prop("scale", new Vector3(1f,1f,1f))
                      .Ease(EaseType.EaseOutBack));
    }

    /// <summary>
    /// num is the number of segments to show: children 0 to num-2 are enabled in the loop and child
    /// num-1 after it, so num must be between 1 and childCount. Example num 4 shows children 0 to 3
    /// and hides the rest.
    /// </summary>
    private void SetStep(Transform frontParent, int num, float beforeUpdate = 0, float afterUpdate = 0)
    {
        /*属性发生变化的时候获得的坐标的偏移位置不一样*/
        for (int i = 0; i < frontParent.childCount; i++)
        {
            //去除隐藏之前会变化的属性
            frontParent.GetChild(i).localPosition = new Vector3(frontParent.GetChild(i).localPosition.x, 0, 0);
            // Each child first loses the offset and FlashEffect left from a previous call, and its
            // color returns to opaque white.
            frontParent.GetChild(i).gameObject.SetActive(i < num - 1);

            if (frontParent.GetChild(i).GetComponent<FlashEffect>())
            {
                Destroy(frontParent.GetChild(i).GetComponent<FlashEffect>());
                frontParent.GetChild(i).GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
            }
        }

        // Only a strict increase highlights the last segment, shifting it down by 1 and adding
        // FlashEffect; equal or zero values leave it plain.
        if (afterUpdate - beforeUpdate > 0)
        {
            frontParent.GetChild(num - 1).localPosition = new Vector3(frontParent.GetChild(num - 1).localPosition.x, -1, 0);
            frontParent.GetChild(num - 1).gameObject.AddComponent<FlashEffect>();
        }

        frontParent.GetChild(num - 1).gameObject.SetActive(true);
    }

    /// <summary>
    /// 奥特曼直接一键升满级
    /// </summary>
    public void UpgradeToFullLevel()
    {
        // Keeps the hundreds block and replaces the level, for example id 305 with maxLevel 10
        // becomes 310.
        modelId = (modelId / 100)*100 + maxLevel;
        GameData.Instance.selectedModelId = modelId;

        // Player state is saved before Init so the rebuilt panel shows the max-level layout.
        PlayerData.Instance.UpdateModelState(modelId);

        Init(modelId);
    }

    #region 按钮事件

    private void UpgradeOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        // A shortfall opens the gift box for that currency and returns without deducting or
        // upgrading. Any other type, including "Money", deducts nothing and continues to the
        // upgrade.
        if (upgradeType.CompareTo("Coin") == 0)
        {
            if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Coin))
            {
                GameGiftBox.Instance.Show(PlayerData.ItemType.Coin, false);
                return;
            }

            PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Coin, upgradeCount);
        }
        else if (upgradeType.CompareTo("Jewel") == 0)
        {
            if (upgradeCount > PlayerData.Instance.GetItemNum(PlayerData.ItemType.Jewel))
            {
                GameGiftBox.Instance.Show(PlayerData.ItemType.Jewel, false);
                return;
            }

            PlayerData.Instance.ReduceItemNum(PlayerData.ItemType.Jewel, upgradeCount);
        }
        else if (upgradeType.CompareTo("Money") == 0)
        {
            Debug.Log("要钱升级啊、、、");
        }

        CollectInfoEvent.Instance.buy("shengji", 1, upgradeCount);

        UpgradeModel();
    }

    public void UpgradeModel()
    {
        // Moving one level means adding 1 to the id; Init then reads the new level's data, and the
        // model box and player state are updated with the same id.
        modelId++;
        GameData.Instance.selectedModelId = modelId;

        Init(modelId);
        modelBox.UpgradeModel(modelId);
        PlayerData.Instance.UpdateModelState(modelId);
        CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.Upgrade_aoteman, new string[] { "升级奥特曼情况", ModelData.Instance.GetName(modelId) + "_" + modelId });
    }

    /// <summary>
    /// 界面上的一键满级
    /// </summary>
    private void UpgradeToFullLevelOnClick()
    {
        AudioManger.Instance.PlaySound(AudioManger.SoundName.ButtonClick);
        gameOneKeyFullLevelBox.ShowSecondSure(modelId);
    }

    private void SecondSureOnClick()
    {
        // The result string is delivered to UpgradeToFullLevelCallBack.
        PayBuild.PayBuildPayManage.Instance.Pay(8, UpgradeToFullLevelCallBack);
    }

    private void SecondSureCloseOnClick()
    {
        gameOneKeyFullLevelBox.HideSecondSure();
    }

    private void UpgradeToFullLevelCallBack(string result)
    {
        // Only an exact "Success" counts; any other result just logs and leaves the confirm box
        // open.
        if (result.CompareTo("Success") == 0)
        {
            //付费成功后跳转
            gameOneKeyFullLevelBox.HideSecondSure();
            UpgradeToFullLevel();
            // Sent after the upgrade, so it reports the maxed id and name.
            CollectInfoEvent.SendEvent(CollectInfoEvent.EventType.OneKeyFullLevel_aoteman,
                new string[] {"奥特曼一键满级情况", ModelData.Instance.GetName(modelId) + "_" + modelId});

        }
        else
        {
            Debug.Log("支付失败");
        }
    }
    #endregion
}
