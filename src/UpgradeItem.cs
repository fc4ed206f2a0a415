/*
 * Drives one upgrade-shop row for an ingredient, drink or tool. UpdateContent reads the item's
 * base data from GameContentManager and its saved level from GameDataManager, derives current and
 * next prices and the upgrade cost into scratch fields, then passes them to SetUp. SetUp fills the
 * labels, chooses the normal or MAX layout, enables the button against the player's gold and
 * writes the current price back into GameContentManager. OnUpgradeButtonPressed deducts gold,
 * raises and saves the level, and asks UIShop to refresh the matching tab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UpgradeItem : MonoBehaviour
{
    [SerializeField] private string _symbols = "";
    public Image _itemImage;
    public int _id;
    public int _level;
    public float _upgradePrice;
    public TextMeshProUGUI _tLevelBefore;
    public TextMeshProUGUI _tLevelAfter;
    public TextMeshProUGUI _tPriceBefore;
    public TextMeshProUGUI _tPriceAfter;
    public TextMeshProUGUI _tItemName;
    public TextMeshProUGUI _tUpgradePrice;
    public TextMeshProUGUI _tDescription;
    public TextMeshProUGUI _tUnlockAt;
    public UPGRADE_TYPE _upgradeType;
    public Button _UpgradeButton;
    public GameObject _unlock;
    public CanvasGroup _canvasGroup;

    /// <summary>
    /// These scratch values are filled by the Update methods and consumed by UpdateContent; they
    /// only hold meaning right after an UpdateContent pass.
    /// </summary>
    int curLevel;
    int nextLevel;
    float baseUpgradePrice;
    float upgradePrice;
    float baseIngredientsPrice;
    float ingredientsPrice;
    float ingredientsPriceAfter;
    string desc;

    // Start is called before the first frame update
    void Start()
    {
     
    }

    /// <summary>
    /// UpdateContent also calls this, and forces levelNext to 99 at the cap so that the MAX branch
    /// below is taken.
    /// </summary>
    public void SetUp(
        int id, 
        string name, 
        string desc, 
        int level, 
        int levelNext, 
        float price, 
        float priceNext,
        float UpgradePrice,
        UPGRADE_TYPE upgradeType,
        string symbols = "")
    {
        _id = id;
        _level = level;
        _upgradeType = upgradeType;
        _symbols = symbols;
        _upgradePrice = UpgradePrice;

        int maxLevel = ItemManager.maxLevel;
        // Tools cap at 10 regardless of the shared cap, and the next level must be strictly below
        // the cap, so a tool given levelNext 10 shows MAX.
        if (upgradeType == UPGRADE_TYPE.TOOL) maxLevel = 10;
        if (levelNext < maxLevel)
        {
            _tLevelBefore.text = "LVL." + _level;
            _tLevelAfter.text = "LVL." + levelNext;

            _tPriceBefore.text = price.ToString("N0");
            _tPriceAfter.text = priceNext.ToString("N0");
            if(upgradeType == UPGRADE_TYPE.TOOL)
            {
                // Tool values are shown unformatted with their symbol, replacing the N0 text set
                // just above; for example, 15 and "%" give "15%".
                _tPriceBefore.text = price.ToString() + symbols;
                _tPriceAfter.text = priceNext.ToString() + symbols;
            }

            _tUpgradePrice.text = UpgradePrice.ToString("N0");
            _UpgradeButton.interactable = true;

            // The final enable state depends on whether total gold covers the cost, and equal gold
            // counts as enough.
            if(GameDataManager.GetTotalGoldCollected() >= _upgradePrice)
            {
                _UpgradeButton.interactable = true;
            } else
            {
                _UpgradeButton.interactable = false;
            }
        }
        else
        {
            _tLevelBefore.text = "LVL.MAX";
            _tLevelAfter.text = "";

            _tPriceBefore.text = price.ToString("N0");
            if (upgradeType == UPGRADE_TYPE.TOOL)
            {
                _tPriceBefore.text = price.ToString() + symbols;
            }
            _tPriceAfter.text = "";

            _tUpgradePrice.text = "MAX";
            _UpgradeButton.interactable = false;
        }

        _tItemName.text = name;
        _tDescription.text = desc;

        // Besides setting the sprite, the current price is written into the shared price list at
        // this item's index, so each refresh republishes it there.
        switch (_upgradeType)
        {
            case UPGRADE_TYPE.INGREDIENT:
                _itemImage.sprite = ItemManager.Instance._toppingSprites[_id];
                GameContentManager.Instance._foodPrice[_id] = price;
                break;
            case UPGRADE_TYPE.DRINK:
                _itemImage.sprite = ItemManager.Instance._drinkSprites[_id];
                GameContentManager.Instance._drinkPrice[_id] = price;
                break;
            case UPGRADE_TYPE.TOOL:
                _itemImage.sprite = ItemManager.Instance._toolsSprites[_id];
                GameContentManager.Instance._toolPrice[_id] = price;
                break;
            default:
                break;

        }
    }

    void UpdateIngredient()
    {
        List<FoodDataClass> dataItems = GameContentManager.Instance._foodDataItems;

        baseUpgradePrice = dataItems[_id]._baseUpgradeCost;
        baseIngredientsPrice = dataItems[_id]._baseFoodPrice;

        curLevel = GameDataManager.Instance._ingrediendtUpgradeLevel[_id];
        nextLevel = curLevel + 1;
        desc = dataItems[_id]._desc;

        int stageUnlock = GameDataManager.Instance.GetStageUnlockCount();

        // The label shows one stage less than _unlockAt, while the check below needs the count to
        // reach _unlockAt itself; with _unlockAt 4 the label reads 3 and the row unlocks once the
        // count is 4.
        _tUnlockAt.text = "Tersedia Setelah Stage Ke " + (dataItems[_id]._unlockAt - 1);
        if (stageUnlock >= dataItems[_id]._unlockAt)
        {
            _unlock.SetActive(false);
            _canvasGroup.interactable = true;
        }
        else
        {
            _unlock.SetActive(true);
            _canvasGroup.interactable = false;
        }

    }

    void UpdateDrink()
    {
        List<DrinkDataClass> dataItems = GameContentManager.Instance._drinkDataItems;

        baseUpgradePrice = dataItems[_id]._baseUpgradeCost;
        baseIngredientsPrice = dataItems[_id]._baseFoodPrice;

        curLevel = GameDataManager.Instance._drinkUpgradeLevel[_id];
        nextLevel = curLevel + 1;
        desc = dataItems[_id]._desc;

        int stageUnlock = GameDataManager.Instance.GetStageUnlockCount();

        _tUnlockAt.text = "Tersedia Setelah Stage Ke " + (dataItems[_id]._unlockAt - 1);
        if (stageUnlock >= dataItems[_id]._unlockAt)
        {
            _unlock.SetActive(false);
            _canvasGroup.interactable = true;
        }
        else
        {
            _unlock.SetActive(true);
            _canvasGroup.interactable = false;
        }
    }

   

    void UpdateTools()
    {
        List<ToolsDataClass> dataItems = GameContentManager.Instance._toolsDataItems;

        baseUpgradePrice = dataItems[_id]._baseUpgradeCost;

        curLevel = GameDataManager.Instance._toolsUpgradeLevel[_id];
        nextLevel = curLevel + 1;
        // Tool values come straight from the per-level effect table rather than being multiplied,
        // so curLevel and nextLevel index it directly.
        baseIngredientsPrice = dataItems[_id]._effectLevels[curLevel];

        ingredientsPrice = dataItems[_id]._effectLevels[curLevel];
        ingredientsPriceAfter = dataItems[_id]._effectLevels[nextLevel];
        _symbols = dataItems[_id]._symbol;

        desc = dataItems[_id]._desc;
        // [x] becomes the next level's effect value and [y] the symbol; for example, effect 15
        // with "%" turns "[x][y]" into "15%".
        desc = desc.Replace("[x]", ingredientsPriceAfter.ToString());
        desc = desc.Replace("[y]", dataItems[_id]._symbol);
    }

    void LevelUpIngredient()
    {
        GameDataManager.Instance._ingrediendtUpgradeLevel[_id] += 1;
        GameDataManager.Instance.SaveIngredientLevel(_id);
    }

    void LevelUpDrinks()
    {
        GameDataManager.Instance._drinkUpgradeLevel[_id] += 1;
        GameDataManager.Instance.SaveDrinkLevel(_id);
    }

    void LevelUpTools()
    {
        GameDataManager.Instance._toolsUpgradeLevel[_id] += 1;
        GameDataManager.Instance.SaveToolsLevel(_id);
    }

    public void OnUpgradeButtonPressed()
    {
        // Gold is checked again here because it may have changed since SetUp set the button state.
        if(GameDataManager.GetTotalGoldCollected() >= _upgradePrice)
        {
            GameDataManager.UpdateGold(_upgradePrice * -1);
            // Tab indices 0, 1 and 2 go with ingredients, drinks and tools, and the level is
            // raised and saved before the tab refresh runs.
            switch (_upgradeType)
            {
                case UPGRADE_TYPE.INGREDIENT:
                    LevelUpIngredient();
                    UIShop.Instance.UpdateTabAfterUpgrade(0);
                    break;
                case UPGRADE_TYPE.DRINK:
                    LevelUpDrinks();
                    UIShop.Instance.UpdateTabAfterUpgrade(1);
                    break;
                case UPGRADE_TYPE.TOOL:
                    LevelUpTools();
                    UIShop.Instance.UpdateTabAfterUpgrade(2);
                    break;
                default: break;
            }
            AudioManager.Play("sfxButtonConfirm");
            EventManager.ItemShopUpgradeMethod(_id, _level);
        }
        else
        {
            AudioManager.Play("sfxIngameWrongItem");
        }
    }

    /// <summary>
    /// Needs _id and _upgradeType to be set already, because they pick both the data row and the
    /// saved level.
    /// </summary>
    public void UpdateContent()
    {
        switch (_upgradeType)
        {
            case UPGRADE_TYPE.INGREDIENT:
                UpdateIngredient();
                break;
            case UPGRADE_TYPE.DRINK:
                UpdateDrink();
                break;
            case UPGRADE_TYPE.TOOL:
                UpdateTools();
                // Tools have no stage lock, so their row is always shown unlocked.
                _unlock.SetActive(false);
                _canvasGroup.interactable = true;
                break;
            default: break;
        }

        // At or past the cap, nextLevel becomes 99 so that SetUp takes its MAX branch, and tools
        // use their own cap of 10.
        if (nextLevel >= ItemManager.maxLevel) nextLevel = 99;

        if (_upgradeType == UPGRADE_TYPE.TOOL) {
            if (nextLevel >= 10) nextLevel = 99;
        }

        // Cost grows linearly from the second level: with base 100 and a multiplier of 1.5, level
        // 3 costs 100 × 1.5 × 2 = 300; level 1 would give zero, so it gets the base cost of 100
        // instead.
        upgradePrice = baseUpgradePrice * ItemManager.upgradeMultiplier * (curLevel - 1);
        if ((curLevel - 1) == 0) upgradePrice = baseUpgradePrice;
        if(_upgradeType != UPGRADE_TYPE.TOOL)
        {
            // Non-tool prices scale with level, so base 20 at level 3 gives 60 now and 80 next; at
            // the cap the next price uses 99, but SetUp hides it.
            ingredientsPrice = baseIngredientsPrice * curLevel;
            ingredientsPriceAfter = baseIngredientsPrice * nextLevel;
        }
        // The name passed back is the label's current text, so the displayed name stays whatever
        // the label already holds.
        SetUp(_id, 
            _tItemName.text, 
            desc, 
            curLevel, 
            nextLevel,
            ingredientsPrice,
            ingredientsPriceAfter,
            upgradePrice, _upgradeType, _symbols);
    }
}
