/*
 * Drives Game through the same text commands the host reads, capturing what it prints, then checks
 * the engine's drawn screen, object active states, time scale and PlayerPrefs. Every test builds
 * its own Game, whose constructor resets the static engine and loads the menu, and level tests
 * first click through the menu into a level scene. Helpers capture the console for the length of a
 * command and read the engine's lists directly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job driven through the scenes that the example builds, with its commands.</summary>
public class JobTests
{
    /// <summary>
    /// Returns every line the commands printed, including the per-frame change reports and screen
    /// lines.
    /// </summary>
    static string Run(Game game, params string[] lines) => Said(() => Array.ForEach(lines, game.Do));

    static string Said(Action act)
    {
        var said = new StringWriter();
        var console = Console.Out;
        Console.SetOut(said);
        // The finally restores the real console even when a command throws, so a failing test does
        // not swallow later output.
        try { act(); }
        finally { Console.SetOut(console); }
        return said.ToString();
    }

    /// <summary>
    /// Kinds are dropped, so a slide shows as its texture name, as in "level2 slide1|Next".
    /// </summary>
    static string Screen() => string.Join("|", Engine.drawn.Select(d => d.text));

    /// <summary>
    /// Unlike Game.Find, this includes hidden objects, and Single throws unless exactly one object
    /// has the name.
    /// </summary>
    static GameObject Obj(string name) => Engine.objects.Single(o => o.name == name);

    /// <summary>The active states of the objects named after a script's fields, as 0 and 1.</summary>
    static string States(string script) =>
        string.Concat(Engine.objects.Where(o => o.name.StartsWith(script + ".")).Select(o => o.activeSelf ? '1' : '0'));

    static Game InLevel(string objective = "ObjectiveScript")
    {
        var game = new Game(objective: objective);
        // 开始 opens the level list, level1 shows its first slide, and the second Next loads the
        // level scene.
        Run(game, "click 开始", "click level1", "click Next", "click Next");
        return game;
    }

    [Theory]
    [InlineData("MenuManagerFirst", "Next")]
    [InlineData("MenuManagerKnife", "Next")]
    [InlineData("MenuManagerGun", "Next")]
    [InlineData("MenuManagerDay", "下一关")]
    [InlineData("MenuManagerLast", "Next")]
    public void MenuPlaysTheChosenLevelsSlidesThenLoadsIt(string menu, string next)
    {
        var game = new Game(menu);
        // The first frame, run by the constructor, has stored level 1 as unlocked; raising it to 2
        // lets level2 be clicked on the list.
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        PlayerPrefs.SetInt("level", 2);
        Run(game, "click 开始");
        Assert.Contains("level1|", Screen());
        Run(game, "click level2");
        Assert.Equal("level2 slide1|" + next, Screen());
        Run(game, "click " + next);
        Assert.Equal("level2 slide2|" + next, Screen());
        Assert.Contains("scene: level2", Run(game, "click " + next));
        Assert.NotNull(Game.Find("Player"));
    }

    [Theory]
    [InlineData("MenuManagerFirst", "Return")]
    [InlineData("MenuManagerKnife", "Return")]
    [InlineData("MenuManagerGun", "Return")]
    [InlineData("MenuManagerDay", "返回")]
    [InlineData("MenuManagerLast", "Return")]
    public void ControlsAndTheLevelListReturnToTheMainMenuWhichQuits(string menu, string back)
    {
        var game = new Game(menu);
        Run(game, "click 控制");
        // The controls screen draws only its back button.
        Assert.Equal(back + "|", Screen());
        Run(game, "click " + back, "click 开始", "click " + back);
        Assert.Equal("开始|控制|退出", Screen());
        Assert.Contains("OS: quit", Run(game, "click 退出"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelSelectOpensOnTheListThatFollowsTheUnlockedLevel()
    {
        var game = new Game("MenuManagerGun", flag: "levelSelect");
        // Unlocking level 3 shows all three entries after one more frame; "wait 0" runs exactly
        // one.
        Assert.Equal("level1", Screen());
        PlayerPrefs.SetInt("level", 3);
        Run(game, "wait 0");
        Assert.Equal("level1|level2|level3", Screen());
    }

    [Theory]
    [InlineData("MenuManagerFirst", "Next", "level2")]
    [InlineData("MenuManagerKnife", "Next", "level2-knife1")]
    [InlineData("MenuManagerGun", "Next", "level7-gun1")]
    [InlineData("MenuManagerDay", "下一关", "level12-day1")]
    [InlineData("MenuManagerLast", "Next", "level0")]
    public void LastLevelPlaysTheSlidesThenLoadsTheNextChapter(string menu, string next, string chapter)
    {
        var game = new Game(menu, flag: "lastLevel");
        Assert.Equal("level1 slide1|" + next, Screen());
        // Two Nexts pass both slides; which chapter scene loads depends on the menu script.
        Assert.Contains("scene: " + chapter, Run(game, "click " + next, "click " + next));
    }

    [Fact]
    public void EscapeAndTabPauseAndResume()
    {
        var game = InLevel();
        var pause = Obj("PauseMenu").transform;
        Assert.Equal("继续", pause.Find("PauseScreen/ResumeGame/Text").GetComponent<Text>().text);
        Assert.Equal(" 收集好所有的碎片，去拍照吧!", pause.Find("Text5").GetComponent<Text>().text);
        foreach (var key in new[] { "Escape", "Tab" })
        {
            // Frames still call Update at time scale 0, so the same key can resume.
            Run(game, "key " + key);
            Assert.True(Obj("PauseScreen").activeSelf);
            Assert.False(Obj("LevelSound").activeSelf);
            Assert.Equal(0, Time.timeScale);
            Run(game, "key " + key);
            Assert.False(Obj("PauseScreen").activeSelf);
            Assert.True(Obj("LevelSound").activeSelf);
            Assert.Equal(1, Time.timeScale);
        }
    }

    [Fact]
    public void PauseScreenResumesOrGoesToTheMenu()
    {
        var game = InLevel();
        Run(game, "key Escape", "press ResumeGame");
        Assert.False(Obj("PauseScreen").activeSelf);
        Assert.Equal(1, Time.timeScale);
        // Going to the menu from a pause puts time scale back to 1.
        Assert.Contains("scene: menu", Run(game, "key Tab", "press MainMenu"));
        Assert.NotNull(Game.Find("Menu"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void TutorialShowsOverABlackMaskUntilItsBackButton()
    {
        var game = InLevel();
        Assert.True(Obj("Tutorial").activeInHierarchy);
        // Game.Level makes no BackGround, so the scripts create this mask; its color is checked as
        // black.
        Assert.Equal(new Color(0, 0, 0, 1), Obj("BackGround").GetComponent<Image>().color);
        Run(game, "press BackButton");
        Assert.False(Obj("Tutorial").activeSelf);
        Assert.DoesNotContain(Engine.objects, o => o.name == "BackGround");
        // Engine.Reset, run here only by the Game constructor, is what clears PlayerPrefs, so this
        // flag survives scene loads.
        Assert.Equal(1, PlayerPrefs.GetInt("isFirstInGame"));
    }

    [Fact]
    public void TutorialShowsOnTheFirstLevelStartOnlyEvenIfNotClosed()
    {
        var game = InLevel();
        // The tutorial stays hidden on the second start even though its back button was never
        // pressed.
        Run(game, "press MenuButton", "click 开始", "click level1", "click Next", "click Next");
        Assert.False(Obj("Tutorial").activeSelf);
        Assert.DoesNotContain(Engine.objects, o => o.name == "BackGround");
    }

    [Theory]
    [InlineData("ObjectiveScript", "Keycard", "Keycard Collected. Go To The Labaratory.", "000", "111")]
    [InlineData("Objective2Script", "Keycards", "All Keycards Collected. Go To The Labaratory.", "10", "10")]
    [InlineData("Objective3Script", "PDAs", "All PDAs Collected. Get Out Of Here!", "110", "110")]
    [InlineData("Objective4Script", "Teddy Bears", "All Teddy Bears Collected. Now Find Your Son !!!", "111", "111")]
    public void TakingEveryKeyShowsTheMessageThenSwitchesTheObjective(string objective, string things, string done, string afterASecond, string after)
    {
        var game = InLevel(objective);
        // look runs a frame facing Key1 without Use; hold Use runs the frame in which the key is
        // taken.
        var said = Run(game, "look Key1", "hold Use");
        Assert.Contains("speaker: play pickup", said);
        Assert.Contains("Key1 removed", said);
        Assert.Contains($"Collected 1/3 {things}", Screen());
        // Use stays held, so each look takes its key; wait 3.2 then runs 192 frames, after which
        // the message is still on screen.
        Run(game, "look Key2", "look Key3", "wait 3.2");
        Assert.Equal(done, Screen());
        // 72 more frames, then 120: the objective's objects may have switched by the first check
        // and are final by the second, when the message is gone.
        Run(game, "wait 1.2");
        Assert.Equal(afterASecond, States(objective));
        Run(game, "wait 2");
        Assert.Equal("", Screen());
        Assert.Equal(after, States(objective));
    }

    [Fact]
    public void AKeyIsTakenOnlyWhenFacedWithinReachWhileUseIsHeld()
    {
        var game = InLevel();
        Run(game, "look Key1");
        // Facing a key within reach draws only the key icon; Key1 is 3 units away.
        Assert.Equal("key icon", Screen());
        Assert.NotNull(Game.Find("Key1"));
        // At 6 units nothing is drawn and the key stays even with Use held, so reach lies between
        // 3 and 6.
        Obj("Key1").transform.position = new Vector3(6, 0, 0);
        Run(game, "hold Use", "look Key1");
        Assert.Equal("", Screen());
        Assert.NotNull(Game.Find("Key1"));
    }

    [Theory]
    [InlineData("NewTrigger", "enter", "11", true)]
    [InlineData("NewTrigger3", "enter", "111", false)]
    [InlineData("New2TriggerSoldier", "enter", "011", true)]
    [InlineData("NewTrigger2", "stay", "0", false)]
    [InlineData("NewTrigger2a", "stay", "10", false)]
    [InlineData("NewTriggerExp", "stay", "01111", false)]
    [InlineData("NewTriggerFinal", "stay", "011", false)]
    [InlineData("NewTriggerKey1", "stay", "11", false)]
    [InlineData("NewTriggerSoldier", "stay", "01", false)]
    public void TriggersSwitchTheirObjects(string trigger, string how, string after, bool once)
    {
        var game = InLevel();
        var before = States(trigger);
        if (how == "stay")
        {
            // Without Use held a stay contact changes nothing; hold Use then runs a contact-free
            // frame before the second stay.
            Run(game, "stay " + trigger);
            Assert.Equal(before, States(trigger));
            Run(game, "hold Use");
        }
        Run(game, how + " " + trigger);
        Assert.Equal(after, States(trigger));
        // Find gives null both for a destroyed trigger and for a hidden one, so once covers
        // either.
        Assert.Equal(once, Game.Find(trigger) == null);
    }

    [Fact]
    public void NewTrigger3FiresOnEveryEntry()
    {
        var game = InLevel();
        Run(game, "enter NewTrigger3");
        // Hiding one object by hand shows that the second entry sets it again.
        Obj("NewTrigger3.ObjTrigger").SetActive(false);
        Run(game, "enter NewTrigger3");
        Assert.Equal("111", States("NewTrigger3"));
    }

    [Fact]
    public void NewTrigger2IgnoresAnyoneButThePlayer()
    {
        var game = InLevel();
        // The collider sits on an untagged object outside the scene build, so the contact comes
        // from something other than the player.
        var crate = new GameObject("Crate").AddComponent<Collider>();
        Engine.Touch(Game.Find("NewTrigger2"), "OnTriggerStay", crate);
        Run(game, "hold Use");
        Assert.Equal("1", States("NewTrigger2"));
    }

    [Fact]
    public void BackButtonLoadsItsNextLevel()
    {
        var game = InLevel();
        Assert.Contains("scene: menu", Run(game, "press MenuButton"));
        Assert.NotNull(Game.Find("Menu"));
    }

    [Fact]
    public void NextSlideButtonSwapsItsSlidesAndPressHandlerRaisesOnPress()
    {
        var game = new Game();
        Run(game, "press NextSlideButton");
        // Order is Slide1, Slide2, NextSlideLevel, OldSlideLevel; each starting state ends
        // inverted.
        Assert.Equal("0110", string.Concat(new[] { "Slide1", "Slide2", "NextSlideLevel", "OldSlideLevel" }.Select(n => Obj(n).activeSelf ? '1' : '0')));
        Assert.Contains("browser: run window.open(\"http://games.example/\")", Run(game, "press PressHandler"));
    }

    [Fact]
    public void PrivacyPolicyAndMoreGamesHideOnAwakeAndOpenTheirAddress()
    {
        var game = new Game();
        foreach (var (name, address) in new[] { ("PrivacyPolicy", "http://www.studio.example/apps-privacy-policy/"), ("telnelialink", "https://play.google.com/store/apps/developer?id=Example+Studio") })
        {
            Assert.False(Obj(name).activeSelf);
            // Both hid themselves when woken, so each must be shown before press can find it.
            Obj(name).SetActive(true);
            Assert.Contains("browser: open " + address, Run(game, "press " + name));
        }
    }

    [Fact]
    public void LinksAskTheBrowserToOpenTheirAddress()
    {
        var game = new Game();
        Assert.Contains("browser: run window.open(\"http://games.example/\")", Run(game, "press Link"));
        // Called directly, with no command and so no frame.
        Assert.Contains("browser: run window.open(\"http://www.games.example/games/shooting.html\")", Said(Obj("Link2").GetComponent<Link2>().OpenLinkJS));
    }

    [Fact]
    public void Link2ReachesTheOpenWindowPlugin()
    {
        var game = new Game();
        // Passes as long as pressing throws nothing, since Do lets exceptions through Run.
        Run(game, "press Link2");
    }
}
