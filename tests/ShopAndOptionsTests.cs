/*
 * Moves between MainMenu, Options, Shop and Game through host commands. It checks that purchases,
 * equipped items, sound choices and run results reach the prefs file and come back after a
 * restart. PlayerStats and SceneChecker are expected to stay single objects across scene loads.
 * The last test calls the program's entry point twice with commands piped through standard input,
 * so argument parsing and quitting are covered along with the saved file.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Shop's and Options' jobs, moving between scenes and keeping progress, through the example host.</summary>
public class ShopAndOptionsTests : Play
{
    [Fact]
    public void ScenesLoadAndSceneCheckerRecordsEachLoad()
    {
        Boot();
        PlayerStats stats = PlayerStats.instance;
        SceneChecker checker = SceneChecker.instance;
        // The recorded loads here are 2 for Options, 1 for the menu, 3 for Shop, 1 again and 4 for
        // Game. The previous number is the load before the current scene, and it is 0 at the
        // start.
        Assert.Equal(0, checker.ReturnPreviousSceneNumber());
        Run("click Options", "click Back", "click Shop");
        Assert.Equal("Shop", Engine.SceneName);
        Assert.Equal(1, checker.ReturnPreviousSceneNumber());
        Run("click Back", "click Play");
        Assert.Equal("Game", Engine.SceneName);
        Assert.Equal(new[] { 2, 1, 3, 1, 4 }, checker.SceneNumbers);
        Assert.Equal(1, checker.ReturnPreviousSceneNumber());
        Assert.Same(stats, PlayerStats.instance);
        Assert.Same(checker, SceneChecker.instance);
        Assert.Single(Engine.SceneObjects(), o => o.GetComponent<PlayerStats>() != null);
        Assert.Single(Engine.SceneObjects(), o => o.GetComponent<SceneChecker>() != null);
        Assert.Null(Find("Currency"));
    }

    [Theory]
    [InlineData("Coins", "PlayerCoins", 149, 150)]
    [InlineData("Jewels", "PlayerJewels", 2, 3)]
    public void BuyingAnAccessoryTakesItsCostOnceConfirmed(string currency, string key, int tooLittle, int cost)
    {
        // Starting one short of the cost, the shop refuses. Setting PlayerPrefs and then calling
        // Restart saves twice the cost plus 10, because quitting saves PlayerPrefs.
        File.WriteAllText(prefs, key + "\ti\t" + tooLittle + "\n");
        Boot();
        Run("click Shop", "click Halo " + currency);
        Assert.Equal("Not Enough " + currency + "!", TextOf("Not Enough Money Text"));
        Assert.False(Find("Purchase Panel").activeSelf);
        Run("click Close Not Enough", "click Back");
        PlayerPrefs.SetInt(key, cost + cost + 10);
        Restart();
        Run("click Shop", "click Halo " + currency);
        Assert.Equal("Would you like to purchase Halo ?", TextOf("Purchase Text"));
        Run("click No");
        Assert.False(Find("Purchase Panel").activeSelf);
        // Yes after No, with the panel already closed, charges nothing.
        Run("click Yes");
        Assert.Equal((cost + cost + 10).ToString(), TextOf(currency));
        // Two clicks and one Yes charge the cost once. For example, 310 coins become 160, the
        // purchase is saved, and the buy buttons give way to Equip and Unequip.
        Run("click Halo " + currency, "click Halo " + currency, "click Yes");
        Assert.Equal((cost + 10).ToString(), TextOf(currency));
        Assert.False(Find("Purchase Panel").activeSelf);
        Assert.Contains(key + "\ti\t" + (cost + 10), Saved);
        Assert.Contains("Halo\ti\t1", Saved);
        Assert.False(Find("Halo Coins").activeSelf || Find("Halo Jewels").activeSelf);
        Assert.True(Find("Halo Equip").activeSelf && Find("Halo Unequip").activeSelf);

        Restart();
        Run("click Shop");
        Assert.True(Find("Halo Equip").activeSelf);
        Assert.False(Find("Halo Coins").activeSelf);
    }

    [Fact]
    public void OnAndroidPurchasesReportTheAchievementsTheyReach()
    {
        File.WriteAllText(prefs, "PlayerCoins\ti\t10000\n");
        Boot();
        Run("click Shop");
        // Buys each item with coins, leaves the shop and opens Achievements. It returns the
        // reported lines without the common prefix, and each call shows every achievement reached
        // so far.
        string[] AchievementsAfterBuying(params string[] items)
        {
            foreach (string item in items) Run("click " + item + " Coins", "click Yes");
            Run("click Back");
            Said();
            Run("click Achievements", "click Shop");
            return Said().Replace("\r", "").Split('\n').Where(l => l.StartsWith("  ")).Select(l => l.Trim().Replace("YOUR_ACHIEVEMENT_ID_", "")).ToArray();
        }
        Assert.Equal(new[] { "FIRST_PURCHASE 100" }, AchievementsAfterBuying("Backpack"));
        Assert.Equal(new[] { "AM_I_STILL_A_SLOTH 100", "ANGELIC 100", "FIRST_PURCHASE 100", "TOO_COOL_FOR_SCHOOL 100" },
            AchievementsAfterBuying("Sunglasses", "Cat Tail", "Halo", "Angel Wings"));
        Assert.Contains("GOLD_DIGGER 100", AchievementsAfterBuying("Dog Tail", "Red Cape"));
    }

    [Fact]
    public void JewelPacksAddTheirJewels()
    {
        Boot();
        // Two packs add 20 and 50 to zero, giving 70, and the jewel panel stays open.
        Run("click Shop", "click Buy Jewels", "click 20 Jewels", "click 50 Jewels");
        Assert.True(Find("Jewel Panel").activeSelf);
        Assert.Equal("70", TextOf("Jewels"));
        Assert.Contains("PlayerJewels\ti\t70", Saved);
    }

    [Theory]
    [InlineData("Halo", "Head", 1)]
    [InlineData("Backpack", "Back", 2)]
    [InlineData("Cat Tail", "Tail", 4)]
    [InlineData("Angel Wings", "Wing", 5)]
    [InlineData("Sunglasses", "Eye", 6)]
    [InlineData("Red Cape", "Cape", 7)]
    public void EquippingIsSavedRestoredAndWornInTheNextRun(string name, string slot, int number)
    {
        // Ownership is a saved entry under the item's name with the value 1. Equipping stores the
        // slot's number under the slot name plus AccessoryNumber, and unequipping removes that key
        // from the file.
        File.WriteAllText(prefs, name + "\ti\t1\n");
        Boot();
        Run("click Shop", "click " + name + " Equip");
        Assert.Equal("You have equipped " + name + " !", TextOf("Equipped Text"));
        Assert.Equal(number, PlayerPrefs.GetInt(slot + "AccessoryNumber"));
        Restart();
        // Fly is held because the wing and cape slots only show while flying, so every slot's
        // sprite can be read.
        Run("click Play", "hold Fly", "wait 0.6");
        Assert.Equal(name, Get<SpriteRenderer>(slot + " Item").sprite?.name);
        Run("click Pause", "click Pause Home", "click Shop", "click " + name + " Unequip");
        Assert.Equal("You have unequipped " + name + " !", TextOf("Equipped Text"));
        Restart();
        Assert.DoesNotContain(slot + "AccessoryNumber", Saved);
        Run("click Play", "hold Fly", "wait 0.6");
        Assert.Null(Get<SpriteRenderer>(slot + " Item").sprite);
    }

    [Fact]
    public void SoundTogglesMuteAtOnceAndAreRememberedAtTheNextStart()
    {
        Boot();
        Run("click Options", "click Sound Effect Toggle");
        // The effects toggle mutes every effect source at once and saves 1. Music stays on until
        // its own toggle is clicked.
        Assert.True(AudioManager.instance.sounds.Where(s => s.isSoundEffect).All(s => s.source.mute));
        Assert.False(AudioManager.instance.muteAllTracks);
        Assert.Contains("SoundEffectMute\ti\t1", Saved);
        Assert.Equal(1, PlayerStats.instance.soundEffectMute);
        Run("click Music Toggle");
        Assert.True(AudioManager.instance.sounds.Single(s => !s.isSoundEffect).source.mute);
        Assert.Contains("MusicMute\ti\t1", Saved);

        Said();
        Restart();
        // With both saved as muted, the restart plays no sound, and the toggles open already on.
        Assert.DoesNotContain("sound:", Said());
        Run("click Options");
        Assert.True(Get<Toggle>("Sound Effect Toggle").isOn && Get<Toggle>("Music Toggle").isOn);
        Assert.True(AudioManager.instance.muteAllSoundEffects && AudioManager.instance.muteAllTracks);
        Run("click Sound Effect Toggle", "click Music Toggle");
        Assert.False(AudioManager.instance.muteAllSoundEffects || AudioManager.instance.muteAllTracks);
        Assert.Contains("SoundEffectMute\ti\t0", Saved);
        Assert.Contains("MusicMute\ti\t0", Saved);
    }

    /// <summary>Two sessions of the start itself, with commands piped in and the same prefs file.</summary>
    [Fact]
    public void ProgressSurvivesQuittingAndStartingAgain()
    {
        // Calls the program's entry point as a command line would, with prefs and platform
        // arguments, and expects exit code 0.
        string Session(string commands)
        {
            Engine.Out = output;
            Console.SetIn(new StringReader(commands));
            Assert.Equal(0, typeof(Host).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "--prefs", prefs, "--platform", "IPhonePlayer" } }));
            return Said();
        }
        File.WriteAllText(prefs, "PlayerCoins\ti\t200\n");
        string first = Session("click Shop\nclick Buy Jewels\nclick 20 Jewels\nclick Red Cape Coins\nclick Yes\nclick Red Cape Equip\n"
            + "click Back\nclick Options\nclick Music Toggle\nclick Back\nclick Play\nfly away\nclick Nothing\nwait 30\n");
        // An unknown command and an unknown button are each reported, and the session carries on
        // to the run.
        Assert.Contains("unknown command: fly away\nno button or toggle named 'Nothing' here\n", first.Replace("\r", ""));
        Assert.Equal(RuntimePlatform.IPhonePlayer, Application.platform);
        int best = (int)PlayerStats.instance.GetPlayerHighestDistance();
        Assert.InRange(best, 60, 72);

        // "quit" ends the session, so the following Back never runs and the scene stays Shop. No
        // menu music plays because music was muted in the first session.
        string second = Session("click Shop\nshow\nquit\nclick Back\n");
        Assert.DoesNotContain("Menu Music", second);
        // Coins are 200, minus 200 for the cape, plus best / 10 + 8 earned by the run.
        Assert.Contains("Coins (0, 0) \"" + (200 - 200 + best / 10 + 8) + "\"", second);
        Assert.Contains("Jewels (0, 0) \"20\"", second);
        Assert.Contains("Red Cape Equip (0, 0) button", second);
        Assert.Equal(7, PlayerStats.instance.equippedCapeAccessory.accessoryNumber);
        Assert.Equal(best, PlayerStats.instance.GetPlayerHighestDistance());
        Assert.Equal("Shop", Engine.SceneName);
    }
}
