/*
 * The pooled image of a topping while it is being dragged. ToppingSlot spawns it, sets its type
 * with SetUp and moves it, and ServeItem reads _itemType and _toppingItemType when it lands on a
 * plate. Its own drag handlers do nothing beyond logging.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ToppingItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    public FOOD_TYPE _itemType = FOOD_TYPE.TELUR_CEPLOK;
    /// <summary>
    /// Selects which topping slot on a ServeItem this topping fills.
    /// </summary>
    public TOPPING_FOOD_ITEM _toppingItemType;

    public Image _image;

    void Awake()
    {
        // Cached in Awake so SetUp can run right after Spawn.
        _image = GetComponent<Image>();
    }


    public void SetUp(FOOD_TYPE itemType , TOPPING_FOOD_ITEM toppingItemType)
    {
        _itemType = itemType;
        _toppingItemType = toppingItemType;
        // The sprite is looked up by the food type's integer value, then the image is resized to
        // the sprite's native size.
        _image.sprite = ItemManager.Instance._foodSprites[(int)itemType];
        _image.SetNativeSize();
    }

    // Start is called before the first frame update
    public void Start()
    {
        this.transform.localScale = Vector3.one;
    }

    public void FixedUpdate()
    {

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
