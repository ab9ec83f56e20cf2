/*
 * Spawns waves of pooled enemies in a row from its own position and counts how many are still
 * alive. When that count reaches zero it spawns the next wave. Wave size grows with currentRound,
 * which rises after each wave until maxRound. KillAllEnemy damages every active enemy at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Group : MonoBehaviour
{
    public float minMargin;
    public float maxMargin;

    public Group opposite;
    public MoveDirection direction;

    [ReadOnly]
    public int enemies;
    [ReadOnly]
    public int currentRound = 1;

    public int maxRound = 25;

    public List<EnemyController> activeEnemies = new List<EnemyController>();

    private void Start()
    {
        enemies = 0;
        currentRound = 1;
        Spawn();
    }

    public void Spawn()
    {
        // Random.Range with ints excludes the upper bound, and the result is clamped to at least
        // 1. For example, round 1 gives Range(0,1) = 0, which is raised to 1; round 6 gives 3, 4
        // or 5.
        var value = EaInt.clamp(UnityEngine.Random.Range(currentRound / 2, currentRound), 1, int.MaxValue);

        Spawn(value);
    }


    /// <summary>
    /// Sets onHumanDeath to null, so an enemy added here does not lower this group's count unless a
    /// caller attaches Death afterwards, as Spawn does.
    /// </summary>
    public void AddEnemy(EnemyController enemy)
    {
        enemy.moveDirection = direction;
        enemy.group = this;
        enemy.onHumanDeath = null;
        enemy.RestoreBody();
        activeEnemies.Add(enemy);
    }

    private void Spawn(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            var enemy = EaPool.GetPool<EnemyController>(EaPoolList.Enemy);
            // The offset is one random margin times i and points opposite the move direction.
            // Enemy 0 therefore sits exactly on the group position, and each later enemy is placed
            // farther behind.
            enemy.transform.position = transform.position + (direction == MoveDirection.Left ? Vector3.right : Vector3.left) * UnityEngine.Random.Range(minMargin, maxMargin) * i;
            AddEnemy(enemy);
            enemies++;
            // Must come after AddEnemy, because AddEnemy clears this callback.
            enemy.onHumanDeath = Death;
        }

        if (currentRound < maxRound)
            currentRound++;
    }

    public readonly static Vector2 min = new Vector2(1, 1);
    public readonly static Vector2 max = new Vector2(5, 5);
    /// <summary>
    /// Walks activeEnemies backward and skips inactive entries. For each active enemy it stops
    /// animation and applies 100 damage to one random body part. The push is random, between 1 and
    /// 5 on x and y, and points opposite the enemy's bindingDirection.
    /// </summary>
    public void KillAllEnemy()
    {
        for (int i = activeEnemies.Count - 1; i >= 0; i--)
        {
            if (!activeEnemies[i].isActiveAndEnabled)
                continue;

            activeEnemies[i].isAnimate = false;
            activeEnemies[i].model.bodyPaths[UnityEngine.Random.Range(0, activeEnemies[i].model.bodyPaths.Count)]
                .ApplyDame(100, transform.position, new Vector3(UnityEngine.Random.Range(min.x, max.x), UnityEngine.Random.Range(min.y, max.y)), activeEnemies[i].bindingDirection == MoveDirection.Left ? MoveDirection.Right : MoveDirection.Left);
        }
    }

    /// <summary>
    /// Called through an enemy's onHumanDeath; when the last enemy of a wave dies, the next wave
    /// spawns.
    /// </summary>
    void Death()
    {
        enemies--;
        if (enemies == 0)
        {
            Spawn();
        }
    }
}
