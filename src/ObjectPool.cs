/*
 * Keeps one shared pool of inactive bullet objects, queued by the Resources path they were loaded
 * from. GetBullet either reuses a queued object or instantiates the prefab and records its path;
 * it then places and activates the object and registers its Bullet with BulletManager. RecycleObj
 * deactivates the object, unregisters it and queues it under its recorded path. ClearPool drops
 * all queues and paths and empties BulletManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Danmaku;

/// <summary>
/// 子弹对象池，按路径回收和复用子弹
/// </summary>
public class ObjectPool
{
    private static ObjectPool instance;

    private Dictionary<string, Queue<GameObject>> pool = new Dictionary<string, Queue<GameObject>>();

    private Dictionary<GameObject, string> paths = new Dictionary<GameObject, string>();

    public static ObjectPool GetInstance()
    {
        if (instance == null)
        {
            instance = new ObjectPool();
        }
        return instance;
    }

    public GameObject GetBullet(string path, Vector3 position, Quaternion rotation)
    {
        GameObject obj;
        Queue<GameObject> queue;
        if (pool.TryGetValue(path, out queue) && queue.Count > 0)
        {
            obj = queue.Dequeue();
        }
        else
        {
            obj = Object.Instantiate(Resources.Load<GameObject>(path), position, rotation);
            paths[obj] = path;
        }
        // A reused object keeps its old transform, so position and rotation are set again
        // whichever branch ran.
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        BulletManager.InsertBullet(obj.GetComponent<Bullet>());
        return obj;
    }

    public void RecycleObj(GameObject obj)
    {
        // 同一帧内被回收两次时只回收一次
        if (!obj.activeSelf)
        {
            return;
        }
        obj.SetActive(false);
        BulletManager.RemoveBullet(obj.GetComponent<Bullet>());
        Queue<GameObject> queue;
        // obj must have come from GetBullet since the last ClearPool, or paths has no entry for
        // it.
        if (!pool.TryGetValue(paths[obj], out queue))
        {
            queue = new Queue<GameObject>();
            pool[paths[obj]] = queue;
        }
        queue.Enqueue(obj);
    }

    public void ClearPool()
    {
        pool.Clear();
        paths.Clear();
        BulletManager.ClearBulletManager();
    }
}
