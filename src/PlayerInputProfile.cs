using UnityEngine;

public class PlayerInputProfile
{
  public PlayerAction SpecialMove { get; } = new PlayerAction("Special Move");
  public Vector2 Move { get; private set; }

  public void Update()
  {
    SpecialMove.Update();
    Move = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
  }
}
