/*
 * Zone is a persisted zone record that also maps onto the generic identity and stamp members of
 * its base class, backed by the ZoneId, ZoneTs, ZoneUs and ZoneDt columns. It also holds a name,
 * an optional priority, initials and six navigation collections that are kept out of the SQLite
 * mapping. InitWith copies another instance into this one and reports whether anything changed.
 * IsSame runs a similar set of comparisons but only reports the result. Merge does a three-way
 * merge of the editable columns. Each of these calls the base version first and then handles only
 * Zone's own columns.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.Objects
{
	[TableAttribute("Zone")]
	public class Zone : EvbeTecMobileObject< Zone >
	{
		#region Properties
		/// <summary>
		/// The identifier of the object.
		/// </summary>
		[Ignore]
		public override System.Guid Id
		{
			// The base-class Id is routed to the ZoneId column, so the generic code and the table
			// read and write the same value.
			get { return ZoneId; }
			set { ZoneId = value; }
		}
		
		/// <summary>
		/// Bytes representing the persistence state of the object.
		/// </summary>
		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return ZoneTs; }
			set { ZoneTs = value; }
		}
		
		/// <summary>
		/// An GUID representing the last modification user of the object.
		/// </summary>
		[Ignore]
		public override System.Guid UserStamp
		{
			get { return ZoneUs; }
			set { ZoneUs = value; }
		}
		
		/// <summary>
		/// Timestamp of the last modification of the object.
		/// </summary>
		[Ignore]
		public override System.DateTime TimeStamp
		{
			get { return ZoneDt; }
			set { ZoneDt = value; }
		}
		
		/// <summary>
		/// Returns the type of the object.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.Zone; }
		}
		
		/// <summary>
		/// This flag indicate if the object is containing health datas.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData
		{
			get { return false; }
		}
		#endregion // Properties

		#region Methods
		/// <summary>
		/// With two or more words, the first letters of the first two words are used, so "north
		/// valley" gives "NV". With one word, the first two characters of Name are used, so "Est"
		/// gives "ES" and "A" gives "A". Stored Initials win unless ignoreExistingInitials is true,
		/// and an empty or null Name yields "".
		/// </summary>
		public string GetInitialsOrDefault(bool ignoreExistingInitials = false)
		{
			if(!string.IsNullOrEmpty(Initials) && !ignoreExistingInitials)
				return Initials;
			else if(string.IsNullOrEmpty(Name))
				return "";

			// Empty entries are dropped so that repeated spaces do not produce empty words, whose
			// Substring(0,1) would throw.
			var words = Name.Split(new string[] { " " }).Where(s => !string.IsNullOrEmpty(s)).ToArray();
			if(words.Length > 1)
			{
				return (words[0].Substring(0,1) + words[1].Substring(0,1)).ToUpper();
			}
			else
			{
				return Name.Substring(0, System.Math.Min(2, Name.Length)).ToUpper();
			}
		}
		#endregion //Methods
		
		#region Constructors
		/// <summary>
		/// The navigation collections start as empty sets and Name as "", so a new Zone never
		/// exposes null collections.
		/// </summary>
		public Zone()
		{
			Name = "";
			Localities = new HashSet<Locality>();
			Patients = new HashSet<Patient>();
			Plannings = new HashSet<Planning>();
			Rdvs = new HashSet<Rdv>();
			Treatments = new HashSet<Treatment>();
			InvoicedRdvs = new HashSet<Rdv>();
		}
		
		/// <summary>
		/// Only the column values are copied. The navigation collections keep the empty sets from
		/// this(), and the timestamp array reference is shared rather than cloned.
		/// </summary>
		public Zone(Zone _rhs) : this()
		{
			ZoneId = _rhs.ZoneId;
			// ZoneTs is still null after this(), so this branch copies whenever _rhs.ZoneTs is
			// non-null. A null source leaves it null.
			if((ZoneTs == null && _rhs.ZoneTs != null) || (ZoneTs != null && _rhs.ZoneTs == null))
			{
				ZoneTs = _rhs.ZoneTs;
			}
			else if(_rhs.ZoneTs != null && ZoneTs != null && !ZoneTs.SequenceEqual(_rhs.ZoneTs))
			{
				ZoneTs = _rhs.ZoneTs;
			}
			ZoneUs = _rhs.ZoneUs;
			ZoneDt = _rhs.ZoneDt;
			Name = _rhs.Name;
			PriorityLevel = _rhs.PriorityLevel;
			Initials = _rhs.Initials;
		}
		#endregion //Constructors

		#region Generic Methods

        /// <summary>
        /// The return value tells the caller whether any value was taken from _rhs. Name,
        /// PriorityLevel and Initials are always compared. Identity and stamp columns are only
        /// compared when _includeMedicalProperties is set.
        /// </summary>
        protected override bool InitWith(
			Zone _rhs
			, bool _includeNavigationProperties
			, bool _includeMedicalProperties
			, bool _includeTimeStampChanges )
		{
			bool isMedicalObjectUpdated = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
			
			if( _includeMedicalProperties )
			{
				if(ZoneId != _rhs.ZoneId)
			    {
					ZoneId = _rhs.ZoneId;
					isMedicalObjectUpdated = true;
				}
				// A changed timestamp is always copied, but it only counts as an update when
				// _includeTimeStampChanges is true.
				if((ZoneTs == null && _rhs.ZoneTs != null) || (ZoneTs != null && _rhs.ZoneTs == null))
				{
					ZoneTs = _rhs.ZoneTs;
					isMedicalObjectUpdated |= _includeTimeStampChanges;
				}
				else if(_rhs.ZoneTs != null && ZoneTs != null && !ZoneTs.SequenceEqual(_rhs.ZoneTs))
				{
					ZoneTs = _rhs.ZoneTs;
					isMedicalObjectUpdated |= _includeTimeStampChanges;
				}
				    // An empty user Guid from the source never overwrites the current value.
				    if(ZoneUs != _rhs.ZoneUs && _rhs.ZoneUs != System.Guid.Empty)
			    {
					ZoneUs = _rhs.ZoneUs;
					isMedicalObjectUpdated = true;
				}
				// The millisecond component is subtracted from both sides before comparing. For
				// example, 10:00:00.250 and 10:00:00.900 compare equal, and no copy happens.
				if(ZoneDt.AddMilliseconds( -ZoneDt.Millisecond ) != _rhs.ZoneDt.AddMilliseconds( -_rhs.ZoneDt.Millisecond ) )
			    {
					ZoneDt = _rhs.ZoneDt;
					isMedicalObjectUpdated = true;
				}
			}
			
			if(Name != _rhs.Name)
			{
				Name = _rhs.Name;
				isMedicalObjectUpdated = true;
			}
			// Null and 0 differ here because HasValue is compared first.
			if(PriorityLevel.HasValue != _rhs.PriorityLevel.HasValue || PriorityLevel.GetValueOrDefault() != _rhs.PriorityLevel.GetValueOrDefault())
			{
				PriorityLevel = _rhs.PriorityLevel;
				isMedicalObjectUpdated = true;
			}
			if(Initials != _rhs.Initials)
			{
				Initials = _rhs.Initials;
				isMedicalObjectUpdated = true;
			}
			// When this flag is set, the collection instances from _rhs are taken by reference and
			// shared between both objects. The result is always marked updated, even if nothing in
			// the collections differs.
			if(_includeNavigationProperties)
			{
				isMedicalObjectUpdated = true;
				Localities = _rhs.Localities;
				Patients = _rhs.Patients;
				Plannings = _rhs.Plannings;
				Rdvs = _rhs.Rdvs;
				Treatments = _rhs.Treatments;
				InvoicedRdvs = _rhs.InvoicedRdvs;
			}
			return isMedicalObjectUpdated;
		}

		/// <summary>
		/// This is a three-way merge of each editable column. The historical entity is the common
		/// base, the edited entity is the local change, and the updated entity is the other side.
		/// The local edit is kept only when the other side left the value unchanged. Otherwise the
		/// updated value wins. For example, with base "A", edited "B" and updated "A", the result
		/// is "B". If updated is "C", the result is "C".
		/// </summary>
		protected override void Merge(Zone _historycalEntity,Zone _updatedEntity,Zone _editedEntity )
		{
			base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
			
			if( _historycalEntity.Name != _editedEntity.Name )
			{
				if( _historycalEntity.Name == _updatedEntity.Name )
				{
					Name = _editedEntity.Name;
				}
				else
				{
					Name = _updatedEntity.Name;
				}
			}
			else
			{
				Name = _updatedEntity.Name;
			}
			if( _historycalEntity.PriorityLevel != _editedEntity.PriorityLevel )
			{
				if( _historycalEntity.PriorityLevel == _updatedEntity.PriorityLevel )
				{
					PriorityLevel = _editedEntity.PriorityLevel;
				}
				else
				{
					PriorityLevel = _updatedEntity.PriorityLevel;
				}
			}
			else
			{
				PriorityLevel = _updatedEntity.PriorityLevel;
			}
			if( _historycalEntity.Initials != _editedEntity.Initials )
			{
				if( _historycalEntity.Initials == _updatedEntity.Initials )
				{
					Initials = _editedEntity.Initials;
				}
				else
				{
					Initials = _updatedEntity.Initials;
				}
			}
			else
			{
				Initials = _updatedEntity.Initials;
			}
		}

        /// <summary>
        /// This differs from InitWith in two ways. ZoneUs differs even when _rhs holds an empty
        /// Guid, and a ZoneTs difference always counts, because no timestamp flag exists here.
        /// </summary>
        public override bool IsSame( Zone _rhs, bool _includeMedicalProperties )
		{
			if(!base.IsSame(_rhs, _includeMedicalProperties))
				return false;
			
			if( _includeMedicalProperties
				&& (ZoneId != _rhs.ZoneId
				||
					((ZoneTs == null && _rhs.ZoneTs != null) || (ZoneTs != null && _rhs.ZoneTs == null) || (ZoneTs != null && _rhs.ZoneTs != null && !ZoneTs.SequenceEqual(_rhs.ZoneTs)))
				||  ZoneUs != _rhs.ZoneUs
				||  ZoneDt.AddMilliseconds( -ZoneDt.Millisecond ) != _rhs.ZoneDt.AddMilliseconds( -_rhs.ZoneDt.Millisecond )))
			{
                return false;
            }
			if(Name != _rhs.Name)
                return false;
			if(PriorityLevel.HasValue != _rhs.PriorityLevel.HasValue || PriorityLevel.GetValueOrDefault() != _rhs.PriorityLevel.GetValueOrDefault())
                return false;
			if(Initials != _rhs.Initials)
                return false;
			return true;
		}
		#endregion //Generic Methods

		#region MSpec Properties
		#region Zone.ZoneId
        /// <summary>
		/// Backfield Property
		/// </summary>
		public System.Guid ZoneId
		{
			get;
			set;
		}
		#endregion // ZoneId
		#region Zone.ZoneTs
        /// <summary>
		/// Backfield Property
		/// </summary>
		public byte[] ZoneTs
		{
			get;
			set;
		}
		#endregion // ZoneTs
		#region Zone.ZoneUs
        /// <summary>
		/// Backfield Property
		/// </summary>
		public System.Guid ZoneUs
		{
			get;
			set;
		}
		#endregion // ZoneUs
		#region Zone.ZoneDt
        /// <summary>
		/// Backfield Property
		/// </summary>
		public System.DateTime ZoneDt
		{
			get;
			set;
		}
		#endregion // ZoneDt
		#region Zone.Name
        /// <summary>
		/// Backfield Property
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Name
		{
			get;
			set;
		}
		#endregion // Name
		#region Zone.PriorityLevel
        /// <summary>
		/// Backfield Property
		/// </summary>
		public short? PriorityLevel
		{
			get;
			set;
		}
		#endregion // PriorityLevel
		#region Zone.Initials
        /// <summary>
		/// Backfield Property
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Initials
		{
			get;
			set;
		}
		#endregion // Initials
		#region Zone.Localities
		/// <summary>
		/// Navigation collection Property
		/// </summary>
		[Ignore]
		public ICollection<Locality> Localities { get; private set; }
		#endregion // Localities

		#region Zone.Patients
		/// <summary>
		/// Navigation collection Property
		/// </summary>
		[Ignore]
		public ICollection<Patient> Patients { get; private set; }
		#endregion // Patients

		#region Zone.Plannings
		/// <summary>
		/// Navigation collection Property
		/// </summary>
		[Ignore]
		public ICollection<Planning> Plannings { get; private set; }
		#endregion // Plannings

		#region Zone.Rdvs
		/// <summary>
		/// Navigation collection Property
		/// </summary>
		[Ignore]
		public ICollection<Rdv> Rdvs { get; private set; }
		#endregion // Rdvs

		#region Zone.Treatments
		/// <summary>
		/// Navigation collection Property
		/// </summary>
		[Ignore]
		public ICollection<Treatment> Treatments { get; private set; }
		#endregion // Treatments

		#region Zone.InvoicedRdvs
		/// <summary>
		/// Navigation collection Property
		/// </summary>
		[Ignore]
		public ICollection<Rdv> InvoicedRdvs { get; private set; }
		#endregion // InvoicedRdvs

		#endregion //MSpec Properties
		
		/// <summary>
		/// The base class receives the six collections in this fixed order. The array is rebuilt on
		/// each read.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new global::System.Collections.Generic.IEnumerable<Selvolia.Data.Entity.IStructuredEntity>[]
				{
					Localities
					, Patients
					, Plannings
					, Rdvs
					, Treatments
					, InvoicedRdvs
				};
			}
		}
		/// <summary>
		/// No single-valued navigation properties are declared for Zone.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties { get { return new NavigationProperty[] {}; } }
			

    }
}
