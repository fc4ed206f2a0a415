/*
 * Spawns a drink from this shelf slot when a drag starts, moves it with the mouse, and sends it
 * back if the drag ends with the drink still under the drag container. The dragged drink is held
 * in a public static field, so only one drag is tracked at a time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class DrinkSlot : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public DRINK_ITEM _drinkItemType;
    public static DrinkItem _drinkBeingDragged;
    public FOOD_TYPE _foodType = FOOD_TYPE.MIE_REBUS;
    Vector3 startPosition;
    Transform startParent;
    public void OnBeginDrag(PointerEventData eventData)
    {
        Debug.Log("Drag");

        AudioManager.Play("sfxIngameGlassGrab");
        _drinkBeingDragged = ItemManager.Instance._drinkItem.Spawn(transform.position);
        _drinkBeingDragged.SetUp(_foodType, _drinkItemType);
        _drinkBeingDragged.transform.parent = ItemManager.Instance._dragContainer;

        startPosition = transform.position;
        // startParent is the drag container just assigned, so OnEndDrag recycles the drink only if
        // it is still under that container when the drag ends.
        startParent = _drinkBeingDragged.transform.parent;
        // Turned off so this slot's own Image doesn't catch raycasts during the drag; OnEndDrag
        // turns it back on.
        GetComponent<Image>().raycastTarget = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Keeps the drink's own z so it stays on its depth plane while x and y follow the mouse.
        newPosition.z = _drinkBeingDragged.transform.position.z;
        _drinkBeingDragged.transform.position = newPosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        Debug.Log("Topping Droped");
        GetComponent<Image>().raycastTarget = true;
        if (_drinkBeingDragged != null)
        {
            if (_drinkBeingDragged.transform.parent == startParent)
            {
                AudioManager.Play("sfxIngameGlassReturn");
                _drinkBeingDragged.transform.position = startPosition;
                _drinkBeingDragged.Recycle();
                _drinkBeingDragged = null;
            }
        }
    }
}
