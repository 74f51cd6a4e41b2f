// The start's part of Unity and of the scenes: builds the menu and the round levels from the game's
// classes, wired as the scenes wire them, and carries out one typed action a line on the player loop
// from stubs/.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets;
using Assets.Scripts;
using Assets.Scripts.Player;
using Assets.STORE;
using Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the game from text actions: each Do line acts on the first loaded component of a named
/// type, and each load rebuilds the menu or a round in code.
/// </summary>
public class Host
{
    public const string Menu = "Menu";
    /// <summary>
    /// Length of one simulated frame; "wait 1" runs Math.Round(1 / 0.02) = 50 frames.
    /// </summary>
    private const float FrameSeconds = 0.02f;
    /// <summary>
    /// A level's position here is the index OnLevelWasLoaded receives: Menu 0, forest 1, city 2,
    /// and an unlisted name gives -1.
    /// </summary>
    private static readonly string[] Levels = { Menu, PlayerSettingsPrefs.HorrorForest, PlayerSettingsPrefs.HorrorCity };

    private readonly TextWriter _output;
    private readonly string _dailyScoresApiUrl;
    /// <summary>
    /// Set once by the first BuildMenu; later menus reuse it instead of building another
    /// EventsSender.
    /// </summary>
    private SceneLoaded _sceneLoaded;

    /// <summary>
    /// A new run of the game, opening on the menu; its Database posts scores to the given address.
    /// </summary>
    public Host(TextWriter output, string dailyScoresApiUrl)
    {
        _output = output;
        _dailyScoresApiUrl = dailyScoresApiUrl;
        // Clears objects, saved values and time first, so each Host starts a fresh run before its
        // first load.
        PlayerLoop.Reset();
        Do("load " + Menu);
    }

    public void Do(string line)
    {
        var words = line.Split(' ');
        // Everything after the first word, trimmed, so "type Big Al" keeps the space in the nick.
        var argument = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "load":
                // Builds the level, then runs one frame so the new scripts get Start before the
                // next action.
                PlayerLoop.LoadLevel(Array.IndexOf(Levels, argument), argument, argument == Menu ? (Action)BuildMenu : BuildRound);
                PlayerLoop.Run(FrameSeconds, FrameSeconds);
                break;
            case "wait":
                PlayerLoop.Run(float.Parse(argument, CultureInfo.InvariantCulture), FrameSeconds);
                break;
            case "click":
                // "click Type.Method" calls that public parameterless method on the first
                // component of that type.
                var target = Find(argument.Split('.')[0]);
                target.GetType().GetMethod(argument.Split('.')[1]).Invoke(target, null);
                break;
            case "type":
                Get<InputField>().text = argument;
                break;
            case "slide":
                // Slider.value is a plain field with no change event, so the settings handler is
                // called by hand.
                Get<Slider>().value = float.Parse(argument, CultureInfo.InvariantCulture);
                Get<SettingsController>().ChangeAimingSensitivity();
                break;
            case "kill":
                // The weapon is the second word, parsed by enum name; any word "head" marks a
                // headshot, as in "kill Axe head".
                var weapon = (WeaponType)Enum.Parse(typeof(WeaponType), words[1]);
                Get<RoundStatsController>().RegisterZombieKilled(new DeathInfo { WeaponType = weapon, WasHeadShot = words.Contains("head") });
                Get<CurrentRoundScoreView>().AddPoints();
                break;
            case "score":
                // Saves under the nick stored in PlayerSkillsPrefs at this moment; the argument
                // must be a whole number.
                Get<Database>().SaveSimpleScore(new ScoreRecord { Nick = PlayerSkillsPrefs.Nick, Score = int.Parse(argument) });
                break;
            case "show":
                // One line per active object: its name, then what Describe makes of each component
                // it knows.
                foreach (var gameObject in PlayerLoop.Objects.Where(o => o.activeSelf))
                {
                    var shown = gameObject.GetComponents<Component>().Select(Describe).Where(d => d != null);
                    _output.WriteLine(string.Join(" ", new[] { gameObject.name }.Concat(shown)));
                }
                break;
            default:
                _output.WriteLine("Unknown action: " + line);
                break;
        }
    }

    public T Get<T>() where T : Component
    {
        // Matches by the type's simple name, so the cast holds; First throws when no such
        // component is loaded.
        return (T)Find(typeof(T).Name);
    }

    private static Component Find(string typeName)
    {
        // Objects are searched in creation order and only exact type names match, so the earliest
        // instance wins and subclasses are not found.
        return PlayerLoop.Objects.SelectMany(o => o.GetComponents<Component>()).First(c => c.GetType().Name == typeName);
    }

    /// <summary>
    /// The menu opens on its stats tab; EventsSender, with SceneLoaded beside it, comes with the first
    /// menu and stays.
    /// </summary>
    private void BuildMenu()
    {
        // Only the first menu builds EventsSender and SceneLoaded; the menu tabs get the same
        // SceneLoaded each time.
        if (_sceneLoaded == null)
        {
            var eventsSender = new GameObject("EventsSender");
            eventsSender.AddComponent<EventsSender>();
            _sceneLoaded = eventsSender.AddComponent<SceneLoaded>();
        }

        var topBar = Add<TopBarInfo>("TopBar");
        topBar.RankingUpArrow = new Sprite { name = "RankingUpArrow" };
        topBar.RankingDownArrow = new Sprite { name = "RankingDownArrow" };
        topBar.PlayerProfileWindowController = Add<PlayerProfileWindowController>("PlayerProfileWindow");
        // The name controller sits on the profile window's own object, so it hides and shows with
        // that window.
        topBar.ChooseNameWindowController = Wire(topBar.PlayerProfileWindowController.gameObject.AddComponent<ChooseNameWindowController>());

        var tabs = Add<MenuTabsController>("MenuTabs");
        topBar.MenuTabsController = tabs;
        tabs.StatsTab = new GameObject("StatsTab");
        tabs.CurrentWindowActive = tabs.StatsTab;
        tabs.sceneLoaded = _sceneLoaded;
        tabs.SettingsController = Wire(Add<SettingsController>("Settings"));
        tabs.SettingsController.Low = new Color(1, 0, 0);
        tabs.SettingsController.Medium = new Color(1, 1, 0);
        tabs.SettingsController.High = new Color(0, 1, 0);

        var skills = Add<PlayerSkillsView>("PlayerSkills");
        skills.StartColor = new Color(0.9f, 0.1f, 0.1f);
        skills.topBarInfo = topBar;
        var roundStats = Add<RoundStats>("RoundStats");
        roundStats.MoneyEarnedMultiplier = 10;
        roundStats.TopBarInfo = topBar;
        // The round stats' private serialized fields take the skills view and a wired stats view.
        SetField(roundStats, "_playerSkills", skills);
        SetField(roundStats, "_playerStats", Wire(Add<PlayerStatsView>("PlayerStats")));
        tabs.RoundStats = roundStats.gameObject;

        // One Database feeds all three rank lists, so once they have started, each saved score
        // refreshes every list.
        var database = Add<Database>("Database");
        database.DailyScoresApiUrl = _dailyScoresApiUrl;
        tabs.TopRankings = RankList("TopRankings", database, topBar);
        tabs.TopRankingsAlone = RankList("TopRankingsAlone", database, topBar);
        tabs.PlayerRankings = RankList("PlayerRankings", database, topBar);

        // Wired after the explicit assignments: Wire fills only fields still null, so the ones set
        // above keep their objects.
        Wire(topBar);
        Wire(tabs);
        Wire(skills);
        Wire(roundStats);
        // Inactive objects get no Start, so the profile window's scripts start only once it is
        // first shown.
        topBar.PlayerProfileWindowController.gameObject.SetActive(false);
        // RankingArrow and SettingsTab are filled in by the Wire calls above when still empty, so
        // these lines must follow them.
        topBar.RankingArrow.gameObject.SetActive(false);
        tabs.SettingsTab.SetActive(false);
        tabs.ShowStatsWindow();
    }

    private static void BuildRound()
    {
        var player = Add<FPSPlayer>("Player");
        SetField(player.gameObject.AddComponent<RoundStatsController>(), "_fpsPlayer", player);
        var adjuster = player.gameObject.AddComponent<PlayerSkillsAdjuster>();
        SetField(adjuster, "_fpsPlayer", player);
        SetField(adjuster, "_playerMovementJoystick", Add<EasyJoystick>("MovementJoystick"));
        SetField(adjuster, "_pistolWeapon", Add<WeaponBehavior>("Pistol"));
        // The message label starts hidden; MessageWindow makes itself the current window in its
        // first frame's Start.
        Wire(Add<MessageWindow>("MessageWindow")).MessageText.gameObject.SetActive(false);
        Wire(Add<CurrentRoundScoreView>("RoundScore"));
    }

    /// <summary>
    /// Rows for the top three and the records before, at and after the player's.
    /// </summary>
    private static ExpirienceRankList RankList(string name, Database database, TopBarInfo topBar)
    {
        var list = Add<ExpirienceRankList>(name);
        list.Database = database;
        list.TopBarInfo = topBar;
        list.Rows = Enumerable.Range(1, 6).Select(row => Add<Text>(name + row)).ToArray();
        return list;
    }

    private static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// Gives each public GameObject and UI field still empty an object of its own, named after the
    /// field; every label can swell.
    /// </summary>
    private static T Wire<T>(T component) where T : Component
    {
        // GetFields sees public instance fields only; a field already holding a value is left as
        // it is.
        foreach (var field in typeof(T).GetFields().Where(f => f.GetValue(component) == null))
        {
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(component, new GameObject(field.Name));
            }
            else if (field.FieldType.IsSubclassOf(typeof(UIBehaviour)))
            {
                var gameObject = new GameObject(field.Name);
                if (field.FieldType == typeof(Text))
                {
                    gameObject.AddComponent<Enlarge>();
                }
                field.SetValue(component, gameObject.AddComponent(field.FieldType));
            }
        }
        return component;
    }

    /// <summary>
    /// Sets a [SerializeField] private field, as Unity's serializer does.
    /// </summary>
    private static void SetField(object target, string fieldName, object value)
    {
        // A misspelt name leaves GetField null and the call throws.
        target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    private static string Describe(Component component)
    {
        switch (component)
        {
            case Text text:
                // Quoted text and font size, with the colour only when one was set.
                return "\"" + text.text + "\" size " + text.fontSize + (text.color.Equals(default(Color)) ? string.Empty : " " + text.color);
            case Image image:
                // Image width from the rect's sizeDelta, plus the sprite name when there is one.
                return "width " + image.rectTransform.sizeDelta.x + (image.sprite != null ? " " + image.sprite.name : string.Empty);
            case Toggle toggle:
                return toggle.isOn ? "on" : "off";
            case Slider slider:
                return "value " + slider.value;
            case InputField inputField:
                return "\"" + inputField.text + "\"";
            case FPSPlayer player:
                return "hit points " + player.hitPoints + " of " + player.maximumHitPoints;
            case EasyJoystick joystick:
                return "speed " + joystick.speed.x;
            case WeaponBehavior weapon:
                return "damage " + weapon.damage;
            default:
                return null;
        }
    }
}
