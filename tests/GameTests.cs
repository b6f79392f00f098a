/*
 * Drives whole runs through the host's text commands, starting from MainMenu's Play button on a
 * prefs file written for each test. StartRun boots on a chosen platform and keeps the sloth and
 * the stamina slider, which the tests then read or set directly. Teleport puts the sloth at a
 * given x, so a test can reach water, pickups or hazards without running there.
 * UntilTheSecondTicks and GameOver step frames until a condition appears, so timings are counted
 * in frames. Printed sound lines and label texts are the evidence for what the game did.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs of a run, from MainMenu's Play button through the example host.</summary>
public class GameTests : Play
{
    SlothController sloth;
    Slider stamina;

    /// <summary>
    /// Android is the default because the touch and game-services checks depend on the platform.
    /// The prefs file is written before booting so the run reads it.
    /// </summary>
    void StartRun(string savedPrefs = "", RuntimePlatform platform = RuntimePlatform.Android)
    {
        File.WriteAllText(prefs, savedPrefs);
        Boot(platform);
        Run("click Play");
        sloth = Get<SlothController>("Sloth");
        stamina = Get<Slider>("Stamina");
    }

    /// <summary>
    /// A y of 0.5 is the resting height on the ground, as the landing checks assert.
    /// </summary>
    void Teleport(float x) => sloth.transform.position = new Vector3(x, 0.5f);

    /// <summary>Frames until the once-a-second update has run (seen as the speed falling by 1).</summary>
    void UntilTheSecondTicks()
    {
        // Setting the target to 5 makes the tick visible: the loop ends as soon as the per-second
        // update lowers it, to 4 as the first test shows. Any other change to the target would
        // also end the loop.
        sloth.speedToLerpTo = 5;
        while (sloth.speedToLerpTo == 5) Engine.Frame();
    }

    bool GameOver(float seconds = 30)
    {
        // Steps at most seconds × 60 frames, which is 1800 for the default 30, and stops early
        // once time is frozen. The result is true only when time has stopped and the Game Over
        // panel is active.
        for (int i = 0; i < seconds * 60 && Time.timeScale > 0; i++) Engine.Frame();
        return Time.timeScale == 0 && Find("Game Over").activeSelf;
    }

    [Fact]
    public void TheSlothRunsOnAndSpaceSpeedsItUpToTheCap()
    {
        StartRun();
        Run("wait 1");
        Assert.InRange(sloth.transform.position.x, 2.5f, 3.5f);
        // One key press raises the target speed by 0.5 and takes 1 stamina, leaving 99.
        Run("key");
        Assert.Equal(0.5f, sloth.speedToLerpTo);
        Assert.Equal(99, stamina.value);
        // Twenty more presses would reach 0.5 + 20 × 0.5 = 10.5, but the target is capped at 8.
        Run(Enumerable.Repeat("key", 20).ToArray());
        Assert.Equal(8, sloth.speedToLerpTo);
        // The helper sets the target to 5, and the per-second update lowers it by 1, to 4.
        UntilTheSecondTicks();
        Assert.Equal(4, sloth.speedToLerpTo);
        Engine.Frame();
        // The label shows the distance cut to whole feet, followed by " FT".
        Assert.Equal((int)sloth.distanceTravelled + " FT", TextOf("Distance"));
    }

    [Theory]
    [InlineData(60, 61)]
    [InlineData(29, 35)]
    [InlineData(20, 28)]
    public void StaminaComesBackEachSecondFasterWhenLow(float before, float after)
    {
        // The first tick lines the test up with a second boundary, so exactly one regain happens
        // before the check. Stamina at 60 gains 1, at 29 gains 6 and at 20 gains 8, so low stamina
        // refills faster.
        StartRun();
        UntilTheSecondTicks();
        stamina.value = before;
        UntilTheSecondTicks();
        Assert.Equal(after, stamina.value);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, 1f)]
    [InlineData(RuntimePlatform.WindowsPlayer, 0f)]
    public void ATouchSpeedsUpOnPhonesWithTheWalkingBonus(RuntimePlatform platform, float gain)
    {
        // Tail accessory 3 raises the top speed from 8 to 8.5 on both platforms. A touch only
        // counts on Android, where it moves the target by 1 instead of the 0.5 of a key press.
        StartRun("TailAccessoryNumber\ti\t3\n", platform);
        Run("touch");
        Assert.Equal(gain, sloth.speedToLerpTo);
        Assert.Equal(8.5f, sloth.maxForwardMovementSpeed);
    }

    [Theory]
    [InlineData("", "Cape Slot")]
    [InlineData("WingAccessoryNumber\ti\t5\n", "Wing Slot")]
    public void HoldingFlyLiftsTheSlothAndLettingGoLandsIt(string savedPrefs, string shown)
    {
        // With no saved wings the cape slot shows while flying. Wing accessory 5 shows the wing
        // slot instead, and the back slot is hidden in both cases.
        StartRun(savedPrefs);
        Run("wait 0.5");
        // The output is cleared so that only sounds from the flight are counted.
        Said();
        Run("hold Fly", "wait 1");
        Assert.True(sloth.transform.position.y > 1.5f);
        // One second of flight leaves stamina between 75 and 85, and the flying sound plays once
        // for the whole hold, not once per frame.
        Assert.InRange(stamina.value, 75, 85);
        Assert.Single(Said().Split('\n'), l => l == "sound: Flying");
        Assert.True(Find(shown).activeSelf);
        Assert.False(Find("Back Slot").activeSelf);
        Run("release Fly", "wait 2");
        // Two seconds after release the sloth is back at ground height, and the slots have swapped
        // back.
        Assert.Equal(0.5f, sloth.transform.position.y, 3);
        Assert.False(Find(shown).activeSelf);
        Assert.True(Find("Back Slot").activeSelf);
    }

    [Fact]
    public void BelowTenStaminaItCannotFlyAgainUntilOverFifteen()
    {
        StartRun();
        Run("hold Fly");
        // Dropping to 9 while Fly is held stops flight. At 14 it still cannot fly, and at 16 the
        // held button lifts it again, so flying stays off until stamina passes 15.
        stamina.value = 9;
        Run("wait 0.1");
        Assert.False(sloth.canFly);
        stamina.value = 14;
        Run("wait 0.5");
        Assert.False(sloth.canFly);
        Assert.Equal(0.5f, sloth.transform.position.y, 3);
        stamina.value = 16;
        Run("wait 0.5");
        Assert.True(sloth.transform.position.y > 0.6f);
    }

    [Fact]
    public void InTheWaterTheSlothSwimsWithTheSwimmingBonus()
    {
        // Back accessory 2 gives the swimming bonus, and x 33 is in the water. There, one regain
        // from 60 gives 3, compared with 1 on land at the same stamina.
        StartRun("BackAccessoryNumber\ti\t2\n");
        Teleport(33);
        Run("wait 1");
        Assert.True(sloth.anim.GetBool("Swim"));
        Assert.True(sloth.swimming);
        Assert.Contains("sound: Splash", Said());
        UntilTheSecondTicks();
        stamina.value = 60;
        UntilTheSecondTicks();
        Assert.Equal(63, stamina.value);
        // At x 74 the sloth is past the water, so swimming and its animation flag end.
        Teleport(74);
        Run("wait 1");
        Assert.False(sloth.anim.GetBool("Swim"));
        Assert.False(sloth.swimming);
    }

    [Fact]
    public void EachFruitCountsOnceDriftsToPickupCheckAndGoes()
    {
        StartRun();
        GameObject banana = Find("Banana");
        while (sloth.bananasCollected == 0) Engine.Frame();
        Run("wait 0.2");
        // A picked-up banana first rises rather than vanishing, and it is gone four seconds later.
        Assert.True(banana.activeSelf && banana.transform.position.y > 0.6f);
        Run("wait 4");
        Assert.False(banana.activeSelf);
        // Each fruit counts once even though the sloth overlaps it, and each pickup prints one
        // PointPickup sound, three in all.
        Assert.Equal(new[] { 1, 1, 1 }, new[] { sloth.bananasCollected, sloth.strawberriesCollected, sloth.grapesCollected });
        Assert.Equal("X 1", TextOf("Bananas"));
        Assert.Equal("X 1", TextOf("Strawberries"));
        Assert.Equal("X 1", TextOf("Grapes"));
        Assert.Equal(3, Said().Split('\n').Count(l => l == "sound: PointPickup"));
        Assert.True(Find("Grape").GetComponent<FruitStats>().increasedAlready);
    }

    [Fact]
    public void TheStaminaPickupFillsTheBarAndTheSpeedPickupBoostsForItsDuration()
    {
        StartRun();
        // At x 23 the stamina pickup refills the bar from 50 to 100. At x 13 the speed pickup is
        // hit, and the loop waits until it is used.
        Teleport(23);
        stamina.value = 50;
        Run("wait 1");
        Assert.Equal(100, stamina.value);
        Assert.Contains("sound: StaminaIncrease", Said());
        Teleport(13);
        while (Find("Speed Pickup").activeSelf) Engine.Frame();
        // The boost sets both the top speed and the target to 16, and within 5.1 seconds the top
        // speed is back to 8.
        Assert.Equal(16, sloth.maxForwardMovementSpeed);
        Assert.Equal(16, sloth.speedToLerpTo);
        Assert.NotNull(Find("Speed Boost Effect(Clone)"));
        Assert.Contains("sound: SpeedBoost", Said());
        Run("wait 5.1");
        Assert.Equal(8, sloth.maxForwardMovementSpeed);
    }

    [Fact]
    public void CoconutsFallFromTheWaypointsAndFadeOnTheFloor()
    {
        StartRun();
        var spawner = Get<CoconutSpawner>("Coconut Spawner");
        float dropX = spawner.transform.position.x;
        // The spawner moves on to another waypoint after this drop; the coconut stays where it was dropped.
        spawner.coconutSpawnerWaypoints = spawner.coconutSpawnerWaypoints.Where(w => w.transform.position.x != dropX).ToArray();
        // No coconut exists after 0.9 seconds, and one exists by 1.1. It is dropped at the
        // spawner's x, which is one of the waypoints at 45, 50 or 55.
        Run("wait 0.9");
        Assert.Null(Find("Coconut(Clone)"));
        Run("wait 0.2");
        GameObject coconut = Find("Coconut(Clone)");
        Assert.Contains(dropX, new[] { 45f, 50f, 55f });
        Assert.Equal(dropX, coconut.transform.position.x);
        // After about 1.3 more seconds it has landed: the fade starts and its physics is switched
        // off. After 0.8 more seconds it is gone, and a new one follows within 1.5.
        Run("wait 1.3");
        Assert.True(coconut.GetComponent<Animator>().GetBool("Fade"));
        Assert.False(coconut.GetComponent<Rigidbody2D>().simulated);
        Run("wait 0.8");
        Assert.True(coconut == null);
        Run("wait 1.5");
        Assert.NotNull(Find("Coconut(Clone)"));
    }

    [Fact]
    public void ACoconutOnTheSlothQuartersItsSpeedAndConfusesIt()
    {
        StartRun();
        UntilTheSecondTicks();
        sloth.speedToLerpTo = 8;
        // The coconut is placed 1.5 ahead of and above the sloth so it falls on it. The target of
        // 8 is quartered to 2, the animation is slowed to 0.125, and the confusion effect is
        // attached to the sloth.
        GameObject coconut = Object.Instantiate(Get<CoconutSpawner>("Coconut Spawner").objectPrefab, sloth.transform.position + new Vector3(1.5f, 1.5f), Quaternion.identity);
        Said();
        Run("wait 0.6");
        Assert.True(coconut == null);
        Assert.Equal(2, sloth.speedToLerpTo);
        Assert.Equal(0.125f, sloth.anim.speed);
        Assert.Equal(sloth.transform, Find("Confusion(Clone)").transform.parent);
        Assert.Contains("sound: MenuButton2", Said());
    }

    [Theory]
    [InlineData(58, "Shark(Clone)")]
    [InlineData(83, "Car(Clone)")]
    [InlineData(84, "Parked Car")]
    [InlineData(145, "Rock(Clone)")]
    public void EachHazardEndsTheRun(float from, string hazard)
    {
        // x 58 reaches the shark, 83 the moving car and 145 the rock. For the parked car, the
        // sloth first passes 84 so a car appears, and is then moved to 118.
        StartRun();
        Teleport(from);
        if (hazard == "Parked Car")
        {
            Run("wait 0.5");
            Assert.NotNull(Find("Car(Clone)"));
            Teleport(118);
        }
        Said();
        Assert.True(GameOver());
        string said = Said();
        // Death must be the last sound of the run, and the game music must have stopped.
        Assert.EndsWith("sound: Death\n", said.Replace("\r", ""));
        Assert.False(AudioManager.instance.sounds.First(s => s.name == "Game Music").source.isPlaying);
        // A car honks, moves to the left and turns its front wheel. A shark plays its own sound. A
        // rock is no longer found at the end.
        if (hazard.Contains("Car"))
        {
            Assert.Contains("sound: Honk2", said);
            Assert.True(Find(hazard).GetComponent<Rigidbody2D>().velocity.x < 0);
            Assert.NotEqual(0, Find("Front Wheel").transform.rotation.z);
        }
        else if (hazard == "Shark(Clone)") Assert.Contains("sound: Shark", said);
        else Assert.Null(Find(hazard));
    }

    [Fact]
    public void ASharkIsSilentWhileSoundEffectsAreMuted()
    {
        StartRun("SoundEffectMute\ti\t1\n");
        Teleport(58);
        Assert.True(GameOver());
        Assert.DoesNotContain("sound: Shark", Said());
        // Muting reaches the shark's own audio source, so no shark sound is printed.
        Assert.True(Get<AudioSource>("Shark(Clone)").mute);
    }

    [Fact]
    public void GameOverBanksTheCoinsAndTheRecord()
    {
        StartRun("PlayerCoins\ti\t10\n");
        Assert.True(GameOver());
        int feet = (int)sloth.distanceTravelled;
        Assert.InRange(feet, 60, 72);
        // Coins earned are the feet divided by ten, plus 1 + 2 + 5. For example, 66 feet gives 6 +
        // 8 = 14 coins.
        int points = feet / 10 + 1 + 2 + 5;
        Assert.Equal("You've Earned " + points + " Coins", TextOf("Points Earned"));
        Assert.Equal("Distance Travelled " + feet + " FT", TextOf("Game Over Distance"));
        Assert.Equal("Record! : " + feet + " FT!", TextOf("Record"));
        Assert.True(Find("New Record").activeSelf);
        // The earned coins are added to the saved 10, and the record is saved with the float type
        // tag.
        Assert.Contains("PlayerCoins\ti\t" + (10 + points), Saved);
        Assert.Contains("PlayerHighestDistance\tf\t" + feet, Saved);
        // After game over, Pause and Fly are not interactable, and pressing either prints a
        // refusal, two lines in all.
        Assert.False(Get<Button>("Pause").interactable || Get<Button>("Fly").interactable);
        Run("click Pause", "hold Fly");
        Assert.Equal(2, Said().Split('\n').Count(l => l.EndsWith("can't be pressed now")));

        // Retry loads a new run, so the sloth is looked up again. Time runs at 1 again, the record
        // label switches to the "Record:" form, and the banked coins remain.
        Run("click Retry");
        sloth = Get<SlothController>("Sloth");
        Assert.Equal(1, Time.timeScale);
        Run("wait 1");
        Assert.InRange(sloth.transform.position.x, 2.5f, 3.5f);
        Assert.Equal("Record: " + feet + " FT!", TextOf("Record"));
        Assert.Equal(10 + points, PlayerStats.instance.GetPlayerCoins());
        Teleport(58);
        Assert.True(GameOver());
        Run("click Home");
        Assert.Equal("MainMenu", Engine.SceneName);
    }

    [Theory]
    [InlineData(RuntimePlatform.Android)]
    [InlineData(RuntimePlatform.WindowsPlayer)]
    public void OnAndroidTheRunIsReportedToTheGameServices(RuntimePlatform platform)
    {
        // With 501 bananas and a saved best of 150, Android reports this run's feet to the
        // leaderboard and three achievements at 100. Windows reports nothing.
        StartRun("PlayerHighestDistance\tf\t150\n", platform);
        sloth.bananasCollected = 501;
        Teleport(58);
        Assert.True(GameOver());
        int feet = (int)sloth.distanceTravelled;
        Run("click Home");
        Said();
        Run("click Leaderboard", "click Achievements");
        string[] expected =
        {
            "Leaderboards:", "  LEADERBOARD_ID_PLACEHOLDER " + feet, "Achievements:", "  ACHIEVEMENT_ID_PLACEHOLDER_1 100",
            "  ACHIEVEMENT_ID_PLACEHOLDER_2 100", "  YOUR_ACHIEVEMENT_ID_BABY_STEPS 100", "",
        };
        Assert.Equal(platform == RuntimePlatform.Android ? string.Join("\n", expected) : "Leaderboards: none\nAchievements: none\n", Said().Replace("\r", ""));
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsMuteAndResume()
    {
        StartRun();
        // While paused, the sloth stays at the same x for a whole second.
        Run("wait 1", "click Pause");
        float x = sloth.transform.position.x;
        Run("wait 1");
        Assert.Equal(x, sloth.transform.position.x);
        Assert.Equal("Pause", TextOf("Pause Text"));
        Run("click Mute Effects", "click Mute Music");
        Assert.Equal("Unmute", TextOf("Effects Label"));
        Assert.Equal("Unmute", TextOf("Music Label"));
        Assert.True(AudioManager.instance.muteAllSoundEffects && AudioManager.instance.muteAllTracks);
        Run("click Unmute Effects", "click Unmute Music");
        Assert.Equal("Mute", TextOf("Effects Label") + "");
        Assert.False(AudioManager.instance.muteAllSoundEffects || AudioManager.instance.muteAllTracks);
        // After Resume the pause panel is hidden and the sloth moves more than 1 in half a second.
        Run("click Resume", "wait 0.5");
        Assert.False(Find("Pause Panel").activeSelf);
        Assert.True(sloth.transform.position.x > x + 1);
    }

    [Fact]
    public void EquippedAccessoriesShowOnTheSlothAndAddTheirBonuses()
    {
        // Saved slot numbers equip items 1, 2, 4, 5, 6 and 7. Before flying, the wing and cape
        // slots stay hidden, and the four bonus totals are 1.5, 1.5, 2 and 0.5.
        StartRun("HeadAccessoryNumber\ti\t1\nBackAccessoryNumber\ti\t2\nTailAccessoryNumber\ti\t4\nWingAccessoryNumber\ti\t5\nEyeAccessoryNumber\ti\t6\nCapeAccessoryNumber\ti\t7\n");
        Run("wait 0.1");
        Assert.Equal("Halo", Get<SpriteRenderer>("Head Item").sprite.name);
        Assert.Equal("Backpack", Get<SpriteRenderer>("Back Item").sprite.name);
        Assert.Equal("Cat Tail", Get<SpriteRenderer>("Tail Item").sprite.name);
        Assert.Equal("Sunglasses", Get<SpriteRenderer>("Eye Item").sprite.name);
        Assert.False(Find("Wing Slot").activeSelf || Find("Cape Slot").activeSelf);
        Assert.Equal(new[] { 1.5f, 1.5f, 2f, 0.5f }, new[] { sloth.totalStaminaIncrease, sloth.totalFlyingSpeedIncrease, sloth.totalSwimmingSpeedIncrease, sloth.totalWalkingSpeedIncrease });
        UntilTheSecondTicks();
        stamina.value = 60;
        UntilTheSecondTicks();
        // On land a regain from 60 becomes 62.5: the base 1 plus the stamina bonus of 1.5.
        Assert.Equal(62.5f, stamina.value);
        Run("hold Fly", "wait 0.5");
        Assert.Equal("Angel Wings", Get<SpriteRenderer>("Wing Item").sprite.name);
        Assert.InRange(sloth.GetComponent<Rigidbody2D>().velocity.x, 9.9f, 11f);
    }
}
