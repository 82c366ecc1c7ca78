using System;
using System.Collections;
using UnityEngine;

namespace CrossingSouls.Player
{
  public class CharacterDamage : MonoBehaviour
  {
    public enum States { Normal, Damaged }

    public float recoveryTime = default;

    public event Action<CharacterNames, float> OnCharacterDamaged;

    public States State { get; private set; }

    public void Damage(float damage)
    {
      CharacterManager character = GetComponent<CharacterManager>();
      character.CharacterHealth.UpdateHealth(-damage);
      StartCoroutine(RecoveryCoroutine());
      OnCharacterDamaged?.Invoke(character.characterName, damage);
    }

    private IEnumerator RecoveryCoroutine()
    {
      State = States.Damaged;
      yield return new WaitForSeconds(recoveryTime);
      State = States.Normal;
    }
  }
}
