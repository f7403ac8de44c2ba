/*
 * Declares three attributes: one for classes, holding a settable name string, and two empty
 * markers allowed only on properties.
 */
using System;

namespace SQLite
{
	[AttributeUsage (AttributeTargets.Class)]
	public class TableAttribute : Attribute
	{
		public TableAttribute(string name)
		{
		    Name = name;
		}

		public string Name { get; set; }
	}
	
	[AttributeUsage (AttributeTargets.Property)]
	public class IgnoreAttribute : Attribute
	{
	}
	
	[AttributeUsage (AttributeTargets.Property)]
	public class PrimaryKeyAttribute : Attribute
	{
	}
}
