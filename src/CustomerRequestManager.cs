using UnityEngine;

/// <summary>
/// Hands out the order icons shown in the customers' balloons, from one pool per kind.
/// </summary>
public class CustomerRequestManager : MonoBehaviour
{
    public static CustomerRequestManager Instance;

    /// <summary>
    /// One prefab per ITEM_REQUEST_TYPE, in the enum's order.
    /// </summary>
    public ItemRequest[] _itemRequests;

    void Awake()
    {
        Instance = this;
        for (int i = 0; i < _itemRequests.Length; i++)
        {
            _itemRequests[i].CreatePool();
        }
    }

    public ItemRequest SpawnItemRequest(ITEM_REQUEST_TYPE type)
    {
        return _itemRequests[(int)type].Spawn();
    }
}
