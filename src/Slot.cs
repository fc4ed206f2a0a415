/*
 * Drop target that holds at most one serve item as its child.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Slot : MonoBehaviour, IDropHandler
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
        // An occupied slot ignores the drop. An empty one adopts the dragged item, which makes
        // ServeItem.OnEndDrag skip its snap-back, then notifies every IHasChanged handler up the
        // hierarchy.
        if (!item)
        {
            ServeItem.itemBeingDragged.transform.SetParent(transform);

            ExecuteEvents.ExecuteHierarchy<IHasChanged>(gameObject, null, (x, y) => x.HasChanged());
        }
    }
}
