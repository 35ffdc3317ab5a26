/*
 * Each test starts the game through Program, drives it with typed input lines and frame waits from
 * GameTest, then reads the result back through object lookups, container resolves and private
 * fields read by name. Saved settings come from the test's own PlayerPrefs file, which some tests
 * fill before Program.Start to decide what is loaded. Waits give physics, timers and scene loads
 * frames to run before an assertion.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of shared/JOBS.md, played through the example.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StartLoadsTheMainMenuAndAppliesTheSavedSettings()
    {
        // The file has no MusicVolume key, so the music level asserted below comes from the
        // default.
        File.WriteAllLines(Prefs, new[] { "MasterVolume=1", "ScreenWidth=1280", "ScreenHeight=720", "Fullscreen=0" });
        Program.Start();
        Assert.NotNull(Find<MainMenu>());
        // The expected decibels fit 40 × (level − 1): level 1 gives 0, the default music level 0.6
        // gives −16, and 0.5 in the settings test gives −20.
        Assert.Equal(0, Volume("masterVolume"));
        Assert.Equal(-16, Volume("musicVolume"), 3);
        Assert.Equal((1280, 720, false), (Screen.currentResolution.width, Screen.currentResolution.height, Screen.fullScreen));
    }

    [Fact]
    public void MainMenuSwitchesPanelsAndLeavesWithItsScene()
    {
        Program.Start();
        var menu = Find<MainMenu>();
        // The menu is built under the root canvas kept by RootUI, not as a root of its own.
        Assert.Same(Find<RootUI>().RootCanvas().transform, menu.transform.parent);
        // Panels are read by their private field names as spelled in MainMenu; a renamed field
        // fails here with MissingFieldException from GameTest.Field.
        var defaultPanel = (GameObject)Field(menu, "DefualtObjects");
        var settingsPanel = (GameObject)Field(menu, "Settins");
        Assert.True(defaultPanel.activeSelf && !settingsPanel.activeSelf);
        Do("click Settings");
        Assert.True(!defaultPanel.activeSelf && settingsPanel.activeSelf);
        Do("click Back");
        Assert.True(defaultPanel.activeSelf && !settingsPanel.activeSelf);
        Resolve<SceneService>().LoadGame();
        Do("wait 2");
        // The held reference is compared with == rather than Assert.Null, since the C# reference
        // itself stays set; UnityEngine.Object's equality is what reports a destroyed object as
        // null.
        Assert.True(menu == null);
    }

    [Fact]
    public void SettingsPanelSetsTheMixerAndScreenAndSaveKeepsThem()
    {
        Program.Start();
        Do("click Settings", "set Master 0.5");
        Assert.Equal(-20, Volume("masterVolume"), 3);
        var dropdown = Find<TMP_Dropdown>();
        Assert.Equal(new[] { "1280 x 720", "1920 x 1080", "2560 x 1440" }, dropdown.options.Select(o => o.text));
        // Index 1 is 1920 x 1080, the resolution the stub screen starts at when the prefs file
        // holds no screen size.
        Assert.Equal(1, dropdown.value);
        Do("set Resolution 2", "click Save");
        Assert.Equal(2560, Screen.currentResolution.width);

        // Starting again rebuilds the game from the saved file, so the slider, dropdown, mixer and
        // screen must all come back from what Save wrote.
        Program.Start();
        Do("click Settings");
        Assert.Equal(0.5f, Object.FindObjectsByType<Slider>(FindObjectsSortMode.None).Single(s => s.name == "Master").value);
        Assert.Equal(2, Find<TMP_Dropdown>().value);
        Assert.Equal(-20, Volume("masterVolume"), 3);
        Assert.Equal(2560, Screen.currentResolution.width);
    }

    [Fact]
    public void SettingsCalls()
    {
        File.WriteAllLines(Prefs, new[] { "ScreenWidth=1280", "ScreenHeight=720" });
        Program.Start();
        var settings = new Settings { MasterVolume = 0.25f };
        // SetResolution only stores the size: the screen stays at the 1280 width applied from the
        // prefs file.
        settings.SetResolution(new Vector2Int(2560, 1440), false);
        Assert.Equal(new Vector2Int(2560, 1440), settings.GetResolution());
        Assert.Equal(1280, Screen.currentResolution.width);
        // Volumes print with two decimals and the resolution as width x height; the volumes not
        // set show the 0.60 default.
        Assert.Equal("MasterVolume: 0.25, MusicVolume: 0.60, EffectsVolume: 0.60, Resolution: 2560x1440, Fullscreen: False", settings.ToString());
        settings.ResetToDefaults();
        Assert.Equal((0.6f, 1280, true), (settings.MasterVolume, settings.ScreenWidth, settings.Fullscreen));

        Screen.SetResolution(1920, 1080, false);
        // LoadAndApply builds a fresh Settings from the prefs and applies it, taking the 1920 x
        // 1080 windowed screen set just before back to 1280 and fullscreen, the latter because the
        // file has no Fullscreen key.
        var loaded = Settings.LoadAndApply();
        Assert.NotSame(Resolve<Settings>(), loaded);
        Assert.Equal((1280, true), (Screen.currentResolution.width, Screen.fullScreen));
        // With a zero height the size is not applied, so the width stays 1280 although 2560 was
        // asked for.
        loaded.ScreenHeight = 0;
        loaded.ScreenWidth = 2560;
        loaded.ApplyScreenSettings();
        Assert.Equal(1280, Screen.currentResolution.width);
    }

    [Fact]
    public void StartPlaysTheFirstLevelWithTheCameraOnThePlayer()
    {
        Program.Start();
        Do("click Start", "wait 20");
        Assert.Null(Find<MaiMenu>());
        Assert.IsType<Level1>(Resolve<LevelManager>().CurrentState());
        var player = Find<Player>();
        Assert.Equal(Player.PlayerType.Default, player.type);
        Assert.Equal(new Vector2(0, 0), (Vector2)player.transform.position);
        Stand(3);
        // The camera sits on the player's x and y, 10 units back on z: Stand(3) puts the player at
        // (3, 0).
        Assert.Equal(new Vector3(3, 0, -10), Find<FollowCamera>().transform.position);
    }

    [Fact]
    public void StickMovesAndTurnsThePlayer()
    {
        Play();
        Do("press <Gamepad>/leftStick 1 0", "wait 10");
        // At 5 units a second and 0.02 s a frame, x 1.1 is eleven frames of movement from x 0.
        Assert.Equal(1.1f, Body.position.x, 3);
        Assert.Equal(5f, Body.linearVelocity.x);
        Do("press <Gamepad>/leftStick -1 0");
        // Turning is a flip of the local x scale to −1, not a rotation.
        Assert.Equal(-1f, Body.transform.localScale.x);
        Do("release <Gamepad>/leftStick");
        // Releasing the stick stops horizontal motion at once rather than easing down.
        Assert.Equal(0f, Body.linearVelocity.x);
    }

    [Fact]
    public void JumpRisesOnlyFromTheGroundWithStrongerGravityFallingOrReleased()
    {
        Play();
        var movement = Find<PlayerMovement>();
        var stats = (PlayerStats)Field(movement, "_stats");
        Do("press <Keyboard>/space", "wait 3");
        Assert.Equal(PlayerMovement.JumpState.Jumping, movement.PlayerJumpState);
        Assert.Equal(stats.GravityScale, Body.gravityScale);
        Do("release <Keyboard>/space");
        // Releasing space while still rising swaps in the low-jump multiplier, which cuts the jump
        // short.
        Assert.Equal(stats.GravityScale * stats.LowJumpGravityMultiplier, Body.gravityScale);
        var rising = Body.linearVelocity.y;
        Do("press <Keyboard>/space");
        // Pressing again in the air starts no new jump: the vertical speed keeps dropping from its
        // value at release.
        Assert.True(Body.linearVelocity.y < rising);
        Do("wait 15");
        Assert.Equal(PlayerMovement.JumpState.Falling, movement.PlayerJumpState);
        Assert.Equal(stats.GravityScale * stats.FallGravityMultiplier, Body.gravityScale);
    }

    [Fact]
    public void HoldingDownDropsThroughThePlatform()
    {
        Play();
        Body.position = new Vector2(5, 1.6f);
        Do("wait 10");
        // Dropped at y 1.6, the body settles at 1.5, its resting height on top of the platform.
        Assert.Equal(1.5f, Body.position.y, 3);
        Do("press <Gamepad>/leftStick 0 -1", "wait 20");
        // Holding the stick down lets the body through the platform to the ground at y 0.
        Assert.Equal(0f, Body.position.y, 3);
    }

    [Fact]
    public void KeyOpensTheDoor()
    {
        Play();
        Stand(2);
        Do("press <Keyboard>/e", "release <Keyboard>/e", "press <Keyboard>/e");
        // Press, release, press leaves a single item, so a repeated interact at the key picks up
        // no second one.
        Assert.Single((IList)Field(Find<Inventory>(), "Items"));
        Stand(13.3f);
        // At 13.3 the interact opens the door: the CloseDoor object is still there after 20
        // frames, gone after 30, and the key is used up.
        Do("press <Keyboard>/e", "wait 20");
        Assert.NotNull(Find<CloseDoor>());
        Do("wait 10");
        Assert.Null(Find<CloseDoor>());
        Assert.Empty((IList)Field(Find<Inventory>(), "Items"));
    }

    [Fact]
    public void StrongPlayerBreaksTheWallsAndTheFlimsyFloorFalls()
    {
        Play("level1_2");
        Stand(19.3f);
        Do("press <Keyboard>/e", "wait 30");
        // The first interact at 19.3 leaves one wall standing and the flimsy floor in place; the
        // second, one unit on, removes the last wall and the floor with it.
        Assert.Single(Object.FindObjectsByType<DestroableWall>(FindObjectsSortMode.None));
        Assert.NotNull(Find<FlimsyFloor>());
        Stand(20.3f);
        Do("press <Keyboard>/e", "wait 30");
        Assert.Null(Find<DestroableWall>());
        Assert.Null(Find<FlimsyFloor>());
    }

    [Fact]
    public void InteractBoxOnlyLogsAndIsMadeStatic()
    {
        Play();
        // The box's body is static from the start of the level, before any interact.
        Assert.Equal(RigidbodyType2D.Static, Find<InteractBox>().GetComponent<Rigidbody2D>().bodyType);
        Stand(15.3f);
        var log = new StringWriter();
        var console = Console.Out;
        // The stubs' Debug.Log writes to Console, so swapping Console.Out captures the log; the
        // exact text shows the interact logged one line and nothing else.
        Console.SetOut(log);
        Do("press <Keyboard>/e");
        Console.SetOut(console);
        Assert.Equal("Interact", log.ToString().Trim());
        Assert.NotNull(Find<InteractBox>());
    }

    [Fact]
    public void EnteringTheFloorBreaksItAndTheBlankTips()
    {
        Play();
        Stand(8.5f);
        Do("wait 30");
        var floor = Find<DestroyingFloor>();
        // Standing at 8.5 sets off the floor: 30 frames later its floor object is destroyed and
        // child debris pieces take its place.
        Assert.True((GameObject)Field(floor, "floor") == null);
        var debris = floor.transform.Cast<Transform>().ToList();
        Assert.InRange(debris.Count, 5, 10);
        Assert.All(debris, d => Assert.InRange(d.position.x, 6.5f, 11.5f));
        // The player, no longer held up, drops to y −1 below.
        Assert.Equal(-1f, Body.position.y, 3);
        Stand(12);
        Do("wait 25");
        // Euler angles are wrapped into [0, 360), so a tilt of −35° reads 325; 340 to 345 after 25
        // frames is a tilt of −15° to −20° on the way there.
        Assert.InRange(Find<FallingBlank>().transform.rotation.eulerAngles.z, 340, 345);
        Do("wait 30");
        Assert.Equal(325, Find<FallingBlank>().transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void LevelDataStartsTheFloorBrokenAndTheBlankFallen()
    {
        Play("level1_2");
        var floor = Find<DestroyingFloor>();
        // level1_2's data marks these events as already happened, so they are in their end state
        // on load without any trigger.
        Assert.True((GameObject)Field(floor, "floor") == null);
        Assert.InRange(floor.transform.Cast<Transform>().Count(), 5, 10);
        Assert.Equal(325, Find<FallingBlank>().transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void EscPausesAndTheMenuGoesBackToTheMainMenu()
    {
        Play();
        Do("press <Keyboard>/escape");
        var menu = Find<PauseMenu>();
        // Pausing sets timeScale 0, which makes the stubs' deltaTime 0 as well.
        Assert.Equal(0, Time.timeScale);
        Do("press <Keyboard>/escape");
        // A second escape closes the menu and restores normal time; Resume does the same below.
        Assert.False(menu.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Do("press <Keyboard>/escape", "click Resume");
        Assert.Equal(1, Time.timeScale);
        Do("press <Keyboard>/escape", "click Settings");
        Assert.True(((GameObject)Field(menu, "Settins")).activeSelf);
        Do("click Back", "click Main menu", "wait 2");
        Assert.True(menu == null);
        // Leaving to the main menu resets timeScale to 1; otherwise deltaTime would stay 0 there.
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Find<MainMenu>());
    }

    [Fact]
    public void CheatButtonsLoadTheirLevels()
    {
        Play();
        Do("press <Keyboard>/backquote");
        var labels = Object.FindObjectsByType<TextMeshProUGUI>(FindObjectsSortMode.None).Select(t => t.text);
        // One button per level, labelled with the level names in this order.
        Assert.Equal(new[] { "level1_1", "level1_2" }, labels);
        Do("click level1_2", "wait 5");
        Assert.Equal(Player.PlayerType.Strong, Find<Player>().type);
        Do("press <Keyboard>/backquote", "press <Keyboard>/escape");
        // After backquote and escape the panel is hidden, read through the private _panel field.
        Assert.False(((GameObject)Field(Find<CheatPanel>(), "_panel")).activeSelf);
    }

    [Fact]
    public void ExitQuits()
    {
        Program.Start();
        bool quit = false;
        Action onQuit = () => quit = true;
        // quitting is a static event, so the handler is removed again to keep it from firing in
        // later tests of this run.
        Application.quitting += onQuit;
        Do("click Exit");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void SceneServiceSwapsTheTrackedSceneForTheUI()
    {
        Program.Start();
        // The builder puts a named root into the UI scene so the test can see that the scene was
        // built on the following frames.
        UnityEngine.SceneManagement.SceneManager.builders["UI"] = () => new GameObject("UI marker");
        Resolve<SceneService>().LoadUI();
        Do("wait 2");
        Assert.Null(Find<MaiMenu>());
        Assert.Contains(Host.Roots(), root => root.name == "UI marker");
    }

    [Fact]
    public void LevelRecordsBuildNewStates()
    {
        Program.Start();
        var provider = Resolve<LevelStateProvider>();
        var state = (Level1)provider.GetLevelStateByName("level1_2");
        // Each lookup builds a new state, so changes to one don't carry over to the next.
        Assert.NotSame(state, provider.GetLevelStateByName("level1_2"));
        Assert.True(state.BoolData["floor1"]);
        Assert.Empty(state.IntData);
        Assert.Equal((1, "sdf", "Level"), (state.intdata, state.strdata, state.LevelPrefab.name));
        Assert.Equal("StrongPlayer", state.PlayerPrefab.name);
        // records is read by index, and its first entry is a Level1Record.
        Assert.Equal("Level1", ((Level1Record)provider.records[0]).GetLevelType());
    }
}
