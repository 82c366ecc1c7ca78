/*
 * Adds a blocking state to Big Joe's combat state machine. While idle in play, holding the
 * special-move input enters Blocking, provided the character is the active one and its controller,
 * health and damage states are all Normal. In Blocking the character stops and the block animation
 * runs, with energy draining every frame while the animator shows Block.Idle. Releasing the input
 * after that clip has played through triggers the blocking attack; releasing it earlier cancels
 * back to Idle. Damage resets combat only when the character is not blocking.
 */
using UnityEngine;
using CrossingSouls.Weapon;

namespace CrossingSouls.Player
{
  public class BigJoeCombat : CharacterCombat
  {
    [SerializeField]
    [Header("Block & Charge")]
    private float blockChargeEnergyCost;

    [SerializeField]
    private float blockWaitingTime;

    /// <summary>
    /// Refilled from blockWaitingTime on every combat reset.
    /// </summary>
    private float _blockingWaitTimer;

    /// <summary>
    /// Damage taken while blocking leaves the combat state alone, so the block holds; in any other
    /// state combat is reset.
    /// </summary>
    protected override void OnCharacterDamagedHandler(CharacterNames name, float damage)
    {
      if (State != States.Blocking)
      {
        ResetCombatStatus();
      }
    }

    public override void Init()
    {
      base.Init();
    }

    protected override void OnEnable()
    {
      base.OnEnable();
    }

    protected override void Awake()
    {
      base.Awake();
    }

    protected override void Start()
    {
      base.Start();
    }

    protected override void Update()
    {
      base.Update();
    }

    #region BigJoe Specific Methods

    private bool CharacterCanBlock()
    {
      // The check is CurrentEnergy >= 0, so a block can start with exactly zero energy.
      return Singleton<PlayerManager>.Instance.ActiveCharacter == _characterManager
      && _characterManager.canSpecialMove
      && _characterManager.CharacterHealth.CurrentEnergy >= 0
      && GameManager.State == GameManager.States.Playing
      && _characterManager.CharacterController.State == CSCharacterController.States.Normal
      && _characterManager.CharacterHealth.State == CharacterHealth.States.Normal
      && _characterManager.CharacterDamage.State == CharacterDamage.States.Normal;
    }

    private void CheckBlock()
    {
      if (CharacterCanBlock() && GameManager.InputDeviceController.PlayerInputProfile.SpecialMove.IsPressed)
      {
        ChangeState(States.Blocking);
      }
    }

    #endregion

    public override void ResetCombatStatus()
    {
      base.ResetCombatStatus();
      _blockingWaitTimer = blockWaitingTime;
    }

    #region Idle State
    protected override void Idle_Enter()
    {
      base.Idle_Enter();
    }
    protected override void Idle_Update()
    {
      base.Idle_Update();

      if (GameManager.State == GameManager.States.Playing)
      {
        CheckBlock();
      }
    }
    protected override void Idle_Exit()
    {
      base.Idle_Exit();
    }
    #endregion

    #region  Aiming State

    protected override void Aiming_Enter()
    {
      base.Aiming_Enter();
    }

    protected override void Aiming_Update()
    {
      base.Aiming_Update();
    }

    protected override void Aiming_Exit()
    {
      base.Aiming_Exit();
    }

    #endregion

    #region  Attacking State

    protected override void Attacking_Enter()
    {
      base.Attacking_Enter();
    }
    protected override void Attacking_Update()
    {
      base.Attacking_Update();
    }
    protected override void Attacking_Exit()
    {
      base.Attacking_Exit();
    }

    #endregion

    #region  Blocking State

    protected override void Blocking_Enter()
    {
      base.Blocking_Enter();
      // Halts movement before raising the Blocking animator flag.
      _characterManager.CharacterController.StopPlayer(0.05f);
      ((BigJoeAnimation)_characterManager.CharacterAnimation).StartBlocking();
    }

    protected override void Blocking_Update()
    {
      base.Blocking_Update();
    }

    protected override void Blocking_LateUpdate()
    {
      base.Blocking_LateUpdate();

      if (GameManager.State == GameManager.States.Playing)
      {
        // Reads animator layer 0 only. The drain is scaled by frame time, so a cost of 5 removes
        // 10 energy per second.
        if (_characterManager.CharacterAnimation.Animator.GetCurrentAnimatorStateInfo(0).IsName("Block.Idle"))
        {
          _characterManager.CharacterHealth.UpdateEnergy(-blockChargeEnergyCost * 2 * Time.deltaTime);

          // normalizedTime reaches 1 once the Block.Idle clip has played through, which counts as
          // a full charge.
          if (_characterManager.CharacterAnimation.Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
          {
            if (GameManager.InputDeviceController.PlayerInputProfile.SpecialMove.WasReleased)
            {
              _characterManager.CharacterCombat.CombatType.BigJoeBlockingAttack();
            }
          }
          else
          {
            if (GameManager.InputDeviceController.PlayerInputProfile.SpecialMove.WasReleased)
            {
              // Clearing the input state keeps this release from being read again after returning
              // to Idle.
              GameManager.InputDeviceController.PlayerInputProfile.SpecialMove.ClearInputState();
              _characterManager.CharacterAudio.StopCombatAudioSource();
              ChangeState(States.Idle);
            }
          }

        }
        else if (_characterManager.CharacterAnimation.Animator.GetCurrentAnimatorStateInfo(0).IsName("Block.Walking"))
        {
          // When the block's walking clip finishes, the block ends.
          if (_characterManager.CharacterAnimation.Animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
          {
            ChangeState(States.Idle);
          }
        }
        else
        {
          // Any other animator state leaves Blocking straight away.
          ChangeState(States.Idle);
        }
      }
    }

    /// <summary>
    /// Clears both blocking animator flags, whichever way Blocking ends.
    /// </summary>
    protected override void Blocking_Exit()
    {
      base.Blocking_Exit();
      ((BigJoeAnimation)_characterManager.CharacterAnimation).FinishBlocking();
      ((BigJoeAnimation)_characterManager.CharacterAnimation).ResetBlockingCharge();
    }
    #endregion
  }
}
