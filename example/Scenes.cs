// The scenes, built in code as Unity would load them from the editor: only the objects that the scripts look
// up or are wired to, fields set as the inspector sets them, art and sound as blank placeholders with names.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name to the builder that makes it. ChangeScene and Engine.LoadScene use
    /// these names, and Host.Boot calls this before loading MainMenu.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("MainMenu", MainMenu);
        Engine.RegisterScene("Game", Game);
        Engine.RegisterScene("Shop", Shop);
        Engine.RegisterScene("Options", Options);
    }

    /// <summary>
    /// The tag is set only when one is given. The parent is set before the position, so x and y are
    /// world coordinates: GameScene's car wheels pass x ± 0.6 of their car.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = null)
    {
        var go = new GameObject(name);
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y);
        return go;
    }

    /// <summary>
    /// Every component gets its own new object, named as given.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, string tag = null) where T : Component
        => Obj(name, parent, x, y, tag).AddComponent<T>();

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// With a null action no listener is added. Callers such as the Shop's Yes and No buttons leave
    /// them bare for a script to wire.
    /// </summary>
    static Button Click(string name, Transform parent, UnityAction onClick)
    {
        var button = Add<Button>(name, parent);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A panel that starts hidden, with Deactivate to close it.</summary>
    static GameObject Panel(string name, Transform parent = null)
    {
        GameObject panel = Obj(name, parent);
        panel.AddComponent<Deactivate>();
        // The panel is hidden only after the Deactivate is added, so callers can fetch it with
        // GetComponent to bind a close button.
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Each call makes a new Sprite carrying only the name, so two objects drawn with the same name
    /// hold different Sprite objects.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static SpriteRenderer Drawn(GameObject go, string sprite)
    {
        // The renderer is returned, not the object, so callers chain .gameObject to keep building.
        var renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = Art(sprite);
        return renderer;
    }

    /// <summary>First in each scene, so that its Awake runs before the scripts that play sounds.</summary>
    static void Audio(string music)
    {
        var audio = Add<AudioManager>("AudioManager");
        // Each of these eight effects gets volume 80, which AudioManager divides by 100 to give
        // 0.8. The scene's music comes last with 50, giving 0.5, looping and playing on awake.
        string[] effects = { "MenuButton2", "PointPickup", "Honk2", "Splash", "Flying", "SpeedBoost", "StaminaIncrease", "Death" };
        // isSoundEffect left false on the music is what puts it under the music mute rather than
        // the effects mute.
        audio.sounds = effects.Select(n => new Sounds { name = n, audioClip = new AudioClip { name = n }, volume = 80, isSoundEffect = true })
            .Append(new Sounds { name = music, audioClip = new AudioClip { name = music }, volume = 50, loop = true, playOnAwake = true })
            .ToArray();
    }

    /// <summary>
    /// Each scene adds its own SceneLoad, which the button lambdas capture.
    /// </summary>
    static SceneLoad Loader() => Add<SceneLoad>("SceneLoad");

    static void MainMenu()
    {
        Audio("Menu Music");
        // Of the four builders, only this one adds a PlayerStats and fills its catalogue. Shop and
        // AudioManager's Start both read PlayerStats.instance, so they rely on the one made here,
        // MainMenu being the scene Host.Boot loads first.
        Catalogue(Add<PlayerStats>("PlayerStats"));
        // An empty list, as the inspector would give.
        Add<SceneChecker>("SceneChecker").SceneNumbers = new System.Collections.Generic.List<int>();

        var login = Add<GooglePlayLogin>("GooglePlayLogin");
        Click("Leaderboard", login.transform, login.ShowLeaderboardUIButton);
        Click("Achievements", login.transform, login.ShowAchievementsUIButton);

        var ad = Add<AdReward>("AdReward");
        // The daily reward box is a plain object and stays active, unlike the popup, which Panel
        // hides.
        ad.dailyRewardBox = Obj("Daily Reward", ad.transform);
        // The ad is started with the placement "rewardedVideo".
        Click("Watch Ad", ad.dailyRewardBox.transform, () => ad.StartAd("rewardedVideo"));
        ad.adRewardPopupbox = Panel("Reward Popup", ad.transform);
        ad.randomBoxText = Label("Reward Text", ad.adRewardPopupbox.transform);
        // Closes the popup through the Deactivate that Panel put on it.
        Click("Close Reward", ad.adRewardPopupbox.transform, ad.adRewardPopupbox.GetComponent<Deactivate>().DeactivateObject);

        var currency = Add<Currency>("Currency");
        currency.coinAmount = Label("Coins", currency.transform);
        currency.jewelAmount = Label("Jewels", currency.transform);

        SceneLoad load = Loader();
        Click("Play", null, () => load.ChangeScene("Game"));
        Click("Shop", null, () => load.ChangeScene("Shop"));
        Click("Options", null, () => load.ChangeScene("Options"));
    }

    /// <summary>The accessories, as prefabs: numbers from 1, since 0 means none saved.</summary>
    static void Catalogue(PlayerStats stats)
    {
        Accessory Item(int number, string name, Accessory.accessoryType type, int coins, int jewels,
            float stamina = 0, float flying = 0, float swimming = 0, float walking = 0)
        {
            // Each accessory is a prefab of a fresh object, drawn with its own name. Stats not
            // named in the call stay 0.
            GameObject prefab = Engine.Prefab(new GameObject(name));
            Drawn(prefab, name);
            var a = prefab.AddComponent<Accessory>();
            a.accessoryNumber = number;
            a.accessoryName = name;
            a.Accessories = type;
            a.accessoryCostInCoins = coins;
            a.accessoryCostInJewels = jewels;
            a.staminaStatIncrease = stamina;
            a.flyingSpeedIncrease = flying;
            a.swimingSpeedIncrease = swimming;
            a.walkingSpeedIncrease = walking;
            return a;
        }

        // Listed in number order, 1 to 7, and Shop lays the items out in this same order.
        stats.allItems = new[]
        {
            Item(1, "Halo", Accessory.accessoryType.HeadAccessory, 150, 3, stamina: 1),
            Item(2, "Backpack", Accessory.accessoryType.BackAccessory, 100, 2, swimming: 2),
            Item(3, "Dog Tail", Accessory.accessoryType.TailAccessory, 120, 2, walking: 0.5f),
            Item(4, "Cat Tail", Accessory.accessoryType.TailAccessory, 120, 2, walking: 0.5f),
            Item(5, "Angel Wings", Accessory.accessoryType.WingAccessory, 300, 5, flying: 1),
            Item(6, "Sunglasses", Accessory.accessoryType.EyeAccessory, 80, 1, stamina: 0.5f),
            Item(7, "Red Cape", Accessory.accessoryType.CapeAccessory, 200, 4, flying: 0.5f),
        };
        // Where keeps the catalogue order. tailItems holds Dog Tail then Cat Tail, and every other
        // slot holds one item.
        Accessory[] Slot(Accessory.accessoryType type) => stats.allItems.Where(a => a.Accessories == type).ToArray();
        stats.headItems = Slot(Accessory.accessoryType.HeadAccessory);
        stats.backItems = Slot(Accessory.accessoryType.BackAccessory);
        stats.tailItems = Slot(Accessory.accessoryType.TailAccessory);
        stats.wingItems = Slot(Accessory.accessoryType.WingAccessory);
        stats.eyeItems = Slot(Accessory.accessoryType.EyeAccessory);
        stats.capeItems = Slot(Accessory.accessoryType.CapeAccessory);
    }

    static void Shop()
    {
        Audio("Shop Music");
        var currency = Add<Currency>("Currency");
        currency.coinAmount = Label("Coins", currency.transform);
        currency.jewelAmount = Label("Jewels", currency.transform);

        // The three panels and the Yes and No buttons are shared: every item's PurchaseItem below
        // is handed the same ones.
        GameObject notEnough = Panel("Not Enough Money Panel");
        Text notEnoughText = Label("Not Enough Money Text", notEnough.transform);
        Click("Close Not Enough", notEnough.transform, notEnough.GetComponent<Deactivate>().DeactivateObject);
        GameObject purchase = Panel("Purchase Panel");
        Text purchaseText = Label("Purchase Text", purchase.transform);
        Button yes = Click("Yes", purchase.transform, null);
        Button no = Click("No", purchase.transform, null);
        Click("Close Purchase", purchase.transform, purchase.GetComponent<Deactivate>().DeactivateObject);
        GameObject equipped = Panel("Equipped Panel");
        Text equippedText = Label("Equipped Text", equipped.transform);
        Click("Close Equipped", equipped.transform, equipped.GetComponent<Deactivate>().DeactivateObject);

        float x = 0;
        foreach (Accessory a in PlayerStats.instance.allItems)
        {
            // x++ * 2 uses the value before the increment, so the seven items land at x = 0, 2,
            // ..., 12, all at y = 2. Unity names a copy with a "(Clone)" suffix, so the name is
            // set back.
            GameObject item = Object.Instantiate(a.gameObject, new Vector3(x++ * 2, 2), Quaternion.identity);
            item.name = a.accessoryName;

            var buy = item.AddComponent<PurchaseItem>();
            buy.notEnoughMoneyPanel = notEnough;
            buy.notEnoughMoneyText = notEnoughText;
            buy.purchasePanel = purchase;
            buy.purchasePanelText = purchaseText;
            buy.yesBtn = yes;
            buy.noBtn = no;
            // Button names carry the accessory's name, such as "Halo Coins", so each is distinct
            // for Host's click by name.
            buy.coinButton = Click(a.accessoryName + " Coins", item.transform, buy.PurchaseItemWithCoins).gameObject;
            buy.jewelButton = Click(a.accessoryName + " Jewels", item.transform, buy.PurchaseItemWithJewels).gameObject;

            var equip = item.AddComponent<EquipItem>();
            equip.equipItemPanel = equipped;
            equip.equipItemText = equippedText;
            // Casting the first arm to UnityAction gives the tuple its type for the method groups
            // in the other arms. CapeAccessory, the one type of the six in the catalogue not
            // named, takes the discard arm.
            var (on, off) = a.Accessories switch
            {
                Accessory.accessoryType.HeadAccessory => ((UnityAction)equip.ButtonEquipHeadItem, (UnityAction)equip.ButtonUnequipHeadItem),
                Accessory.accessoryType.BackAccessory => (equip.ButtonEquipBackItem, equip.ButtonUnequipBackItem),
                Accessory.accessoryType.TailAccessory => (equip.ButtonEquipTailItem, equip.ButtonUnequipTailItem),
                Accessory.accessoryType.WingAccessory => (equip.ButtonEquipWingItem, equip.ButtonUnequipWingItem),
                Accessory.accessoryType.EyeAccessory => (equip.ButtonEquipEyeItem, equip.ButtonUnequipEyeItem),
                _ => (equip.ButtonEquipCapeItem, equip.ButtonUnequipCapeItem),
            };
            buy.equipButton = Click(a.accessoryName + " Equip", item.transform, on).gameObject;
            buy.unequipButton = Click(a.accessoryName + " Unequip", item.transform, off).gameObject;
            // Both buttons start hidden.
            buy.equipButton.SetActive(false);
            buy.unequipButton.SetActive(false);
        }

        var jewels = Add<PurchaseJewels>("PurchaseJewels");
        // The jewel panel is a child of PurchaseJewels and starts hidden, while Buy Jewels stays
        // shown.
        jewels.buyJewelPanel = Panel("Jewel Panel", jewels.transform);
        Click("Buy Jewels", jewels.transform, jewels.DisplayBuyJewelsPanel);
        Click("20 Jewels", jewels.buyJewelPanel.transform, jewels.Purchase20Jewels);
        Click("50 Jewels", jewels.buyJewelPanel.transform, jewels.Purchase50Jewels);
        Click("Close Jewels", jewels.buyJewelPanel.transform, jewels.buyJewelPanel.GetComponent<Deactivate>().DeactivateObject);

        SceneLoad load = Loader();
        Click("Back", null, () => load.ChangeScene("MainMenu"));
    }

    static void Options()
    {
        Audio("Options Music");
        // The listener ignores the new on or off value and calls the toggle script's method on
        // every change.
        var effects = Add<Toggle>("Sound Effect Toggle", tag: "Sound Effect Toggle");
        var effectsToggle = effects.gameObject.AddComponent<MuteAndUnmuteToggle>();
        effects.onValueChanged.AddListener(on => effectsToggle.MuteOrUnmuteSoundEffects());
        var music = Add<Toggle>("Music Toggle", tag: "Music Toggle");
        var musicToggle = music.gameObject.AddComponent<MuteAndUnmuteToggle>();
        music.onValueChanged.AddListener(on => musicToggle.MuteOrUnmuteMusic());

        SceneLoad load = Loader();
        Click("Back", null, () => load.ChangeScene("MainMenu"));
    }
}
