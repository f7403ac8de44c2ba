/*
 * Holds one BalSv row: mail server settings (POP and SMTP hosts, logins, passwords, port, mode and
 * several flags) plus four child collections. It overrides the per-field hooks of
 * EvbeTecMobileObject. The copy constructor, InitWith, Merge and IsSame each walk the same list of
 * scalar fields by hand, so a new field has to be added to all four or copies, merges and
 * comparisons will skip it. The Id, TimeStampDatas, TimeStamp and UserStamp overrides expose the
 * table-specific BalSvId, BalSvTs, BalSvDt and BalSvUs columns under names shared by every such
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ServiceModel;
using Selvolia.Data.Entity;
using Selvolia.Web;
using Selvolia.Medical;



namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Maps to the SQLite table BalSv; members marked SQLite.IgnoreAttribute below are kept out of
	/// its columns.
	/// </summary>
	[SQLite.TableAttribute("BalSv")]
	public class BalSv :  EvbeTecMobileObject<BalSv>
	{
		/// <summary>
		/// Starts every string field as empty text rather than null and gives each child collection
		/// its own empty set, so a fresh object compares and copies strings against "" and never
		/// shares sets with another object.
		/// </summary>
		public BalSv()
		{
			Name = "";

			ProfileId = ""; // PS-Id pour identifier le profil logiciel / AB Version 5.1--Référence Home--[Type=string]

			PopServer = ""; // Domain name or IP Address of the server of the mail box(v5.1--Référence BAL--)

			SmtpServer = ""; // Domain name or IP Address of the SMTP server(v5.1--Référence BAL--)

			Login = ""; // BoP login ( 10 first char max )(v5.1--Référence BAL--)

			Password = ""; // BoP password(v5.1--Référence BAL--)

			Email = ""; // Address email to identify the balSv (v5.1--Référence BAL--)

			SmtpLogin = ""; // in case of authentication is on, Login of Smtp server.

			SmtpPassword = ""; // in case of authentication is on, Password of Smtp server.

			BalSvHps = new HashSet<BalSvHp>();

			OctSubscriptions = new HashSet<OctSubscription>();

			SvMessageIns = new HashSet<SvMessageIn>();

			SvMessageOuts = new HashSet<SvMessageOut>();

		}
		/// <summary>
		/// Runs the default constructor first, so the copy gets fresh empty child sets and none of
		/// the source's children; only the scalar columns below are copied from _rhs.
		/// </summary>
		public BalSv(BalSv _rhs) : this()
		{
			BalSvId = _rhs.BalSvId;

			// The stamp is taken from _rhs when exactly one side is null or both hold different
			// bytes; when the bytes are equal the existing array is kept. When it is taken, both
			// objects then point at the same byte array, not a clone.
			if( BalSvTs != null || _rhs.BalSvTs != null )
			{
				// TimeStampDatas are tricky because EF can set them back
				// to null after a SaveChanges, so if both are not null
				// then compare them element-by-element to be really sure
				// they are the same, and only copy if not.

				if( BalSvTs == null && _rhs.BalSvTs != null ||
				    BalSvTs != null && _rhs.BalSvTs == null )
				{
					BalSvTs = _rhs.BalSvTs;
				}
				else if( _rhs.BalSvTs != null && BalSvTs != null && !BalSvTs.SequenceEqual(_rhs.BalSvTs) )
				{
					BalSvTs = _rhs.BalSvTs;
				}
			}

			// User and date stamps are copied as they are, including an empty Guid, unlike
			// InitWith, which never lets an empty source user stamp overwrite.
			BalSvUs = _rhs.BalSvUs;

			BalSvDt = _rhs.BalSvDt;

			Name = _rhs.Name;

			ProfileId = _rhs.ProfileId;

			ConnectionKitType = _rhs.ConnectionKitType;

			PopServer = _rhs.PopServer;

			SmtpServer = _rhs.SmtpServer;

			Login = _rhs.Login;

			Password = _rhs.Password;

			Email = _rhs.Email;

			SmtpPort = _rhs.SmtpPort;

			SmtpLoginAuthentification = _rhs.SmtpLoginAuthentification;

			SmtpLogin = _rhs.SmtpLogin;

			SmtpPassword = _rhs.SmtpPassword;

			OctBal = _rhs.OctBal;

			CpsAuthentification = _rhs.CpsAuthentification;

			ReadCpsBeforeLogin = _rhs.ReadCpsBeforeLogin;

			AutoReadBal = _rhs.AutoReadBal;

			SmtpMode = _rhs.SmtpMode;

		}

		/// <summary>
		/// Copies each field of _rhs that differs and returns true if the base call or any copy
		/// changed something, so the caller learns whether this object changed. The key and the
		/// three stamps are touched only when _includeMedicalProperties is set.
		/// </summary>
		protected override bool InitWith(BalSv _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var notEquals = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );

			if( _includeMedicalProperties )
			{
				if (BalSvId != _rhs.BalSvId)
				{
					BalSvId = _rhs.BalSvId;
					notEquals = true;
				}

				if( BalSvTs != null || _rhs.BalSvTs != null )
				{
					// TimeStampDatas are tricky because EF can set them back
					// to null after a SaveChanges, so if both are not null
					// then compare them element-by-element to be really sure
					// they are the same, and only copy if not.

					if( BalSvTs == null && _rhs.BalSvTs != null ||
					    BalSvTs != null && _rhs.BalSvTs == null )
					{
						BalSvTs = _rhs.BalSvTs;
						// A differing stamp is always copied, but it counts as a change only when
						// _includeTimeStampChanges is true.
						notEquals |= _includeTimeStampChanges;
					}
					else if( _rhs.BalSvTs != null && BalSvTs != null && !BalSvTs.SequenceEqual(_rhs.BalSvTs) )
					{
						BalSvTs = _rhs.BalSvTs;
						notEquals |= _includeTimeStampChanges;
					}
				}

				// An empty Guid on _rhs never overwrites the user stamp, so a source with no user
				// recorded keeps the current one.
				if (BalSvUs != _rhs.BalSvUs && _rhs.BalSvUs != Guid.Empty )
				{

					BalSvUs = _rhs.BalSvUs;
					notEquals = true;
				}

				// Whole milliseconds are stripped from both sides before comparing, so
				// 10:00:00.250 and 10:00:00.900 both become 10:00:00.000 and count as equal, with
				// no copy. Ticks below one millisecond are not stripped and are still compared.
				if( BalSvDt.AddMilliseconds(-BalSvDt.Millisecond) != _rhs.BalSvDt.AddMilliseconds(-_rhs.BalSvDt.Millisecond) )
				{
					BalSvDt = _rhs.BalSvDt;
					notEquals = true;
				}
			}

			// The fields from here down are compared and copied whatever the flags say.
			if (Name != _rhs.Name)
			{

				Name = _rhs.Name;
				notEquals = true;
			}

			if (ProfileId != _rhs.ProfileId)
			{

				ProfileId = _rhs.ProfileId;
				notEquals = true;
			}

			if (ConnectionKitType != _rhs.ConnectionKitType)
			{

				ConnectionKitType = _rhs.ConnectionKitType;

				notEquals = true;
			}

			if (PopServer != _rhs.PopServer)
			{

				PopServer = _rhs.PopServer;
				notEquals = true;
			}

			if (SmtpServer != _rhs.SmtpServer)
			{

				SmtpServer = _rhs.SmtpServer;
				notEquals = true;
			}

			if (Login != _rhs.Login)
			{

				Login = _rhs.Login;
				notEquals = true;
			}

			if (Password != _rhs.Password)
			{

				Password = _rhs.Password;
				notEquals = true;
			}

			if (Email != _rhs.Email)
			{

				Email = _rhs.Email;
				notEquals = true;
			}

			if (SmtpPort != _rhs.SmtpPort)
			{

				SmtpPort = _rhs.SmtpPort;

				notEquals = true;
			}

			if (SmtpLoginAuthentification != _rhs.SmtpLoginAuthentification)
			{

				SmtpLoginAuthentification = _rhs.SmtpLoginAuthentification;

				notEquals = true;
			}

			if (SmtpLogin != _rhs.SmtpLogin)
			{

				SmtpLogin = _rhs.SmtpLogin;
				notEquals = true;
			}

			if (SmtpPassword != _rhs.SmtpPassword)
			{

				SmtpPassword = _rhs.SmtpPassword;
				notEquals = true;
			}

			if (OctBal != _rhs.OctBal)
			{

				OctBal = _rhs.OctBal;

				notEquals = true;
			}

			if (CpsAuthentification != _rhs.CpsAuthentification)
			{

				CpsAuthentification = _rhs.CpsAuthentification;

				notEquals = true;
			}

			if (ReadCpsBeforeLogin != _rhs.ReadCpsBeforeLogin)
			{

				ReadCpsBeforeLogin = _rhs.ReadCpsBeforeLogin;

				notEquals = true;
			}

			if (AutoReadBal != _rhs.AutoReadBal)
			{

				AutoReadBal = _rhs.AutoReadBal;

				notEquals = true;
			}

			if (SmtpMode != _rhs.SmtpMode)
			{

				SmtpMode = _rhs.SmtpMode;

				notEquals = true;
			}

			// With navigation included the result is forced to true even when nothing differs. The
			// four collections are replaced by the source's own instances, which both objects then
			// share.
			if (_includeNavigationProperties)
			{
				notEquals = true;

				BalSvHps = _rhs.BalSvHps;

				OctSubscriptions = _rhs.OctSubscriptions;

				SvMessageIns = _rhs.SvMessageIns;

				SvMessageOuts = _rhs.SvMessageOuts;
			}

			return notEquals;
		}
		
		/// <summary>
		/// Three-way merge per field. A value edited away from _historycalEntity wins only when
		/// _updatedEntity still holds the historical value; in every other case the updated value
		/// wins. Example: historical "A", updated "A", edited "B" gives "B"; historical "A",
		/// updated "C", edited "B" gives "C". The key, the stamps and the child collections are not
		/// merged here.
		/// </summary>
		protected override void Merge( BalSv _historycalEntity, BalSv _updatedEntity, BalSv _editedEntity )
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			if( _historycalEntity.Name != _editedEntity.Name )
				Name = (_historycalEntity.Name == _updatedEntity.Name) ? _editedEntity.Name : _updatedEntity.Name;
			else
				Name = _updatedEntity.Name;

			if( _historycalEntity.ProfileId != _editedEntity.ProfileId )
				ProfileId = (_historycalEntity.ProfileId == _updatedEntity.ProfileId) ? _editedEntity.ProfileId : _updatedEntity.ProfileId;
			else
				ProfileId = _updatedEntity.ProfileId;

			if( _historycalEntity.ConnectionKitType != _editedEntity.ConnectionKitType )
				ConnectionKitType = (_historycalEntity.ConnectionKitType == _updatedEntity.ConnectionKitType) ? _editedEntity.ConnectionKitType : _updatedEntity.ConnectionKitType;
			else
				ConnectionKitType = _updatedEntity.ConnectionKitType;

			if( _historycalEntity.PopServer != _editedEntity.PopServer )
				PopServer = (_historycalEntity.PopServer == _updatedEntity.PopServer) ? _editedEntity.PopServer : _updatedEntity.PopServer;
			else
				PopServer = _updatedEntity.PopServer;

			if( _historycalEntity.SmtpServer != _editedEntity.SmtpServer )
				SmtpServer = (_historycalEntity.SmtpServer == _updatedEntity.SmtpServer) ? _editedEntity.SmtpServer : _updatedEntity.SmtpServer;
			else
				SmtpServer = _updatedEntity.SmtpServer;

			if( _historycalEntity.Login != _editedEntity.Login )
				Login = (_historycalEntity.Login == _updatedEntity.Login) ? _editedEntity.Login : _updatedEntity.Login;
			else
				Login = _updatedEntity.Login;

			if( _historycalEntity.Password != _editedEntity.Password )
				Password = (_historycalEntity.Password == _updatedEntity.Password) ? _editedEntity.Password : _updatedEntity.Password;
			else
				Password = _updatedEntity.Password;

			if( _historycalEntity.Email != _editedEntity.Email )
				Email = (_historycalEntity.Email == _updatedEntity.Email) ? _editedEntity.Email : _updatedEntity.Email;
			else
				Email = _updatedEntity.Email;

			if( _historycalEntity.SmtpPort != _editedEntity.SmtpPort )
				SmtpPort = (_historycalEntity.SmtpPort == _updatedEntity.SmtpPort) ? _editedEntity.SmtpPort : _updatedEntity.SmtpPort;
			else
				SmtpPort = _updatedEntity.SmtpPort;

			if( _historycalEntity.SmtpLoginAuthentification != _editedEntity.SmtpLoginAuthentification )
				SmtpLoginAuthentification = (_historycalEntity.SmtpLoginAuthentification == _updatedEntity.SmtpLoginAuthentification) ? _editedEntity.SmtpLoginAuthentification : _updatedEntity.SmtpLoginAuthentification;
			else
				SmtpLoginAuthentification = _updatedEntity.SmtpLoginAuthentification;

			if( _historycalEntity.SmtpLogin != _editedEntity.SmtpLogin )
				SmtpLogin = (_historycalEntity.SmtpLogin == _updatedEntity.SmtpLogin) ? _editedEntity.SmtpLogin : _updatedEntity.SmtpLogin;
			else
				SmtpLogin = _updatedEntity.SmtpLogin;

			if( _historycalEntity.SmtpPassword != _editedEntity.SmtpPassword )
				SmtpPassword = (_historycalEntity.SmtpPassword == _updatedEntity.SmtpPassword) ? _editedEntity.SmtpPassword : _updatedEntity.SmtpPassword;
			else
				SmtpPassword = _updatedEntity.SmtpPassword;

			if( _historycalEntity.OctBal != _editedEntity.OctBal )
				OctBal = (_historycalEntity.OctBal == _updatedEntity.OctBal) ? _editedEntity.OctBal : _updatedEntity.OctBal;
			else
				OctBal = _updatedEntity.OctBal;

			if( _historycalEntity.CpsAuthentification != _editedEntity.CpsAuthentification )
				CpsAuthentification = (_historycalEntity.CpsAuthentification == _updatedEntity.CpsAuthentification) ? _editedEntity.CpsAuthentification : _updatedEntity.CpsAuthentification;
			else
				CpsAuthentification = _updatedEntity.CpsAuthentification;

			if( _historycalEntity.ReadCpsBeforeLogin != _editedEntity.ReadCpsBeforeLogin )
				ReadCpsBeforeLogin = (_historycalEntity.ReadCpsBeforeLogin == _updatedEntity.ReadCpsBeforeLogin) ? _editedEntity.ReadCpsBeforeLogin : _updatedEntity.ReadCpsBeforeLogin;
			else
				ReadCpsBeforeLogin = _updatedEntity.ReadCpsBeforeLogin;

			if( _historycalEntity.AutoReadBal != _editedEntity.AutoReadBal )
				AutoReadBal = (_historycalEntity.AutoReadBal == _updatedEntity.AutoReadBal) ? _editedEntity.AutoReadBal : _updatedEntity.AutoReadBal;
			else
				AutoReadBal = _updatedEntity.AutoReadBal;

			if( _historycalEntity.SmtpMode != _editedEntity.SmtpMode )
				SmtpMode = (_historycalEntity.SmtpMode == _updatedEntity.SmtpMode) ? _editedEntity.SmtpMode : _updatedEntity.SmtpMode;
			else
				SmtpMode = _updatedEntity.SmtpMode;

		}


		/// <summary>
		/// Calls the base check first, then returns false at the first differing field. Unlike
		/// InitWith, an empty user stamp on _rhs still counts as a difference, and a differing time
		/// stamp always does.
		/// </summary>
		public override bool IsSame(BalSv _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return false;

			if( _includeMedicalProperties )
			{
				if (BalSvId != _rhs.BalSvId)
					return false;

				// Two null stamps are equal. One null and one set, or two arrays with different
				// bytes, are not.
				if (BalSvTs != null || _rhs.BalSvTs != null)
				{
					// TimeStampDatas are tricky because EF can set them back
					// to null after a SaveChanges, so if both are not null
					// then compare them element-by-element to be really sure
					// they are the same.

					if (BalSvTs == null && _rhs.BalSvTs != null ||
					    BalSvTs != null && _rhs.BalSvTs == null ||
					    BalSvTs != null && _rhs.BalSvTs != null && !BalSvTs.SequenceEqual(_rhs.BalSvTs))
					{
						return false;
					}
				}

				if (BalSvUs != _rhs.BalSvUs)
					return false;

				if( BalSvDt.AddMilliseconds(-BalSvDt.Millisecond) != _rhs.BalSvDt.AddMilliseconds(-_rhs.BalSvDt.Millisecond) )
					return false;
			}

			if (Name != _rhs.Name)
				return false;

			if (ProfileId != _rhs.ProfileId)
				return false;

			if (ConnectionKitType != _rhs.ConnectionKitType)
				return false;

			if (PopServer != _rhs.PopServer)
				return false;

			if (SmtpServer != _rhs.SmtpServer)
				return false;

			if (Login != _rhs.Login)
				return false;

			if (Password != _rhs.Password)
				return false;

			if (Email != _rhs.Email)
				return false;

			if (SmtpPort != _rhs.SmtpPort)
				return false;

			if (SmtpLoginAuthentification != _rhs.SmtpLoginAuthentification)
				return false;

			if (SmtpLogin != _rhs.SmtpLogin)
				return false;

			if (SmtpPassword != _rhs.SmtpPassword)
				return false;

			if (OctBal != _rhs.OctBal)
				return false;

			if (CpsAuthentification != _rhs.CpsAuthentification)
				return false;

			if (ReadCpsBeforeLogin != _rhs.ReadCpsBeforeLogin)
				return false;

			if (AutoReadBal != _rhs.AutoReadBal)
				return false;

			if (SmtpMode != _rhs.SmtpMode)
				return false;

			return true;
		}


		/// <summary>
		/// Primary key, also reachable through Id.
		/// </summary>
		public System.Guid BalSvId
		{ get; set; }

		/// <summary>
		/// Row-version bytes, also reachable through TimeStampDatas; the methods above compare them
		/// by content, not by reference.
		/// </summary>
		public byte[] BalSvTs
		{ get; set; }

		public System.Guid BalSvUs
		{ get; set; }

		public System.DateTime BalSvDt
		{ get; set; }

		/// <summary>
		/// ConvertEmptyStringToNull=false keeps bound empty input as "" instead of null, matching
		/// the constructor defaults.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public string Name
		{ get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public string ProfileId		// PS-Id pour identifier le profil logiciel / AB Version 5.1--Référence Home--[Type=string]
		{ get; set; }

		public System.Int16 ConnectionKitType
		{ get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public string PopServer		// Domain name or IP Address of the server of the mail box(v5.1--Référence BAL--)
		{ get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public string SmtpServer		// Domain name or IP Address of the SMTP server(v5.1--Référence BAL--)
		{ get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public string Login		// BoP login ( 10 first char max )(v5.1--Référence BAL--)
		{ get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public string Password		// BoP password(v5.1--Référence BAL--)
		{ get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public string Email		// Address email to identify the balSv (v5.1--Référence BAL--)
		{ get; set; }

		public int SmtpPort
		{ get; set; }

		public bool SmtpLoginAuthentification
		{ get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public string SmtpLogin		// in case of authentication is on, Login of Smtp server.
		{ get; set; }

		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public string SmtpPassword		// in case of authentication is on, Password of Smtp server.
		{ get; set; }

		public bool OctBal
		{ get; set; }

		public bool CpsAuthentification
		{ get; set; }

		public bool ReadCpsBeforeLogin
		{ get; set; }

		public bool AutoReadBal		// Indique la lecture automatique des messages du serveur vers le profil pour la balSv (bAL).
		{ get; set; }

		/// <summary>
		/// Nullable, so null is a distinct value: it equals only null in IsSame and InitWith, and
		/// Merge carries it like any other value.
		/// </summary>
		public eSmtpMode? SmtpMode
		{ get; set; }


		/// <summary>
		/// The private setter means that outside the constructor only code in this class, here
		/// InitWith, can swap in another collection instance.
		/// </summary>
		[SQLite.IgnoreAttribute]
		public ICollection<BalSvHp> BalSvHps		// BalSvHp_BalSv
		{ get; private set; }

		[SQLite.IgnoreAttribute]
		public ICollection<OctSubscription> OctSubscriptions		// OctSubscription_BalSv
		{ get; private set; }

		[SQLite.IgnoreAttribute]
		public ICollection<SvMessageIn> SvMessageIns		// SvMessageIn_BalSv
		{ get; private set; }

		[SQLite.IgnoreAttribute]
		public ICollection<SvMessageOut> SvMessageOuts		// SvMessageOut_BalSv
		{ get; private set; }


		/// <summary>
		/// Gives the four child collections to the base class as IStructuredEntity sequences. This
		/// object has no single-entity references, so NavigationProperties below returns an empty
		/// array.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[]
				{
					BalSvHps,
					OctSubscriptions,
					SvMessageIns,
					SvMessageOuts,
				};
			}
		}

		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[]
				{
				};
			}
		}

		/// <summary>
		/// Maps the base class's common key onto BalSvId; ignored by SQLite so the value lives only
		/// in the BalSvId column.
		/// </summary>
		[SQLite.IgnoreAttribute]
		public override System.Guid Id
		{
			get { return BalSvId; }
			set	{ BalSvId = value; }
		}

		[SQLite.IgnoreAttribute]
		public override byte[] TimeStampDatas
		{
			get { return BalSvTs; }
			set	{ BalSvTs = value; }
		}

		/// <summary>
		/// Maps the common time stamp onto BalSvDt; InitWith and IsSame compare it after stripping
		/// whole milliseconds.
		/// </summary>
		[SQLite.IgnoreAttribute]
		public override System.DateTime TimeStamp
		{
			get { return BalSvDt; }
			set	{ BalSvDt = value; }
		}

		/// <summary>
		/// Maps the common user stamp onto BalSvUs.
		/// </summary>
		[SQLite.IgnoreAttribute]
		public override Guid UserStamp
		{
			get { return BalSvUs; }
			set	{ BalSvUs = value; }
		}

		[SQLite.IgnoreAttribute]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.BalSv; }
		}

		[SQLite.IgnoreAttribute]
		public override bool ContainsHealthData
		{
			get				// returns false when there is no sensitive data in the object
			{
				return false;
			}
		}
	};
}
