using System;

namespace CrossingSouls.SaveSystem
{
  public class UniqueIdentifierAttribute : Attribute { }
}
