/*
 * Weapon entry in the shop. Previewing puts the weapon, with the strip position it was selected
 * at, on the player model. Equipping saves it as the selected weapon. Ownership is recorded by
 * sprite name in the saved data.
 */
using System;
using System.Linq;
using EasyEditor;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class WeaponItem : ShopItem {
    public Weapon weapon;

    public override void Review(Vector3 position) {
        weapon.sprite = itemRenderer.sprite;
        weapon.position = position;

        PlayerController.instance.model.UpdateWeapon(weapon);
    }

    public override void EquipItem() {
        EaSerializable<GameData>.instance.selectedWeapon = weapon;
        Review(item.position);
        Select(item.position);
    }

    public override void CreateItem(Equiptable item) {
        base.CreateItem(item);

        // Rotated 180 degrees about y, which mirrors the weapon image in the carousel.
        transform.rotation = Quaternion.Euler(0f, 180f, 0f);

        weapon = (Weapon) item;
    }

    public override float GetScaleRaito() {
        return EditorSingleton<GameConfig>.instance.shop.weaponRaito;
    }

    public override void OnItemBuyed() {
        // Ownership is keyed on the sprite's name, so weapons that share a sprite name are owned
        // together.
        EaSerializable<GameData>.instance.unlockedWeapons.Add(weapon.sprite.name);
    }

    public override bool IsItemBuyed() {
        return EaSerializable<GameData>.instance.unlockedWeapons.Contains(weapon.sprite.name);
    }
}
