/*
 * Builds and shows the upgrade shop's three tabbed lists: ingredients, drinks and tools. Start
 * spawns one UpgradeItem row per content entry, working out its cost and prices from base values
 * and the saved upgrade level, then selects the ingredients tab. ChangeTabs swaps tab sprites,
 * shows one tab and has that tab's rows refresh their content. Entering the shop scene resets to
 * the ingredients tab, and each upgrade event is forwarded to analytics. Handlers are attached in
 * OnEnable and removed in OnDisable, so they fire only while the shop is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;


public class UIShop : MonoBehaviour {

    public static UIShop Instance;

    public GameObject _ingredientsTab;
    public GameObject _drinksTab;
    public GameObject _toolsTab;
    
    public Transform _ingredientsContainer;
    public Transform _drinksContainer;
    public Transform _toolsContainer;

    public UpgradeItem _upgradeItemPrefab;

    public List<UpgradeItem> _upgradeFoodItem;
    public List<UpgradeItem> _upgradeDrinkItem;
    public List<UpgradeItem> _upgradeToolItem;

    public Image[] _tabs;

    /// <summary>
    /// Shared factor for every cost and price below; for example, a base upgrade cost of 100 at
    /// next level 3 gives 100 × 1.5 × 3 = 450.
    /// </summary>
    private float _upgradeMuliplier = 1.5f;

    /// <summary>
    /// Scratch text for a tool row's description once its placeholders are filled in.
    /// </summary>
    string desc;

    private void Awake()
    {
        Instance = this;
    }
    private void OnEnable()
    {
        EventManager.onChangeGameSceneEvent += EventManager_OnChangeGameSceneEvent;
        EventManager.onItemShopUpgradeEvent += EventManager_onItemShopUpgradeEvent;

    }

    private void EventManager_onItemShopUpgradeEvent(int id, int level)
    {
        ReportUpgradeBuys(id, level);
    }

    private void OnDisable()
    {
        EventManager.onChangeGameSceneEvent -= EventManager_OnChangeGameSceneEvent;
        EventManager.onItemShopUpgradeEvent -= EventManager_onItemShopUpgradeEvent;
    }

    /// <summary>
    /// Sends a custom analytics event with the upgrade id and level, the unlocked-stage count last
    /// stored by UIStageSelect.Start, and the seconds since the scene loaded.
    /// </summary>
    public void ReportUpgradeBuys(int upgradeId, int level)
    {
        string evt = "UpgradeBuysCount";

        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict.Add("UpgradeId", upgradeId);
        dict.Add("UpgradeLevels", level);
        dict.Add("TotalStageUnlock", UIStageSelect.totalStageUnlocked);
        dict.Add("time_elapsed", Time.timeSinceLevelLoad);

        Analytics.CustomEvent(evt, dict);
    }


    // Use this for initialization
    void Start ()
    {
        UpdateShopItems();
        _ingredientsTab.SetActive(true);
        _drinksTab.SetActive(false);
        _toolsTab.SetActive(false);
        // Each call refreshes that tab's rows and plays the switch sound; calling tools, then
        // drinks, then ingredients refreshes all three lists and leaves ingredients selected.
        ChangeTabs(2);
        ChangeTabs(1);
        ChangeTabs(0);
    }

    private void EventManager_OnChangeGameSceneEvent(GAME_SCENE gameScene)
    {
        switch (gameScene)
        {
            case GAME_SCENE.SHOP:
                _ingredientsTab.SetActive(true);
                _drinksTab.SetActive(false);
                _toolsTab.SetActive(false);
                ChangeTabs(0);
                break;
            default:
                break;
        }
    }

    public void UpdateTabAfterUpgrade(int id)
    {
        ChangeTabs(id);
    }


    /// <summary>
    /// Expects id 0, 1 or 2: it indexes _tabs directly, so any other value throws there before the
    /// switch's default case is reached. Every tab first gets sprite 0, and the chosen one then
    /// gets sprite 1.
    /// </summary>
    public void ChangeTabs(int id)
    {
        _tabs[0].sprite = ItemManager.Instance._tabsSprites[0];
        _tabs[1].sprite = ItemManager.Instance._tabsSprites[0];
        _tabs[2].sprite = ItemManager.Instance._tabsSprites[0];
        _tabs[id].sprite = ItemManager.Instance._tabsSprites[1];
        AudioManager.Play("sfxButtonSwitch");

        _ingredientsTab.SetActive(false);
        _drinksTab.SetActive(false);
        _toolsTab.SetActive(false);

        int i = 0;

        switch (id)
        {
            case 0:
                _ingredientsTab.SetActive(true);
                for (i = 0; i < _upgradeFoodItem.Count; i++)
                {
                    _upgradeFoodItem[i].UpdateContent();
                }
                break;
            case 1:
                _drinksTab.SetActive(true);
                for (i = 0; i < _upgradeDrinkItem.Count; i++)
                {
                    _upgradeDrinkItem[i].UpdateContent();
                }
                break;
            case 2:
                _toolsTab.SetActive(true);
                for (i = 0; i < _upgradeToolItem.Count; i++)
                {
                    _upgradeToolItem[i].UpdateContent();
                }
                break;
            default:
                break;
        }
    }

    public void BackButton()
    {
        AudioManager.Play("sfxButtonBack");
        GameController.Instance.ChangeScene(GAME_SCENE.STAGE_SELECTION);
    }

    /// <summary>
    /// Returns any rows already under the three containers to the pool, then spawns a fresh row per
    /// food, drink and tool entry. The saved level arrays are read at the same index as each
    /// content list, so each must be at least as long as its list.
    /// </summary>
    private void UpdateShopItems()
    {
        int i = 0;
        for(i=0; i<_ingredientsContainer.childCount; i++)
        {
            _ingredientsContainer.GetChild(i).Recycle();
        }
        for (i = 0; i < _drinksContainer.childCount; i++)
        {
            _drinksContainer.GetChild(i).Recycle();
        }

        for (i = 0; i < _toolsContainer.childCount; i++)
        {
            _toolsContainer.GetChild(i).Recycle();
        }

   

        int currLevel;
        int nextLevel;

        float cost;
        float price;
        float currPrice;
        float nextPrice;



        List<FoodDataClass> foodItems = GameContentManager.Instance._foodDataItems;
        List<DrinkDataClass> drinkItems = GameContentManager.Instance._drinkDataItems;
        List<ToolsDataClass> toolItems = GameContentManager.Instance._toolsDataItems;

        for (i = 0; i < foodItems.Count; i++)
        {
            float baseUpgradeCost = foodItems[i]._baseUpgradeCost;
            price = foodItems[i]._baseFoodPrice;
            currLevel = GameDataManager.Instance._ingrediendtUpgradeLevel[i];
            nextLevel = currLevel + 1;

            // Once the next level would reach ItemManager.maxLevel, 99 is used instead and flows
            // into the cost and next price, e.g. a base cost of 100 gives 100 × 1.5 × 99 = 14850.
            if (nextLevel >= ItemManager.maxLevel)
            {
                nextLevel = 99;
            }
            cost = (baseUpgradeCost * _upgradeMuliplier) * nextLevel;
            // Example: a base price of 10 at level 2 shows 10 × 1.5 × 2 = 30 now and 45 at level
            // 3; at level 0 the current price is 0.
            currPrice = (price * _upgradeMuliplier) * currLevel;
            nextPrice = (price * _upgradeMuliplier) * nextLevel;


            UpgradeItem item = _upgradeItemPrefab.Spawn();
            // SetParent keeps world position by default, which can change the local scale under a
            // scaled container, so scale is reset to one.
            item.transform.SetParent(_ingredientsContainer);
            item.transform.localScale = Vector3.one;
            item.SetUp(i, foodItems[i]._name, foodItems[i]._desc, currLevel, nextLevel, currPrice, nextPrice, cost, UPGRADE_TYPE.INGREDIENT, "");
            _upgradeFoodItem.Add(item);

        }

        for (i = 0; i < drinkItems.Count; i++)
        {
            float baseUpgradeCost = drinkItems[i]._baseUpgradeCost;
            price = drinkItems[i]._baseFoodPrice;
            currLevel = GameDataManager.Instance._drinkUpgradeLevel[i];
            nextLevel = currLevel + 1;
            if (nextLevel >= ItemManager.maxLevel)
            {
                nextLevel = 99;
            }
            cost = (baseUpgradeCost * _upgradeMuliplier) * nextLevel;
            currPrice = (price * _upgradeMuliplier) * currLevel;
            nextPrice = (price * _upgradeMuliplier) * nextLevel;

            UpgradeItem item = _upgradeItemPrefab.Spawn();
            item.transform.SetParent(_drinksContainer);
            item.transform.localScale = Vector3.one;
            item.SetUp(i, drinkItems[i]._name, drinkItems[i]._desc, currLevel, nextLevel, currPrice, nextPrice, cost, UPGRADE_TYPE.DRINK, "");
            _upgradeDrinkItem.Add(item);

        }

        for (i = 0; i < toolItems.Count; i++)
        {
            float baseUpgradeCost = toolItems[i]._baseUpgradeCost;

            currLevel = GameDataManager.Instance._toolsUpgradeLevel[i];
            // Tools take their price from the effect table at the current level, so currLevel must
            // be a valid index into _effectLevels.
            price = toolItems[i]._effectLevels[currLevel];
            nextLevel = currLevel + 1;

            if (nextLevel >= ItemManager.maxLevel)
            {
                nextLevel = 99;
            }
            cost = (baseUpgradeCost * _upgradeMuliplier) * nextLevel;
            currPrice = (price * _upgradeMuliplier) * currLevel;
            nextPrice = (price * _upgradeMuliplier) * nextLevel;

            UpgradeItem item = _upgradeItemPrefab.Spawn();
            item.transform.SetParent(_toolsContainer);
            item.transform.localScale = Vector3.one;
            desc = toolItems[i]._desc;
            // The description shows the unscaled effect value in place of [x] and the tool's
            // symbol in place of [y]; the symbol is also passed to the row.
            desc = desc.Replace("[x]", price.ToString());
            desc = desc.Replace("[y]", toolItems[i]._symbol);
            item.SetUp(i, toolItems[i]._name, desc, currLevel, nextLevel, currPrice, nextPrice, cost, UPGRADE_TYPE.TOOL, toolItems[i]._symbol);
            _upgradeToolItem.Add(item);

        }
    }
}
