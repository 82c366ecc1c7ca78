using UnityEngine;

public class PlayerAction
{
  private readonly string _button;
  private bool _held = default;
  private bool _heldBefore = default;
  private bool _cleared = default;

  public PlayerAction(string button)
  {
    _button = button;
  }

  public bool IsPressed => !_cleared && _held;

  public bool WasReleased => !_cleared && _heldBefore && !_held;

  public void Update()
  {
    bool held = Input.GetButton(_button);
    _cleared &= held == _held;
    _heldBefore = _held;
    _held = held;
  }

  /// <summary>
  /// Forgets the press and the release until the button changes again.
  /// </summary>
  public void ClearInputState()
  {
    _cleared = true;
  }
}
