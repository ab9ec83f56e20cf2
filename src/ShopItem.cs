/*
 * Base for a shop carousel entry. CreateItem sizes the entry's Image from the sprite, scaled by a
 * ratio from the subclass. Select fills the shop's buttons, price and description for the item and
 * hides the entry while its preview shows. BuyItem spends gold. Subclasses supply the ratio, the
 * preview, equipping and the ownership record.
 */
using DG.Tweening;
using EasyEditor;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;

public enum ShopSelection {
    Weapon,
    Hat
}

public abstract class ShopItem : MonoBehaviour {
    public Equiptable item;
    Image _itemRenderer;

    public Image itemRenderer {
        get { return _itemRenderer ?? (_itemRenderer = GetComponent<Image>()); }
    }

    public virtual void CreateItem(Equiptable item) {
        itemRenderer.sprite = item.sprite;
        this.item = item;

        float scaleRaito = GetScaleRaito();

        // Example: a 64×32 sprite with ratio 2 gets a 128×64 box.
        itemRenderer.rectTransform.sizeDelta =
            new Vector2(item.sprite.textureRect.width * scaleRaito, item.sprite.textureRect.height * scaleRaito);
    }

    public void Select(Vector3 position) {
        // While the item isn't owned, the purchase button for its currency shows; once it is
        // owned, the equip button shows instead.
        EaSingleton<Shop>.instance.buyBtn.gameObject.SetActive(!IsItemBuyed() && item.currency == Currency.Gold);
        EaSingleton<Shop>.instance.iapBuyBtn049.gameObject.SetActive(!IsItemBuyed() && item.currency == Currency.IAP_049);
        EaSingleton<Shop>.instance.iapBuyBtn099.gameObject.SetActive(!IsItemBuyed() && item.currency == Currency.IAP_099);
        EaSingleton<Shop>.instance.iapBuyBtn199.gameObject.SetActive(!IsItemBuyed() && item.currency == Currency.IAP_199);
        EaSingleton<Shop>.instance.equipBtn.gameObject.SetActive(IsItemBuyed());

        EaSingleton<Shop>.instance.description.text = item.displayName.ToString();
        // The gold price text and the coin icon show only for unowned gold items. Unowned items in
        // other currencies show the IAP price object instead.
        EaSingleton<Shop>.instance.price.text = IsItemBuyed() || item.currency != Currency.Gold ? string.Empty : item.price.ToString();
        EaSingleton<Shop>.instance.iapPrice.gameObject.SetActive(!IsItemBuyed() && item.currency != Currency.Gold);
        EaSingleton<Shop>.instance.currencyImage.gameObject.SetActive(!IsItemBuyed() && item.currency == Currency.Gold);
        
        // The carousel image stays hidden while its item is selected. DeSelect shows it again when
        // another item takes the selection.
        itemRenderer.enabled = false;

        Review(position);
    }

    public abstract void Review(Vector3 position);

    public void BuyItem() {
        // Only gold purchases are handled here, and other currencies do nothing.
        if (item.currency == Currency.Gold) {
            // Money has to cover the full price. On success the display is refreshed, and the item
            // is recorded as owned and equipped at once.
            if (EaSerializable<GameData>.instance.money >= item.price) {
                EaSerializable<GameData>.instance.money -= item.price;

                EaSingleton<UI>.instance.UpdateMoney();

                OnItemBuyed();

                EquipItem();
            }
            else {
                Debug.LogError("NOT ENOUGH HEAVEN DOLLOR!");
            }
        }
    }

    public void DeSelect() {
        itemRenderer.enabled = true;
    }

    public abstract float GetScaleRaito();
    public abstract void EquipItem();
    public abstract void OnItemBuyed();
    public abstract bool IsItemBuyed();
}
