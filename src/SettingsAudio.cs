/*
 * Keeps a mixer volume parameter in step with a UI slider and stores the value in decibels. The
 * slider's linear value goes through log10 times 20 into the mixer, OnEnable converts the stored
 * decibels back for the slider, and OnDisable saves them to PlayerPrefs under the parameter name.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class SettingsAudio : MonoBehaviour
{
    [SerializeField][Tooltip("Название парамнтра Volume Mixer")] private string VolumeParametr;
    [SerializeField][Tooltip("MixerGroup")] private AudioMixerGroup _audioMixerMusic;
    [SerializeField][Tooltip("Слайдер настройки параметра")] private Slider _audioMusicSlider;

    private float _audioMusicVolume;
    
    private const float _multiplierVolume = 20;

    private void Awake()
    {
        _audioMusicVolume = PlayerPrefs.GetFloat(VolumeParametr, 1);
    }

    private void Update()
    {
        // Removing before adding keeps ChangeVolume registered only once, however many frames this
        // runs.
        if (_audioMusicSlider.value != _audioMusicVolume)
        {
            _audioMusicSlider.onValueChanged.RemoveListener(ChangeVolume);
            _audioMusicSlider.onValueChanged.AddListener(ChangeVolume);
        }
    }

    public void ChangeVolume(float _volume)
    {
        // A slider value of 1 gives 0 dB, and 0.1 gives -20 dB.
        _audioMusicVolume = Mathf.Log10(_volume) * _multiplierVolume;
        _audioMixerMusic.audioMixer.SetFloat(VolumeParametr, _audioMusicVolume);
    }
    private void OnEnable()
    {
        _audioMusicSlider.value = Mathf.Pow(10, _audioMusicVolume / _multiplierVolume);
        _audioMixerMusic.audioMixer.SetFloat(VolumeParametr, _audioMusicVolume);
    }

    private void OnDisable()
    {
        PlayerPrefs.SetFloat(VolumeParametr, _audioMusicVolume);
        PlayerPrefs.Save();
    }
}
