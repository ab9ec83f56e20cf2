/*
 * Spawns pooled fish using BatManager's layout and timing at the fish spawn rate, and sizes each
 * fish by where its depth falls between MaxPos.y and factor.
 */
using EasyEditor;
using UnityEngine;

public class Fish : Bat {
}

public class FishManager : BatManager {
    public float minScale;
    public float maxScale;
    public float factor;
    
    public override void CreateObject(Group group, Group limit, MoveDirection direction, float xRand) {
        var fish = EaPool.GetPool<Fish>(EaPoolList.Fish);

        if (fish == null)
            return;

        fish.Move(group.transform.position.set(group.transform.position.x + xRand,
                Random.Range(MinPos.y, MaxPos.y)), direction, limit);

        // raito is 0 when the magnitude of y equals that of MaxPos.y, and 1 when it equals that of
        // factor. For example, MaxPos.y -1, factor -5 and y -3 give 0.5. Lerp clamps any value
        // outside 0 to 1.
        var raito = (fish.transform.position.y.abs() - MaxPos.y.abs()) / (factor.abs() - MaxPos.y.abs());

        fish.transform.localScale = new Vector3(Mathf.Lerp(minScale, maxScale, raito),
            Mathf.Lerp(minScale, maxScale, raito));
    }

    public override float ReactorRate() {
        return EditorSingleton<GameConfig>.instance.background.fishSpawnRate;
    }
}
