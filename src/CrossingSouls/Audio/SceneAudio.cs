/*
 * Holds a scene's music and ambience clips and its two mixer snapshots, all set in the Inspector.
 * On Awake it only logs an error for each snapshot left unassigned and carries on running.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace CrossingSouls.Audio
{
  public class SceneAudio : MonoBehaviour
  {
    [Header("Audios")]
    public AudioClip music;
    public AudioClip ambience;

    [Header("Snapshot")]
    public AudioMixerSnapshot snapshotBackground;
    public AudioMixerSnapshot snapshotSFX;

    private void Awake()
    {
      if (snapshotBackground == null)
      {
        Debug.LogError("SceneAudio.Awake: Snapshot of Background Mixer is empty please fill it with the proper Snapshot");
      }

      if (snapshotSFX == null)
      {
        Debug.LogError("SceneAudio.Awake: Snapshot of SFX Mixer is empty please fill it with the proper Snapshot");
      }
    }
  }
}
