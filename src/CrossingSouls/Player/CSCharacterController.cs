using UnityEngine;

namespace CrossingSouls.Player
{
  public class CSCharacterController : MonoBehaviour
  {
    public enum States { Normal, Resting, Special, Jumping }

    private float _stoppedUntil = default;

    /// <summary>
    /// Set by whatever moves the character: props, jumps.
    /// </summary>
    public States State { get; set; }

    public bool CharacterIsMoving()
    {
      return !GameManager.InputDeviceController.PlayerInputProfile.Move.Equals(Vector2.zero) && Time.time >= _stoppedUntil;
    }

    public void StopPlayer(float seconds)
    {
      _stoppedUntil = Time.time + seconds;
    }
  }
}
