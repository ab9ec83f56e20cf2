/*
 * Every spawnRate seconds, sends a pooled Helicopter from one side toward a Group. If the selected
 * background type is not in types, it sends an Obstacle instead. spawnTime counts only untargeted
 * spawns and decides whether a flight repeats.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class HelicopterManager : EaSingleton<HelicopterManager>
{
    public List<BackgroundType> types;
    public float spawnRate;
    public Group left;
    public Group right;
    public float minPos;
    public float maxPos;
    [ReadOnly]
    public bool SpawnObstacleInstead = false;

    IEnumerator Start()
    {
        var isMatch = types.Any(t => t == EaSingleton<DynamicBackground>.instance.selectedBackground.type);

        if (!isMatch)
        {
            SpawnObstacleInstead = true;
        }

        var wait = new WaitForSeconds(spawnRate);
        while (true)
        {
            yield return wait;
            SpawnHelicopter();
        }
    }

    private int spawnTime;

    public void SpawnHelicopter(Group target = null)
    {
        // A targeted spawn never repeats. Among untargeted spawns, the first never repeats, the
        // second always does, and later ones repeat half the time.
        var repeat = target ? false : spawnTime == 0 ? false : spawnTime == 1 || Random.Range(0, 2) == 1;

        if (target == null)
        {
            spawnTime++;
        }

        // Without a target, left or right is chosen with equal odds.
        var spawnPoint = target ?? (Random.Range(0, 2) == 1 ? left : right);

        var newHeli = SpawnObstacleInstead ? EaPool.GetPool<Helicopter>(EaPoolList.Obstacle) : EaPool.GetPool<Helicopter>(EaPoolList.Helicopter);

        var random = Random.Range(minPos, maxPos);
        // The flight starts a random distance outside the group that is not the target. Targeting
        // left starts at right.x + random; otherwise it starts at left.x - random. It flies in the
        // direction of the target's opposite group.
        newHeli.Move(spawnPoint == left ? right.transform.position.set(right.transform.position.x + random) : left.transform.position.set(left.transform.position.x - random), spawnPoint, spawnPoint.opposite.direction, repeat);
    }
}
