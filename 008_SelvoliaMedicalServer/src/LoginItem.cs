/*
 * Login exchange shapes. LoginParameters carries credentials and the mobile software mark.
 * LoginItem returns the user's names and id, a string per cabinet Guid, the associated Hp full
 * identifiers and a redirect URL.
 */
using Selvolia.Medical.Objects;
using SQLite;
using System;
using System.Collections.Generic;

namespace Selvolia.Medical.Server
{
	public class LoginItem
	{
		public Guid UserId { get; set; }
		public string FirstName { get; set; }
		public string Name { get; set; }
		public Dictionary<Guid, string> Cabinets { get; set; }

		[Obsolete]
		public Guid[] AssociatedHps { get; set; }
		public AppFullIdentifier[] AssociatedHpFullIds { get; set; }
		public string RedirectUrl { get; set; }
	}

    public class LoginParameters
	{		
        public string Login { get; set; }
        public string Password { get; set; }
		public eMobileSoftwareMark SoftwareMark { get; set; }
	}
}
