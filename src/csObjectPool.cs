/*
 * Keeps pools of HUD, coin, sprite, projectile and particle objects so callers reuse instances
 * instead of creating them. Each Get method returns the first object in its pool that is inactive
 * in the hierarchy, still inactive, leaving activation and placement to the caller. If none is
 * free it instantiates one more when willGrow is set, or returns null. Only the HUD pool is filled
 * in Awake; the others start empty and grow on demand.
 */
using UnityEngine;

public class csObjectPool : MonoBehaviour {
	static csObjectPool inst;
	
	public Pool hudList;
	public Pool coinList;
	public Pool spritePool;
	public Pool[] projectileList;
	public Pool[] particleList;
	
	/// <summary>
	/// Finds the scene's instance on first use and caches it.
	/// </summary>
	public static csObjectPool Inst {
		get {
			if (inst == null) {
				inst = FindObjectOfType<csObjectPool>();
			}
			return inst;
		}
	}
	
	void Awake () {
		for (int i = 0; i < hudList.pooledAmount; i++) {
			GameObject obj = Instantiate(hudList.pooledObject) as GameObject;
			Transform tr = obj.transform;
			// HUD objects go under the HUD root, and their scale is reset to one after
			// reparenting.
			tr.parent = csHUDRoot.hudRoot;
			tr.localScale = Vector3.one;
			hudList.pooledObjects.Add(tr);
			obj.SetActive(false);
		}
	}
	public Transform GetHUD () {
		// An object counts as free only while inactive, so two calls before the first result is
		// activated return the same object.
		for (int i = 0; i < hudList.pooledObjects.size; i++) {
			if (!hudList.pooledObjects[i].gameObject.activeInHierarchy) {
				return hudList.pooledObjects[i];
			}
		}
		if (hudList.willGrow) {
			GameObject obj = Instantiate(hudList.pooledObject) as GameObject;
			Transform tr = obj.transform;
			tr.parent = csHUDRoot.hudRoot;
			tr.localScale = Vector3.one;
			hudList.pooledObjects.Add(tr);
			return tr;
		}
		return null;
	}
	/// <summary>
	/// id indexes projectileList; an id outside the array throws.
	/// </summary>
	public Transform GetProjectile (int id) {
		for (int i = 0; i < projectileList[id].pooledObjects.size; i++) {
			if (!projectileList[id].pooledObjects[i].gameObject.activeInHierarchy) {
				return projectileList[id].pooledObjects[i];
			}
		}
		if (projectileList[id].willGrow) {
			GameObject obj = Instantiate(projectileList[id].pooledObject) as GameObject;
			Transform tr = obj.transform;
			projectileList[id].pooledObjects.Add(tr);
			return tr;
		}
		return null;
	}
	public Transform GetCoin () {
		for (int i = 0; i < coinList.pooledObjects.size; i++) {
			if (!coinList.pooledObjects[i].gameObject.activeInHierarchy) {
				return coinList.pooledObjects[i];
			}
		}
		if (coinList.willGrow) {
			GameObject obj = Instantiate(coinList.pooledObject) as GameObject;
			Transform tr = obj.transform;
			coinList.pooledObjects.Add(tr);
			return tr;
		}
		return null;
	}
	public Transform GetParticle (int id) {
		for (int i = 0; i < particleList[id].pooledObjects.size; i++) {
			if (!particleList[id].pooledObjects[i].gameObject.activeInHierarchy) {
				return particleList[id].pooledObjects[i];
			}
		}
		if (particleList[id].willGrow) {
			GameObject obj = Instantiate(particleList[id].pooledObject) as GameObject;
			Transform tr = obj.transform;
			particleList[id].pooledObjects.Add(tr);
			return tr;
		}
		return null;
	}
	public Transform GetSprite () {
		for (int i = 0; i < spritePool.pooledObjects.size; i++) {
			if (!spritePool.pooledObjects[i].gameObject.activeInHierarchy) {
				return spritePool.pooledObjects[i];
			}
		}
		if (spritePool.willGrow) {
			GameObject obj = Instantiate(spritePool.pooledObject) as GameObject;
			spritePool.pooledObjects.Add(obj.transform);
			return obj.transform;
		}
		return null;
	}

	/// <summary>
	/// Serializable so each pool's prefab, prewarm count and growth flag are set in the Inspector;
	/// pooledAmount is read only for the HUD pool.
	/// </summary>
	[System.Serializable]
	public class Pool {
		public GameObject pooledObject;
		public int pooledAmount;
		public bool willGrow = true;
		public BetterList<Transform> pooledObjects = new BetterList<Transform>();
	}
}
