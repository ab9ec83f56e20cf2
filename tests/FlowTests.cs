/*
 * Follows the menu, game-over, settings and save flow by clicking named buttons with Program.Run.
 * It reads panels, canvas sorting layers, Time.timeScale and the saved GameData. Play.Load opens
 * on the menu with timeScale 0 and clicking Play sets it to 1, so timeScale shows whether the game
 * is paused.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests {
    [Fact]
    public void CameraKeepsItsAspectFollowsThePlayerAndFocusesOnTheShop() {
        Play.Load(BackgroundType.Bamboo);
        var camera = Play.Get<Camera>("Main Camera");
        Assert.Equal(2.0555556f, camera.aspect, 5);
        // Opening the shop moves the canvas to the Focus sorting layer, and Back returns it to
        // Default.
        Program.Run("click Shop");
        Assert.True(Scene.ui.shopPanel.activeSelf);
        Assert.Equal("Focus", Scene.ui.canvas.sortingLayerName);
        Program.Run("click Back");
        Assert.True(Scene.ui.menuPanel.activeSelf);
        Assert.Equal("Default", Scene.ui.canvas.sortingLayerName);
        Scene.player.transform.position = new Vector3(3, 0);
        EngineHost.Frame();
        // Player at (3, 0) puts the camera at (3, 1) one frame later, which follows on x with a y
        // offset of 1.
        Assert.Equal(new Vector3(3, 1), camera.transform.position);
    }

    [Fact]
    public void GameOpensFrozenPlaysKeepsTheBestScoreRevivesAndRestarts() {
        Play.Load(BackgroundType.Bamboo);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Scene.ui.menuPanel.activeSelf);
        Program.Run("click Play");
        Assert.Equal(1, Time.timeScale);
        // Killing the opening wave scores 1. With default health the run is over within 3.5 s, and
        // 1 is stored and shown as the best score.
        Scene.left.KillAllEnemy();
        Program.Run("wait 3.5");
        Assert.True(Scene.ui.gamOverPanel.activeSelf);
        Assert.Equal(1, EaSerializable<GameData>.instance.bestscore);
        Assert.Equal("1", Scene.ui.bestScoreText.text);

        var ui = Scene.ui;
        // After Revive then Restart, Same shows the scene was not reloaded. The panel stays up
        // until 1 s passes, then health is 2, time runs and no living enemy is within 3 units of x
        // = 0.
        Program.Run("click Revive");
        Program.Run("click Restart");
        Assert.Same(ui, Scene.ui);
        Assert.True(Scene.ui.gamOverPanel.activeSelf);
        Program.Run("wait 1");
        Assert.False(Scene.ui.gamOverPanel.activeSelf);
        Assert.Equal(2, Play.Get<PlayerBody>("Player").health);
        Assert.Equal(1, Time.timeScale);
        Assert.DoesNotContain(Play.Live<EnemyController>(), e => e.health > 0 && e.transform.position.x.abs() < 3);

        Program.Run("wait 3");
        // Restart after the revived run's extra 3 seconds reloads the scene: a new ui, the menu,
        // and time frozen.
        Program.Run("click Restart");
        Program.Run("wait 0.1");
        Assert.NotSame(ui, Scene.ui);
        Assert.True(Scene.ui.menuPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void SettingsPauseAndResumeAndGameOverShopReopensIntoTheShop() {
        Play.Load(BackgroundType.Bamboo);
        Program.Run("click Play");
        // Settings pauses the game and Close resumes it. After the game ends, GameOverShop reopens
        // straight into the shop instead of the menu.
        Program.Run("click Settings");
        Assert.Equal(0, Time.timeScale);
        Program.Run("click Close");
        Assert.Equal(1, Time.timeScale);
        Program.Run("wait 3.5");
        Program.Run("click GameOverShop");
        Program.Run("wait 0.1");
        Assert.True(Scene.ui.shopPanel.activeSelf);
        Assert.False(Scene.ui.menuPanel.activeSelf);
    }

    [Fact]
    public void SoundTogglesFlipTheirFlagIconsLabelAndSource() {
        Play.Begin(BackgroundType.Bamboo);
        Program.Run("click Settings");
        // Turning Music off mutes only the background music. Clicking Sound twice mutes the
        // effects source and then unmutes it.
        Program.Run("click Music");
        var music = Play.Get<SoundToggle>("MusicToggle");
        Assert.False(EaSerializable<GameData>.instance.music);
        Assert.True(EaAudio.backgroundMusic.mute);
        Assert.False(EaAudio.source.mute);
        Assert.True(music.off.enabled && !music.on.enabled);
        Assert.Equal("OFF", music.description.text);
        Program.Run("click Sound");
        Assert.True(EaAudio.source.mute);
        Program.Run("click Sound");
        Assert.False(EaAudio.source.mute);
        Assert.Equal("ON", Play.Get<SoundToggle>("SoundToggle").description.text);
    }

    [Fact]
    public void ProgressAndSettingsPersistBetweenRuns() {
        Play.Load(BackgroundType.Bamboo);
        var data = EaSerializable<GameData>.instance;
        data.money = 42;
        data.bestscore = 7;
        data.unlockedHats.Add("crown");
        data.selectedHat = GameConfig.instance.shop.hats[2];
        data.soundEffect = false;
        // Quit writes GameData.json. The reload uses EngineHost.Load instead of Play.Load because
        // Play.Load would switch to a new, empty save folder.
        EngineHost.Quit();
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "GameData.json")));

        EngineHost.Load(Scene.Build);
        EngineHost.Frame();
        data = EaSerializable<GameData>.instance;
        Assert.Equal(42, data.money);
        Assert.Equal(7, data.bestscore);
        Assert.Contains("crown", data.unlockedHats);
        // selectedHat was set to hats[2], and after reload the player shows the crown sprite.
        Assert.Equal("crown", Play.Get<PlayerModel>("Player").hatRenderer.sprite.name);
        // soundEffect = false comes back as a muted effects source.
        Assert.True(EaAudio.source.mute);
        Assert.Equal("42", Scene.ui.moneyTexts[0].text);
    }
}
