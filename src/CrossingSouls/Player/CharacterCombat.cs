using System;
using UnityEngine;
using CrossingSouls.Weapon;

namespace CrossingSouls.Player
{
  public class CharacterCombat : MonoBehaviour
  {
    public enum States { Idle, Aiming, Attacking, Blocking }

    protected CharacterManager _characterManager = default;

    public States State { get; private set; }
    public CombatType CombatType { get; private set; }

    public virtual void Init()
    {
      _characterManager = GetComponent<CharacterManager>();
      CombatType = new CombatType(_characterManager);
    }

    protected virtual void Awake() { }

    protected virtual void Start() { }

    protected virtual void OnEnable()
    {
      GetComponent<CharacterDamage>().OnCharacterDamaged += OnCharacterDamagedHandler;
    }

    protected virtual void OnDisable()
    {
      GetComponent<CharacterDamage>().OnCharacterDamaged -= OnCharacterDamagedHandler;
    }

    protected virtual void OnCharacterDamagedHandler(CharacterNames name, float damage)
    {
      ResetCombatStatus();
    }

    public virtual void ResetCombatStatus()
    {
      ChangeState(States.Idle);
    }

    /// <summary>
    /// Runs the old state's Exit, then the new state's Enter.
    /// </summary>
    public void ChangeState(States state)
    {
      Run(State, Idle_Exit, Aiming_Exit, Attacking_Exit, Blocking_Exit);
      State = state;
      Run(State, Idle_Enter, Aiming_Enter, Attacking_Enter, Blocking_Enter);
    }

    protected virtual void Update()
    {
      Run(State, Idle_Update, Aiming_Update, Attacking_Update, Blocking_Update);
    }

    private void LateUpdate()
    {
      if (State == States.Blocking)
      {
        Blocking_LateUpdate();
      }
    }

    private static void Run(States state, params Action[] steps)
    {
      steps[(int)state]();
    }

    protected virtual void Idle_Enter() { }
    protected virtual void Idle_Update() { }
    protected virtual void Idle_Exit() { }
    protected virtual void Aiming_Enter() { }
    protected virtual void Aiming_Update() { }
    protected virtual void Aiming_Exit() { }
    protected virtual void Attacking_Enter() { }
    protected virtual void Attacking_Update() { }
    protected virtual void Attacking_Exit() { }
    protected virtual void Blocking_Enter() { }
    protected virtual void Blocking_Update() { }
    protected virtual void Blocking_LateUpdate() { }
    protected virtual void Blocking_Exit() { }
  }
}
