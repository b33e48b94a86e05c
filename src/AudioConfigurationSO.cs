using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// 声音配置 the mixer group and volume that a source of one audio type plays with.
/// </summary>
public class AudioConfigurationSO : ScriptableObject
{
    [SerializeField, BoxGroup("混音组")] private AudioMixerGroup _mixerGroup;
    [SerializeField, Range(0, 1), BoxGroup("音量")] private float _volume = 1;

    public void ApplyTo(AudioSource audioSource)
    {
        audioSource.outputAudioMixerGroup = _mixerGroup;
        audioSource.volume = _volume;
    }
}
