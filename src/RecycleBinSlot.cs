/*
 * Drop target that discards the serve item being dragged and has its desk refilled.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RecycleBinSlot : MonoBehaviour, IDropHandler
{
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

    public void OnDrop(PointerEventData eventData)
    {
        // Drops made while no serve item is being dragged are ignored.
        if (ServeItem.itemBeingDragged != null)
        {
            AudioManager.Play("sfxInGameRecycleBin");

            ServeItem serveItem = ServeItem.itemBeingDragged.GetComponent<ServeItem>();

            // Raising the desk event makes ServeDesk spawn a fresh item at the dragged item's desk
            // index before the dragged one is recycled.
            EventManager.ServeItemDeskMethod(serveItem._deskPosition);

            serveItem.Recycle();
        }
    }
}
