// Stand-in for the PoolManager asset (namespace PathologicalGames): a small working object pool.
// A spawn pool reuses despawned instances of its prefabs, or instantiates new ones, activating them
// and sending them "OnSpawned"; a despawn sends "OnDespawned" and deactivates the instance.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// The static Pools dictionary is the registry that every pool shares. Create adds a SpawnPool
    /// component to the owner and files it under its name, replacing any earlier entry of that
    /// name. Destroy unregisters a pool and destroys its whole owner object. Preloaded instances
    /// start inactive in the despawned list, and Spawn reuses the most recently despawned instance
    /// first.
    /// </summary>
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict : Dictionary<string, SpawnPool>
    {
        // The pool lives on the owner object; its instances are made under it.
        public SpawnPool Create(string poolName, GameObject owner)
        {
            SpawnPool pool = owner.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            this[poolName] = pool;
            return pool;
        }

        public bool Destroy(string poolName)
        {
            SpawnPool pool;
            if (!TryGetValue(poolName, out pool))
            {
                return false;
            }
            Remove(poolName);
            Object.Destroy(pool.gameObject);
            return true;
        }
    }

    public class PrefabPool
    {
        public Transform prefab;
        public int preloadAmount = 1;

        internal readonly List<Transform> spawned = new List<Transform>();
        internal readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName;

        private readonly List<PrefabPool> _prefabPools = new List<PrefabPool>();

        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            _prefabPools.Add(prefabPool);
            for (int i = 0; i < prefabPool.preloadAmount; i++)
            {
                Transform instance = Instantiate(prefabPool.prefab, transform);
                instance.gameObject.SetActive(false);
                prefabPool.despawned.Add(instance);
            }
        }

        public Transform Spawn(string prefabName)
        {
            PrefabPool prefabPool = _prefabPools.Find(p => p.prefab.name == prefabName);
            Transform instance;
            if (prefabPool.despawned.Count > 0)
            {
                instance = prefabPool.despawned[prefabPool.despawned.Count - 1];
                prefabPool.despawned.RemoveAt(prefabPool.despawned.Count - 1);
            }
            else
            {
                instance = Instantiate(prefabPool.prefab, transform);
            }
            prefabPool.spawned.Add(instance);
            instance.gameObject.SetActive(true);
            instance.gameObject.SendMessage("OnSpawned", null, SendMessageOptions.DontRequireReceiver);
            return instance;
        }

        public void Despawn(Transform instance)
        {
            foreach (PrefabPool prefabPool in _prefabPools)
            {
                if (prefabPool.spawned.Remove(instance))
                {
                    instance.gameObject.SendMessage("OnDespawned", null, SendMessageOptions.DontRequireReceiver);
                    instance.gameObject.SetActive(false);
                    prefabPool.despawned.Add(instance);
                    return;
                }
            }
        }

        public void DespawnAll()
        {
            foreach (PrefabPool prefabPool in _prefabPools)
            {
                foreach (Transform instance in prefabPool.spawned.ToArray())
                {
                    Despawn(instance);
                }
            }
        }

        public void RemoveFromPoolList()
        {
            SpawnPool pool;
            if (PoolManager.Pools.TryGetValue(poolName, out pool) && pool == this)
            {
                PoolManager.Pools.Remove(poolName);
            }
        }
    }
}
