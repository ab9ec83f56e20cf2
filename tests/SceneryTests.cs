/*
 * Checks backgrounds and decorations. It covers which background loads with its ground sprites,
 * speeds and music, and which scenery and sounds appear on each background. It also covers rain,
 * reactor spawns, ground recycling and doves. Sounds are counted with Play.Heard and particles are
 * found in the captured log, so these tests depend on the lines the game writes to the console.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests {
    [Fact]
    public void ChosenOrRandomBackgroundLoadsItsSpritesSpeedsAndMusic() {
        Play.Load(BackgroundType.Bamboo);
        var background = EaSingleton<DynamicBackground>.instance;
        Assert.Equal(BackgroundType.Bamboo, background.selectedBackground.type);
        Assert.All(background.grounds, g => Assert.Equal("bambooGround", g.spriteRenderer.sprite.name));
        Assert.All(background.backgrounds, g => Assert.Equal(0.3f, g.moveSpeed));
        Assert.Equal("bambooMusic", EaAudio.backgroundMusic.clip.name);
        Assert.True(EaAudio.backgroundMusic.isPlaying);

        // BackgroundType.Nothing with seed 5 makes a random pick. Whichever is chosen must come
        // from the config list and have its music playing.
        Play.Load(BackgroundType.Nothing, 5);
        var random = EaSingleton<DynamicBackground>.instance.selectedBackground;
        Assert.Equal(random.backgroundMusic.name, EaAudio.backgroundMusic.clip.name);
        Assert.Contains(random, GameConfig.instance.background.backgrounds);
    }

    [Fact]
    public void SceneryShowsOnlyOnItsBackground() {
        Play.Begin(BackgroundType.Bamboo);
        var mill = Play.Get<WindMill>("WindMill0");
        // After 5.1 s on Bamboo the windmill is on and rotated, while the lizard and doves are
        // hidden. Bird and Wind are heard once each, and Crow is never heard.
        Program.Run("wait 5.1");
        Assert.True(mill.isActiveAndEnabled);
        Assert.NotEqual(0, mill.transform.rotation.eulerAngles.z);
        Assert.False(Play.Get<Lizard>("Lizard0").isActiveAndEnabled);
        Assert.False(Play.Get<Dove>("Doves0").isActiveAndEnabled);
        Assert.Equal(1, Play.Heard("Bird"));
        Assert.Equal(1, Play.Heard("Wind"));
        Assert.Equal(0, Play.Heard("Crow"));

        Play.Begin(BackgroundType.NightMarket);
        var lizard = Play.Get<Lizard>("Lizard0");
        Program.Run("wait 4.1");
        Assert.False(Play.Get<WindMill>("WindMill0").isActiveAndEnabled);
        Assert.Equal(MoveDirection.Bottom, lizard.moveDirection);
        Assert.True(lizard.spriteRenderer.flipY);
        // On NightMarket the lizard moves Bottom with flipY set, and while currentDelay is
        // positive its y stays the same.
        var pausedAt = lizard.transform.position.y;
        Program.Run("wait 0.5");
        Assert.True(lizard.currentDelay > 0);
        Assert.Equal(pausedAt, lizard.transform.position.y);
    }

    [Fact]
    public void RainStartsOnSomeRunsAndGrows() {
        // Seeds 1 to 6 each load a fresh game. Rain and the Ambient sprite are never both on or
        // both off, and runs without rain count as intensity 0.
        var rains = Enumerable.Range(1, 6).Select(seed => {
            Play.Load(BackgroundType.Bamboo, seed);
            Program.Run("click Play");
            Program.Run("wait 2");
            var rain = Play.Get<RainController>("Rain");
            Assert.NotEqual(rain.isActiveAndEnabled, Play.Get<SpriteRenderer>("Ambient").isActiveAndEnabled);
            return rain.isActiveAndEnabled ? rain.rain.RainIntensity : 0;
        }).ToList();
        // At least one seed has no rain, and at least one reaches an intensity above 0.19 after 2
        // s.
        Assert.Contains(0, rains);
        Assert.Contains(rains, r => r > 0.19f);
    }

    [Fact]
    public void ReactorsFireAtTheirRateOnlyOnListedBackgrounds() {
        Play.Begin(BackgroundType.Bamboo);
        Program.Run("wait 4.1");
        var fishes = Play.Live<Fish>();
        Assert.NotEmpty(fishes);
        // Fish scales fall between 0.5 and 1, and the is check allows only Fish among live Bat
        // components.
        Assert.All(fishes, f => Assert.InRange(f.transform.localScale.x, 0.5f, 1));
        Assert.DoesNotContain(Play.Live<Bat>(), b => !(b is Fish));
        // Bamboo logs no particles. BloodMoon logs a Meteor particle line and spawns no bats.
        Assert.DoesNotContain("particles", Play.log.ToString());

        Play.Begin(BackgroundType.BloodMoon);
        Program.Run("wait 5.1");
        Assert.Contains("particles: Meteor", Play.log.ToString());
        Assert.Empty(Play.Live<Bat>());
    }

    [Fact]
    public void GroundSheetsRecycleAheadAndDovesPerchAgain() {
        Play.Begin(BackgroundType.BloodMoon);
        var sheet = Play.Get<Ground>("Ground2");
        var dove = Play.Get<DoveObject>("Dove20");
        dove.gameObject.SetActive(false);
        Program.Run("wait 5.1");
        // After 5.1 s Ground2 has moved to between x = -30 and -29 and is turned 180° about y. The
        // dove disabled earlier is active again with the doveSpot sprite.
        Assert.InRange(sheet.transform.position.x, -30, -29);
        Assert.Equal(180, sheet.transform.rotation.eulerAngles.y, 2);
        Assert.True(dove.isActiveAndEnabled);
        Assert.Equal("doveSpot", dove.doveRenderer.sprite.name);
    }

    [Fact]
    public void TriggerDoveSendsNearDovesToTheirTargets() {
        Play.Begin(BackgroundType.BloodMoon);
        // With the player at x = 19, only Doves2 reacts, so Dove_FlyUp is heard once and Dove00
        // stays active.
        Scene.player.transform.position = new Vector3(19, 0);
        var near = Play.Get<Dove>("Doves2");
        near.TriggerDove();
        Play.Get<Dove>("Doves0").TriggerDove();
        Assert.Equal(1, Play.Heard("Dove_FlyUp"));
        var dove = Play.Get<DoveObject>("Dove20");
        Program.Run("wait 0.5");
        // Dove20 climbs to a local y of 1 to 5 within 0.5 s. After 1.1 s all of Doves2's doves are
        // disabled.
        Assert.InRange(dove.transform.localPosition.y, 1, 5);
        Program.Run("wait 0.6");
        Assert.All(near.doves, d => Assert.False(d.isActiveAndEnabled));
        Assert.True(Play.Get<DoveObject>("Dove00").isActiveAndEnabled);
    }
}
