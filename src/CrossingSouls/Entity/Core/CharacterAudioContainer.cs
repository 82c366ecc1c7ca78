using UnityEngine;

namespace CrossingSouls.Entity.Core
{
  public class CharacterAudioContainer : ScriptableObject { }
}
