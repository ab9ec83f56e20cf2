using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's settings, from Resources/GameConfig.
/// </summary>
public class GameConfig : EditorSingleton<GameConfig> {
    public GameSetting game;
    public BackgroundSetting background;
    public ShopSetting shop;
    public RainSetting rain;
}

/// <summary>
/// Serializable so Unity can store these plain classes as fields of the GameConfig asset.
/// </summary>
[Serializable]
public class GameSetting {
    public int coinBonus;
    public float spawnCoinRate;
    public Sprite obstacleBambo;
    public Sprite obstacleNightMarket;
}

[Serializable]
public class BackgroundSetting {
    public List<Background> backgrounds;
    public float batSpawnRate;
    public float fishSpawnRate;
    public float meteorAppearRate;
    public float doveFlyAwayDistance;
    public Sprite doveSpot;
    public float lizardMoveSpeed;
    public float lizardDelayMin;
    public float lizardDelayMax;
}

[Serializable]
public class ShopSetting {
    public string defaultWeapon;
    public string defaultHat;
    public Sprite defaultSprite;
    public List<Weapon> weapons;
    public List<Hat> hats;
    public float weaponWidth;
    public float weaponOffsetWidth;
    public float weaponRaito;
    public float hatWidth;
    public float hatOffsetWidth;
    public float hatRaito;
}

[Serializable]
public class RainSetting {
    /// <summary>
    /// An int, while the other rates in these settings are floats.
    /// </summary>
    public int appearRate;
    public float rainSpeed;
}
