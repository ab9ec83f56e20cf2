using System;
using UnityEngine;

/// <summary>
/// A shop item. position is the carousel's scroll that brings it under the centre.
/// </summary>
[Serializable]
public class Equiptable {
    public Sprite sprite;
    public Currency currency;
    public int price;
    public string displayName;
    public Vector3 position;
}

[Serializable]
public class Weapon : Equiptable {
    public WeaponType weaponType;
}

[Serializable]
public class Hat : Equiptable {
}
