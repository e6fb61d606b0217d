// The host's part, which the Unity player plays for the game: it builds each scene in code as the
// Unity scene would hold it, with blank placeholder art, and runs frames. Each line on standard
// input is one command, followed by a frame; then the screen's IMGUI and what the scripts did are
// printed. The commands are listed in README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes live in the static Engine, so Menu and Level rebuild each scene from these three
/// values on every load; constructing a Game resets whatever scene an earlier one drove.
/// </summary>
public class Game
{
    /// <summary>Each target object's active state when its level starts, in the order of the script's GameObject fields.</summary>
    static readonly Dictionary<string, string> Targets = new Dictionary<string, string> {
        ["ObjectiveScript"] = "000", ["Objective2Script"] = "01", ["Objective3Script"] = "001", ["Objective4Script"] = "000",
        ["NewTrigger"] = "00", ["NewTrigger2"] = "1", ["NewTrigger2a"] = "01", ["NewTrigger3"] = "000", ["NewTriggerExp"] = "10000",
        ["NewTriggerFinal"] = "100", ["NewTriggerKey1"] = "00", ["NewTriggerSoldier"] = "10", ["New2TriggerSoldier"] = "100",
    };

    readonly Type menu, objective;
    /// <summary>
    /// Null, or the name of a bool field on the menu script that Menu sets true whenever scene 0 is
    /// built, including returns to it from a level.
    /// </summary>
    readonly string flag;

    public static void Main(string[] args)
    {
        Game game;
        // Arguments are the menu script, the objective script and the flag, in that order; an
        // unknown name or flag ends the process with exit code 2 before any command is read.
        try { game = new Game(args.ElementAtOrDefault(0) ?? "MenuManagerFirst", args.ElementAtOrDefault(1) ?? "ObjectiveScript", args.ElementAtOrDefault(2)); }
        catch (ArgumentException e) { Console.Error.WriteLine(e.Message); Environment.Exit(2); return; }
        // Stops at end of input, or after a frame in which a script called Application.Quit.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            // A failing command is printed and skipped; the scene stays as the failure left it.
            try { game.Do(line); }
            catch (Exception e) { Console.WriteLine("error: " + e); }
        }
    }

    /// <param name="flag">levelSelect or lastLevel: that field of the menu is set.</param>
    public Game(string menu = "MenuManagerFirst", string objective = "ObjectiveScript", string flag = null)
    {
        this.menu = Script(menu);
        this.objective = Script(objective);
        if (flag != null && flag != "levelSelect" && flag != "lastLevel") throw new ArgumentException("no flag " + flag);
        this.flag = flag;
        // Runs only after every argument has been checked, so a bad one throws without touching
        // the current scene.
        Engine.Reset();
        // Engine.Reset leaves CF2Input alone, so buttons held for an earlier Game are dropped
        // here; keysDown needs no clearing since Frames empties it after every frame.
        CF2Input.heldButtons.Clear();
        Load(0);
        // This first frame runs Start and then OnGUI, so the menu's screen is already drawn before
        // any command.
        Frames(1);
    }

    /// <summary>
    /// GetType on the assembly needs the full name, so only scripts outside any namespace can be
    /// chosen.
    /// </summary>
    static Type Script(string name) => typeof(PauseMenu).Assembly.GetType(name) ?? throw new ArgumentException("no script " + name);

    /// <summary>The active object of that name, or null.</summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    public void Do(string line)
    {
        // At most two parts: the rest of the line, spaces included, is the argument, or "" if
        // there is none.
        var words = line.Trim().Split(' ', 2);
        string command = words[0], arg = words.Length > 1 ? words[1] : "";
        // Find sees only active objects, so a hidden object counts as missing for press, look,
        // enter and stay.
        var target = Find(arg);
        if (command is "press" or "look" or "enter" or "stay" && target == null) { Console.WriteLine("no active object " + arg); return; }
        var player = GameObject.FindGameObjectsWithTag("Player").FirstOrDefault();
        if (command is "look" or "enter" or "stay" && player == null) { Console.WriteLine("no player in this scene"); return; }
        float seconds = 0;
        // Taken before the command acts, because press runs handlers at once, outside any frame;
        // their changes are then reported with the first frame's.
        var before = Snapshot();
        switch (command)
        {
            case "click":
                // Matches text drawn by the previous frame's OnGUI, and the first match wins; the
                // click lands at the rect's center in the next frame's click pass.
                var button = Engine.drawn.FirstOrDefault(d => d.kind == "button" && d.text == arg);
                // A default tuple has null text, which marks no match; like every rejected
                // command, this runs no frame.
                if (button.text == null) { Console.WriteLine("no button " + arg); return; }
                Engine.click = button.rect.center;
                break;
            case "press":
                target.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
                target.GetComponent<Button>()?.onClick.Invoke();
                break;
            case "key":
                if (!Enum.TryParse(arg, out KeyCode key)) { Console.WriteLine("no key " + arg); return; }
                // Down for exactly the next frame, since Frames clears keysDown after it.
                CF2Input.keysDown.Add(key);
                break;
            // Held across all later commands until released: after "hold Use", GetButton("Use") is
            // true in every frame.
            case "hold": CF2Input.heldButtons.Add(arg); break;
            case "release": CF2Input.heldButtons.Remove(arg); break;
            case "look": player.transform.forward = (target.transform.position - player.transform.position).normalized; break;
            // Only queued: delivered with the player's Collider at the start of the next frame,
            // unless the target is inactive then or time scale is 0.
            case "enter": case "stay": Engine.Touch(target, command == "enter" ? "OnTriggerEnter" : "OnTriggerStay", player.GetComponent<Collider>()); break;
            case "wait":
                // Seconds become frames at 60 per second, rounded: "wait 3.2" runs 192 frames;
                // zero or negative values still run one frame through Math.Max below.
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Console.WriteLine("no number " + arg); return; }
                break;
            case "show":
                foreach (var root in Engine.objects.Where(o => o.transform.parent == null)) Show(root.transform, "");
                break;
            default: Console.WriteLine("no command " + command); return;
        }
        Frames(Math.Max(1, (int)Math.Round(seconds * 60)), before);
    }

    /// <summary>
    /// The hidden mark follows activeSelf, so a child of a hidden parent prints unmarked; children
    /// are listed in creation order.
    /// </summary>
    static void Show(Transform t, string indent)
    {
        var text = t.GetComponent<Text>()?.text;
        Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? "" : " (hidden)") + (text == null ? "" : $" \"{text}\""));
        foreach (var child in Engine.objects.Where(o => o.transform.parent == t)) Show(child.transform, indent + "  ");
    }

    /// <summary>
    /// Stores activeSelf, so Frames reports only objects whose own flag changed.
    /// </summary>
    static (Dictionary<GameObject, bool> active, float timeScale) Snapshot() => (Engine.objects.ToDictionary(o => o, o => o.activeSelf), Time.timeScale);

    /// <summary>Runs frames, saying what changed after each, and loads each scene a script asks for.</summary>
    void Frames(int count, (Dictionary<GameObject, bool> active, float timeScale)? before = null)
    {
        var was = before ?? Snapshot();
        for (int i = 0; i < count && !Engine.quit; i++)
        {
            Engine.Frame();
            CF2Input.keysDown.Clear();
            foreach (var o in was.active.Keys.Where(o => !Engine.objects.Contains(o))) Console.WriteLine(o.name + " removed");
            foreach (var o in Engine.objects)
                if (!was.active.TryGetValue(o, out bool active)) Console.WriteLine(o.name + " added");
                else if (active != o.activeSelf) Console.WriteLine(o.name + (o.activeSelf ? " shown" : " hidden"));
            if (Time.timeScale != was.timeScale) Console.WriteLine("time scale " + Time.timeScale);
            // Cleared before loading, so a scene asked for while the new one wakes is kept for the
            // next iteration.
            if (Engine.sceneAsked is object scene)
            {
                Engine.sceneAsked = null;
                Load(scene);
                // A load on the last counted frame adds one frame so the new scene's Start and
                // OnGUI fill the screen line; a one-frame click that loads a level runs two
                // frames.
                if (i == count - 1) count++;
            }
            // Re-snapshotting after a load keeps the old scene's objects from being reported as
            // removed and the new ones as added; the "scene:" line stands for them.
            was = Snapshot();
        }
        Console.WriteLine("screen: " + string.Join(" | ", Engine.drawn.Select(d => $"{d.kind} {d.text}")));
    }

    void Load(object scene)
    {
        Console.WriteLine("scene: " + (scene is 0 ? "menu" : scene));
        // Build index 0 or the name "menu" builds Menu; any other name or index, such as "level2",
        // builds Level.
        Engine.Load(scene is 0 or "menu" ? Menu : Level);
    }

    static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var made = new GameObject(name);
        made.transform.parent = parent;
        // During Engine.Load, waking is held back until the whole scene is built, so Awake sees
        // every object and field.
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// The name is what GUI.DrawTexture records, so it is what the screen line shows for this art.
    /// </summary>
    static Texture2D Blank(string name) => new Texture2D(1, 1) { name = name };

    static void OnClick(Component script, UnityAction call) => script.gameObject.AddComponent<Button>().onClick.AddListener(call);

    /// <summary>
    /// Public instance fields only; a missing name gives null from GetField and so a
    /// NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value) => target.GetType().GetField(field).SetValue(target, value);

    static GameObject Label(string name, Transform parent)
    {
        var label = Make(name, parent);
        label.AddComponent<Text>();
        return label;
    }

    /// <summary>Scene 0: the chapter menu, and the link, privacy and slide buttons beside it.</summary>
    void Menu()
    {
        var manager = Make("Menu").AddComponent(menu);
        Set(manager, "levelStrings", new[] { "level1", "level2", "level3" });
        // The element type is nested in whichever menu script was chosen, so the three sets, one
        // per level, are made by reflection.
        var slideSets = Array.CreateInstance(menu.GetNestedType("slideShowClass"), 3);
        for (int i = 0; i < 3; i++)
        {
            var slides = Activator.CreateInstance(slideSets.GetType().GetElementType());
            Set(slides, "imageSlides", new[] { Blank($"level{i + 1} slide1"), Blank($"level{i + 1} slide2") });
            slideSets.SetValue(slides, i);
        }
        Set(manager, "imageClass", slideSets);
        Set(manager, "loadTexture", Blank("loading"));
        if (flag != null) Set(manager, flag, true);

        var privacy = Make("PrivacyPolicy").AddComponent<PrivacyPolicy>();
        OnClick(privacy, privacy.OpenLink);
        var moreGames = Make("telnelialink").AddComponent<telnelialink>();
        OnClick(moreGames, moreGames.OpenLink);
        var link = Make("Link").AddComponent<Link>();
        OnClick(link, link.OpenLinkJS);
        var link2 = Make("Link2").AddComponent<Link2>();
        OnClick(link2, link2.OpenLinkJSPlugin);
        var next = Make("NextSlideButton").AddComponent<NextSlideButton>();
        OnClick(next, next.ButtonNextSlide);
        next.slideImage = Make("Slide1");
        next.slide2Image = Make("Slide2", active: false);
        next.nextSlideLevel = Make("NextSlideLevel", active: false);
        next.oldSlideLevel = Make("OldSlideLevel");
        // PressHandler has no Button; "press" reaches it through its pointer-down handler, which
        // raises OnPress.
        Make("PressHandler").AddComponent<PressHandler>().OnPress.AddListener(link.OpenLinkJS);
    }

    /// <summary>Any other scene: the player with its objective and three keys, the triggers, the pause menu and tutorial.</summary>
    void Level()
    {
        var player = Make("Player");
        // The tag is how Do finds the player; its Collider is the other side of every trigger
        // message.
        player.tag = "Player";
        player.AddComponent<Collider>();
        var goal = player.AddComponent(objective);
        Set(goal, "textureIcon", Blank("key icon"));
        Set(goal, "pickupSound", new AudioClip { name = "pickup" });
        Wire(goal);
        // Keys sit 3, 3 and 4 units from the player at the origin.
        var places = new[] { new Vector3(3, 0, 0), new Vector3(-3, 0, 0), new Vector3(0, 0, -4) };
        for (int i = 0; i < places.Length; i++)
        {
            var key = Make("Key" + (i + 1));
            key.tag = "Key";
            key.AddComponent<Collider>();
            key.transform.position = places[i];
        }
        // Each trigger script gets an object named after it, so commands can address it by that
        // name.
        foreach (var trigger in Targets.Keys.Where(n => n.Contains("Trigger"))) Wire(Make(trigger).AddComponent(Script(trigger)));

        var pause = Make("PauseMenu").AddComponent<PauseMenu>();
        // Starts hidden, so its buttons cannot be pressed until it is shown, because Find needs
        // active objects.
        pause.pauseMenu = Make("PauseScreen", pause.transform, active: false);
        Label("Text", pause.pauseMenu.transform);
        foreach (var (name, call) in new (string, UnityAction)[] { ("ResumeGame", pause.ResumeGame), ("MainMenu", pause.MainMenu) })
        {
            var button = Make(name, pause.pauseMenu.transform);
            Label("Text", button.transform);
            button.AddComponent<Button>().onClick.AddListener(call);
        }
        foreach (var name in new[] { "Text1", "Text1a", "Text2", "Text3", "Text4", "Text5" }) Label(name, pause.transform);
        pause.LevelSound = Make("LevelSound");

        var gameManager = Make("GameManager").AddComponent<MyGameManagerController>();
        gameManager.tutorialGameObj = Make("Tutorial", active: false);
        Make("BackButton", gameManager.tutorialGameObj.transform).AddComponent<Button>();
        var back = Make("MenuButton").AddComponent<BackButton>();
        back.nextLevel = "menu";
        OnClick(back, back.BackButtonMenu);
    }

    /// <summary>Gives each GameObject field of the script an object named Script.field, active as Targets says.</summary>
    static void Wire(Component script)
    {
        // A script missing from Targets throws KeyNotFoundException; a state string shorter than
        // its field count throws IndexOutOfRangeException.
        var states = Targets[script.GetType().Name];
        var fields = script.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject)).ToArray();
        // The i-th GameObject field takes the i-th character: for NewTriggerExp, "10000" starts
        // the first field's object active and the other four hidden.
        for (int i = 0; i < fields.Length; i++)
            fields[i].SetValue(script, Make($"{script.GetType().Name}.{fields[i].Name}", active: states[i] == '1'));
    }
}
