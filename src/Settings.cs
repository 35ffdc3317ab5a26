/*
 * Holds volume and screen options, reads and writes them in PlayerPrefs under fixed keys, and
 * applies the resolution and full-screen mode to the display. The constructor fills defaults from
 * the current display, so saved values are present only after Load. LoadAndApply combines
 * construction, loading and applying. Changing fields, calling SetResolution or calling
 * ResetToDefaults affects memory only, until Save stores the values or ApplyScreenSettings pushes
 * them to the display.
 */
using UnityEngine;

public class Settings
{
    /// <summary>
    /// Volumes are 0–1 slider values, and AudioSettingsSetuper maps them to decibels. The default
    /// is 0.6.
    /// </summary>
    public float MasterVolume;
    public float MusicVolume;
    public float EffectsVolume;

    public int ScreenWidth;
    public int ScreenHeight;
    public bool Fullscreen;

    private const float defaultVolume = 0.6f;

    public Settings()
    {
        MasterVolume = defaultVolume;
        MusicVolume = defaultVolume;
        EffectsVolume = defaultVolume;
        ScreenWidth = Screen.currentResolution.width;
        ScreenHeight = Screen.currentResolution.height;
        Fullscreen = Screen.fullScreen;
    }

    public void Load()
    {
        MasterVolume = PlayerPrefs.GetFloat("MasterVolume", defaultVolume);
        MusicVolume = PlayerPrefs.GetFloat("MusicVolume", defaultVolume);
        EffectsVolume = PlayerPrefs.GetFloat("EffectsVolume", defaultVolume);
        ScreenWidth = PlayerPrefs.GetInt("ScreenWidth", Screen.currentResolution.width);
        ScreenHeight = PlayerPrefs.GetInt("ScreenHeight", Screen.currentResolution.height);
        // When the key is missing, full screen defaults to on, unlike the constructor, which
        // copies the current mode.
        Fullscreen = PlayerPrefs.GetInt("Fullscreen", 1) == 1;

        Debug.Log("Настройки загружены: " + ToString());
    }

    public void Save()
    {
        PlayerPrefs.SetFloat("MasterVolume", MasterVolume);
        PlayerPrefs.SetFloat("MusicVolume", MusicVolume);
        PlayerPrefs.SetFloat("EffectsVolume", EffectsVolume);
        PlayerPrefs.SetInt("ScreenWidth", ScreenWidth);
        PlayerPrefs.SetInt("ScreenHeight", ScreenHeight);
        // Stored as 1 or 0 because PlayerPrefs has no bool type; Load treats only 1 as true.
        PlayerPrefs.SetInt("Fullscreen", Fullscreen ? 1 : 0);

        // Writes to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();

        Debug.Log("Настройки сохранены: " + ToString());
    }

    public void ApplyScreenSettings()
    {
        // A zero or negative size skips the resolution call and leaves the display unchanged.
        if (ScreenWidth > 0 && ScreenHeight > 0)
        {
            Screen.SetResolution(ScreenWidth, ScreenHeight, Fullscreen);
        }

        Debug.Log("Настройки применены: " + ToString());
    }

    public Vector2Int GetResolution()
    {
        return new Vector2Int(ScreenWidth, ScreenHeight);
    }

    public void SetResolution(Vector2Int resolution, bool fullscreen)
    {
        ScreenWidth = resolution.x;
        ScreenHeight = resolution.y;
        Fullscreen = fullscreen;
    }

    public override string ToString()
    {
        return $"MasterVolume: {MasterVolume:F2}, " +
               $"MusicVolume: {MusicVolume:F2}, " +
               $"EffectsVolume: {EffectsVolume:F2}, " +
               $"Resolution: {ScreenWidth}x{ScreenHeight}, " +
               $"Fullscreen: {Fullscreen}";
    }

    public static Settings LoadAndApply()
    {
        var settings = new Settings();
        settings.Load();
        settings.ApplyScreenSettings();
        return settings;
    }

    public void ResetToDefaults()
    {
        MasterVolume = defaultVolume;
        MusicVolume = defaultVolume;
        EffectsVolume = defaultVolume;
        ScreenWidth = Screen.currentResolution.width;
        ScreenHeight = Screen.currentResolution.height;
        // Unlike the constructor, reset turns full screen on whatever the current mode is.
        Fullscreen = true;

        Debug.Log("Настройки сброшены к значениям по умолчанию");
    }
}
