using UnityEngine;
using CrossingSouls.Realm;

namespace CrossingSouls.Player
{
  public class CharacterAnimation : MonoBehaviour
  {
    public Animator animator = default;
    public GameObject shadow = default;

    protected CharacterManager _characterManager = default;
    protected RealmPlayer _realmPlayer = default;

    public Animator Animator => animator;

    public virtual void Init()
    {
      _characterManager = GetComponent<CharacterManager>();
      _realmPlayer = GetComponent<RealmPlayer>();
    }

    protected virtual void OnEnable() { }

    protected virtual void LateUpdate()
    {
      AnimateShadow();
      if (CharacterCanUpdateViewDirection())
      {
        UpdateViewDirection();
      }
    }

    /// <summary>
    /// The shadow shows only while the body has no vertical velocity.
    /// </summary>
    protected void AnimateShadow()
    {
      if (shadow != null)
      {
        shadow.SetActive(_realmPlayer.CSRigidbody.VerticalVelocity == 0);
      }
    }

    public virtual bool CharacterCanUpdateViewDirection()
    {
      return _characterManager.CharacterController.CharacterIsMoving();
    }

    protected void UpdateViewDirection()
    {
      Vector2 move = GameManager.InputDeviceController.PlayerInputProfile.Move;
      animator.SetFloat("Horizontal", move.x);
      animator.SetFloat("Vertical", move.y);
    }
  }
}
