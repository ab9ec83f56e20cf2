using UnityEngine;

/// <summary>
/// Shows the weapon and hat on the player, the saved ones from the start.
/// </summary>
public class PlayerModel : MonoBehaviour {
    public SpriteRenderer weaponRenderer;
    public SpriteRenderer hatRenderer;

    void Start() {
        UpdateWeapon(EaSerializable<GameData>.instance.selectedWeapon);
        UpdateOutfix(EaSerializable<GameData>.instance.selectedHat);
    }

    public void UpdateWeapon(Weapon weapon) {
        weaponRenderer.sprite = weapon.sprite;
    }

    public void UpdateOutfix(Hat hat) {
        hatRenderer.sprite = hat.sprite;
    }
}
