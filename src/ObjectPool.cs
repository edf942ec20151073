/*
 * Keeps inactive copies of one prefab per sprite type under this object and hands out the first
 * copy not active in the hierarchy. Awake makes poolAmount copies of each, and none are added
 * later, so GetPooledObject returns null once every copy of a type is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour {
	public static ObjectPool current;

		[SerializeField]
		private int poolAmount = 5;
		// One prefab per SpriteType, indexed as pooledObjects is.
		[SerializeField]
		private GameObject[] pooledPrefabs;
		private List<GameObject>[] pooledObjects;

		void Awake(){
				current = this;
				// There is one list per SpriteType value, so pooledPrefabs must hold at least two
				// prefabs, indexed the same way.
				pooledObjects = new List<GameObject>[2];

				for (int i = 0; i < pooledObjects.Length; i++) {
						pooledObjects [i] = new List<GameObject> ();
				}

				for (int i = 0; i < poolAmount; i++) {
						for (int spriteType = 0; spriteType < pooledObjects.Length; spriteType++) {
								AddToPool (pooledPrefabs [spriteType], spriteType);
						}
				}
		}

		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
	
		}

		void AddToPool(GameObject pooledObject, int spriteType) {
				GameObject obj = Instantiate(pooledObject) as GameObject;
				obj.SetActive(false);
				obj.transform.parent = this.transform;
				pooledObjects[spriteType].Add(obj);
		}

		public GameObject GetPooledObject (int spriteType) {
				for (int i = 0; i < pooledObjects[spriteType].Count; i++) {
						if(!pooledObjects[spriteType] [i].activeInHierarchy) {
								return pooledObjects[spriteType] [i];
						}
				}

				return null;
		}
}
