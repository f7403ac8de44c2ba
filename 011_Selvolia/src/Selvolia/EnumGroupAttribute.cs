/*
 * Declares an attribute that attaches a settable name string to a field.
 */
using System;

namespace Selvolia {
  /// <summary>
  /// AllowMultiple lets one field carry several of these, each with its own name.
  /// </summary>
  [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
  public class EnumGroupAttribute : Attribute {
    string name;
    public EnumGroupAttribute(string _name) {
      name = _name;
    }

    public string Name {
      get { return name; }
      set { name = value; }
    }
  }
}
