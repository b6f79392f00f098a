// The Game scene, built in code: the sloth, the track it runs along (x grows to the right, the floor's top
// is y = 0) and the run's UI. README.md lists where each thing lies.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Builds a trigger box of width by height centred on (x, y), since every collider is a box
    /// about its object's position. For Water at x = 55 with width 40, the box spans x 35 to 75,
    /// which Enter Water at 35 and Exit Water at 75.5 bracket. A null sprite leaves the object
    /// undrawn.
    /// </summary>
    static GameObject Trigger(string name, float x, float y, float width, float height, string tag, string sprite = null, Transform parent = null)
    {
        GameObject go = Obj(name, parent, x, y, tag);
        if (sprite != null) Drawn(go, sprite);
        var box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        box.size = new Vector2(width, height);
        return go;
    }

    /// <summary>
    /// The name doubles as the sprite's name, so each effect's placeholder art is named after the
    /// effect itself.
    /// </summary>
    static GameObject Effect(string name) => Engine.Prefab(Drawn(new GameObject(name), name).gameObject);

    static GameObject Car(string name, float x, bool prefab)
    {
        // At y = 0.75 with height 1, the car's box spans y 0.25 to 1.25 above the floor top at 0.
        // Its tag and sprite are both "Car", whatever name it is given.
        GameObject car = Trigger(name, x, 0.75f, 2, 1, "Car", "Car");
        if (prefab) Engine.Prefab(car);
        // Gravity scale 0 keeps the car's body from falling.
        car.AddComponent<Rigidbody2D>().gravityScale = 0;
        car.AddComponent<EnemyScript>().enemyType = EnemyScript.Enemies.Car;
        // Wheels are placed in world coordinates, x ± 0.6 from the car at y 0.35, and parented to
        // it. Each wheel gets its own RotateWheel.
        Drawn(Obj("Front Wheel", car.transform, x + 0.6f, 0.35f), "Wheel").gameObject.AddComponent<RotateWheel>();
        Drawn(Obj("Back Wheel", car.transform, x - 0.6f, 0.35f), "Wheel").gameObject.AddComponent<RotateWheel>();
        return car;
    }

    static void Game()
    {
        Audio("Game Music");
        // Made before the UI so the Retry, Home and Pause Home lambdas below can capture it.
        SceneLoad load = Loader();

        // The run's UI.
        var stamina = Add<Slider>("Stamina");
        // Maximum and value are both 100, so the bar starts full. The same slider is handed to the
        // sloth's controller below.
        stamina.maxValue = 100;
        stamina.value = 100;
        var ui = Add<UIManager>("UIManager");
        ui.DistanceTravelledText = Label("Distance", ui.transform);
        ui.BananasCollectedText = Label("Bananas", ui.transform);
        ui.StrawberriesCollectedText = Label("Strawberries", ui.transform);
        ui.GrapesCollectedText = Label("Grapes", ui.transform);
        ui.HighestDistanceTravelledText = Label("Record", ui.transform);
        // "New Record!" is fixed text; the other labels start empty until a script fills them.
        ui.newRecordBox = Label("New Record", ui.transform, "New Record!").gameObject;
        ui.GameOverDistanceTravelled = Label("Game Over Distance", ui.transform);
        ui.PointsEarnedText = Label("Points Earned", ui.transform);
        // Reuses the distance and points labels made just above, so those two must be created
        // before this array.
        ui.GameOverElements = new[]
        {
            Label("Game Over", ui.transform, "Game Over").gameObject,
            ui.GameOverDistanceTravelled.gameObject,
            ui.PointsEarnedText.gameObject,
            Click("Retry", ui.transform, () => load.ChangeScene("Game")).gameObject,
            Click("Home", ui.transform, () => load.ChangeScene("MainMenu")).gameObject,
        };
        ui.pauseButton = Click("Pause", ui.transform, ui.PauseGame);
        ui.pausePanel = Obj("Pause Panel", ui.transform, tag: "PausePanel");
        Transform panel = ui.pausePanel.transform;
        ui.pauseText = Label("Pause Text", panel);
        // A null action makes Click add no listener. The single listener is then bound to a
        // Deactivate added to this button's own object, which exists only once the button does.
        Button resume = Click("Resume", panel, null);
        resume.onClick.AddListener(resume.gameObject.AddComponent<Deactivate>().DeactivateAndUnpause);
        Click("Pause Home", panel, () => load.ChangeScene("MainMenu"));
        var mute = ui.pausePanel.AddComponent<MuteSoundEffects>();
        mute.muteSoundEffectText = Label("Effects Label", panel, "Mute");
        mute.muteMusicText = Label("Music Label", panel, "Mute");
        Click("Mute Effects", panel, mute.MuteSoundEffect);
        Click("Unmute Effects", panel, mute.UnMuteSoundEffect);
        Click("Mute Music", panel, mute.MuteAllMusic);
        Click("Unmute Music", panel, mute.UnMuteAllMusic);
        // The panel is filled while active and only then hidden, so the run starts without it.
        ui.pausePanel.SetActive(false);
        var fly = Add<DownstateButton>("Fly", ui.transform);
        fly.gameObject.AddComponent<Animator>();
        ui.flyButton = fly;

        // The sloth: 1 x 1, standing on the floor at x = 0.
        GameObject sloth = Obj("Sloth", null, 0, 0.5f, "Sloth");
        Drawn(sloth, "Sloth");
        sloth.AddComponent<BoxCollider2D>();
        sloth.AddComponent<Rigidbody2D>();
        var controller = sloth.AddComponent<SlothController>();
        controller.anim = sloth.AddComponent<Animator>();
        controller.staminaBar = stamina;
        // Speeds are set as the inspector would set them: 1 by default, 8 at most going forward.
        controller.defaultMovementSpeed = 1;
        controller.maxForwardMovementSpeed = 8;
        // Slot and item share the same world (x, y), so each item sits on its slot. The item's
        // SpriteRenderer starts with no sprite, so Host's show skips it until one is set. The
        // slot, not the item, goes to the controller.
        GameObject Slot(string name, float x, float y)
        {
            GameObject slot = Obj(name + " Slot", sloth.transform, x, y);
            GameObject item = Obj(name + " Item", slot.transform, x, y);
            item.AddComponent<SpriteRenderer>();
            item.AddComponent<Animator>();
            item.AddComponent<Item>();
            return slot;
        }
        controller.headSlot = Slot("Head", 0.1f, 1.1f);
        controller.eyeSlot = Slot("Eye", 0.3f, 0.8f);
        controller.backSlot = Slot("Back", -0.4f, 0.6f);
        controller.wingSlot = Slot("Wing", -0.3f, 0.9f);
        controller.capeSlot = Slot("Cape", -0.4f, 0.7f);
        controller.tailSlot = Slot("Tail", -0.6f, 0.2f);
        // Sits at (0, 0), the bottom edge of the sloth's box, whose centre is at y 0.5.
        Obj("GroundCheck", sloth.transform, 0, 0, "GroundCheck").AddComponent<GroundCheck>();
        // The 8 x 2 box is centred at (0, 3.5), spanning x -4 to 4 and y 2.5 to 4.5 at the start.
        // It moves with the sloth as its child.
        Trigger("PickupCheck", 0, 3.5f, 8, 2, "PickupCheck", parent: sloth.transform);
        // Anchors are plain empty objects. The effects they mark are separate objects made by
        // Effect below.
        controller.speedBoostAnimLocation = Obj("Speed Boost Anchor", sloth.transform, -0.6f, 0.5f);
        controller.sparkleAnimLocation = Obj("Sparkle Anchor", sloth.transform, 0, 1.2f);
        controller.confusionAnimLocation = Obj("Confusion Anchor", sloth.transform, 0, 1.4f);
        controller.speedBoostAnim = Effect("Speed Boost Effect");
        controller.sparkleAnim = Effect("Sparkle");
        controller.confusionAnim = Effect("Confusion");

        // The track, in the order a run meets it.
        Drawn(Obj("Floor", null, 100, -1, "Floor"), "Floor").gameObject.AddComponent<BoxCollider2D>().size = new Vector2(260, 2);
        // Each fruit is a 0.5 x 0.5 trigger tagged Fruit, drawn with a sprite of its own name. The
        // value is set per kind: 1, 2 and 5 below.
        void Fruit(string name, float x, FruitStats.FruitTypes type, int value)
        {
            var fruit = Trigger(name, x, 0.5f, 0.5f, 0.5f, "Fruit", name).AddComponent<FruitStats>();
            fruit.fruit = type;
            fruit.fruitValue = value;
        }
        Fruit("Banana", 5, FruitStats.FruitTypes.Bananas, 1);
        Fruit("Strawberry", 8, FruitStats.FruitTypes.Strawberries, 2);
        Fruit("Grape", 11, FruitStats.FruitTypes.Grapes, 5);
        Trigger("Speed Pickup", 15, 0.5f, 0.5f, 0.5f, "Speed Pickup", "Speed Pickup");
        Trigger("Stamina Pickup", 25, 0.5f, 0.5f, 0.5f, "Stamina Pickup", "Stamina Pickup");
        // Enter Water and Exit Water are thin triggers, 0.5 wide and 2 high, left undrawn since no
        // sprite is passed.
        Trigger("Enter Water", 35, 0.5f, 0.5f, 2, "Enter Water");
        Trigger("Water", 55, 0.5f, 40, 1.5f, "Water", "Water");
        Trigger("Exit Water", 75.5f, 0.5f, 0.5f, 2, "Exit Water");

        // Built at (0, 0) as the template the coconut spawner is given.
        GameObject coconut = Trigger("Coconut", 0, 0, 0.5f, 0.5f, "Coconut", "Coconut");
        Engine.Prefab(coconut).AddComponent<Rigidbody2D>();
        coconut.AddComponent<Coconut>().anim = coconut.AddComponent<Animator>();
        // The three waypoints lie at y = 8, at x 45, 50 and 55, over the water stretch from 35 to
        // 75.
        var coconuts = Add<CoconutSpawner>("Coconut Spawner", null, 45, 8);
        coconuts.objectPrefab = coconut;
        coconuts.coconutSpawnerWaypoints = new[] { Obj("Coconut Waypoint 1", null, 45, 8), Obj("Coconut Waypoint 2", null, 50, 8), Obj("Coconut Waypoint 3", null, 55, 8) };

        GameObject shark = Engine.Prefab(Trigger("Shark", 0, 0, 2, 1, "Shark", "Shark"));
        shark.AddComponent<EnemyScript>().enemyType = EnemyScript.Enemies.Shark;
        var bite = shark.AddComponent<AudioSource>();
        // A placeholder clip carrying only a name, set to loop.
        bite.clip = new AudioClip { name = "Shark" };
        bite.loop = true;
        shark.AddComponent<SharkAudioCheck>();
        var sharks = Add<SharkSpawner>("Shark Spawner", null, 60, 0.5f);
        sharks.sharkPrefab = shark;
        // The spawn point at x = 72 is a child of the spawner. It lies past the shark stage at 60
        // and before the water ends at 75.
        sharks.sharkSpawner = Obj("Shark Spawn Point", sharks.transform, 72, 0.75f).transform;
        // Trigger asks a tag of every box, so stage triggers that need none pass "Untagged".
        // StartSharkScript receives the spawner's object, not the spawner component.
        Trigger("Shark Stage", 60, 1.5f, 1, 4, "Untagged").AddComponent<StartSharkScript>().sharkSpawner = sharks.gameObject;

        // PlayerCheck sets driving the first object tagged Car, so the parked car comes before the car stage's cars.
        Trigger("PlayerCheck", 120, 1.5f, 1, 4, "Untagged").AddComponent<PlayerCheck>();
        // Not a prefab, so this car stands in the scene at x = 135, past PlayerCheck at 120.
        Car("Parked Car", 135, false);
        var cars = Add<CarSpawner>("Car Spawner", null, 85, 0.5f);
        // The prefab is built at x = 0, so its wheels sit at x ± 0.6. The spawn point below is at
        // x = 110.
        cars.carPrefab = Car("Car", 0, true);
        cars.carSpawner = Obj("Car Spawn Point", cars.transform, 110, 0.75f).transform;
        // The car stage starts at x = 85, after the water's exit trigger at 75.5.
        Trigger("Car Stage", 85, 1.5f, 1, 4, "Untagged").AddComponent<StartCarScript>().carSpawner = cars.gameObject;

        GameObject rock = Engine.Prefab(Trigger("Rock", 0, 0, 1, 1.5f, "Rock", "Rock"));
        rock.AddComponent<Rock>().anim = rock.AddComponent<Animator>();
        // Rocks reuse CoconutSpawner, fed the rock prefab and a single waypoint at (150, 0.75).
        var rocks = Add<CoconutSpawner>("Rock Spawner", null, 150, 0.75f);
        rocks.objectPrefab = rock;
        rocks.coconutSpawnerWaypoints = new[] { Obj("Rock Waypoint", null, 150, 0.75f) };

        // Centred at y = 5, with gravity scale 0 so its body does not fall. ScrollingObject is
        // given a scroll speed of 0.5.
        GameObject background = Obj("Background", null, 0, 5);
        Drawn(background, "Background");
        background.AddComponent<Rigidbody2D>().gravityScale = 0;
        background.AddComponent<ScrollingObject>().scrollSpeed = 0.5f;
    }
}
