// Stand-in for PathologicalGames' PoolManager: a SpawnPool object registers under its name and
// spawns prefab N from Resources/<pool>/N.prefab, reusing despawned copies.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    public class SpawnPool : MonoBehaviour
    {
        private List<Transform> despawned = new List<Transform>();
        private Dictionary<Transform, string> prefabOf = new Dictionary<Transform, string>();

        void Awake()
        {
            PoolManager.Pools[name] = this;
        }

        public Transform Spawn(string prefabName)
        {
            return Spawn(prefabName, transform);
        }

        public Transform Spawn(string prefabName, Transform parent)
        {
            Transform item = despawned.Find(t => prefabOf[t] == prefabName);
            if (item != null)
            {
                despawned.Remove(item);
            }
            else
            {
                GameObject prefab = (GameObject)Resources.Load(name + "/" + prefabName, typeof(GameObject));
                if (prefab == null)
                {
                    Debug.Log("SpawnPool " + name + ": no prefab " + prefabName);
                    return null;
                }
                GameObject copy = GameObject.Copy(prefab);
                copy.SetActive(false);
                copy.inScene = true;
                item = copy.transform;
                int count = 1;
                foreach (string made in prefabOf.Values)
                {
                    count += made == prefabName ? 1 : 0;
                }
                prefabOf[item] = prefabName;
                item.name = prefabName + count.ToString("000");
            }
            item.parent = parent;
            // No message is sent to the object in this stub, unlike PoolManager, which broadcasts
            // OnSpawned when an instance is spawned and OnDespawned when it is despawned.
            item.gameObject.SetActive(true);
            return item;
        }

        public void Despawn(Transform item)
        {
            Despawn(item, transform);
        }

        public void Despawn(Transform item, Transform parent)
        {
            if (despawned.Contains(item))
            {
                return;
            }
            item.gameObject.SetActive(false);
            item.parent = parent;
            despawned.Add(item);
        }
    }
}
