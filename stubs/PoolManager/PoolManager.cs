// Stand-in for the PoolManager plug-in (Path-o-logical Games, namespace PathologicalGames): named
// pools that spawn copies of their prefabs and keep despawned copies for reuse.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

		/// <summary>A pool is an object of the scene that first uses it and goes with that scene, as the
		/// plug-in's pools do; the next scene's first use makes a new one.</summary>
		public SpawnPool this[string key]
		{
			get
			{
				SpawnPool pool;
				if (!pools.TryGetValue(key, out pool) || !pool) pools[key] = pool = new GameObject(key).AddComponent<SpawnPool>();
				return pool;
			}
		}
	}

	public class SpawnPool : MonoBehaviour
	{
		readonly Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
		readonly Dictionary<string, List<Transform>> despawned = new Dictionary<string, List<Transform>>();
		readonly Dictionary<Transform, string> spawned = new Dictionary<Transform, string>();

		/// <summary>Host hook: the prefab this pool spawns under its name (the editor's pool list).</summary>
		public void Register(GameObject prefab)
		{
			prefabs[prefab.name] = prefab.transform;
		}

		public Transform Spawn(Transform prefab)
		{
			Register(prefab.gameObject);
			return Spawn(prefab.name, null);
		}

		public Transform Spawn(string prefabName) { return Spawn(prefabName, null); }

		/// <summary>Reuses a despawned copy or makes one, at the origin under the parent (or the pool),
		/// active, then sends it OnSpawned.</summary>
		public Transform Spawn(string prefabName, Transform parent)
		{
			Transform prefab;
			if (!prefabs.TryGetValue(prefabName, out prefab) || !prefab)
			{
				Host.Print("SpawnPool " + name + ": no prefab " + prefabName);
				return null;
			}
			List<Transform> free;
			if (!despawned.TryGetValue(prefabName, out free)) despawned[prefabName] = free = new List<Transform>();
			free.RemoveAll(t => !t);
			Transform inst;
			if (free.Count > 0)
			{
				inst = free[free.Count - 1];
				free.RemoveAt(free.Count - 1);
			}
			else
			{
				inst = ((GameObject)Object.Instantiate(prefab.gameObject)).transform;
				inst.name = prefabName;
			}
			inst.position = Vector3.zero;
			inst.rotation = Quaternion.identity;
			inst.parent = parent != null ? parent : transform;
			inst.gameObject.SetActive(true);
			spawned[inst] = prefabName;
			Host.Notify(inst.gameObject, "OnSpawned");
			return inst;
		}

		public void Despawn(Transform instance)
		{
			string prefabName;
			if (!spawned.TryGetValue(instance, out prefabName))
			{
				Host.Print("SpawnPool " + name + ": " + instance.name + " was not spawned by this pool");
				return;
			}
			spawned.Remove(instance);
			instance.gameObject.SetActive(false);
			instance.parent = transform;
			despawned[prefabName].Add(instance);
		}
	}
}
