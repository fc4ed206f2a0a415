/*
 * Shows one food item as a UI Image whose sprite is chosen by food type; its drag handlers only
 * log or do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class FoodItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Image _image;
    public FOOD_TYPE _itemType = FOOD_TYPE.TELUR_CEPLOK;

    private void Awake()
    {
        _image = GetComponent<Image>();
    }

    public void SetUp(FOOD_TYPE itemType)
    {
        _itemType = itemType;
        // Indexes the sprite array by the enum's integer value, so the array must follow FOOD_TYPE
        // order.
        _image.sprite = ItemManager.Instance._foodSprites[(int)itemType];
        _image.SetNativeSize();
    }
    public void Start()
    {
        transform.localScale = Vector3.one;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("Topping Item Dragged");
    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {

    }
}
