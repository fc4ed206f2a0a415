using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled drink sprite that follows the pointer; DrinkSlot handles dragging it.
/// </summary>
public class DrinkItem : MonoBehaviour
{
    public FOOD_TYPE _itemType;
    public DRINK_ITEM _drinkItemType;

    public Image _image;

    void Awake()
    {
        _image = GetComponent<Image>();
    }

    /// <summary>
    /// The FOOD_TYPE value indexes _foodSprites, where the drinks follow the toppings.
    /// </summary>
    public void SetUp(FOOD_TYPE itemType, DRINK_ITEM drinkItemType)
    {
        _itemType = itemType;
        _drinkItemType = drinkItemType;
        _image.sprite = ItemManager.Instance._foodSprites[(int)itemType];
        _image.SetNativeSize();
    }

    public void Start()
    {
        transform.localScale = Vector3.one;
    }
}
