// Stand-in for the Runtime Serialization asset: the attribute, the interface and the values kept by name.
using System;
using System.Collections.Generic;

namespace VoxelBusters.RuntimeSerialization
{
  public class RuntimeSerializableAttribute : Attribute
  {
    public RuntimeSerializableAttribute(bool serializeAllPublicVariables, bool serializeAllNonPublicVariables) { }
  }

  public interface IRuntimeSerializable
  {
    void WriteSerializationData(RuntimeSerializationInfo info);

    object ReadSerializationData(RuntimeSerializationInfo info);
  }

  public class RuntimeSerializationInfo
  {
    private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

    public void AddValue<T>(string name, T value)
    {
      _values[name] = value;
    }

    public T GetValue<T>(string name) => (T)_values[name];
  }
}
