/*
 * Drives single game behaviours on their own and checks the effects anyone can see on transforms,
 * renderers and active state. Each test starts a fresh Bamboo game with Play.Begin and acts on one
 * component directly. It then moves simulated time forward with Program.Run("wait ...") before
 * asserting, so every assertion depends on how long the wait before it lasts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BehaviourTests {
    [Fact]
    public void GhostCloneLeavesAPooledGhostAtThePoseWithTheSprite() {
        Play.Begin(BackgroundType.Bamboo);
        var trail = Play.Get<Ghost>("Trail");
        // The clone takes the player's position, while its scale comes from the trail object set
        // on the next line.
        Scene.player.transform.position = new Vector3(2, 1);
        trail.transform.localScale = new Vector3(2, 2, 1);
        trail.Clone();
        // Single fails on zero or several active ghosts, so exactly one pooled instance must be
        // live after one Clone.
        var ghost = Play.Live<GhostInstance>().Single();
        Assert.Equal(new Vector3(2, 1), ghost.transform.position);
        Assert.Equal(2, ghost.transform.localScale.x);
        Assert.Equal("Trail", ghost.GetComponent<SpriteRenderer>().sprite.name);
        // After 0.4 seconds the ghost is disabled again rather than destroyed.
        Program.Run("wait 0.4");
        Assert.False(ghost.isActiveAndEnabled);
    }

    [Fact]
    public void UltimateHatLaunchesABallThatStopsPastTheGroups() {
        Play.Begin(BackgroundType.Bamboo);
        var hat = Play.Get<UltimateHat>("UltimateHat");
        hat.CreateBall();
        Assert.False(hat.isActiveAndEnabled);
        var ball = Play.Live<AutoMove>().Single();
        Program.Run("wait 0.5");
        // Compared to one decimal place: after 0.5 s the ball is at about x = 4, and 0.6 s later
        // it has been disabled.
        Assert.Equal(4, ball.transform.position.x, 1);
        Program.Run("wait 0.6");
        Assert.False(ball.isActiveAndEnabled);
    }

    [Fact]
    public void NewBehaviourScriptMovesByItsFacingAndHides() {
        Play.Begin(BackgroundType.Bamboo);
        var mover = new GameObject("Mover").AddComponent<NewBehaviourScript>();
        mover.distance = 2;
        mover.MoveToTarget();
        Program.Run("wait 0.3");
        // With default rotation the move goes to x = -2. Turning 180° about y reverses it, so the
        // second move brings it back to 0.
        Assert.Equal(-2, mover.transform.position.x, 3);
        mover.transform.rotation = Quaternion.Euler(0, 180, 0);
        mover.MoveToTarget();
        Program.Run("wait 0.3");
        Assert.Equal(0, mover.transform.position.x, 3);
        mover.SetActive();
        Assert.False(mover.gameObject.activeSelf);
    }

    [Fact]
    public void LaserSightStopsAtTheFirstColliderAlongItsRayAndBouncesBack() {
        Play.Begin(BackgroundType.Bamboo);
        var laser = new GameObject("Laser").AddComponent<LaserSight>();
        laser.line = laser.gameObject.AddComponent<LineRenderer>();
        laser.transform.position = new Vector3(0, 2);
        Program.Run("wait 0.1");
        // With nothing in the way, the second line point ends 100 units along +x from the laser at
        // (0, 2).
        Assert.Equal(new Vector3(100, 2), laser.line.positions[1]);
        var wall = new GameObject("Wall").AddComponent<Collider2D>();
        wall.transform.position = new Vector3(5, 2);
        Program.Run("wait 0.1");
        // The wall centred at x = 5 stops the ray at 4.5. The bounce leg runs a full 100 units
        // back, and 4.5 - 100 = -95.5.
        Assert.Equal(new Vector3(4.5f, 2), laser.line.positions[1]);
        Assert.Equal(new Vector3(-95.5f, 2), laser.line.positions[2]);
    }
}
