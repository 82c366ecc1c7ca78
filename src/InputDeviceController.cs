using UnityEngine;

public class InputDeviceController : MonoBehaviour
{
  public PlayerInputProfile PlayerInputProfile { get; } = new PlayerInputProfile();

  private void Update()
  {
    PlayerInputProfile.Update();
  }

  public void Vibrate(VibrationPreset preset)
  {
    Input.Vibrate(preset.intensity, preset.duration);
  }
}
