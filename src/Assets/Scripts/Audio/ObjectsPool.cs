/*
 * Keeps reusable instances of each prefab, matched by name, where an inactive instance counts as
 * free. initPool must run first to build one list per prefab. GetObjectForType then hands out a
 * free instance or creates one. PoolObject, or simply deactivating an object, makes it available
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsPool : MonoBehaviour {
	
	public GameObject[] objectPrefabs;
	public int defaultBufferAmount = 3;
	public List<GameObject>[] pooledObjects;

	[HideInInspector]
	public int[] amountToBuffer;

	public delegate void HandleCreate(GameObject obj);
	public HandleCreate OnCreate;
	
	void Awake () {
	}


	
	public void initPool ()
	{
		// Repeated calls do nothing once the lists exist.
		if (pooledObjects != null) {
			return;
		}

		pooledObjects = new List<GameObject>[objectPrefabs.Length];
		
		int i = 0;
		
		foreach (GameObject objectPrefab in objectPrefabs) {
			pooledObjects[i] = new List<GameObject>();
			
			int bufferAmount;

			// Prefabs past the end of amountToBuffer get defaultBufferAmount instances.
			if (i < amountToBuffer.Length) {
			    bufferAmount = amountToBuffer[i];
			} else {
			    bufferAmount = defaultBufferAmount;
			}

			for (int n = 0; n < bufferAmount; n++) {
			    GameObject newObj = Instantiate(objectPrefab);
				
				if (OnCreate != null) {
					OnCreate(newObj);
				}
				
			    // Renaming to the prefab name, without the Instantiate clone suffix, lets
			    // PoolObject match the instance to its prefab.
			    newObj.name = objectPrefab.name;
				PoolObject(newObj);
			}

			i++;
			
		}
	}

	public GameObject GetObjectForType (string objectType, bool lazySearch = false, bool onlyPooled = false)
	{
		
		
		for (int i = 0; i < objectPrefabs.Length; i++) {
			GameObject prefab = objectPrefabs[i];
			
			// lazySearch also accepts a prefab whose name contains objectType; the first matching
			// prefab in array order wins.
			if (prefab.name == objectType || (lazySearch && prefab.name.IndexOf(objectType) != -1)) {
			    for (int n = 0; n < pooledObjects[i].Count; n++) {
					if (!pooledObjects[i][n].activeInHierarchy) {
					    GameObject obj = pooledObjects[i][n];
					    obj.SetActive(true);
					    return obj;
					}
			    }
			    
				
				// With onlyPooled set and every instance busy, the method returns null instead of
				// growing the pool.
				if (!onlyPooled)
				{
					GameObject newObj = Instantiate(objectPrefabs[i]);
	            
					if (OnCreate != null) {
						OnCreate(newObj);
					}
					
					pooledObjects[i].Add(newObj);
	
					newObj.name = objectType;
	
					newObj.transform.SetParent(transform);
					
					newObj.SetActive(true);
					return newObj;
				}
				
			}
		}
		
		
		
		return null;
		
	}

	
	
	
	public void PoolObject (GameObject obj)
	{
		for (int i = 0; i < objectPrefabs.Length; i++) {
			// An object whose name matches no prefab is left untouched.
			if (objectPrefabs[i].name == obj.name) {
			    obj.SetActive(false);
			    
			    obj.transform.SetParent(transform);
			    
			    pooledObjects[i].Add(obj);

			
			    return;
			}
		}
	}
	
	
	
	
	
	
	public void InitObject(string objectType, float amount)
	{
		for (int i = 0; i < objectPrefabs.Length; i++) {
			GameObject prefab = objectPrefabs[i];
			
			if (prefab.name == objectType) {
				// amount is a float, so 2.5 creates three instances. They are added inactive,
				// ready for GetObjectForType.
				for (int n = 0; n < amount; n++) {
					GameObject newObj = Instantiate (objectPrefabs [i]);

					if (OnCreate != null) {
						OnCreate (newObj);
					}

					pooledObjects [i].Add (newObj);

					newObj.name = objectType;

					newObj.transform.SetParent (transform);

					newObj.SetActive (false);
				}
			}
		}
	}

}
