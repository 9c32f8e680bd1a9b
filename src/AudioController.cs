/*
 * Plays the game's sounds for callers that reach it through Game.AudioController, with one
 * AudioSource per sound category. Event sounds are serialized clips fired with PlayOneShot, so
 * several can overlap on one source. The music, ambience, siren, step and jingle sources play
 * whatever clip they already hold, and volume changes on them run as DOTween fades.
 */
using DG.Tweening;
using UnityEngine;

public class AudioController : MonoBehaviour
{
    [Header("AudioSources")] [SerializeField]
    private AudioSource _bgmMusicAudioSource;

    [SerializeField] private AudioSource _ambientSoundAudioSource;
    [SerializeField] private AudioSource _secondaryAmbientSoundAudioSource;
    [SerializeField] private AudioSource _stepAudioSource;
    [SerializeField] private AudioSource _sfxAudioSource;
    [SerializeField] private AudioSource _longSfxAudioSource;
    [SerializeField] private AudioSource _deadVoiceAudioSource;
    [SerializeField] private AudioSource _jinggleAudioSource;

    
    [Header("AudioClip")]
    [SerializeField] private AudioClip _click;
    [SerializeField] private AudioClip _lightSwitch;
    [SerializeField] private AudioClip _curchBell;
    [SerializeField] private AudioClip _thunder;
    [SerializeField] private AudioClip _coffin;
    [SerializeField] private AudioClip _deadMale;
    [SerializeField] private AudioClip _deadFemale;
    [SerializeField] private AudioClip _gameOver;

    public void SetBgmMusicVolume(float volume, float duration = 0f)
    {
        _bgmMusicAudioSource.DOFade(volume, duration);
    }

    public void SetAmbientSoundVolume(float volume, float duration = 0f)
    {
        _ambientSoundAudioSource.DOFade(volume, duration);
    }

    public void SetSirenSoundVolume(float volume, float duration = 0f)
    {
        // Rewinds only when the siren is effectively silent (volume under 0.005) and a non-zero
        // target is asked for. Each fade-in therefore starts from the clip's beginning, while
        // fade-outs and changes during play keep the current position.
        if (System.Math.Abs(_secondaryAmbientSoundAudioSource.volume) < 0.005f && volume > 0f)
        {
            _secondaryAmbientSoundAudioSource.time = 0f;
        }
        
        _secondaryAmbientSoundAudioSource.DOFade(volume, duration);
    }

    public void PlayDramaJingle()
    {
        _jinggleAudioSource.Play();
    }

    public void PlayStepSound()
    {
        // The isPlaying guard lets callers invoke this every frame while walking without
        // restarting the step clip.
        if (!_stepAudioSource.isPlaying)
        {
            _stepAudioSource.Play();
        }
    }

    public void StopStepSound()
    {
        _stepAudioSource.Stop();
    }

    public void PlayClick()
    {
        _sfxAudioSource.PlayOneShot(_click);
    }

    public void PlayLightSwitch()
    {
        _sfxAudioSource.PlayOneShot(_lightSwitch);
    }

    public void PlayCurchBell()
    {
        _longSfxAudioSource.PlayOneShot(_curchBell);
    }

    public void PlayThunderStrike()
    {
        _longSfxAudioSource.PlayOneShot(_thunder);
    }
    
    public void PlayCoffin()
    {
        _longSfxAudioSource.PlayOneShot(_coffin);
    }

    public void PlayMaleScream()
    {
        _deadVoiceAudioSource.PlayOneShot(_deadMale);
    }

    public void PlayFemalScream()
    {
        _deadVoiceAudioSource.PlayOneShot(_deadFemale);
    }

    public void PlayGameOver()
    {
        // Shares the scream source, so it layers over a scream that is still playing.
        _deadVoiceAudioSource.PlayOneShot(_gameOver);
    }
}
