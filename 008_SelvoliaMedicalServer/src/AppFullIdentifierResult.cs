/*
 * Result carrying AppFullIdentifier items; ApplyCabinetId always throws NotSupportedException.
 */
using Selvolia.Medical.Objects;
using System;

namespace Selvolia.Medical.Server
{
	public class AppFullIdentifierResult : Result<AppFullIdentifier>
	{
		public override void ApplyCabinetId(Guid _cabinetId)
		{
			throw new NotSupportedException();
		}
	}
}
