/*
 * Picks one Background entry from the game config in Awake and applies it to the scene: music,
 * ambient sprite, and the sprite and scroll speed for each of the four ground layers.
 * targetBackground chooses the entry by its enum value, and Nothing chooses one at random. Ambient
 * and DoveManager read selectedBackground in their Start, which runs after this Awake.
 */
using System.Collections.Generic;
using System.Linq;
using EasyEditor;
using Sirenix.OdinInspector;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Settings for one theme: sprites and scroll speeds for the four layers, the ambient sprite, enemy
/// colors and music.
/// </summary>
[System.Serializable]
public class Background {
    public BackgroundType type;
    public Sprite ground;
    public Sprite forgeGroundBefore;
    public Sprite forgeGroundAfter;
    public Sprite background;
    public Sprite ambient;
    public List<Color> enemyColors;
    public float groundSpeed;
    public float forgeGroundBeforeSpeed;
    public float forgeGroundAfterSpeed;
    public float backgroundSpeed;
    public AudioClip backgroundMusic;
}

public class DynamicBackground : EaSingleton<DynamicBackground> {
    public SpriteRenderer ambient;
    public BackgroundType targetBackground;

    [ReadOnly] public Background selectedBackground;

    public List<Ground> grounds;
    public List<Ground> forgeGroundsBefore;
    public List<Ground> forgeGroundsAfter;
    public List<Ground> backgrounds;

    [Button]
    public void Load() {
        var _byDefault = Random.Range(0, EditorSingleton<GameConfig>.instance.background.backgrounds.Count);

        // The enum value is used directly as the list index, so the config's backgrounds list has
        // to be in BackgroundType order. With Nothing, a random index from 0 to Count-1 is used.
        selectedBackground = EditorSingleton<GameConfig>.instance.background.backgrounds[
            targetBackground == BackgroundType.Nothing ? _byDefault : (int) targetBackground];

        LoadBackground();
    }
    
    protected override void Awake() {
        base.Awake();

        Load();
    }

    public void LoadBackground() {
        // Any exception from assigning or playing the music is swallowed, so the sprites and
        // speeds below are still applied.
        try {
            EaAudio.backgroundMusic.clip = selectedBackground.backgroundMusic;
            EaAudio.backgroundMusic.Play();
        }
        catch {
        }

        ambient.sprite = selectedBackground.ambient;

        grounds.ForEach(g => {
            g.spriteRenderer.sprite = selectedBackground.ground;
            g.moveSpeed = selectedBackground.groundSpeed;
        });

        forgeGroundsBefore.ForEach(fg => {
            fg.spriteRenderer.sprite = selectedBackground.forgeGroundBefore;
            fg.moveSpeed = selectedBackground.forgeGroundBeforeSpeed;
        });

        forgeGroundsAfter.ForEach(fg => {
            fg.spriteRenderer.sprite = selectedBackground.forgeGroundAfter;
            fg.moveSpeed = selectedBackground.forgeGroundAfterSpeed;
        });

        backgrounds.ForEach(b => {
            b.spriteRenderer.sprite = selectedBackground.background;
            b.moveSpeed = selectedBackground.backgroundSpeed;
        });
    }
}
