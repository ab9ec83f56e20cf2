/*
 * Shop singleton with a weapon carousel and a hat carousel. The first time a tab is shown,
 * CreateDragableGUI clones a template item made in Start once per configured item and places the
 * clones side by side in a content strip. It then scrolls the strip to the saved selection's
 * position. Each frame, the first item within selectRange of center becomes currentSelecting,
 * which the buy and equip buttons act on.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;

public class Shop : EaSingleton<Shop> {
    public RectTransform center;
    public RectTransform weaponScrollView;
    public RectTransform weaponContent;

    public RectTransform hatSrollView;
    public RectTransform hatContent;

    public ShopItem currentSelecting { get; set; }

    [ReadOnly] public List<ShopItem> weaponList = new List<ShopItem>();

    /// <summary>
    /// Template items made in Start. CreateDragableGUI adds an Image to a template and then
    /// instantiates one clone of it per configured item.
    /// </summary>
    ShopItem weapon;

    [ReadOnly] public List<ShopItem> hatList = new List<ShopItem>();

    ShopItem hat;

    public float selectRange = 5;

    public Button weaponBtn;
    public Button hatBtn;


    public Button equipBtn;
    public Button buyBtn;
    public Button iapBuyBtn049;
    public Button iapBuyBtn099;
    public Button iapBuyBtn199;

    public Image currencyImage;
    public Text description;
    public Text price;
    public Text iapPrice;
    public ShopSelection selection;

    public void ToggleMenu() {
        // Hat switches to Weapon, and any other value switches to Hat.
        selection = selection == ShopSelection.Hat ? ShopSelection.Weapon : ShopSelection.Hat;
        EaAudio.Play(EaAudioList.Btn);
        UpdateShopUI();
    }

    // Use this for initialization
    void Start() {
        // The templates have to exist before UpdateShopUI builds the first tab, so they are made
        // before that call.
        weapon = new GameObject(typeof(WeaponItem).Name).AddComponent<WeaponItem>();
        hat = new GameObject(typeof(HatItem).Name).AddComponent<HatItem>();

        UpdateShopUI();
    }


    public void BuyItem() {
        if (currentSelecting != null) {
            currentSelecting.BuyItem();
            EaAudio.Play(EaAudioList.Btn);
        }
    }

    public void EquipItem() {
        if (currentSelecting != null) {
            EaAudio.Play(EaAudioList.Select);
            currentSelecting.EquipItem();
            // After equipping, the shop is closed through the UI singleton.
            EaSingleton<UI>.instance.ToggleShop(false);
        }
    }


    void CreateDragableGUI(ShopSelection selection) {
        weaponScrollView.gameObject.SetActive(selection == ShopSelection.Weapon);
        hatSrollView.gameObject.SetActive(selection == ShopSelection.Hat);

        var _list = selection == ShopSelection.Weapon ? weaponList : hatList;
        // A tab's list is built only once. After that, switching tabs only changes which scroll
        // view is visible.
        if (_list.Count != 0)
            return;

        float width = selection == ShopSelection.Weapon
            ? EditorSingleton<GameConfig>.instance.shop.weaponWidth
            : EditorSingleton<GameConfig>.instance.shop.hatWidth;

        float offset = selection == ShopSelection.Hat
            ? EditorSingleton<GameConfig>.instance.shop.hatOffsetWidth
            : EditorSingleton<GameConfig>.instance.shop.weaponOffsetWidth;

        var content = selection == ShopSelection.Weapon ? weaponContent : hatContent;

        var eqList = selection == ShopSelection.Weapon
            ? EditorSingleton<GameConfig>.instance.shop.weapons.Cast<Equiptable>().ToList()
            : EditorSingleton<GameConfig>.instance.shop.hats.Cast<Equiptable>().ToList();

        var eq = selection == ShopSelection.Weapon ? weapon : hat;

        // The Image is added to the template before cloning, so each clone carries one, and
        // itemRenderer finds it there with GetComponent.
        eq.gameObject.AddComponent<Image>();

        // The strip's width spans from the first item's position to the last. With width 100,
        // offset 20 and 5 items it is 480, and the items sit at x -240, -120, 0, 120 and 240, so
        // the row is centered on the strip.
        content.sizeDelta = new Vector2((width + offset) * (eqList.Count - 1), content.sizeDelta.y);

        for (int i = 0; i < eqList.Count; i++) {
            var shopItem = Instantiate(eq);

            shopItem.itemRenderer.rectTransform.SetParent(content.transform);
            // Only x is taken from the layout. The other components come from the content's local
            // position.
            shopItem.itemRenderer.rectTransform.anchoredPosition = content.localPosition.set(
                content.sizeDelta.x / -2 + (width + offset) * i);

            shopItem.CreateItem(eqList[i]);
            shopItem.transform.localScale = Vector3.one;

            _list.Add(shopItem);
        }

        // Select passes the strip's local position to Review, and Review stores it on the item.
        // Restoring that position here scrolls back to the item that was last previewed and saved.
        content.localPosition = selection == ShopSelection.Hat
            ? EaSerializable<GameData>.instance.selectedHat.position
            : EaSerializable<GameData>.instance.selectedWeapon.position;

        // Runs the selection check at once, so an item is selected and previewed before the next
        // frame.
        Update();
    }

    void UpdateShopUI() {
        CreateDragableGUI(selection);
        hatBtn.gameObject.SetActive(selection == ShopSelection.Hat);
        weaponBtn.gameObject.SetActive(selection == ShopSelection.Weapon);
    }

    public void UnlockItem() {
        if (currentSelecting != null) {
            // Marks the item as owned without payment and equips it, which skips BuyItem's price
            // check.
            currentSelecting.OnItemBuyed();
            EquipItem();
        }
    }

    // Update is called once per frame
    void Update() {
        // The selection logic runs only while the shop is active and enabled, and that includes
        // the direct call from CreateDragableGUI.
        if (isActiveAndEnabled) {
            // FirstOrDefault takes, in list order, the first item whose world x is within
            // selectRange of center. It returns null while the strip rests between items, and then
            // the current selection stays.
            var shopItem = selection == ShopSelection.Hat
                ? hatList.FirstOrDefault(h => {
                    var position = h.itemRenderer.rectTransform.position;
                    return (position.x - center.position.x).abs() <= selectRange;
                })
                : weaponList.FirstOrDefault(w => {
                    var position = w.itemRenderer.rectTransform.position;
                    return (position.x - center.position.x).abs() <= selectRange;
                });

            // Only a change to a non-null item deselects the old one, selects the new one with its
            // strip's current local position, and plays the sound. An unmoved carousel does not
            // repeat this every frame.
            if (currentSelecting != shopItem && shopItem != null) {
                if (currentSelecting != null) {
                    currentSelecting.DeSelect();
                }

                currentSelecting = shopItem;
                currentSelecting.Select(selection == ShopSelection.Weapon
                    ? weaponContent.localPosition
                    : hatContent.localPosition);

                EaAudio.Play(EaAudioList.SelectItem);
            }
        }
    }
}
