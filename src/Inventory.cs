/*
 * Rebuilds a text summary of the occupied slots under the slots transform, once at start and again
 * whenever a Slot reports a change through IHasChanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Text;
using UnityEngine.UI;

public class Inventory : MonoBehaviour, IHasChanged
{
    [SerializeField] Transform slots;
    [SerializeField] Text inventoryText;

    // Start is called before the first frame update
    void Start()
    {
        HasChanged();
    }

    public void HasChanged()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(" - ");

        // Every child is expected to carry a Slot. Children without an item are skipped, so items
        // named A and B give " - A - B - " and all-empty slots give " - ".
        foreach (Transform slotTransform in slots)
        {
            GameObject item = slotTransform.GetComponent<Slot>().item;
            if (item)
            {
                builder.Append(item.name);
                builder.Append(" - ");
            }
        }
        inventoryText.text = builder.ToString();
    }
}
