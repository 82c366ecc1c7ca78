using System.Collections.Generic;
using VoxelBusters.RuntimeSerialization;

namespace CrossingSouls.SaveSystem
{
  /// <summary>
  /// Saved objects by unique id; a later object under the same id replaces the earlier one.
  /// </summary>
  public static class SerializedManager
  {
    private static readonly Dictionary<string, IRuntimeSerializable> _objects = new Dictionary<string, IRuntimeSerializable>();

    public static void Add(string uniqueID, IRuntimeSerializable serializable)
    {
      _objects[uniqueID] = serializable;
    }

    public static Dictionary<string, RuntimeSerializationInfo> Save()
    {
      Dictionary<string, RuntimeSerializationInfo> data = new Dictionary<string, RuntimeSerializationInfo>();
      foreach (KeyValuePair<string, IRuntimeSerializable> entry in _objects)
      {
        data[entry.Key] = new RuntimeSerializationInfo();
        entry.Value.WriteSerializationData(data[entry.Key]);
      }

      return data;
    }

    public static void Load(Dictionary<string, RuntimeSerializationInfo> data)
    {
      foreach (KeyValuePair<string, IRuntimeSerializable> entry in _objects)
      {
        if (data.TryGetValue(entry.Key, out RuntimeSerializationInfo info))
        {
          entry.Value.ReadSerializationData(info);
        }
      }
    }
  }
}
