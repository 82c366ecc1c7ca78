using UnityEngine;

namespace CrossingSouls.Realm
{
  public class CSRigidbody : MonoBehaviour
  {
    public float VerticalVelocity { get; set; }
  }
}
