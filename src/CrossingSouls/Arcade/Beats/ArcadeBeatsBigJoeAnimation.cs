/*
 * Subclasses BigJoeAnimation, adding only one private float that starts at zero.
 */
using UnityEngine;
using CrossingSouls.Player;

namespace CrossingSouls.Arcade.Beats
{
  public class ArcadeBeatsBigJoeAnimation : BigJoeAnimation
  {
    private float _lastXValue = default;
  }
}
