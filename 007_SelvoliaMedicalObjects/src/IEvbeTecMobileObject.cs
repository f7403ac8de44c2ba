using Selvolia.Data.Entity;
using System;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Interface Mobile app
	/// </summary>
	public interface IEvbeTecMobileObject : IMedicalObject, IFullIdItem
	{
		/// <summary>
		/// le cabinet
		/// </summary>
		Guid CabinetId { get; set; }

		/// <summary>
		/// le guid du mobile
		/// </summary>
		Guid MobileId { get; set; }
	}
}
