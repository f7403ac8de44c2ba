/*
 * Abstract parameter value holding an identifier, timestamp data and a machine name; subclasses
 * supply Type, and OwnerType defaults to None.
 */
using System;

namespace Selvolia.Medical.Objects
{
#pragma warning disable 0660 0661
	public abstract class ParameterValueBase : IParameterValueWithMachineName
	{
		public ParameterValueBase()
		{
			TimeStampDatas = null;
		}



		public Guid Id { get; set; }
		public byte[] TimeStampDatas { get; set; }
		public string MachineName { get; set; }
		public abstract eParameterType Type { get; }
		public virtual eParameterOwnerType OwnerType => eParameterOwnerType.None;
	}
}
