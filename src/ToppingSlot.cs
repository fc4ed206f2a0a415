/*
 * A source of toppings on the counter. Starting a drag spawns a ToppingItem from the pool,
 * publishes it in the static _toppingBeingDragged and moves it with the pointer. ServeItem.OnDrop
 * consumes it and clears that field; if no plate does, ending the drag returns it to the pool.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class ToppingSlot : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public FOOD_TYPE _foodType = FOOD_TYPE.MIE_REBUS;
    public TOPPING_FOOD_ITEM _toppingItemType;
    /// <summary>
    /// A single static field shared by all slots, so it holds at most one topping at a time;
    /// ServeItem sets it to null after using it.
    /// </summary>
    public static ToppingItem _toppingBeingDragged;
    Vector3 startPosition;
    Transform startParent;

    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("Drag");
        AudioManager.Play("sfxIngameGrabFood");

        _toppingBeingDragged = ItemManager.Instance._toppingItem.Spawn(this.transform.position);
        _toppingBeingDragged.SetUp(_foodType,_toppingItemType);

        _toppingBeingDragged.transform.parent = ItemManager.Instance._dragContainer;

        // startPosition is the slot's own position, and startParent is the drag container the
        // topping was just moved into.
        startPosition = this.transform.position;
        startParent = _toppingBeingDragged.transform.parent;
        // Raycasts are turned off on the slot's own image, not on the spawned topping.
        GetComponent<Image>().raycastTarget = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 screenToWorldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
         screenToWorldPos.z = _toppingBeingDragged.transform.position.z;
        _toppingBeingDragged.transform.position = screenToWorldPos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Debug.Log("Topping Droped");
        GetComponent<Image>().raycastTarget = true;

      

        // A null field means a plate already consumed the topping. Otherwise it is still in the
        // drag container, so it is moved back and returned to the pool.
        if (_toppingBeingDragged != null && _toppingBeingDragged.transform.parent == startParent)
        {
            AudioManager.Play("sfxIngameReturnItem");
            _toppingBeingDragged.transform.position = startPosition;
            _toppingBeingDragged.Recycle();
            _toppingBeingDragged = null;
        }

    }


}
