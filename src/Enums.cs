public enum MoveDirection {
    Left,
    Right,
    Top,
    Bottom
}

/// <summary>
/// Each value but Nothing is its index in the config's backgrounds. Nothing picks one at random.
/// </summary>
public enum BackgroundType {
    BloodMoon,
    Bamboo,
    NightMarket,
    Nothing
}

public enum SoundType {
    Music,
    SoundEffect
}

public enum Currency {
    Gold,
    IAP_049,
    IAP_099,
    IAP_199
}

public enum WeaponType {
    NoArmed
}

public enum AdType {
    INTERSTITIAL
}

public enum EaAudioList {
    Btn,
    Select,
    SelectItem,
    Collect,
    Warning,
    Bird,
    Crow,
    Wind,
    Dove_FlyUp
}

public enum EaPoolList {
    Enemy,
    Coin,
    Collector,
    Helicopter,
    Obstacle,
    Bat,
    Fish,
    GhostInstance
}
