using System;
using UnityEngine;

namespace CrossingSouls.Player
{
  public class CharacterHealth : MonoBehaviour
  {
    public enum States { Normal, Dead }

    public float maxHealth = default;
    public float maxEnergy = default;

    private float _currentHealth = default;

    public States State { get; private set; }
    public float CurrentEnergy { get; private set; }

    private void Awake()
    {
      _currentHealth = maxHealth;
      CurrentEnergy = maxEnergy;
    }

    /// <summary>
    /// Capped at maxEnergy with no floor: a block's drain may take energy below zero.
    /// </summary>
    public void UpdateEnergy(float amount)
    {
      CurrentEnergy = Math.Min(CurrentEnergy + amount, maxEnergy);
    }

    public void UpdateHealth(float amount)
    {
      _currentHealth = Math.Min(_currentHealth + amount, maxHealth);
      if (_currentHealth <= 0)
      {
        State = States.Dead;
      }
    }
  }
}
