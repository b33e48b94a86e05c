/*
 * Wraps one pooled AudioSource. Register must run before playback so the unit knows which pool to
 * return to. PlayAudioClip restarts the source from time zero and, for a one-shot clip, schedules
 * the return to the pool. MusicFadeIn and FadeOut change the volume with DOTween fades.
 */
using System.Collections;
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioUnit : MonoBehaviour
{
    [SerializeField] private AudioSource _audioSource;

    private AudioUnitPool _audioPool;
    public AudioSource Source => _audioSource;
    
 
    public void Register(AudioUnitPool pool)
    {
        _audioPool = pool;
    }

    private void Awake()
    {
        // Replaces the serialized reference with the AudioSource that RequireComponent guarantees
        // is present.
        _audioSource = GetComponent<AudioSource>();
    }
    
    public void PlayAudioClip(AudioClip clip, bool hasToLoop)
    {
        _audioSource.clip = clip;
        _audioSource.loop = hasToLoop;
        _audioSource.time = 0f;
        transform.localPosition = Vector3.zero;
        _audioSource.Play();

        if (!hasToLoop)
        {
            // WaitForSeconds uses scaled time, so with Time.timeScale at 0.5 a 2 s clip returns
            // after 4 real seconds.
            StartCoroutine(FinishedPlaying(clip.length));
        }
    }

    IEnumerator FinishedPlaying(float clipLength)
    {
        yield return new WaitForSeconds(clipLength);
        _audioPool.BackPool(this);
    }

    public void MusicFadeIn(AudioClip musicClip, bool isLoop, float duration, float startTime = 0)
    {
        // Volume is set to zero before playback so the fade starts from silence.
        _audioSource.volume = 0;
        FadeIn(duration);
        PlayAudioClip(musicClip, isLoop);

        // A startTime longer than the clip is ignored, and playback stays at 0.
        if (startTime <= _audioSource.clip.length)
        {
            _audioSource.time = startTime;
        }
    }

    /// <summary>
    /// async void, so callers cannot await the fade, and MusicFadeIn goes on immediately.
    /// </summary>
    public async void FadeIn(float duration)
    {
        await _audioSource.DOFade(1, duration).AsyncWaitForCompletion();
    }

    public async Task FadeOut(float duration, bool backPoolAfter = false)
    {
        // A silent unit has nothing to fade and goes straight back to the pool when backPoolAfter
        // asks for it.
        if (backPoolAfter && _audioSource.volume == 0)
        {
            OnFadeOutComplete();
            return;
        }

        await _audioSource.DOFade(0, duration).AsyncWaitForCompletion();
        if (backPoolAfter)
        {
            OnFadeOutComplete();
        }
    }

    private void OnFadeOutComplete()
    {
        _audioPool.BackPool(this);
    }
}
