/*
 * Switches the audio mixer instantly to one snapshot when any collider enters the trigger, and to
 * another snapshot when any collider leaves it.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

namespace CrossingSouls.Audio
{
  public class SnapshotTransition : MonoBehaviour
  {
    public AudioMixerSnapshot transitionin;
    public AudioMixerSnapshot transitionout;

    private void OnTriggerEnter2D(Collider2D other)
    {
      transitionin.TransitionTo(0f);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
      transitionout.TransitionTo(0f);
    }
  }
}
