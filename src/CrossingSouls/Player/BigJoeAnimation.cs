/*
 * Drives Big Joe's Animator parameters each LateUpdate from the state of the character's
 * controller, combat and rigidbody. It also exposes methods that other code calls to toggle the
 * pushing and blocking flags. OnEnable clears every pushing and blocking flag, so a re-enabled
 * character starts neutral. Push runs a timed coroutine that sets _pushing. LateUpdate reads that
 * flag in the controller's Special state to choose between idle and moving animation.
 */
using System.Collections;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using CrossingSouls.Realm;

namespace CrossingSouls.Player
{
  public class BigJoeAnimation : CharacterAnimation
  {
    private bool _pushing = false;

    public override void Init()
    {
      base.Init();
    }

    protected override void OnEnable()
    {
      base.OnEnable();
      animator.SetBool("Pushing", false);
      animator.SetBool("Pushing Backwards", false);
      animator.SetBool("Blocking", false);
      animator.SetBool("Blocking Charge", false);
      _pushing = false;
    }

    protected override void LateUpdate()
    {
      AnimateShadow();

      // Grounded is true only in the Normal, Resting and Special controller states; the animator
      // treats every other state as airborne.
      bool grounded = _characterManager.CharacterController.State == CSCharacterController.States.Normal || _characterManager.CharacterController.State == CSCharacterController.States.Resting || _characterManager.CharacterController.State == CSCharacterController.States.Special;
      animator.SetBool("Grounded", grounded);

      // In Special, the movement check is replaced by the push flag, so Idle is false exactly
      // while a Push coroutine is running.
      if (_characterManager.CharacterController.State != CSCharacterController.States.Special)
      {
        animator.SetBool("Idle", !_characterManager.CharacterController.CharacterIsMoving());
      }
      else
      {
        if (!_pushing)
        {
          animator.SetBool("Idle", true);
        }
        else
        {
          animator.SetBool("Idle", false);
        }
      }

      animator.SetFloat("VerticalVelocity", _realmPlayer.CSRigidbody.VerticalVelocity);

      if (CharacterCanUpdateViewDirection())
      {
        UpdateViewDirection();
      }
    }

    /// <summary>
    /// On top of the base rules, view direction is frozen while the controller is in Special or
    /// while combat is Blocking.
    /// </summary>
    public override bool CharacterCanUpdateViewDirection()
    {
      bool value = base.CharacterCanUpdateViewDirection();
      value &= !(_characterManager.CharacterController.State == CSCharacterController.States.Special);
      value &= !(_characterManager.CharacterCombat.State == CharacterCombat.States.Blocking);

      return value;
    }

    public void StartPushing()
    {
      animator.SetBool("Pushing", true);
    }

    public void FinishPushing()
    {
      animator.SetBool("Pushing", false);
    }

    public void Push(bool pushingBackwards, float seconds)
    {
      StartCoroutine(PushCoroutine(pushingBackwards, seconds));
    }

    /// <summary>
    /// If Push is called again before this finishes, the earlier coroutine still clears both flags
    /// when its own time runs out. For example, Push(…, 2) followed one second later by Push(…, 2)
    /// stops pushing after two seconds, not three.
    /// </summary>
    private IEnumerator PushCoroutine(bool pushingBackwards, float seconds)
    {
      _pushing = true;
      animator.SetBool("Pushing Backwards", pushingBackwards);
      yield return new WaitForSeconds(seconds);
      _pushing = false;
      animator.SetBool("Pushing Backwards", false);
    }

    #region Blocking
    public void StartBlocking()
    {
      animator.SetBool("Blocking", true);
    }

    public void FinishBlocking()
    {
      animator.SetBool("Blocking", false);
    }

    public void BlockingCharge()
    {
      animator.SetBool("Blocking Charge", true);
    }

    public void ResetBlockingCharge()
    {
      animator.SetBool("Blocking Charge", false);
    }
    #endregion Blocking
  }
}
