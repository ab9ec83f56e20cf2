/*
 * Spawns pooled bats from both side groups each time the reactor fires, at the bat spawn rate from
 * the game config. Each side gets a random number of bats. Each bat starts just outside its own
 * group at a random height between MinPos.y and MaxPos.y. It flies toward the opposite group,
 * which is passed to it as its limit. FishManager overrides CreateObject to spawn fish with the
 * same layout.
 */
using System;
using EasyEditor;
using UnityEngine;
using Random = UnityEngine.Random;

public class BatManager : Reactor {
    public Group left;
    public Group right;
    public int max;
    public Vector2 MinPos;
    public Vector2 MaxPos;

    public override void ReactorEffect() {
        CreateBat(left, right, MoveDirection.Right);
        CreateBat(right, left, MoveDirection.Left);
    }

    public virtual void CreateObject(Group group, Group limit, MoveDirection direction, float xRand) {
        var _bat = EaPool.GetPool<Bat>(EaPoolList.Bat);
        
        // The pool may return null, and then this bat is skipped.
        if (_bat == null)
            return;

        _bat.Move(group.transform.position.set(group.transform.position.x + xRand, Random.Range(MinPos.y, MaxPos.y))
            , direction
            , limit);
    }

    void CreateBat(Group group, Group limit, MoveDirection direction) {
        // The integer Random.Range excludes max and the loop below is inclusive, so each side
        // spawns 1 to max bats. For max = 3, size is 0 to 2, which gives 1 to 3 bats; with max = 0
        // the range still returns 0, so one bat spawns.
        int size = Random.Range(0, max);

        for (int i = 0; i <= size; i++) {
            // The offset's sign is opposite to the travel direction. For MinPos.x = 1 and MaxPos.x
            // = 3, a bat moving right starts 1 to 3 units left of the left group, and a bat moving
            // left starts the same distance right of the right group.
            float xRand = Random.Range(MinPos.x, MaxPos.x) * (direction == MoveDirection.Left ? 1 : -1);

            CreateObject(group, limit, direction, xRand);
        }
    }

    public override float ReactorRate() {
        return EditorSingleton<GameConfig>.instance.background.batSpawnRate;
    }

    void OnDrawGizmos() {
        if (left && right) {
            // NaN passed to set keeps the existing x component, so the gizmo draws the
            // spawn box between the groups.
            Gizmos.DrawLine(left.transform.position.set(float.NaN, MinPos.y), left.transform.position.set(float.NaN, MaxPos.y));
            Gizmos.DrawLine(right.transform.position.set(float.NaN, MinPos.y), right.transform.position.set(float.NaN, MaxPos.y));

            Gizmos.DrawLine(left.transform.position.set(float.NaN, MinPos.y), right.transform.position.set(float.NaN, MinPos.y));
            Gizmos.DrawLine(left.transform.position.set(float.NaN, MaxPos.y), right.transform.position.set(float.NaN, MaxPos.y));
        }
    }
}
