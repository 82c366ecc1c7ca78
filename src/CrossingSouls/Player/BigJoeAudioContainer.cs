using UnityEngine;
using CrossingSouls.Entity.Core;

namespace CrossingSouls.Player
{
  public class BigJoeAudioContainer : CharacterAudioContainer
  {
    public AudioClip blockingLoading = default;
    public AudioClip blockingExplosion = default;
  }
}
