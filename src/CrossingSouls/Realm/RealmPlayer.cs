using UnityEngine;

namespace CrossingSouls.Realm
{
  public class RealmPlayer : MonoBehaviour
  {
    public CSRigidbody CSRigidbody => GetComponent<CSRigidbody>();
  }
}
