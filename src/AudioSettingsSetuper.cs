/*
 * This asset holds a mixer reference and turns the 0–1 volume values from Settings into decibels
 * on the mixer's music, master and effects parameters.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "audio setup", menuName = "Audio/audio setup", order = 1)]
public class AudioSettingsSetuper : ScriptableObject
{
    [SerializeField] private AudioMixer _audioMixer;

    public void Setup(Settings settings)
    {
        ChangeVolume("musicVolume", settings.MusicVolume);
        ChangeVolume("masterVolume", settings.MasterVolume);
        ChangeVolume("effectsVolume", settings.EffectsVolume);
    }

    public void ChangeVolume(string parameter, float volumeSlider)
    {
        // A slider value of 0.5 gives -20 dB. Values at or below 0.075 give -37 dB or less and are
        // pushed down to -80 to mute.
        var decibel = Mathf.Lerp(-40f, 0f, volumeSlider);

        if (decibel <= -37)
        {
            decibel = -80;
        }

        _audioMixer.SetFloat(parameter, decibel);
    }
}
