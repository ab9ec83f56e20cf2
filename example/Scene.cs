/*
 * Build assembles scene 0 in code and calls BuildUI last, which adds the canvas, panels and shop.
 * Make creates every object and records it in objects by name, and Clicked does the same for every
 * button, also recording it in buttons. A later object with the same name replaces the earlier
 * entry, so objects["Music"], objects["Weapon"] and objects["Hat"] end as the settings and shop
 * buttons. The static fields keep the last built scene for lookups by name. targetBackground must
 * be set before Build, which copies it into the DynamicBackground.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DigitalRuby.RainMaker;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Scene 0 as the game's scene holds it: camera, audio, pool and its prefabs, scenery, player, managers,
/// and the UI with its buttons wired as the scene wires them. Art and sounds are blank placeholders.
/// </summary>
public static class Scene {
    /// <summary>
    /// Build is the only reader, so a change made after Build does not reach the background already
    /// built.
    /// </summary>
    public static BackgroundType targetBackground = BackgroundType.Nothing;

    /// <summary>
    /// Buttons by GameObject name, filled only by Clicked.
    /// </summary>
    public static Dictionary<string, Button> buttons;
    /// <summary>
    /// Every object Make created, by name; the last one made under a name wins.
    /// </summary>
    public static Dictionary<string, GameObject> objects;
    /// <summary>
    /// Menu, game, game over, shop and settings panels, in that order; BuildUI deactivates all but
    /// the first two.
    /// </summary>
    public static List<GameObject> panels;
    public static UI ui;
    public static Shop shop;
    public static PlayerController player;
    /// <summary>
    /// The enemy groups at x -8 and 8: left walks Right and right walks Left, and each is the
    /// other's opposite.
    /// </summary>
    public static Group left, right;

    /// <summary>
    /// Places the new object at local (x, y, 0) under parent, or at the root when parent is null,
    /// and overwrites any objects entry with the same name.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0) {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent);
        obj.transform.localPosition = new Vector3(x, y);
        objects[name] = obj;
        return obj;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component {
        return Make(name, parent, x, y).AddComponent<T>();
    }

    /// <summary>
    /// A placeholder with only a name and a 64 by 64 rect; no texture is set.
    /// </summary>
    static Sprite Blank(string name) {
        return new Sprite { name = name, textureRect = new Rect { width = 64, height = 64 } };
    }

    /// <summary>
    /// Returns the renderer so callers can keep it, as the background's ambient and the player's
    /// weapon and hat do.
    /// </summary>
    static SpriteRenderer Drawn(GameObject obj) {
        var renderer = obj.AddComponent<SpriteRenderer>();
        renderer.sprite = Blank(obj.name);
        return renderer;
    }

    /// <summary>
    /// The depth is always 1; only width and height vary.
    /// </summary>
    static Collider Box(GameObject obj, float width, float height) {
        var box = obj.AddComponent<Collider>();
        box.size = new Vector3(width, height, 1);
        return box;
    }

    /// <summary>
    /// The explicit cast throws InvalidCastException if this object's transform is not a
    /// RectTransform.
    /// </summary>
    static RectTransform Rect(string name, Transform parent) {
        return (RectTransform) Make(name, parent).transform;
    }

    /// <summary>
    /// onClick is optional: the IAP buttons get none and are driven by their IAPButton. The name is
    /// also the key the click command looks up, so a reused name leaves only the newest button in
    /// buttons.
    /// </summary>
    static Button Clicked(string name, Transform parent, Action onClick = null) {
        var button = Add<Button>(name, parent);
        if (onClick != null)
            button.onClick.AddListener(onClick);
        buttons[name] = button;
        return button;
    }

    static Text Label(string name, Transform parent) {
        return Add<Text>(name, parent);
    }

    public static void Build() {
        // Fresh maps on each call, so a second Build starts without the previous scene's entries.
        buttons = new Dictionary<string, Button>();
        objects = new Dictionary<string, GameObject>();

        // The camera sits at y 1 with an orthographic half-height of 5.
        var camera = Make("Main Camera", null, 0, 1);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.AddComponent<CameraAspect>().speed = 1;
        var cameraMotion = camera.AddComponent<Animator>();
        // Unscaled time keeps the focus animation playing while Time.timeScale is 0.
        cameraMotion.updateMode = AnimatorUpdateMode.UnscaledTime;
        // These keys must equal the clip names BuildUI gives ui.focusClip and ui.unFocusClip, so
        // the end of each clip the UI plays maps to a method name.
        cameraMotion.clipEvents["Focus"] = "OnFocusComplete";
        cameraMotion.clipEvents["UnFocus"] = "OnUnFocusComplete";

        var audio = Add<EaAudio>("Audio");
        audio.effectSource = Add<AudioSource>("Effects", audio.transform);
        audio.musicSource = Add<AudioSource>("Music", audio.transform);
        // One clip per EaAudioList name in declaration order, so EaAudio.Play's index (int)audio
        // lands on the clip of the same name; Dove_FlyUp, value 8, takes the ninth clip.
        audio.clips = Enum.GetNames(typeof(EaAudioList)).Select(n => new AudioClip { name = n }).ToList();

        var background = Add<DynamicBackground>("Background");
        background.targetBackground = targetBackground;
        background.ambient = Drawn(Make("Ambient", background.transform, 0, 3));
        var dynamicGround = Add<DynamicGround>("Dynamic Ground");
        // The offset equals the 20-unit spacing of the three sheets in each layer below.
        dynamicGround.offset = 20;
        dynamicGround.coinSpawnMinPos = 0.5f;
        dynamicGround.coinSpawnMaxPos = 4;
        dynamicGround.grounds = new List<Ground>();
        var doves = new List<Dove>();
        // Layer order fixes each list's index in sheets: Ground 0, ForgeBefore 1, ForgeAfter 2,
        // Sheet 3, as the assignments after the loop read them.
        var layers = new[] { "Ground", "ForgeBefore", "ForgeAfter", "Sheet" };
        // Each layer gets three sheets at x -20, 0 and 20 and y -1, and all twelve grounds go into
        // dynamicGround.grounds in layer order. Both ToList calls run the lazy Select once;
        // enumerating it again would make the objects again.
        var sheets = layers.Select(layer => Enumerable.Range(0, 3).Select(i => {
            var sheet = Make(layer + i, background.transform, -20 + 20 * i, -1);
            var ground = sheet.AddComponent<Ground>();
            Drawn(sheet);
            // Every sheet gets a list, empty when it has no doves, so ground.doves is not null.
            ground.doves = new List<Dove>();
            // Only the Ground sheets at x -20 and 20 carry doves: two each, at local x -2 and 2,
            // with targets at (-6, 6) and (-2, 6) in their Doves object.
            if (layer == "Ground" && i != 1) {
                var dove = Add<Dove>("Doves" + i, sheet.transform, 0, 1);
                for (int d = 0; d < 2; d++) {
                    var doveObject = Add<DoveObject>("Dove" + i + d, dove.transform, -2 + 4 * d, 0);
                    Drawn(doveObject.gameObject);
                    doveObject.doveAnimator = doveObject.gameObject.AddComponent<Animator>();
                    doveObject.doveAnimator.enabled = false;
                    doveObject.target = Make("DoveTarget" + i + d, dove.transform, 4 * d - 6, 6).transform;
                }
                ground.doves.Add(dove);
                doves.Add(dove);
            }
            dynamicGround.grounds.Add(ground);
            return ground;
        }).ToList()).ToList();
        background.grounds = sheets[0];
        background.forgeGroundsBefore = sheets[1];
        background.forgeGroundsAfter = sheets[2];
        background.backgrounds = sheets[3];

        var prefabs = Make("Prefabs");
        // The inactive parent keeps the templates below out of play; the copies the pool makes are
        // the ones that act.
        prefabs.SetActive(false);
        var enemy = Add<EnemyController>("Enemy", prefabs.transform);
        enemy.gameObject.tag = "Enemy";
        enemy.moveSpeed = 3;
        enemy.fallSpeed = 4;
        enemy.attackTime = 0.5f;
        enemy.deathTime = 0.5f;
        // With maxHealth 1, a single hit of damage 1 or more kills, since BodyPart subtracts
        // damage from this health.
        enemy.maxHealth = 1;
        Drawn(enemy.gameObject);
        enemy.gameObject.AddComponent<EnemyView>();
        var enemyModel = enemy.gameObject.AddComponent<EnemyModel>();
        // Matches the tag given to the player.
        enemyModel.oppositeTag = "Player";
        // Head and Torso children; damage to either goes to this enemy's health.
        enemyModel.bodyPaths = new[] { "Head", "Torso" }.Select(part => Add<BodyPart>(part, enemy.transform)).ToList();
        var sight = Add<EnemySight>("Sight", enemy.transform);
        // A 3 by 2 sight box on its own child.
        Box(sight.gameObject, 3, 2);

        var coin = Add<Coin>("Coin", prefabs.transform);
        coin.tweenDuration = 0.5f;
        coin.tweens = new List<DOTweenAnimation> { coin.gameObject.AddComponent<DOTweenAnimation>() };
        Drawn(coin.gameObject);
        Box(coin.gameObject, 0.5f, 0.5f);
        Add<SelfDisable>("Collector", prefabs.transform).lifeTime = 0.5f;

        var helicopter = Add<Helicopter>("Helicopter", prefabs.transform);
        helicopter.spawnRate = 1;
        helicopter.moveSpeed = 4;
        helicopter.minY = 3;
        helicopter.maxY = 4;
        // The spawn point is a child half a unit below the helicopter.
        helicopter.spawnPoint = Make("Drop", helicopter.transform, 0, -0.5f).transform;
        helicopter.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "Rotor" };
        Drawn(helicopter.gameObject);
        var obstacle = Add<Obstacle>("Obstacle", prefabs.transform);
        obstacle.moveSpeed = 5;
        obstacle.minY = 0;
        obstacle.maxY = 2;
        obstacle.rotateSpeed = 180;
        obstacle.effect = Make("Sparks", obstacle.transform).transform;
        Drawn(obstacle.gameObject);

        Add<Bat>("Bat", prefabs.transform).speed = 5;
        Add<Fish>("Fish", prefabs.transform).speed = 3;
        // The lookups by name work because Make recorded both objects just above.
        Drawn(objects["Bat"]);
        Drawn(objects["Fish"]);
        var ghost = Add<GhostInstance>("Ghost", prefabs.transform);
        Drawn(ghost.gameObject);
        ghost.gameObject.AddComponent<SelfDisable>().lifeTime = 0.3f;
        // The ball is not pooled; the player's view holds this one template, which stays under the
        // inactive Prefabs.
        var ball = Add<AutoMove>("Ball", prefabs.transform);
        ball.speed = 8;

        var pool = Add<EaPool>("Pool");
        // There is one entry for each of the eight EaPoolList values, so GetPool never returns
        // null for lack of an entry here. amount is only the count made up front; more copies are
        // made when all are active.
        pool.entries = new List<PoolEntry> {
            new PoolEntry { type = EaPoolList.Enemy, prefab = enemy.gameObject, amount = 10 },
            new PoolEntry { type = EaPoolList.Coin, prefab = coin.gameObject, amount = 3 },
            new PoolEntry { type = EaPoolList.Collector, prefab = objects["Collector"], amount = 2 },
            new PoolEntry { type = EaPoolList.Helicopter, prefab = helicopter.gameObject, amount = 1 },
            new PoolEntry { type = EaPoolList.Obstacle, prefab = obstacle.gameObject, amount = 1 },
            new PoolEntry { type = EaPoolList.Bat, prefab = objects["Bat"], amount = 4 },
            new PoolEntry { type = EaPoolList.Fish, prefab = objects["Fish"], amount = 4 },
            new PoolEntry { type = EaPoolList.GhostInstance, prefab = ghost.gameObject, amount = 2 }
        };

        player = Add<PlayerController>("Player");
        player.gameObject.tag = "Player";
        player.bindingDirection = MoveDirection.Left;
        Drawn(player.gameObject);
        // A 1 by 2 body box; the coin collector's 4 by 2 box below is wider.
        Box(player.gameObject, 1, 2);
        var body = player.gameObject.AddComponent<PlayerBody>();
        body.maxHealth = 2;
        body.dameTake = 1;
        var model = player.gameObject.AddComponent<PlayerModel>();
        model.weaponRenderer = Drawn(Make("Weapon", player.transform, 0.5f, 0));
        model.hatRenderer = Drawn(Make("Hat", player.transform, 0, 1));
        var view = player.gameObject.AddComponent<PlayerView>();
        view.animator = player.gameObject.AddComponent<Animator>();
        // Unscaled, like the camera's animator.
        view.animator.updateMode = AnimatorUpdateMode.UnscaledTime;
        view.ball = ball.gameObject;
        Add<UltimateHat>("UltimateHat", player.transform, 0, 1.5f);
        Add<Ghost>("Trail", player.transform);
        Drawn(objects["Trail"]);
        var collector = Make("CoinCollector", player.transform);
        // The coin collector is its own tagged child, not the player object itself.
        collector.tag = "CoinCollector";
        Box(collector, 4, 2);
        collector.AddComponent<CoinCollected>();

        left = Add<Group>("LeftGroup", null, -8, 0);
        right = Add<Group>("RightGroup", null, 8, 0);
        // One tuple per group sets both sides alike, so only position and direction differ: the
        // left group at -8 walks Right toward x 0, and the right group at 8 walks Left.
        foreach (var (group, opposite, direction) in new[] { (left, right, MoveDirection.Right), (right, left, MoveDirection.Left) }) {
            group.opposite = opposite;
            group.direction = direction;
            group.minMargin = 1;
            group.maxMargin = 2;
        }
        player.leftGroup = left;
        player.rightGroup = right;

        var helicopters = Add<HelicopterManager>("Helicopters");
        helicopters.types = new List<BackgroundType> { BackgroundType.BloodMoon };
        helicopters.spawnRate = 4;
        helicopters.left = left;
        helicopters.right = right;
        helicopters.minPos = 1;
        helicopters.maxPos = 2;
        var bats = Add<BatManager>("Bats");
        var fishes = Add<FishManager>("Fishes");
        // Bats and fishes share these settings: x runs from 1 to 3 and y covers a 2-unit band from
        // minY. Bats get (1, 2) to (3, 4) on NightMarket, and fishes get (1, -4) to (3, -2) on
        // Bamboo.
        foreach (var (reactor, type, minY) in new[] { (bats, BackgroundType.NightMarket, 2f), (fishes, BackgroundType.Bamboo, -4f) }) {
            reactor.types = new List<BackgroundType> { type };
            reactor.left = left;
            reactor.right = right;
            reactor.max = 3;
            reactor.MinPos = new Vector2(1, minY);
            reactor.MaxPos = new Vector2(3, minY + 2);
        }
        // Only fishes get scale settings.
        fishes.minScale = 0.5f;
        fishes.maxScale = 1;
        fishes.factor = 5;
        var meteors = Add<MeteorManager>("Meteors");
        meteors.types = new List<BackgroundType> { BackgroundType.BloodMoon };
        meteors.meteor = Add<ParticleSystem>("Meteor", meteors.transform, 0, 6);
        Add<RainController>("Rain").gameObject.AddComponent<RainScript2D>();

        var doveManager = Add<DoveManager>("DoveManager");
        doveManager.type = BackgroundType.BloodMoon;
        // The two Dove objects made on the Ground sheets.
        doveManager.doves = doves;
        var windMills = Add<WindMillManager>("WindMills");
        windMills.type = BackgroundType.Bamboo;
        // Index 0 turns Right at x -6 and index 1 turns Left at x 6, both at y 2.
        windMills.windMills = new[] { MoveDirection.Right, MoveDirection.Left }.Select((d, i) => {
            var mill = Add<WindMill>("WindMill" + i, windMills.transform, -6 + 12 * i, 2);
            mill.direction = d;
            mill.speed = 2;
            return mill;
        }).ToList();
        var lizards = Add<LizardManager>("Lizards");
        lizards.type = BackgroundType.NightMarket;
        // Both end points are at x 5, the top at y 3 and the bottom at y -1.
        lizards.top = Make("LizardTop", lizards.transform, 5, 3).transform;
        lizards.bottom = Make("LizardBottom", lizards.transform, 5, -1).transform;
        lizards.lizards = new[] { MoveDirection.Top, MoveDirection.Bottom }.Select((d, i) => {
            // Lizard0 moves Top from y -1, and Lizard1 moves Bottom from y 2.
            var lizard = Add<Lizard>("Lizard" + i, lizards.transform, 5, i * 3 - 1);
            lizard.moveDirection = d;
            Drawn(lizard.gameObject);
            return lizard;
        }).ToList();

        var ambients = Make("Ambients").transform;
        Add<BirdAmbient>("Birds", ambients).type = new List<BackgroundType> { BackgroundType.Bamboo };
        Add<CrowAmbient>("Crows", ambients).type = new List<BackgroundType> { BackgroundType.BloodMoon };
        Add<WindAmbient>("Wind", ambients).type = new List<BackgroundType> { BackgroundType.Bamboo, BackgroundType.NightMarket };
        Add<AlertAmbient>("Alert", ambients).type = new List<BackgroundType> { BackgroundType.NightMarket };
        // This runs after the four are added, so GetComponentsInChildren finds them; an Ambient
        // added under Ambients later would keep its own interval.
        ambients.GetComponentsInChildren<Ambient>().ToList().ForEach(a => a.interval = 5);

        // The UI comes last because it needs the camera's animator made above.
        BuildUI(cameraMotion);
    }

    /// <summary>
    /// Builds the canvas, its five panels, the labels UI updates and every button, with each
    /// listener bound to the UI, a settings toggle or the Shop.
    /// </summary>
    static void BuildUI(Animator cameraMotion) {
        ui = Add<UI>("Canvas");
        var canvas = ui.transform;
        ui.canvas = ui.gameObject.AddComponent<Canvas>();
        ui.cameraMotion = cameraMotion;
        // The clip names here must match the event keys registered on the camera's animator in
        // Build.
        ui.focusRendering = "Focus";
        ui.unFocusRendering = "Default";
        ui.focusClip = "Focus";
        ui.unFocusClip = "UnFocus";
        ui.menuPanel = Make("Menu", canvas);
        ui.gamePanel = Make("Game", canvas);
        ui.gamOverPanel = Make("GameOver", canvas);
        ui.shopPanel = Make("ShopPanel", canvas);
        var settings = Make("SettingsPanel", canvas);
        panels = new List<GameObject> { ui.menuPanel, ui.gamePanel, ui.gamOverPanel, ui.shopPanel, settings };
        // Skip(2) hides game over, shop and settings; the menu and game panels start active.
        panels.Skip(2).ToList().ForEach(p => p.SetActive(false));

        ui.scoreText = Label("Score", ui.gamePanel.transform);
        ui.scoreAnimation = ui.scoreText.gameObject.AddComponent<DOTweenAnimation>();
        ui.goScoreText = Label("GameOverScore", ui.gamOverPanel.transform);
        ui.bestScoreText = Label("BestScore", ui.gamOverPanel.transform);
        ui.moneyIcon = Add<Image>("MoneyIcon", ui.menuPanel.transform);
        ui.moneyTexts = new List<Text> { Label("Money", ui.menuPanel.transform), Label("ShopMoney", ui.shopPanel.transform) };
        // One animation per money label, in the same order, so the same index names a label and
        // its animation.
        ui.moneyAnimations = ui.moneyTexts.Select(t => t.gameObject.AddComponent<DOTweenAnimation>()).ToList();

        Clicked("Play", ui.menuPanel.transform, ui.StartGame);
        Clicked("Shop", ui.menuPanel.transform, () => ui.ToggleShop(true));
        // The Settings and Close buttons both call ui.Setting and also switch the settings panel
        // themselves.
        Clicked("Settings", ui.gamePanel.transform, () => {
            ui.Setting(true);
            settings.SetActive(true);
        });
        Clicked("Close", settings.transform, () => {
            ui.Setting(false);
            settings.SetActive(false);
        });
        // Each toggle gets on and off images, a state label and a button named Music or Sound that
        // calls its Toggle. That Music button replaces the audio's Music object in objects.
        foreach (var (name, type) in new[] { ("Music", SoundType.Music), ("Sound", SoundType.SoundEffect) }) {
            var toggle = Add<SoundToggle>(name + "Toggle", settings.transform);
            toggle.type = type;
            toggle.on = Add<Image>(name + "On", toggle.transform);
            toggle.off = Add<Image>(name + "Off", toggle.transform);
            toggle.description = Label(name + "State", toggle.transform);
            Clicked(name, toggle.transform, toggle.Toggle);
        }
        // Revive is also kept as rewardButton.
        ui.rewardButton = Clicked("Revive", ui.gamOverPanel.transform, ui.Revive);
        Clicked("Restart", ui.gamOverPanel.transform, ui.Restart);
        Clicked("GameOverShop", ui.gamOverPanel.transform, () => {
            // The shop request is set before Restart, so it is in place when Restart runs.
            ui.ToggleShopOnReload();
            ui.Restart();
        });

        shop = ui.shopPanel.AddComponent<Shop>();
        Clicked("Back", ui.shopPanel.transform, () => ui.ToggleShop(false));
        shop.center = Rect("Center", ui.shopPanel.transform);
        shop.weaponScrollView = Rect("WeaponScrollView", ui.shopPanel.transform);
        shop.weaponContent = Rect("WeaponContent", shop.weaponScrollView);
        shop.hatSrollView = Rect("HatScrollView", ui.shopPanel.transform);
        shop.hatContent = Rect("HatContent", shop.hatSrollView);
        // Both buttons call the same ToggleMenu. Their names replace the player's Weapon and Hat
        // children in objects, though the player model keeps its own references.
        shop.weaponBtn = Clicked("Weapon", ui.shopPanel.transform, shop.ToggleMenu);
        shop.hatBtn = Clicked("Hat", ui.shopPanel.transform, shop.ToggleMenu);
        shop.buyBtn = Clicked("Buy", ui.shopPanel.transform, shop.BuyItem);
        shop.equipBtn = Clicked("Equip", ui.shopPanel.transform, shop.EquipItem);
        // No onClick: these three are handled by the IAPButton added below.
        shop.iapBuyBtn049 = Clicked("IAP049", ui.shopPanel.transform);
        shop.iapBuyBtn099 = Clicked("IAP099", ui.shopPanel.transform);
        shop.iapBuyBtn199 = Clicked("IAP199", ui.shopPanel.transform);
        foreach (var iap in new[] { shop.iapBuyBtn049, shop.iapBuyBtn099, shop.iapBuyBtn199 }) {
            var iapButton = iap.gameObject.AddComponent<IAPButton>();
            // The product id is the lower-cased object name, so IAP049 becomes iap049.
            iapButton.productId = iap.gameObject.name.ToLower();
            // A completed purchase calls UnlockItem.
            iapButton.onPurchaseComplete.AddListener(shop.UnlockItem);
        }
        shop.currencyImage = Add<Image>("Currency", ui.shopPanel.transform);
        shop.description = Label("Description", ui.shopPanel.transform);
        shop.price = Label("Price", ui.shopPanel.transform);
        shop.iapPrice = Label("IAPPrice", ui.shopPanel.transform);
    }
}
