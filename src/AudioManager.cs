/*
 * Turns saved volume settings into mixer values and play requests into pooled sources. Awake
 * subscribes the private play and volume methods to the static delegates and builds a
 * type-to-configuration map from the inspector list. Start then applies the saved volumes. Each
 * play request takes a unit from the pool, applies the matching configuration to its AudioSource,
 * starts it and returns the unit to the caller.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;
using NaughtyAttributes;

/// <summary>
/// Plays music and sound effects through pooled AudioUnits and applies saved volumes to the mixer.
/// Other code reaches it through the static delegates wired up in Awake and taken off in
/// OnDestroy.
/// </summary>
public class AudioManager : MonoSingle<AudioManager>
{
    [SerializeField, BoxGroup("混音器")]
    private AudioMixer _audioMixer;

    [SerializeField, BoxGroup("声音单元对象池")]
    private AudioUnitPool _pool;

    /// <summary>
    /// Mixer value that a volume setting of 1 maps to. Range keeps it between -80 and 0.
    /// </summary>
    [SerializeField, Range(-80, 0), BoxGroup("声音大小")]
    private float _maxLoudness;

    /// <summary>
    /// Mixer value that a volume setting of 0 maps to.
    /// </summary>
    [SerializeField, Range(-80, 0), BoxGroup("声音大小")]
    private float _minLoudness;

    [SerializeField, BoxGroup("通用音效")]
    private AudioClip _clickButtonClip;

    [SerializeField, BoxGroup("通用音效")]
    private AudioClip _backClip;

    [SerializeField, BoxGroup("通用音效")]
    private AudioClip _destroyAndBackButtonClip;

    [SerializeField, BoxGroup("通用音效")]
    private AudioClip _destroyTileClip;

    [SerializeField, BoxGroup("通用音效")]
    private AudioClip _unlockAchievementClip;

    [SerializeField, BoxGroup("通用音效")]
    private AudioClip _gameoverClip;

    [SerializeField, BoxGroup("通用音效")]
    private AudioClip _shareGameClip;

    [SerializeField, BoxGroup("通用音效")]
    private AudioClip _tileMergeClip;

    [SerializeField, BoxGroup("音效配置预设文件")]
    private List<AudioConfig> _configs;

    /// <summary>
    /// Built in Awake from _configs. Both play methods index it directly, so an AudioType with no
    /// entry throws KeyNotFoundException.
    /// </summary>
    private Dictionary<AudioType, AudioConfigurationSO> _configurations;

    private List<AudioUnit> _playing = new List<AudioUnit>();

    /// <summary>
    /// These delegates stay null until Awake subscribes, so invoking one before that throws a
    /// NullReferenceException.
    /// </summary>
    public static Func<AudioType, AudioClip, AudioUnit> PlaySFXAudioEvent;

    public static Func<AudioClip, bool, float, float, AudioUnit> PlayMusicAudioEvent;

    public static Action<UISfxType> PlayUISfxAudio;

    public static Action<AudioType, float> SetAudioEvent;

    protected void Awake()
    {
        PlayMusicAudioEvent += PlayMusicAudio;
        PlaySFXAudioEvent += PlaySFXAudio;
        SetAudioEvent += SetAudio;
        PlayUISfxAudio += PlayUISfx;

        _configurations = new Dictionary<AudioType, AudioConfigurationSO>();

        // Add throws ArgumentException on a second config with the same AudioType.
        _configs.ForEach(config => { _configurations.Add(config.AudioType, config.Configuration); });
    }

    private void Start()
    {
        // Pushes the saved volumes into the mixer at startup; the mixer ignores them during Awake.
        ReadPlayerSoundSetting();
    }

    private void OnDestroy()
    {
        PlayMusicAudioEvent -= PlayMusicAudio;
        PlaySFXAudioEvent -= PlaySFXAudio;
        SetAudioEvent -= SetAudio;
        PlayUISfxAudio -= PlayUISfx;
    }

    public static float GetSoundSet(AudioType audioType)
    {
        // The enum name is both the PlayerPrefs key and the exposed mixer parameter name. The
        // default volume is used when nothing has been saved.
        return PlayerPrefs.GetFloat(audioType.ToString(), ApplicationConst.DefaultSoundVolume);
    }

    private void PlayUISfx(UISfxType uiSfxType)
    {
        // Each case plays its clip with the UISFX configuration only when a clip is assigned. A
        // UISfxType with no case here plays nothing.
        switch (uiSfxType)
        {
            case UISfxType.UnlockAchievement:
                if (_unlockAchievementClip != null)
                {
                    PlaySFXAudio(AudioType.UISFX, _unlockAchievementClip);
                }

                break;

            case UISfxType.DestroyTileActor:
                if (_destroyTileClip != null)
                {
                    PlaySFXAudio(AudioType.UISFX, _destroyTileClip);
                }
                break;

            case UISfxType.PageBackEvent:
                if (_backClip != null)
                {
                    PlaySFXAudio(AudioType.UISFX, _backClip);
                }

                break;

            case UISfxType.ClickDestroyAndStepBackAndRestart:
                if (_destroyAndBackButtonClip != null)
                {
                    PlaySFXAudio(AudioType.UISFX, _destroyAndBackButtonClip);
                }

                break;

            case UISfxType.ButtonClick:
                if (_clickButtonClip != null)
                {
                    PlaySFXAudio(AudioType.UISFX, _clickButtonClip);
                }

                break;
            
            case UISfxType.TileMerge:
                if (_tileMergeClip != null)
                {
                    PlaySFXAudio(AudioType.UISFX, _tileMergeClip);
                }
                break;
            
        }
    }

    private void ReadPlayerSoundSetting()
    {
        _audioMixer.SetFloat(AudioType.Music.ToString(), GetSoundValue(GetSoundSet(AudioType.Music)));
        _audioMixer.SetFloat(AudioType.UISFX.ToString(), GetSoundValue(GetSoundSet(AudioType.UISFX)));
    }

    private float GetSoundValue(float value)
    {
        // Example: with min -80 and max 0, a saved 0.5 gives -40, and a saved 1.3 is clamped to 1
        // and gives 0.
        return Mathf.Lerp(_minLoudness, _maxLoudness, Mathf.Clamp01(value));
    }

    private AudioUnit PlayMusicAudio(AudioClip audioClip, bool isLoop, float fadeInTime, float fadeOutTime)
    {
        var unit = _pool.GetChild();
        // A looping unit never goes back to the pool by itself, so the caller must fade it out or
        // return it.
        _configurations[AudioType.Music].ApplyTo(unit.Source);
        unit.MusicFadeIn(audioClip, isLoop, fadeInTime);
        return unit;
    }

    private AudioUnit PlaySFXAudio(AudioType audioType, AudioClip audioClip)
    {
        var unit = _pool.GetChild();
        _configurations[audioType].ApplyTo(unit.Source);
        // One-shot playback, so the unit returns to the pool once the clip's length has elapsed.
        unit.PlayAudioClip(audioClip, false);
        return unit;
    }

    private void SetAudio(AudioType audioType, float value)
    {
        // Mathf.Lerp clamps its factor, so the mixer and the saved value stay bounded. With min
        // -80 and max 0, a value of 0.25 sets -60 and stores 0.25, and a value of 1.5 sets 0 and
        // stores 1.
        float audioValue = Mathf.Lerp(_minLoudness, _maxLoudness, value);
        _audioMixer.SetFloat(audioType.ToString(), audioValue);
        PlayerPrefs.SetFloat(audioType.ToString(), Mathf.Clamp01(value));
        // Writes the preference to disk now rather than at application quit.
        PlayerPrefs.Save();
    }
}
