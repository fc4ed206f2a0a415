/*
 * A draggable plate on a serve desk that collects food and toppings. Its drag handlers move it
 * with the pointer through ItemManager's drag container and publish it in the static
 * itemBeingDragged so Slot and RecycleBinSlot can take it. As a drop target it receives the items
 * that FoodSlot and ToppingSlot publish in their static fields, marks them on the plate, raises an
 * action event and recycles the dropped item. SetUp clears the plate for reuse from the pool.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ServeItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{

    /// <summary>
    /// Non-null only between OnBeginDrag and OnEndDrag; drop targets read it to find what is being
    /// carried.
    /// </summary>
    public static GameObject itemBeingDragged;
    Vector3 startPosition;
    Transform startParent;

    public Image _piringImage;
    public Image _mieImage;
    public Image[] _toppingImage;

    public FOOD_TYPE _baseType = FOOD_TYPE.MANGKOK;
    public FOOD_TYPE _foodType = FOOD_TYPE.MIE_REBUS;

    public bool _isBaseFoodActive;

    /// <summary>
    /// Indexed by TOPPING_FOOD_ITEM value and matched to _toppingImage by index; NONE marks an
    /// empty slot.
    /// </summary>
    public FOOD_TYPE[] _topping;

    public GameObject item
    {
        get
        {
            if (transform.childCount > 0)
            {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }


    public int _deskPosition;


    void Awake()
    {

    }


    void OnEnable()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public void PlayFoilRipped()
    {
        AudioManager.Play("sfxTinFoilRipped");
    }

    public void SetUp(int desk)
    {
        _deskPosition = desk;
        // The plate sprite is looked up in the food sprite array by the base type.
        _piringImage.sprite = ItemManager.Instance._foodSprites[(int)_baseType];
        _mieImage.sprite = null;
        _isBaseFoodActive = false;
        _mieImage.enabled = false;

        // Each topping slot goes back to NONE with its image hidden, so a reused plate starts
        // empty.
        for (int i = 0; i < _topping.Length; i++)
        {
            _topping[i] = FOOD_TYPE.NONE;
            _toppingImage[i].sprite = null;
            _toppingImage[i].enabled = false;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("Drag");
        AudioManager.Play("sfxIngameGrabBowl");
        itemBeingDragged = this.gameObject;

        // Reparenting keeps the world position, so startPosition below is where the drag began and
        // startParent is the drag container itself.
        this.transform.parent = ItemManager.Instance._dragContainer;

        startPosition = this.transform.position;
        startParent = this.transform.parent;
        // Turning off raycasts on the dragged image lets the pointer reach the drop target
        // underneath.
        GetComponent<Image>().raycastTarget = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The position comes from Input.mousePosition rather than the event data, and z is kept so
        // the item stays on its plane.
        Vector3 screenToWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        screenToWorldPos.z = transform.position.z;
        this.transform.position = screenToWorldPos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Debug.Log("Droped");
        AudioManager.Play("sfxIngameReturnBowl");
        itemBeingDragged = null;
        GetComponent<Image>().raycastTarget = true;

        // A drop target that took the item has changed its parent; if the parent is still the drag
        // container, the item snaps back to where the drag began.
        if (transform.parent == startParent)
        {
            transform.position = startPosition;
        }

    }

    public void OnDrop(PointerEventData eventData)
    {

        if (ToppingSlot._toppingBeingDragged != null)
        {
 
                ToppingItem topping = ToppingSlot._toppingBeingDragged;
                int id = (int)topping._itemType;
                int slotId = (int)topping._toppingItemType;
                Debug.Log("Drop " + topping._itemType + " Into " + _baseType);

                // A slot that is already filled keeps its first topping, but the dropped topping
                // is still consumed and the ready event still fires.
                if (_topping[slotId] == FOOD_TYPE.NONE)
                {
                    Debug.Log("Set");
                    _topping[slotId] = topping._itemType;
                    _toppingImage[slotId].sprite = ItemManager.Instance._foodSprites[id];
                    _toppingImage[slotId].enabled = true;
                }

                AudioManager.Play("sfxIngameDropFood");
                EventManager.UpdateActionMethod(ACTION_TYPE.TOPPING_READY);
                ToppingSlot._toppingBeingDragged.Recycle();
                ToppingSlot._toppingBeingDragged = null;
                // Returning here means a topping drop never also applies a food drop in the same
                // call.
                return;
        }

        if (FoodSlot._foodBeingDragged != null)
        {
            _mieImage.enabled = true;
            // The _mieImage sprite comes from this plate's own _foodType, not from the dragged
            // food item.
            _mieImage.sprite = ItemManager.Instance._foodSprites[(int)_foodType];
            _isBaseFoodActive = true;
            AudioManager.Play("sfxIngameDropFood");
            EventManager.UpdateActionMethod(ACTION_TYPE.BASE_FOOD_READY);
            FoodSlot._foodBeingDragged.Recycle();
            FoodSlot._foodBeingDragged = null;
        }
    }

}
