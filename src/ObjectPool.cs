/*
 * Keeps a list of reusable copies of one prefab, parented under this object. It hands out the
 * first inactive copy and grows the list when every copy is in use. Awake prefills PoolSize
 * inactive copies. A caller returns an object just by deactivating it, because the active flag is
 * the only in-use marker.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour 
{
    public GameObject ObjectPoolGameObject;
    public int PoolSize = 20;
    public List<GameObject> PoolList = new List<GameObject>();

    void Awake()
    {
        GameObject obj;
        for (int i = 0; i < PoolSize; i++)
        {
            obj = Instantiate(ObjectPoolGameObject);
            PoolList.Add(obj);
            obj.transform.parent = transform;
            obj.SetActive(false);
        }
    }

	public void RemakePool()
	{
		// Replaces the list reference, so from here on the getters no longer see copies made
		// earlier.
		PoolList = new List<GameObject>();
		GameObject obj;
		for (int i = 0; i < PoolSize; i++)
		{
			obj = Instantiate(ObjectPoolGameObject);
			PoolList.Add(obj);
			obj.transform.parent = transform;
			obj.SetActive(false);
		}
	}

    public GameObject GetPooledObjByPosition(Vector3 position)
    {
        // Linear scan: the first copy not active in the hierarchy is reused, so lookup cost grows
        // with the pool size.
        foreach (GameObject go in PoolList)
        {
            if (go.activeInHierarchy)
                continue;

            go.SetActive(true);
            go.transform.position = position;
            return go;
        }

        // Every copy is busy, so the pool grows by one for good and PoolList can exceed PoolSize.
        GameObject newObj = Instantiate(ObjectPoolGameObject);
        PoolList.Add(newObj);
        newObj.transform.parent = transform;
        newObj.transform.position = position;
        return newObj;
    }

    public GameObject GetPooledObj()
    {
        foreach (GameObject go in PoolList)
        {
            if (go.activeInHierarchy)
                continue;

            go.SetActive(true);
            return go;
        }

        GameObject newObj = Instantiate(ObjectPoolGameObject);
        PoolList.Add(newObj);
		newObj.SetActive(true);
        newObj.transform.parent = transform;
        return newObj;
    }
}
