// Stand-in for Cartoon FX's CFX_SpawnSystem: no pool, each call gives a fresh copy of the prefab.
using UnityEngine;

public static class CFX_SpawnSystem {

	public static GameObject GetNextObject(GameObject sourceObj, bool activateObject = true) {
		GameObject copy = (GameObject)Object.Instantiate(sourceObj);
		copy.SetActive(activateObject);
		return copy;
	}
}
