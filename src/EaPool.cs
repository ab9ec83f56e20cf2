using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class PoolEntry {
    public EaPoolList type;
    public GameObject prefab;
    public int amount;
}

/// <summary>
/// The scene's pools: each entry's copies are made on Awake, and GetPool activates a free one, making
/// one more when all are in use. A type without an entry gives null.
/// </summary>
public class EaPool : EaSingleton<EaPool> {
    public List<PoolEntry> entries;

    readonly Dictionary<EaPoolList, List<GameObject>> pools = new Dictionary<EaPoolList, List<GameObject>>();

    protected override void Awake() {
        base.Awake();

        entries.ForEach(e => {
            pools[e.type] = new List<GameObject>();
            for (int i = 0; i < e.amount; i++)
                Create(e).SetActive(false);
        });
    }

    GameObject Create(PoolEntry entry) {
        var obj = Instantiate(entry.prefab);
        pools[entry.type].Add(obj);
        return obj;
    }

    public static GameObject GetPool(EaPoolList type) {
        var entry = instance.entries.FirstOrDefault(e => e.type == type);
        if (entry == null)
            return null;

        var obj = instance.pools[type].FirstOrDefault(o => !o.activeSelf) ?? instance.Create(entry);
        obj.SetActive(true);
        return obj;
    }

    public static T GetPool<T>(EaPoolList type) where T : Component {
        var obj = GetPool(type);
        return obj == null ? null : obj.GetComponent<T>();
    }

    public static void DisableAll() {
        instance.pools.Values.ToList().ForEach(p => p.ForEach(o => o.SetActive(false)));
    }
}
