using System;

public class MinMaxSliderAttribute : Attribute
{
  public MinMaxSliderAttribute(float min, float max) { }
}
