/*
 * xUnit tests on a GameTest base that check volume-to-decibel mapping, settings defaults and
 * loading, duplicate-key and base-record errors, errors for an unknown level, wall and door
 * interaction, and pause requests against Time.timeScale.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void VolumeMapsLinearlyToDecibelsAndMutesAtTheThreshold()
    {
        Program.Start();
        var audio = Resolve<AudioSettingsSetuper>();
        // The expected values fit -16 + 40 × (slider − 0.6): 0.08 gives -16 − 20.8 = -36.8 dB, but
        // 0.075 drops to -80 dB instead of -37, so it is muted.
        foreach (var (slider, decibel) in new[] { (0.6f, -16f), (0.08f, -36.8f), (0.075f, -80f) })
        {
            audio.ChangeVolume("effectsVolume", slider);
            Assert.Equal(decibel, Volume("effectsVolume"), 3);
        }
    }

    [Fact]
    public void SettingsDefaultToTheDisplayAndLoadDefaultsWithoutSavedKeys()
    {
        Host.Reset();
        Screen.SetResolution(1280, 720, false);
        var settings = new Settings();
        // The resolution and fullscreen defaults match the 1280×720 windowed screen set just
        // before.
        Assert.Equal((0.6f, 1280, 720, false), (settings.MusicVolume, settings.ScreenWidth, settings.ScreenHeight, settings.Fullscreen));
        settings.MusicVolume = 0;
        settings.Load();
        // Load puts MusicVolume back from 0 to 0.6 and reports Fullscreen true, although the
        // screen was set windowed.
        Assert.Equal((0.6f, 1280, true), (settings.MusicVolume, settings.ScreenWidth, settings.Fullscreen));
    }

    [Fact]
    public void RecordsRejectRepeatedKeysAndTheBaseRecordThrows()
    {
        var record = ScriptableObject.CreateInstance<Level1Record>();
        var entry = new LevelStateRecord.ItemEntry<int> { key = "coins", value = 1 };
        // Reflection puts the same entry twice into the private _intDictionary list, so
        // CreateState meets the key "coins" twice.
        typeof(LevelStateRecord).GetField("_intDictionary", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .SetValue(record, new List<LevelStateRecord.ItemEntry<int>> { entry, entry });
        Assert.Throws<ArgumentException>(() => record.CreateState());
        var baseRecord = ScriptableObject.CreateInstance<LevelStateRecord>();
        Assert.Throws<NotImplementedException>(() => baseRecord.StateName());
        Assert.Throws<NotImplementedException>(() => baseRecord.CreateState());
    }

    [Fact]
    public void UnknownLevelsAndNoLevelThrow()
    {
        Program.Start();
        Assert.Throws<ArgumentException>(() => Resolve<LevelStateProvider>().GetLevelStateByName("level9"));
        // CurrentState throws both before any load and after the failed LoadLevel, so a failed
        // load sets no current level.
        Assert.Throws<NullReferenceException>(() => Resolve<LevelManager>().CurrentState());
        Assert.Throws<ArgumentException>(() => Resolve<LevelManager>().LoadLevel("level9"));
        Assert.Throws<NullReferenceException>(() => Resolve<LevelManager>().CurrentState());
    }

    [Fact]
    public void WallsStandForTheWrongPlayerAndDoorsWithoutTheItem()
    {
        Play();
        Stand(19.3f);
        Do("press <Keyboard>/e", "wait 30");
        // Pressing e at 19.3 leaves both walls standing.
        Assert.Equal(2, UnityEngine.Object.FindObjectsByType<DestroableWall>(FindObjectsSortMode.None).Length);
        Stand(13.3f);
        Do("press <Keyboard>/e", "wait 30");
        Assert.NotNull(Find<CloseDoor>());
    }

    [Fact]
    public void PauseHoldsUntilReleased()
    {
        var pause = new Pause();
        pause.RequestPause(PauseId.GameMenuPause);
        // The same id is requested twice, yet the single Unpause below restores timeScale 1, so
        // requests with one id do not stack.
        pause.RequestPause(PauseId.GameMenuPause);
        Assert.Equal(0, Time.timeScale);
        pause.Unpause(PauseId.GameMenuPause);
        Assert.Equal(1, Time.timeScale);
    }
}
