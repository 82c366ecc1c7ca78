using System;

[Serializable]
public struct VibrationPreset
{
  public float intensity;
  public float duration;
}
