using UnityEngine;

public static class Utils
{
  public static bool CompareTagAndLayer(Collider2D collider, string tag, string layer)
  {
    return collider.CompareTag(tag) && collider.gameObject.layer == LayerMask.NameToLayer(layer);
  }
}
