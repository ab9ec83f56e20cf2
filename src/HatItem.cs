using UnityEngine;

public class HatItem : ShopItem {
    public Hat hat;

    public override void Review(Vector3 position) {
        hat.sprite = itemRenderer.sprite;
        hat.position = position;

        PlayerController.instance.model.UpdateOutfix(hat);
    }

    public override void EquipItem() {
        EaSerializable<GameData>.instance.selectedHat = hat;
        Review(item.position);
        Select(item.position);
    }

    public override void CreateItem(Equiptable item) {
        base.CreateItem(item);

        // Base setup runs first. The cast throws InvalidCastException if the item is not a Hat.
        hat = (Hat) item;
    }

    public override float GetScaleRaito() {
        return EditorSingleton<GameConfig>.instance.shop.hatRaito;
    }

    public override void OnItemBuyed() {
        // Unlocks are keyed by sprite name, so hats sharing a sprite name share one unlock.
        EaSerializable<GameData>.instance.unlockedHats.Add(hat.sprite.name);
    }

    public override bool IsItemBuyed() {
        return EaSerializable<GameData>.instance.unlockedHats.Contains(hat.sprite.name);
    }
}
