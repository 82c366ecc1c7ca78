using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;

public class CSCamera : MonoBehaviour
{
  public void Shake(ShakePreset preset)
  {
    GetComponent<ProCamera2DShake>().Shake(preset);
  }
}
