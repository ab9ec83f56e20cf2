/*
 * Exercises the shop. The item at the centre of the scroll view is the current selection and is
 * previewed on the player model. Buy, Equip and the IAP button change money, unlocked lists and
 * selected items in GameData. OpenShop loads a fresh game, sets the money, places the shop panel
 * at centreX, opens the shop and waits 0.1 s before any assertion.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests {
    static GameData data => EaSerializable<GameData>.instance;

    static void OpenShop(int money, float centreX = 0) {
        Play.Load(BackgroundType.Bamboo);
        data.money = money;
        Scene.ui.shopPanel.transform.position = new Vector3(centreX, 0);
        Program.Run("click Shop");
        Program.Run("wait 0.1");
    }

    [Fact]
    public void CentreItemIsSelectedAndPreviewedAndTheMenuSwitches() {
        OpenShop(0, 300);
        var model = Play.Get<PlayerModel>("Player");
        Assert.Equal("Fist", Scene.shop.currentSelecting.item.displayName);
        Assert.True(Scene.shop.equipBtn.isActiveAndEnabled);
        // Dragging WeaponContent by 120 centres Sword, priced 20. It is not owned, so Buy shows
        // and Equip hides.
        Program.Run("drag WeaponContent 120");
        Assert.Equal("Sword", Scene.shop.currentSelecting.item.displayName);
        Assert.Equal("sword", model.weaponRenderer.sprite.name);
        Assert.Equal("20", Scene.shop.price.text);
        Assert.True(Scene.shop.buyBtn.isActiveAndEnabled && !Scene.shop.equipBtn.isActiveAndEnabled);
        // Clicking Weapon switches the view to the hat list and previews Cap. Back restores the
        // "none" weapon sprite, so previews are not saved.
        Program.Run("click Weapon");
        Assert.Equal("Cap", Scene.shop.currentSelecting.item.displayName);
        Assert.Equal("cap", model.hatRenderer.sprite.name);
        Assert.True(Scene.shop.hatSrollView.gameObject.activeSelf && !Scene.shop.weaponScrollView.gameObject.activeSelf);
        Program.Run("click Back");
        Assert.Equal("none", model.weaponRenderer.sprite.name);
    }

    [Fact]
    public void BuyTakesGoldOnlyWhenThereIsEnoughAndEquipSavesAndCloses() {
        OpenShop(10);
        Program.Run("drag WeaponContent 120");
        // With 10 gold against a price of 20 nothing changes. With 25, Buy leaves 25 - 20 = 5.
        Program.Run("click Buy");
        Assert.Equal(10, data.money);
        Assert.DoesNotContain("sword", data.unlockedWeapons);

        data.money = 25;
        Program.Run("click Buy");
        Assert.Equal(5, data.money);
        Assert.Contains("sword", data.unlockedWeapons);
        Assert.Equal("5", Scene.ui.moneyTexts[1].text);
        Assert.True(Scene.shop.equipBtn.isActiveAndEnabled);
        Program.Run("click Equip");
        Assert.Equal("Sword", data.selectedWeapon.displayName);
        // The equipped weapon's stored position.x is 120, the same as the drag that centred it.
        Assert.Equal(120, data.selectedWeapon.position.x);
        Assert.False(Scene.ui.shopPanel.activeSelf);
        Assert.True(Scene.ui.menuPanel.activeSelf);
        Assert.Equal("sword", Play.Get<PlayerModel>("Player").weaponRenderer.sprite.name);
    }

    [Fact]
    public void InAppItemsAnswerUnpaidUnlessPaid() {
        OpenShop(1000);
        // Dragging by -120 centres Axe, which shows no Buy button and is bought through IAP099.
        Program.Run("drag WeaponContent -120");
        Assert.Equal("Axe", Scene.shop.currentSelecting.item.displayName);
        Assert.False(Scene.shop.buyBtn.isActiveAndEnabled);
        Program.Run("click IAP099");
        Assert.DoesNotContain("axe", data.unlockedWeapons);
        Assert.Equal(1000, data.money);

        // paid is static, so it is reset right after the click and later tests see unpaid. A paid
        // click unlocks and equips Axe and closes the shop.
        IAPButton.paid = true;
        Program.Run("click IAP099");
        IAPButton.paid = false;
        Assert.Contains("axe", data.unlockedWeapons);
        Assert.Equal("Axe", data.selectedWeapon.displayName);
        Assert.False(Scene.ui.shopPanel.activeSelf);
    }
}
