// Stand-in for Unity's audio: no sound device, the sources and the mixer keep their state.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private float _startedAt = -1;
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public AudioMixerGroup outputAudioMixerGroup;
        public float time { get; set; }

        public bool isPlaying => _startedAt >= 0 && clip != null && (loop || Time.time - _startedAt + time < clip.length);

        public void Play() => _startedAt = Time.time;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> Floats = new Dictionary<string, float>();

        /// <summary>
        /// Any name is stored and true is returned; Unity returns false for a parameter the mixer
        /// does not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            Floats[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => Floats.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object
    {
    }
}
