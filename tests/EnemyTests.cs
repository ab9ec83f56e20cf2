/*
 * Covers the enemy side of play: waves from the left and right groups, attacks on the player,
 * helicopter and obstacle flights, the object pool and coin pickup. Most tests use Play.Begin,
 * which gives the player 100 health so attacks cannot end the run early. Those using Play.Load
 * either let no time pass or click Play themselves and keep the default health. The wait lengths
 * are tied to the game's own spawn, attack and pickup timers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests {
    [Fact]
    public void KilledWaveBringsTheNextOneBehindTheGroup() {
        Play.Begin(BackgroundType.Bamboo);
        Assert.Equal(1, Program.Alive(Scene.left));
        // Killing the single opening enemy adds 1 to the score and leaves currentRound at 3.
        Scene.left.KillAllEnemy();
        Assert.Equal("1", Scene.ui.scoreText.text);
        Assert.Equal(3, Scene.left.currentRound);
        var next = Scene.left.activeEnemies.Last();
        Assert.Equal(1, Program.Alive(Scene.left));
        // The replacement enemy is the last entry in activeEnemies and starts at or behind the
        // group's x position.
        Assert.True(next.transform.position.x <= Scene.left.transform.position.x);
        Program.Run("wait 0.6");
        // Distinct merges repeated entries before counting, and after 0.6 s exactly one listed
        // enemy is active.
        Assert.Single(Scene.left.activeEnemies.Distinct(), e => e.isActiveAndEnabled);
    }

    [Fact]
    public void WaveSizeGrowsWithTheRoundUpToMaxRound() {
        Play.Load(BackgroundType.Bamboo);
        var group = Scene.left;
        // Each tuple is a round and the inclusive range the enemy count must fall in after one
        // Spawn. For example, round 6 must give 3 to 5 enemies. The counter is zeroed first so
        // each count covers only that spawn.
        foreach (var (round, min, max) in new[] { (2, 1, 1), (6, 3, 5), (25, 12, 24) }) {
            group.currentRound = round;
            group.enemies = 0;
            group.Spawn();
            Assert.InRange(group.enemies, min, max);
        }
        // Spawn leaves currentRound as it was set, still 25 after the last case.
        Assert.Equal(25, group.currentRound);
    }

    [Fact]
    public void EnemiesReachAndHitThePlayerUntilTheGameIsOver() {
        Play.Load(BackgroundType.Bamboo);
        // Clicking Play by hand instead of calling Begin keeps the default health. That health is
        // 2 after 2.2 s, and 1 s later it is 0, which ends the game and sets timeScale to 0.
        Program.Run("click Play");
        var body = Play.Get<PlayerBody>("Player");
        Program.Run("wait 2.2");
        Assert.Equal(2, body.health);
        Assert.Contains(Scene.left.activeEnemies, e => e.isAttacking);
        Program.Run("wait 1");
        Assert.Equal(0, body.health);
        Assert.True(Scene.player.isDeath && Scene.player.isDestroyed);
        Assert.True(Scene.ui.gamOverPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SightStartsNoAttackWhileAttackingDroppingOrOnADeadPlayer() {
        Play.Begin(BackgroundType.Bamboo);
        var enemy = Scene.right.activeEnemies[0];
        var sight = enemy.GetComponentsInChildren<EnemySight>()[0];
        var body = Play.Get<PlayerBody>("Player");
        // Three trigger sends test each blocking state in turn: dropping from a helicopter, then a
        // dead player, then neither. Only the last one starts an attack.
        enemy.isHelicopting = true;
        Engine.SendToAll(sight.gameObject, "OnTriggerEnter", Play.Get<Collider>("Player"));
        Assert.False(enemy.isAttacking);
        enemy.isHelicopting = false;
        Scene.player.isDeath = true;
        Engine.SendToAll(sight.gameObject, "OnTriggerEnter", Play.Get<Collider>("Player"));
        Assert.False(enemy.isAttacking);
        Scene.player.isDeath = false;
        Engine.SendToAll(sight.gameObject, "OnTriggerEnter", Play.Get<Collider>("Player"));
        Assert.True(enemy.isAttacking);
        Program.Run("wait 0.55");
        // One hit within 0.55 s takes the padded 100 health down to 99.
        Assert.Equal(99, body.health);
    }

    [Fact]
    public void HelicoptersDropEnemiesWhileVisibleAndLeavePastTheLimit() {
        Play.Begin(BackgroundType.BloodMoon);
        Program.Run("wait 4.1");
        var helicopter = Play.Live<Helicopter>().Single();
        Assert.Equal("Rotor", helicopter.audioSource.clip.name);
        Program.Run("wait 1.2");
        var dropped = Engine.Live<EnemyController>().Where(e => e.isHelicopting).ToList();
        Assert.NotEmpty(dropped);
        Program.Run("wait 1.5");
        // After landing, each dropped enemy belongs to the left group if its moveDirection equals
        // the left group's direction, and otherwise to the right group.
        Assert.All(dropped, e => Assert.Contains(e, (e.moveDirection == Scene.left.direction ? Scene.left : Scene.right).activeEnemies));
        Program.Run("wait 3");
        // Three more seconds carry the helicopter past its limit, and it is disabled.
        Assert.False(helicopter.isActiveAndEnabled);
    }

    [Fact]
    public void OnlyTheSecondTimedHelicopterAlwaysRepeatsAndHandoffsNever() {
        Play.Begin(BackgroundType.BloodMoon);
        var manager = EaSingleton<HelicopterManager>.instance;
        manager.SpawnHelicopter();
        manager.SpawnHelicopter();
        var flights = Play.Live<Helicopter>();
        Assert.Equal(new[] { false, true }, flights.Select(h => h.repeat));
        // first holds the second, repeating helicopter. Doubling its limit's position places it
        // beyond the limit, on the far side from the origin.
        var first = flights[1];
        first.transform.position = first.limit.transform.position * 2;
        Program.Run("wait 0.1");
        // Except removes both original flights, so Single picks the newly spawned handoff. The
        // handoff heads for the opposite limit and does not repeat.
        var handoff = Play.Live<Helicopter>().Except(flights).Single();
        Assert.False(handoff.repeat);
        Assert.Equal(first.limit.opposite, handoff.limit);
        Assert.False(first.isActiveAndEnabled);
    }

    [Fact]
    public void ObstaclesFlyOnUnlistedBackgroundsWithTheirSprite() {
        Play.Begin(BackgroundType.Bamboo);
        Program.Run("wait 4.1");
        var obstacle = Play.Live<Obstacle>().Single();
        Assert.Equal("bambooObstacle", obstacle.spriteRenderer.sprite.name);
        Assert.False(obstacle.effect.gameObject.activeSelf);
        // The is check counts obstacles among Helicopter components, so this allows only obstacles
        // to be flying on Bamboo.
        Assert.DoesNotContain(Play.Live<Helicopter>(), h => !(h is Obstacle));
        var angle = obstacle.transform.rotation.eulerAngles.z;
        Program.Run("wait 0.1");
        // The z rotation changes within 0.1 s, so the obstacle spins while flying.
        Assert.NotEqual(angle, obstacle.transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void PoolReusesAFreedObjectAndGrowsWhenAllAreInUse() {
        Play.Load(BackgroundType.Bamboo);
        // Five requests with none freed in between return five distinct bats. Disabling one makes
        // the next request return that same bat, and an id outside the list returns null.
        var bats = Enumerable.Range(0, 5).Select(_ => EaPool.GetPool<Bat>(EaPoolList.Bat)).ToList();
        Assert.Equal(5, bats.Distinct().Count());
        bats[2].gameObject.SetActive(false);
        Assert.Same(bats[2], EaPool.GetPool<Bat>(EaPoolList.Bat));
        Assert.Null(EaPool.GetPool(EaPoolList.Bat + 100));
    }

    [Fact]
    public void CoinNearThePlayerIsCollectedOrFadesAway() {
        Play.Begin(BackgroundType.Bamboo);
        Program.Run("wait 3.01");
        var coin = Play.Live<Coin>().Single();
        // The coin appears between 0.5 and 4 units from x = 0.
        Assert.InRange(coin.transform.position.x.abs(), 0.5f, 4);
        Program.Run("wait 3.1");
        // The Collector object sits at y = 0. The coin is still active at first and is collected
        // 0.5 s later, which adds 5 money, plays Collect once and updates the second money text.
        var collector = Play.Live<SelfDisable>().Single(e => e.gameObject.name == "Collector");
        Assert.Equal(0, collector.transform.position.y);
        Assert.True(coin.isActiveAndEnabled);
        Program.Run("wait 0.5");
        Assert.False(coin.isActiveAndEnabled);
        Assert.Equal(5, EaSerializable<GameData>.instance.money);
        Assert.Equal(1, Play.Heard("Collect"));
        Assert.Equal("5", Scene.ui.moneyTexts[1].text);
    }
}
