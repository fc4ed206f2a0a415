// Stand-in for the object pool extensions (not their code): Spawn reuses a recycled copy or
// instantiates one; Recycle deactivates a copy and keeps it under a pool holder. Without a pool,
// Spawn instantiates and Recycle destroys.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    static Dictionary<GameObject, List<GameObject>> _pools = new Dictionary<GameObject, List<GameObject>>();
    static Dictionary<GameObject, GameObject> _spawnedFrom = new Dictionary<GameObject, GameObject>();
    static GameObject _holder;

    public static void CreatePool<T>(this T prefab) where T : Component
    {
        if (!_pools.ContainsKey(prefab.gameObject))
        {
            _pools[prefab.gameObject] = new List<GameObject>();
        }
    }

    public static T Spawn<T>(this T prefab) where T : Component
    {
        return Spawn(prefab, Vector3.zero);
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        GameObject obj = null;
        if (_pools.TryGetValue(prefab.gameObject, out List<GameObject> pool))
        {
            pool.RemoveAll(o => !o);
            if (pool.Count > 0)
            {
                obj = pool[0];
                pool.RemoveAt(0);
                obj.transform.parent = null;
            }
            else
            {
                obj = Object.Instantiate(prefab.gameObject);
            }
            _spawnedFrom[obj] = prefab.gameObject;
        }
        else
        {
            obj = Object.Instantiate(prefab.gameObject);
        }
        obj.transform.position = position;
        obj.SetActive(true);
        return obj.GetComponent<T>();
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        GameObject go = obj.gameObject;
        if (_spawnedFrom.TryGetValue(go, out GameObject prefab) && _pools.ContainsKey(prefab))
        {
            if (_holder == null)
            {
                _holder = new GameObject("Pool");
            }
            if (!_pools[prefab].Contains(go))
            {
                go.SetActive(false);
                go.transform.parent = _holder.transform;
                _pools[prefab].Add(go);
            }
        }
        else
        {
            Object.Destroy(go);
        }
    }
}
