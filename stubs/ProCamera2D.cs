// Stand-in for the ProCamera2D camera asset (a renderer, not here): a shake is printed.
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
  public class ShakePreset : ScriptableObject { }

  public class ProCamera2DShake : MonoBehaviour
  {
    public void Shake(ShakePreset preset)
    {
      Debug.Log("[camera] shake " + preset.name);
    }
  }
}
