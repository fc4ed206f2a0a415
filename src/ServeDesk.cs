/*
 * Keeps one serve item on each desk transform. On Start and on every game start event it recycles
 * whatever sits on the desks and in the drag container, then spawns a fresh item for each desk. A
 * desk event carrying an index respawns only that desk, which is how RecycleBinSlot refills a desk
 * after an item is thrown away.
 */
using UnityEngine;

public class ServeDesk : MonoBehaviour
{

    public Transform[] _serveDesks;
    public Transform _dragContainer;

    void Awake()
    {
    }

    /// <summary>
    /// Subscribing in OnEnable and unsubscribing in OnDisable keeps a disabled desk from reacting
    /// to events.
    /// </summary>
    void OnEnable()
    {
        EventManager.onServeItemDeskEvent += EventManager_OnServeItemDeskEvent;
        EventManager.onGameStartEvent += EventManager_OnGameStartEvent;
    }

    void OnDisable()
    {
        EventManager.onServeItemDeskEvent -= EventManager_OnServeItemDeskEvent;
        EventManager.onGameStartEvent -= EventManager_OnGameStartEvent;
    }

    void EventManager_OnGameStartEvent()
    {
        ClearServeDesk();
    }

    void ClearServeDesk()
    {
        //remove old items
        for (int i = 0; i < _serveDesks.Length; i++)
        {
            for (int j = 0; j < _serveDesks[i].childCount; j++)
            {
                _serveDesks[i].GetChild(j).Recycle();

            }
        }

        // Items left in the drag container are recycled too, so nothing from the last round
        // survives a restart.
        for (int i = 0; i < _dragContainer.childCount; i++)
        {
            _dragContainer.GetChild(i).Recycle();
        }

        //recreate serve item
        for (int i = 0; i < _serveDesks.Length; i++)
        {
            SpawnServeItem(i);
        }
    }

    void Start()
    {
        ClearServeDesk();
    }



    void EventManager_OnServeItemDeskEvent(int id)
    {
        SpawnServeItem(id);
    }

    public void SpawnServeItem(int id)
    {
        // The same id indexes both ItemManager's _serveItems and _serveDesks, so those arrays must
        // line up desk by desk.
        ServeItem serveItem = ItemManager.Instance._serveItems[id].Spawn();
        serveItem.SetUp(id);
        serveItem.transform.SetParent(_serveDesks[id]);
        // Scale and position are set after parenting so the item sits at the desk's origin at unit
        // scale, whatever transform it had before.
        serveItem.transform.localScale = Vector3.one;
        serveItem.transform.localPosition = Vector3.zero;
    }
}
