using UnityEngine;
using System.Collections.Generic;

namespace BE
{
	/// <summary>
	/// Reuses inactive copies of a prefab instead of instantiating new ones.
	/// </summary>
	public static class BEObjectPool
	{
		static Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>> ();

		public static GameObject Spawn (GameObject prefab)
		{
			GameObject go = Take (prefab);
			go.SetActive (true);
			return go;
		}

		public static GameObject Spawn (GameObject prefab, Transform parent, Vector3 localPosition)
		{
			GameObject go = Take (prefab);
			go.transform.parent = parent;
			go.transform.localPosition = localPosition;
			go.SetActive (true);
			return go;
		}

		public static void Unspawn (GameObject go)
		{
			go.SetActive (false);
		}

		// An inactive copy of the prefab that isn't destroyed, or a new copy.
		static GameObject Take (GameObject prefab)
		{
			List<GameObject> pool;
			if (!pools.TryGetValue (prefab, out pool)) {
				pool = new List<GameObject> ();
				pools [prefab] = pool;
			}
			pool.RemoveAll (x => x == null);
			foreach (GameObject go in pool) {
				if (!go.activeSelf)
					return go;
			}
			GameObject copy = UnityEngine.Object.Instantiate (prefab);
			pool.Add (copy);
			return copy;
		}
	}
}
