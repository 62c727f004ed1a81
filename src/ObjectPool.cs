/*
 * Holds inactive GameObjects under one root object, hands them out by name or in last-in order,
 * and takes them back deactivated. A pool created with shouldShrink listens for
 * ClearObjectPoolCommand. When it arrives, the pool moves every cached object into the "NPC" pool,
 * drops its subscription and asks ObjectPoolingManager to remove it, which destroys its root.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using uFrame.Kernel;
using UnityEngine.EventSystems;


public class ObjectPool
{
    public List<GameObject> pooledObjects;
    public GameObject poolRoot;

    private string poolName;
    private IDisposable _disposer;

    public ObjectPool(GameObject root, string objPoolName, GameObject obj, int initialPoolSize, int maxPoolSize, bool shouldShrink)
    {
        // maxPoolSize only sets the list's starting capacity; nothing in this class limits how
        // many objects are added.
        pooledObjects = new List<GameObject>(maxPoolSize);
        poolRoot = new GameObject(objPoolName);
        poolName = objPoolName;

        // ObjectPoolingManager의 자식 게임오브젝트로 poolRoot를 위치
        poolRoot.transform.SetParent(root.transform);

        // Create the sprite object, deactivate them and add them to the pool.
        for (int i = 0; i < initialPoolSize; i++)
        { //loop to instantiate each object.
            var gameObj = GameObject.Instantiate(obj, Vector3.zero, Quaternion.identity) as GameObject;
            gameObj.SetActive(false); //they are set to false to 'deactivate' them.
            // Passing false keeps the local transform, so each copy sits at the root's origin.
            gameObj.transform.SetParent(poolRoot.transform, false);
            pooledObjects.Add(gameObj);
        }

        if (shouldShrink)
        {
            _disposer = uFrameKernel.EventAggregator.GetEvent<ClearObjectPoolCommand>()
                .Subscribe(_ => Shrink(null));
        }
    }

    public GameObject GetObject(string cacheKey)
    {
        
        Debug.LogFormat("ObjectPool", "[{0} GetObject] Key : {1}", poolName, cacheKey);
        GameObject obj = null;
        if (pooledObjects.Count > 0)
        {
            
            // Example: with objects named A, B, C in that order, key "B" returns B and leaves A,
            // C, while an unknown key returns C, the last one. An empty pool returns null. The
            // object is neither activated nor reparented here.
            obj = pooledObjects.Find((a)=> { return a.name.Equals(cacheKey); });

            // 캐시된 오브젝트가 있으면
            if (obj != null)
            {
                Debug.LogFormat("ObjectPool", "{0} - Found pooledObj by cache key : {1}", poolName, cacheKey);
                pooledObjects.Remove(obj);
            }
            else
            {
                Debug.LogFormat("ObjectPool", "{0} - Could not find pooledObj by cache key : {1}", poolName, cacheKey);
                obj = pooledObjects[pooledObjects.Count - 1];
                pooledObjects.RemoveAt(pooledObjects.Count - 1);
            }
        }
        return obj;
    }

    public void Shrink(object sender)
    {
        Debug.LogFormat("ObjectPool", "[{0} Shrink] ", poolName);
        // ObjectPoolingManager 의 NPC ObjectPool에 담자
        ObjectPoolingManager.Instance
            .GetObjectPool("NPC").pooledObjects
            .AddRange(pooledObjects);

        // Objects are reparented under the NPC pool's root before this pool is removed, because
        // removal destroys this pool's root and everything still beneath it.
        for(int i=0;i<pooledObjects.Count;i++)
        {
            pooledObjects[i].gameObject.transform.SetParent(
                ObjectPoolingManager.Instance.GetObjectPool("NPC").poolRoot.transform);
        }
        // 먼저 pool들을 clear한 후
        pooledObjects.Clear();

        // command에 대한 이벤트 해제
        _disposer.Dispose();


        // 지금 풀을 등록 해제(풀 객체 파괴)
        ObjectPoolingManager.Instance.RemoveObjectPool(poolName);
    }

    public void PushToObjectPool(string cachekey, GameObject obj)
    {
        Debug.LogFormat("ObjectPool", "[{0} PushToObjectPool] ", poolName);
        Debug.LogFormat("ObjectPool", "cachekey : {0}, objName : {1}", cachekey, obj.name);

        // 이 풀의 poolRoot를 부모로 만든 후
        obj.transform.SetParent(poolRoot.transform, true);

        obj.SetActive(false); //deactivate it.
        pooledObjects.Add(obj);
    }

}
