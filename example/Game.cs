// The start: does Unity's part for the game and no more. It builds each scene's objects with the values
// that the scene would set, loads Promo, and turns input lines into button presses and waits.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene builders are registered in Engine.Scenes by name, so Start has to run before any Command:
/// it resets the static engine, fills that table and loads Promo.
/// </summary>
public static class Game
{
    // 20 levels, since Nextlevel stops at 19; GameControllerScript and LevelResultscript share the rewards.
    static readonly int[] LevelKills = Enumerable.Range(1, 20).Select(level => level * 5).ToArray();

    /// <summary>
    /// Entry i holds (i + 1) * 50, so level 2 pays 150 and level 3 pays 200.
    /// </summary>
    static readonly int[] LevelRewards = Enumerable.Range(1, 20).Select(level => level * 50).ToArray();

    // feedUrl, when given, is JSON_D's feed URL.
    public static void Start(string feedUrl)
    {
        // Reset clears scenes, objects, printed lines, invokes, coroutines and PlayerPrefs, so
        // each Start begins a fresh game with no coins or unlocked levels.
        Engine.Reset();
        Application.bundleIdentifier = "com.example.zombies";
        // Scenes holds parameterless actions, so the lambda captures feedUrl for the Promo
        // builder.
        Engine.Scenes["Promo"] = () => Promo(feedUrl);
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["LevelSelection"] = LevelSelection;
        Engine.Scenes["LoadingScene"] = LoadingScene;
        Engine.Scenes["GamePlay"] = GamePlay;
        Engine.Scenes["LevelResults"] = LevelResults;
        // LoadLevel only sets the pending scene; the Frame after it builds Promo, calls Awake and
        // Start and runs one Update, so the game is live before the first command.
        Application.LoadLevel("Promo");
        Engine.Frame();
    }

    // "wait N" runs N seconds of frames; "method [number]" presses the button that calls that public method
    // of a behaviour in the current scene, then runs a frame. False once the game has quit.
    public static bool Command(string line)
    {
        // A blank line gives no words, so nothing runs and no frame passes.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait")
        {
            // Parsed with the invariant culture so "0.1" reads the same everywhere; 0.1 s is
            // Round(100 / 20) = 5 frames.
            Engine.Wait(double.Parse(words[1], CultureInfo.InvariantCulture));
        }
        else if (words.Length > 0)
        {
            // Every word after the method name must be an int, or int.Parse throws out of Command.
            var args = words.Skip(1).Select(word => (object)int.Parse(word)).ToArray();
            var types = args.Select(arg => arg.GetType()).ToArray();
            // The argument types choose the overload, so "zombiediesound" and "zombiediesound 1"
            // reach different methods; this lookup sees public methods only, and the first
            // behaviour that has one wins, even on a hidden object.
            var target = Engine.Behaviours().FirstOrDefault(behaviour => behaviour.GetType().GetMethod(words[0], types) != null);
            if (target == null)
                Console.Error.WriteLine("no button here calls " + line);
            else
                Engine.Send(target, words[0], args);
            // The frame runs even when no button matched, so time still moves on by 20 ms.
            Engine.Frame();
        }
        return !Engine.HasQuit;
    }

    /// <summary>
    /// The new object joins the scene being built, and its component takes the object's name, which
    /// is the name the printed lines show.
    /// </summary>
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Promo(string feedUrl)
    {
        var banner = new GameObject("banner");
        var feed = banner.AddComponent<JSON_D>();
        // With no URL given, JSON_D keeps its own url.
        if (feedUrl != null)
            feed.url = feedUrl;
        var loader = banner.AddComponent<ImageLoader>();
        banner.AddComponent<Image>();
        loader.imageobject = new GameObject("banner panel");
        loader.mg1 = Add<Image>("more games 1");
        loader.mg2 = Add<Image>("more games 2");
        loader.mg3 = Add<Image>("more games 3");
        loader.mg4 = Add<Image>("more games 4");
        loader.exitimg = Add<Image>("exit");
    }

    static void MainMenu()
    {
        var menu = Add<Mainmenuscript>("main menu");
        menu.mainmenubuttons = new GameObject("menu buttons");
        menu.settingsmenu = new GameObject("settings");
        menu.buttonAS = Add<AudioSource>("menu audio");
        menu.bulleteffect = Clip("click");
        menu.soundon = new GameObject("sound on");
        menu.soundoff = new GameObject("sound off");
        menu.musicon = new GameObject("music on");
        menu.musicoff = new GameObject("music off");
        // The Text named coins carries the "text coins:" lines, and TotalCoinsScript shares its
        // object.
        Add<Text>("coins").gameObject.AddComponent<TotalCoinsScript>();
    }

    static void LevelSelection()
    {
        var selection = Add<LevelSelectionScript>("level selection");
        selection.buttonAS = Add<AudioSource>("level audio");
        selection.bulletimpact = Clip("click");
        // One lock per level index, named lock 0 to lock 19.
        selection.locks = Enumerable.Range(0, 20).Select(level => new GameObject("lock " + level)).ToArray();
        Add<Text>("coins").gameObject.AddComponent<TotalCoinsScript1>();
    }

    static void LoadingScene()
    {
        Add<LoadingScript>("loading");
        Ads();
    }

    /// <summary>
    /// The tag lets GameObject.FindGameObjectWithTag("ads") find this object.
    /// </summary>
    static void Ads() => Add<AndroidAdMobBannerInterstitial>("ads").gameObject.tag = "ads";

    static void GamePlay()
    {
        var game = Add<GameControllerScript>("game controller");
        game.playerobj = new GameObject("player");
        game.playerhealth = new GameObject("health");
        game.bulletdisplay = new GameObject("bullets");
        game.Instructions = new GameObject("instructions");
        game.Inputcontrols = new GameObject("controls");
        game.zombieprojector1 = new GameObject("zombie projector 1");
        game.zombieprojector2 = new GameObject("zombie projector 2");
        game.zombieprojector3 = new GameObject("zombie projector 3");
        game.zombieprojector4 = new GameObject("zombie projector 4");
        // Spawn points 1, 2 and 3 sit at x = 10, 20 and 30.
        game.playerpos = new[] { 1, 2, 3 }.Select(SpawnPoint).ToArray();
        // Both arrays are the shared static tables, not copies.
        game.zombielevelkills = LevelKills;
        game.levelreward = LevelRewards;
        game.instructiontextui = Add<Text>("instructions text");
        var sounds = Add<SoundManager>("sound manager");
        sounds.daudiosource = Add<AudioSource>("zombie audio");
        // Three clips, indices 0 to 2.
        sounds.zombiediesounds = new[] { Clip("zombie dies 0"), Clip("zombie dies 1"), Clip("zombie dies 2") };
    }

    static GameObject SpawnPoint(int number)
    {
        var point = new GameObject("spawn " + number);
        point.transform.position = new Vector3(10 * number, 0, 0);
        return point;
    }

    static void LevelResults()
    {
        var results = Add<LevelResultscript>("results");
        results.LevelFailed = new[] { new GameObject("failed panel") };
        results.Levelcomplete = new[] { new GameObject("complete panel") };
        results.buttonAS = Add<AudioSource>("results audio");
        results.bulletimpact = Clip("click");
        results.noofkillslevelfail = Add<Text>("failed kills");
        results.noofkills = Add<Text>("kills");
        results.levelrewardgain = Add<Text>("reward");
        // The same table as GamePlay, so the reward shown matches the level that was played.
        results.levelreward = LevelRewards;
        Ads();
    }
}
