/*
 * When the app starts, it loads the main menu scene, reads saved settings, sends their volumes to
 * the mixer and applies the screen mode.
 */
using VContainer;
using UnityEngine;
using VContainer.Unity;

public class AppEntryPoint : MonoBehaviour
{
    [Inject]
    SceneService _sceneService;
    [Inject]
    Settings _settings;
    [Inject]
    AudioSettingsSetuper _audioSetup;

    void Start()
    {
        _sceneService.LoadMainMenu();
        _settings.Load();
        _audioSetup.Setup(_settings);
        _settings.ApplyScreenSettings();

    }
}
