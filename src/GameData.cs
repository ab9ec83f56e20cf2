/*
 * Holds the player's saved state: best score, money, unlocked weapon and hat names, the music and
 * sound-effect switches, and the equipped hat and weapon. A new instance starts with the shop
 * config's default weapon, hat and sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameData : EaSerializable<GameData>
{
    public int bestscore;
    public int money;

    public List<string> unlockedWeapons = new List<string> { GameConfig.instance.shop.defaultWeapon };
    public List<string> unlockedHats = new List<string> { GameConfig.instance.shop.defaultHat };

    public bool music = true;
    public bool soundEffect = true;

    public Hat selectedHat = new Hat { sprite = GameConfig.instance.shop.defaultSprite};
    public Weapon selectedWeapon = new Weapon { weaponType = WeaponType.NoArmed, sprite = GameConfig.instance.shop.defaultSprite};

    /// <summary>
    /// Mute is the inverse of each flag, so the flags must be set before this call for a change to
    /// take effect.
    /// </summary>
    public void UpdateAudio()
    {
        EaAudio.source.mute = !soundEffect;
        EaAudio.backgroundMusic.mute = !music;

    }
}
