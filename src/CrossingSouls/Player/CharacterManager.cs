using UnityEngine;
using CrossingSouls.Entity.Core;

namespace CrossingSouls.Player
{
  public class CharacterManager : MonoBehaviour
  {
    public CharacterNames characterName = default;
    public bool canSpecialMove = true;

    public CSCharacterController CharacterController { get; private set; }
    public CharacterCombat CharacterCombat { get; private set; }
    public CharacterAnimation CharacterAnimation { get; private set; }
    public CharacterHealth CharacterHealth { get; private set; }
    public CharacterDamage CharacterDamage { get; private set; }
    public CharacterAudio CharacterAudio { get; private set; }

    private void Awake()
    {
      CharacterController = GetComponent<CSCharacterController>();
      CharacterCombat = GetComponent<CharacterCombat>();
      CharacterAnimation = GetComponent<CharacterAnimation>();
      CharacterHealth = GetComponent<CharacterHealth>();
      CharacterDamage = GetComponent<CharacterDamage>();
      CharacterAudio = GetComponent<CharacterAudio>();
      CharacterAnimation.Init();
      CharacterCombat.Init();
    }
  }
}
