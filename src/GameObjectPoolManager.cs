/*
 * Hands out instances of prefabs registered by code, reusing an inactive instance of the same code
 * before instantiating a new one under this object. Instances are kept per code in a dictionary
 * whose lists are created on the first request for that code. An instance with a positive lifetime
 * is deactivated by a coroutine after that many seconds, which makes it available to the next
 * request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Creates instances of the prefabs registered under a code, reusing an inactive instance of that
/// code when there is one. An instance goes back to the pool (inactive) after its lifetime.
/// </summary>
public class GameObjectPoolManager : MonoBehaviour_CustomBase {
	[Serializable]
	public class PooledPrefab {
		public string code;
		public GameObject prefab;
		public float lifeTime = 1f;
	}

	public List<PooledPrefab> prefabs = new List<PooledPrefab>();
	protected Dictionary<string, List<GameObject>> instances = new Dictionary<string, List<GameObject>>();

	private static GameObjectPoolManager _manager;
	public static GameObjectPoolManager manager {
		get { return _manager; }
		private set { _manager = value; }
	}

	protected virtual void Awake() {
		if (manager == null) {
			manager = this;
		} else {
			Debug.LogError("More than one GameObjectPoolManager, destroying this one.");
			Destroy(this);
		}
	}

	public GameObject CreateNewInstanceOf(string code, Vector3 position, Vector3 eulerAngles, Vector3 scale) {
		// The first registration wins when two share a code.
		PooledPrefab pooled = prefabs.Find(p => p.code == code);
		if (pooled == null || pooled.prefab == null) {
			Debug.LogWarning("No prefab registered in the pool under the code " + code);
			return null;
		}
		List<GameObject> codeInstances;
		if (!instances.TryGetValue(code, out codeInstances)) {
			codeInstances = new List<GameObject>();
			instances[code] = codeInstances;
		}
		// Drops instances destroyed elsewhere, so the search below never touches a destroyed
		// object.
		codeInstances.RemoveAll(instance => instance == null);
		// Any inactive instance counts as free, including one that other code deactivated before
		// its lifetime ran out.
		GameObject newInstance = codeInstances.Find(instance => !instance.activeSelf);
		if (newInstance == null) {
			newInstance = Instantiate(pooled.prefab) as GameObject;
			newInstance.name = code;
			newInstance.transform.parent = _transform;
			codeInstances.Add(newInstance);
		}
		Transform instanceTransform = newInstance.transform;
		instanceTransform.position = position;
		instanceTransform.eulerAngles = eulerAngles;
		instanceTransform.localScale = scale;
		newInstance.SetActive(true);
		// A lifetime of zero or less leaves the instance active until something else deactivates
		// it; until then it is never reused.
		if (pooled.lifeTime > 0f) {
			// The coroutine runs on this component, so deactivating the manager's object stops it
			// and the instance stays active.
			StartCoroutine(ReturnToPool(newInstance, pooled.lifeTime));
		}
		return newInstance;
	}

	protected IEnumerator ReturnToPool(GameObject instance, float lifeTime) {
		yield return new WaitForSeconds(lifeTime);
		// The instance may have been destroyed during the wait.
		if (instance != null) {
			instance.SetActive(false);
		}
	}
}
