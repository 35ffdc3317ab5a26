/*
 * A settings screen bound to the injected Settings object. On injection it fills the resolution
 * dropdown from the screen's supported resolutions, preselects the saved one, and sets the three
 * volume sliders from saved values before wiring them. A slider change goes to the audio setup
 * under a parameter name and is stored in Settings at once; a resolution change is applied
 * immediately, while SaveSettings persists the values.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using VContainer;

public class SettingsPanel : MonoBehaviour
{
    private Settings _settings;
    private AudioSettingsSetuper _audioSetuper;

    [SerializeField] private Slider _masterSlider;
    [SerializeField] private Slider _effectsSlider;
    [SerializeField] private Slider _musicSlider;

    [SerializeField] private TMP_Dropdown resolutionDropdown;
    Resolution[] resolutions;

    [Inject]
    private void Init(Settings settings,AudioSettingsSetuper audioSetuper)
    {

        Debug.Log("init settings punel");
        _settings = settings;
        _audioSetuper= audioSetuper;
        SetupResolution();
        SetVolumes();
    }

    private void SetVolumes()
    {
        // Values are set before listeners are added, so loading the saved volumes neither calls
        // ChangeVolume nor rewrites Settings.
        _masterSlider.value = _settings.MasterVolume;
        _effectsSlider.value = _settings.EffectsVolume;
        _musicSlider.value = _settings.MusicVolume;
        _musicSlider.onValueChanged.AddListener((float value) =>
        {
            _audioSetuper.ChangeVolume("musicVolume",value);
            _settings.MusicVolume=value;
        });
        _masterSlider.onValueChanged.AddListener((float value) =>
        {
            _audioSetuper.ChangeVolume("masterVolume",value);
            _settings.MasterVolume=value;
        });
        _effectsSlider.onValueChanged.AddListener((float value) =>
        {
            _audioSetuper.ChangeVolume("effectsVolume",value);
            _settings.EffectsVolume=value;
        });
    }

    private void SetupResolution()
    {
        if (resolutionDropdown != null)
        {
            resolutions = Screen.resolutions;
            resolutionDropdown.ClearOptions();

            System.Collections.Generic.List<string> options = new System.Collections.Generic.List<string>();
            // Stays 0, the first listed resolution, when the saved size is not in the list; when
            // several entries match, the last one wins.
            int currentResolutionIndex = 0;

            for (int i = 0; i < resolutions.Length; i++)
            {
                string option = resolutions[i].width + " x " + resolutions[i].height;
                options.Add(option);

                if (resolutions[i].width == _settings.ScreenWidth &&
                    resolutions[i].height == _settings.ScreenHeight)
                {
                    currentResolutionIndex = i;
                }
            }

            resolutionDropdown.AddOptions(options);
            // Setting the value before adding the listener keeps this preselection from calling
            // OnResolutionChanged.
            resolutionDropdown.value = currentResolutionIndex;
            resolutionDropdown.RefreshShownValue();
            resolutionDropdown.onValueChanged.AddListener(OnResolutionChanged);
        }
    }

    public void OnResolutionChanged(int index)
    {
        // Rejects indexes past the cached list; dropdown indexes line up with the resolutions
        // array because the options were added in the same order.
        if (resolutions != null && index < resolutions.Length)
        {
            _settings.ScreenWidth = resolutions[index].width;
            _settings.ScreenHeight = resolutions[index].height;
            _settings.ApplyScreenSettings();
        }
    }

    public void SaveSettings()
    {
        _settings.Save();
    }
}
