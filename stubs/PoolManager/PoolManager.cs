// Stand-in for the PoolManager plug-in (PathologicalGames): a SpawnPool registers under its
// object's name; Spawn reuses a despawned copy of the prefab or instantiates one, and sends it
// OnSpawned; Despawn deactivates the object and parents it. Only the members the code uses.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool : MonoBehaviour
	{
		readonly List<(Transform prefab, Transform instance)> spawned = new List<(Transform, Transform)>();

		void Awake()
		{
			PoolManager.Pools[gameObject.name] = this;
		}

		public Transform Spawn(Transform prefab)
		{
			Transform instance = spawned.FirstOrDefault(s => s.prefab == prefab && s.instance != null && !s.instance.gameObject.activeSelf).instance;
			if (instance == null)
			{
				instance = ((GameObject)Instantiate(prefab.gameObject)).transform;
				spawned.Add((prefab, instance));
			}
			instance.parent = transform;
			instance.gameObject.SetActive(true);
			instance.gameObject.SendMessage("OnSpawned", this);
			return instance;
		}

		public void Despawn(Transform instance, Transform parent)
		{
			instance.gameObject.SetActive(false);
			instance.parent = parent;
		}
	}
}
