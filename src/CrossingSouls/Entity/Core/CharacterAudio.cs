using UnityEngine;

namespace CrossingSouls.Entity.Core
{
  public class CharacterAudio : MonoBehaviour
  {
    public CharacterAudioContainer characterAudioContainer = default;
    public AudioSource combatAudioSource = default;

    public void StopCombatAudioSource()
    {
      combatAudioSource.Stop();
    }
  }
}
