using UnityEngine;

/// <summary>
/// The menu's start and its window keeper: Inits the boxes, shows one by UIBoxType and keeps it
/// as curBoxType, and sends the back key to the current box, or opens the quit box at the root.
/// </summary>
public class UIController : MonoBehaviour
{
    public static UIController Instance;

    public ShopBox shopBox;
    public ModelBox modelBox;
    public LevelInfoBoxControl levelInfoBox;
    public QuitGameBoxControl quitGameBox;
    public OneKeyFullLevelBox oneKeyFullLevelBox;
    public GameShopBox gameShopBox;
    public GiftBox giftBox;

    [HideInInspector]
    public UIBoxType curBoxType = UIBoxType.Null;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        gameShopBox.Init();
        giftBox.Init();
        oneKeyFullLevelBox.Init();
        shopBox.Init();
        modelBox.Init();
        levelInfoBox.Init();
        quitGameBox.Init();
    }

    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        if (curBoxType == UIBoxType.Null)
        {
            Show(UIBoxType.QuitGameBox);
        }
        else if (curBoxType == UIBoxType.OneKeyFullLevelBox)
        {
            oneKeyFullLevelBox.HideSecondSure();
        }
        else
        {
            GetBox(curBoxType).Back();
        }
    }

    public void Show(UIBoxType type)
    {
        if (type == UIBoxType.ShopBox)
        {
            gameShopBox.SetBackType(curBoxType);
        }
        curBoxType = type;
        GetBox(type).Show();
    }

    /// <summary>
    /// Called by a box as it hides: the menu goes back to its root.
    /// </summary>
    public void Hide(UIBoxType type)
    {
        if (curBoxType == type)
        {
            curBoxType = UIBoxType.Null;
        }
    }

    private UIBoxBase GetBox(UIBoxType type)
    {
        switch (type)
        {
            case UIBoxType.ShopBox:
                return shopBox;
            case UIBoxType.ModelBox:
                return modelBox;
            case UIBoxType.LevelInfoBox:
                return levelInfoBox;
            default:
                return quitGameBox;
        }
    }
}
