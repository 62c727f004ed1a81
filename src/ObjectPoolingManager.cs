/*
 * Lazily created singleton that owns named ObjectPools and passes get and push calls on to them.
 * It creates a pool on the first push to an unknown name and removes a pool by destroying its root
 * child. Each pool's root is parented under this component's GameObject, and RemoveObjectPool
 * relies on that to find it by name.
 */
using UnityEngine;
using System.Collections.Generic;

// 이는 오브젝트 풀링(캐싱) 으로 Instantiate/Destroy 처리하지 않기 위함.
// Instantiate는 처리 비용이 비교적 크기 때문에 가능한 아끼도록 한다.(그렇다고 Destory를 하라는것은 아니다. 할거면 제대로 하삼)
// Destroy를 하기 전에 ObjectPool에 넘겨 캐시한다.
// 특히, 동일한 객체가 다소 많이 나오면 Instantiate/Destory 매번 메모리 할당/조각화 등 시스템 전체에 메모리부담을 주게 되어 게임이 점차 느려지게 될 것이다.


public class ObjectPoolingManager : MonoBehaviour
{
    private static volatile ObjectPoolingManager _instance;
    private Dictionary<string, ObjectPool> _objectPools;
    private static GameObject _root;
    private static readonly object _syncRoot = new object();

    /// <summary>
    /// The dictionary is built in the constructor, so it already exists when AddComponent returns
    /// inside Instance.
    /// </summary>
    private ObjectPoolingManager()
    {
        _objectPools = new Dictionary<string, ObjectPool>();
    }

    public static ObjectPoolingManager Instance
    {
        get
        {
            // Double-checked lock: the outer test skips the lock once the instance exists, and the
            // inner one stops two threads from both creating a root.
            if (_instance == null)
            {
                lock (_syncRoot)
                {
                    if (_instance == null)
                    {
                        _root = new GameObject("ObjectPools");
                        _instance = _root.AddComponent<ObjectPoolingManager>();
                    }
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        // Keeps the pools and their cached objects alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }


    public bool CreatePool(string objPoolName, GameObject objToPool, int initialPoolSize, int maxPoolSize, bool shouldShrink = false)
    {
        Debug.LogFormat("[CreatePool]");
        Debug.LogFormat("objPoolName : {0}, objToPool : {1}, initialPoolSize : {2}, maxPoolSize : {3}, shouldShrink : {4}", objPoolName, objToPool.name, initialPoolSize, maxPoolSize, shouldShrink);

        // A duplicate name returns false and leaves the existing pool untouched.
        if (Instance._objectPools.ContainsKey(objPoolName))
            return false;

        ObjectPool newPool = new ObjectPool(gameObject, objPoolName, objToPool, initialPoolSize, maxPoolSize, shouldShrink);

        Instance._objectPools.Add(objPoolName, newPool);

        return true;
    }


    public GameObject GetObject(string objPoolName, string cacheKey)
    {
        Debug.LogFormat("[GetObject]");
        Debug.LogFormat("objPoolName : {0}, cacheKey : {1}", objPoolName, cacheKey);

        GameObject salvagedObject = null;
        // Returns null both when the pool name is unknown and when the pool is empty.
        if (_objectPools.ContainsKey(objPoolName))
        {
            salvagedObject = Instance._objectPools[objPoolName].GetObject(cacheKey);
        }
        else
        {
            Debug.LogFormat("Could not find ObjectPool : {0}", objPoolName);
        }

        return salvagedObject;
    }

    public ObjectPool GetObjectPool(string objPoolName)
    {
        Debug.Log("[GetObjectPool] " + objPoolName);
        if (_objectPools.ContainsKey(objPoolName) == false)
        {
            Debug.LogError("Could not find objectPool : " + objPoolName);
            return null;
        }

        return _objectPools[objPoolName];
    }

    /// <summary>
    /// 객체를 Pool 구조에 추가
    /// </summary>
    public void PushToObjectPool(string objPoolName, GameObject goObj, string cacheKey)
    {
        Debug.LogFormat("[PushObjectIntoPool]");
        Debug.LogFormat("objectPoolsName : {0}, objName : {1}, cachekey : {2}", objPoolName, goObj.name, cacheKey);

        if (_objectPools.ContainsKey(objPoolName) == false)
        {
            Debug.LogFormat("objectPools {0} does not exist.", objPoolName);
            // An auto-created pool starts empty with shrink on, so on the next
            // ClearObjectPoolCommand its objects move to the NPC pool.
            CreatePool(objPoolName, goObj, 0, 10, true);
        }

        _objectPools[objPoolName].PushToObjectPool(cacheKey, goObj);
    }

    /// <summary>
    /// 풀 객체 파괴
    /// </summary>
    public void RemoveObjectPool(string objPoolName)
    {
        Debug.Log("[RemoveObjectPool] " + objPoolName);
        _objectPools.Remove(objPoolName);
        // Relies on the pool root being a direct child of this object that carries the pool's
        // name, as ObjectPool's constructor sets it up; any objects still under it are destroyed
        // too.
        Destroy(transform.Find(objPoolName).gameObject);
    }
}
