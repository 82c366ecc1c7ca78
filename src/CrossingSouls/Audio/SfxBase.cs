/*
 * Base for sound components. Awake finds an AudioSource on this object or a child, and Play sets a
 * clip with a random pitch and volume from the Inspector ranges; a null clip is ignored.
 */
using UnityEngine;

namespace CrossingSouls.Audio
{
  public abstract class SfxBase : MonoBehaviour
  {
    protected AudioSource _sfxSound = default;

    [MinMaxSlider(-3, 3)] public Vector2 RandomPitch = new Vector2(1f, 1f);
    [MinMaxSlider(0, 1)] public Vector2 RandomVolumen = new Vector2(1f, 1f);

    protected virtual void Awake()
    {
      _sfxSound = GetComponentInChildren<AudioSource>();
    }

    protected virtual void Play(AudioClip clip)
    {
      if (clip != null)
      {
        _sfxSound.clip = clip;
        // Equal x and y give a fixed value; the defaults of 1 and 1 give normal pitch and full
        // volume.
        _sfxSound.pitch = Random.Range(RandomPitch.x, RandomPitch.y);
        _sfxSound.volume = Random.Range(RandomVolumen.x, RandomVolumen.y);
        _sfxSound.Play();
      }
    }

    protected virtual void Stop()
    {
      _sfxSound.Stop();
    }
  }
}
