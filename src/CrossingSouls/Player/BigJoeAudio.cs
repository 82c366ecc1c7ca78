/*
 * Plays Big Joe's blocking charge-up and release sounds as one-shots on the combat audio source,
 * taking the clips from the container cast to BigJoeAudioContainer.
 */
using UnityEngine;
using CrossingSouls.Entity.Core;


namespace CrossingSouls.Player
{
  public class BigJoeAudio : CharacterAudio
  {

    BigJoeAudioContainer _bigJoeAudioContainer => characterAudioContainer as BigJoeAudioContainer;

    public void PlayBlockingLoadingAudioClip()
    {
      combatAudioSource.PlayOneShot(_bigJoeAudioContainer.blockingLoading);
    }

    public void PlayBlockingExplosionAudioClip()
    {
      combatAudioSource.PlayOneShot(_bigJoeAudioContainer.blockingExplosion);
    }
  }
}
