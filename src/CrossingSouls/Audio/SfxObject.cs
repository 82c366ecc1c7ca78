/*
 * A concrete SfxBase that also requires an Animator on its GameObject.
 */
using UnityEngine;

namespace CrossingSouls.Audio
{
  [RequireComponent(typeof(Animator))]
  public class SfxObject : SfxBase { }
}
