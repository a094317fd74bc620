/*
 * The tests play the game only through Game.Start and Game.Command, then check the lines Engine
 * printed, the PlayerPrefs values and the player's position. Every test starts with Start, which
 * resets the static engine, so no state carries over from one test to the next. Play notes how
 * many lines had been printed and returns only the ones its commands added. StartLevel chains the
 * menu presses that reach a level. The Promo tests read a temporary copy of the promo feed whose
 * image URLs point at the picture files beside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game through the start's commands, as a player does, and reads what it printed.
public class JobTests
{
    /// <summary>
    /// Both store links are compared against the "open" lines that rate, moregames and share print.
    /// </summary>
    const string GameStorePage = "https://play.google.com/store/apps/details?id=com.example.zombies";

    const string DeveloperStorePage = "https://play.google.com/store/apps/developer?id=Example+Studio";

    /// <summary>
    /// This is the last scene line printed, which is the current scene; Last throws if no scene has
    /// loaded.
    /// </summary>
    static string Scene => Engine.Printed.Last(line => line.StartsWith("scene "));

    /// <summary>
    /// The network is set before Game.Start because Start already runs the first frame. The default
    /// NotReachable sends Promo straight on to the main menu.
    /// </summary>
    static void Start(NetworkReachability network = NetworkReachability.NotReachable, string feedUrl = null)
    {
        Application.internetReachability = network;
        Game.Start(feedUrl);
    }

    // Plays the commands and returns what they printed.
    static List<string> Play(params string[] commands)
    {
        // Lines printed before the commands are left out of the result.
        var from = Engine.Printed.Count;
        foreach (var command in commands)
            Game.Command(command);
        return Engine.Printed.Skip(from).ToList();
    }

    // A new game, at the start of the level, with the levels up to highest unlocked.
    static void StartLevel(int level, int highest)
    {
        Start();
        PlayerPrefs.SetInt("HighestLevel", highest);
        // The highest level is set before "Play" because level selection sets its locks as it
        // loads. "wait 1" covers the loading scene's one-second delay.
        Play("Play", "gameplay " + level, "wait 1");
    }

    /// <summary>
    /// Single throws unless exactly one object is named player.
    /// </summary>
    static float PlayerX => Engine.Objects.Single(o => o.name == "player").transform.position.x;

    /// <summary>
    /// CallerFilePath fills test with this source file's path, so the promo folder is found from
    /// tests/ whatever the working directory.
    /// </summary>
    static string PromoFolder([CallerFilePath] string test = "") => Path.GetFullPath(Path.Combine(Path.GetDirectoryName(test), "..", "stubs", "promo"));

    // The feed of stubs/promo, its image URLs turned into file URLs of the pictures beside it.
    static string Feed()
    {
        var feed = Path.Combine(Path.GetTempPath(), "promo-feed.html");
        var text = File.ReadAllText(Path.Combine(PromoFolder(), "gamesnew.html"));
        // The trailing slash keeps the relative image names inside the promo folder once the
        // feed's http prefix is swapped for a file URL.
        File.WriteAllText(feed, text.Replace("http://127.0.0.1:8765/", new Uri(PromoFolder() + "/").AbsoluteUri));
        return new Uri(feed).AbsoluteUri;
    }

    [Fact]
    public void Promo_fills_the_links_and_each_image_slot_from_the_feed()
    {
        Start(NetworkReachability.ReachableViaLocalAreaNetwork, Feed());
        // Five frames are enough, since each coroutine yield waits one frame and downloads finish
        // as they are made.
        var shown = Play("wait 0.1");
        Assert.Equal("scene Promo", Scene);
        // The sizes come from each PNG's header, with width at byte 16 and height at byte 20.
        Assert.Equal(new[] { "image banner: 320x50", "image more games 1: 64x64", "image more games 2: 96x96",
            "image more games 3: 128x128", "image more games 4: 160x160", "image exit: 300x250" }, shown);
        var promo = Engine.Behaviours().OfType<JSON_D>().Single();
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.game4", promo.mg4urlclick);
        Assert.Equal(DeveloperStorePage, promo.exiturlclick);
        // These are static fields of JSON_D, not fields of the instance.
        Assert.Equal(("1", "0"), (JSON_D.onlinecontrol1, JSON_D.onlinecontrol12));
    }

    [Fact]
    public void Promo_click_opens_the_game_link_then_the_main_menu()
    {
        Start(NetworkReachability.ReachableViaLocalAreaNetwork, Feed());
        // Only the first two lines are checked, because more follow once MainMenu loads.
        Assert.Equal(new[] { "open https://play.google.com/store/apps/details?id=com.example.zombierun", "scene MainMenu" },
            Play("adsclick").Take(2));
    }

    [Fact]
    public void Promo_close_hides_the_banner_and_reaches_the_main_menu_two_seconds_later()
    {
        Start(NetworkReachability.ReachableViaLocalAreaNetwork, Feed());
        Play("wait 0.1");
        Assert.Equal(new[] { "hidden banner panel" }, Play("closeAd"));
        // After 1.9 s the game is still on Promo; the next 0.1 s brings the total to 2 s, and
        // MainMenu loads.
        Play("wait 1.9");
        Assert.Equal("scene Promo", Scene);
        Play("wait 0.1");
        Assert.Equal("scene MainMenu", Scene);
    }

    [Fact]
    public void Promo_goes_to_the_main_menu_without_internet_or_when_the_download_fails()
    {
        Start();
        // With no network, Promo asks for MainMenu while it loads, and the load loop in Frame
        // picks up the new pending scene in that same first frame, so the two scene lines come
        // first.
        Assert.Equal(new[] { "scene Promo", "scene MainMenu" }, Engine.Printed.Take(2));
        // A missing file makes WWW set its error, so the second line printed is the error log and
        // MainMenu loads in a later frame.
        Start(NetworkReachability.ReachableViaLocalAreaNetwork, new Uri(Path.Combine(Path.GetTempPath(), "no-feed-here.html")).AbsoluteUri);
        Assert.StartsWith("log ERROR: ", Engine.Printed[1]);
        Assert.Equal("scene MainMenu", Play("wait 0.1")[0]);
    }

    [Fact]
    public void Main_menu_opens_switches_panels_flips_icons_and_quits()
    {
        Start();
        // The two scene lines are skipped.
        Assert.Equal(new[] { "sound click", "hidden settings", "hidden sound off", "hidden music off", "text coins: Coins : 0" },
            Engine.Printed.Skip(2));
        Assert.Equal(new[] { "sound click", "log notworking", "shown settings", "hidden menu buttons" }, Play("settings_menu"));
        Assert.Equal(new[] { "sound click", "shown menu buttons", "hidden settings" }, Play("mainmenu"));
        Assert.Equal(new[] { "sound click", "hidden sound on", "shown sound off" }, Play("soundonoff"));
        Assert.Equal(new[] { "sound click", "hidden music on", "shown music off" }, Play("musiconoff"));
        Assert.Equal(new[] { "sound click", "open " + GameStorePage }, Play("rate"));
        // Command returns false once exit has called Application.Quit.
        Assert.False(Game.Command("exit"));
        Assert.Equal("quit", Engine.Printed.Last());
    }

    [Fact]
    public void Level_selection_locks_levels_above_the_highest_and_plays_an_unlocked_one()
    {
        Start();
        PlayerPrefs.SetInt("TotalCoins", 70);
        Assert.Equal(new[] { "sound click", "scene LevelSelection", "hidden lock 0", "text coins: 70" }, Play("Play"));
        // With HighestLevel at its default of 0, level 1 stays locked.
        Assert.Equal(new[] { "sound click", "log Locked" }, Play("gameplay 1"));
        Assert.Equal(new[] { "sound click", "open " + DeveloperStorePage }, Play("moregames"));
        Assert.Equal("scene MainMenu", Play("backmenu")[1]);
        PlayerPrefs.SetInt("HighestLevel", 2);
        // The first three lines skipped are the click, the scene line and lock 0.
        Assert.Equal(new[] { "hidden lock 1", "hidden lock 2" }, Play("Play").Skip(3).Take(2));
        Play("gameplay 2");
        Assert.Equal(("scene LoadingScene", 2), (Scene, PlayerPrefs.GetInt("LevelSelect")));
    }

    [Fact]
    public void Loading_shows_the_banner_ad_and_the_game_one_second_later()
    {
        Start();
        // The four lines skipped are the click, the LevelSelection scene line, lock 0 and the
        // coins text.
        Assert.Equal(new[] { "sound click", "scene LoadingScene", "ad banner" }, Play("Play", "gameplay 0").Skip(4));
        Play("wait 0.9");
        // At 0.9 s the game is still loading; the next 0.1 s reaches 1 s.
        Assert.Equal("scene LoadingScene", Scene);
        Play("wait 0.1");
        Assert.Equal("scene GamePlay", Scene);
    }

    [Fact]
    public void Level_start_places_the_player_and_shows_the_instructions_for_three_seconds()
    {
        Start();
        PlayerPrefs.SetInt("HighestLevel", 2);
        // Nonzero values here show that starting a level clears them back to 0.
        PlayerPrefs.SetInt("LevelResult", 1);
        PlayerPrefs.SetInt("PlayerKills", 4);
        var shown = Play("Play", "gameplay 2", "wait 1");
        // Level 2 asks for LevelKills[2] = 15 and offers LevelRewards[2] = 150.
        Assert.Equal(new[] { "hidden controls", "hidden health", "hidden bullets", "hidden zombie projector 1", "hidden zombie projector 2",
            "hidden zombie projector 3", "hidden zombie projector 4", "text instructions text: KILL 15 ZOMBIES TO GET COINS 150 REWARD " },
            shown.SkipWhile(line => line != "scene GamePlay").Skip(1));
        Assert.Contains(PlayerX, new[] { 10f, 20f, 30f });
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("LevelResult"), PlayerPrefs.GetInt("PlayerKills")));
        // Nothing prints for 2.9 s; the next 0.1 s reaches 3 s, and the controls replace the
        // instructions.
        Assert.Empty(Play("wait 2.9"));
        Assert.Equal(new[] { "shown controls", "shown health", "shown bullets", "hidden instructions", "shown zombie projector 1",
            "shown zombie projector 2", "shown zombie projector 3", "shown zombie projector 4" }, Play("wait 0.1"));
    }

    [Fact]
    public void Player_can_start_at_every_spawn_point()
    {
        StartLevel(0, 0);
        var spawns = new HashSet<float>();
        // If each retry picks a point uniformly, the chance that a point is missed in 40 retries
        // is about 3 × (2/3)^40, under one in a million.
        for (var retry = 0; retry < 40; retry++)
        {
            spawns.Add(PlayerX);
            // Retry on the failed results reloads GamePlay at the same level.
            Play("killed", "retry");
        }
        Assert.Equal(new[] { 10f, 20f, 30f }, spawns.Order());
    }

    [Fact]
    public void Player_killed_shows_the_failed_results()
    {
        StartLevel(0, 0);
        var shown = Play("killed");
        Assert.Equal("scene LevelResults", shown[0]);
        Assert.Equal("hidden complete panel", shown.Last());
        // A lost level leaves HighestLevel unchanged.
        Assert.Equal(0, PlayerPrefs.GetInt("HighestLevel"));
    }

    [Fact]
    public void All_zombies_killed_unlocks_the_next_level_and_pays_the_reward_three_seconds_later()
    {
        StartLevel(2, 2);
        PlayerPrefs.SetInt("TotalCoins", 100);
        Play("zombieskilled", "wait 2.9");
        Assert.Equal("scene GamePlay", Scene);
        Assert.Equal("hidden failed panel", Play("wait 0.1").Last());
        // Completing level 2 unlocks 3 and adds LevelRewards[2] = 150 to the 100 coins, giving
        // 250.
        Assert.Equal((3, 250, 1), (PlayerPrefs.GetInt("HighestLevel"), PlayerPrefs.GetInt("TotalCoins"), PlayerPrefs.GetInt("LevelResult")));
    }

    [Fact]
    public void Replaying_a_lower_level_keeps_the_highest_unlock()
    {
        StartLevel(1, 4);
        // Here the highest unlocked level is 4, above the level played, so it stays 4.
        Play("zombieskilled", "wait 3");
        Assert.Equal(("scene LevelResults", 4), (Scene, PlayerPrefs.GetInt("HighestLevel")));
    }

    [Fact]
    public void Zombie_death_plays_any_of_the_clips_or_the_one_given()
    {
        StartLevel(0, 0);
        var heard = Enumerable.Range(0, 40).SelectMany(press => Play("zombiediesound")).ToHashSet();
        Assert.Equal(new[] { "sound zombie dies 0", "sound zombie dies 1", "sound zombie dies 2" }, heard.Order());
        // The argument picks the clip index directly.
        Assert.Equal(new[] { "sound zombie dies 1" }, Play("zombiediesound 1"));
    }

    [Fact]
    public void Results_show_kills_and_reward_and_their_buttons_work()
    {
        StartLevel(3, 3);
        // Level 3 pays LevelRewards[3] = 200.
        Assert.Equal(new[] { "scene LevelResults", "text kills: 0", "text failed kills: 0", "ad banner", "text reward: 200", "log 1", "hidden failed panel" },
            Play("zombieskilled", "wait 3").SkipWhile(line => line != "scene LevelResults"));
        Assert.Equal(new[] { "sound click", "open " + DeveloperStorePage }, Play("moregames"));
        Assert.Equal(new[] { "sound click", "open mailto:?body=" + GameStorePage }, Play("share"));
        Play("Nextlevel");
        // Nextlevel after level 3 selects level 4.
        Assert.Equal(("scene GamePlay", 4), (Scene, PlayerPrefs.GetInt("LevelSelect")));
        Play("killed", "retry");
        Assert.Equal(("scene GamePlay", 4), (Scene, PlayerPrefs.GetInt("LevelSelect")));
        Assert.Equal("scene MainMenu", Play("killed", "Home").Last(line => line.StartsWith("scene ")));
    }

    [Fact]
    public void Next_level_at_the_last_level_replays_it()
    {
        // Level 19 is the last of the 20 table entries, so Nextlevel stays on it.
        StartLevel(19, 19);
        Play("killed", "Nextlevel");
        Assert.Equal(("scene GamePlay", 19), (Scene, PlayerPrefs.GetInt("LevelSelect")));
    }
}
