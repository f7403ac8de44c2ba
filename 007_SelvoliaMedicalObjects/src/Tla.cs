/*
 * Holds one persisted row of the Tla table: identity and stamp columns, six strings, three Int16
 * codes and five Boolean flags, plus two in-memory child collections of TlaHp and FseDre. The
 * stamp overrides map the base class's generic Id, timestamp, time and user stamp onto TlaId,
 * TlaTs, TlaDt and TlaUs. Copying, change detection, three-way merge and equality walk the same
 * column list, with IsDeleted handled like any other column. The children reach the base type
 * through NavigationCollections, while NavigationProperties is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;

using SQLite;

namespace Selvolia.Medical.Objects
{
	[TableAttribute( "Tla" )]
	public class Tla : EvbeTecMobileObject<Tla>
	{
		#region Boilerplate code

		/// <summary>
		/// [Ignore] keeps these aliases out of the SQLite mapping, so each value is stored once,
		/// under its Tla-prefixed column.
		/// </summary>
		[IgnoreAttribute]
		public override Guid Id
		{
			get { return TlaId; }
			set { TlaId = value; }
		}

		[IgnoreAttribute]
		public override Byte[] TimeStampDatas
		{
			get { return TlaTs; }
			set { TlaTs = value; }
		}

		[IgnoreAttribute]
		public override DateTime TimeStamp
		{
			get { return TlaDt; }
			set { TlaDt = value; }
		}

		[IgnoreAttribute]
		public override Guid UserStamp
		{
			get { return TlaUs; }
			set { TlaUs = value; }
		}

		[IgnoreAttribute]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.Tla; }
		}

		[IgnoreAttribute]
		public override bool ContainsHealthData { get { return false; } }


		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="Tla"/> class.</summary>
		public Tla()
			: base()
		{
			// Strings start as "" rather than null. The != checks below compare string values, so
			// a fresh instance differs from a row whose column holds null.
			Name = "";
			SvCdcVersion = "";
			ProgramVersion = "";
			SerialNumber = "";
			Manufacturer = "";
			HardwareType = "";
			// Collections start as empty sets so NavigationCollections can call ToArray on a new
			// instance.
			TlaHps = new HashSet<Selvolia.Medical.Objects.TlaHp>();
			FseDres = new HashSet<Selvolia.Medical.Objects.FseDre>();
		}

		/// <summary>
		/// Copies every column, but the child collections stay the empty sets created by this();
		/// within this class, only InitWith with navigation properties replaces them. The timestamp
		/// ends with the same contents as rhs's, and the array is shared rather than cloned.
		/// </summary>
		public Tla( Tla _rhs )
			: this()
		{
			this.TlaId = _rhs.TlaId;
			if( ( this.TlaTs == null && _rhs.TlaTs != null ) || ( this.TlaTs != null && _rhs.TlaTs == null ) )
			{
				this.TlaTs = _rhs.TlaTs;
			}
			else if( _rhs.TlaTs != null && this.TlaTs != null && !this.TlaTs.SequenceEqual( _rhs.TlaTs ) )
			{
				this.TlaTs = _rhs.TlaTs;
			}
			this.TlaUs = _rhs.TlaUs;
			this.TlaDt = _rhs.TlaDt;
			this.Name = _rhs.Name;
			this.SvCdcVersion = _rhs.SvCdcVersion;
			this.ProgramVersion = _rhs.ProgramVersion;
			this.SerialNumber = _rhs.SerialNumber;
			this.FunctionalityType = _rhs.FunctionalityType;
			this.FseHeader = _rhs.FseHeader;
			this.Manufacturer = _rhs.Manufacturer;
			this.HardwareType = _rhs.HardwareType;
			this.OsVersion = _rhs.OsVersion;
			this.DateControlRequired = _rhs.DateControlRequired;
			this.PartialInvoiceWarning = _rhs.PartialInvoiceWarning;
			this.UndecryptPrescriberSelection = _rhs.UndecryptPrescriberSelection;
			this.UnloadVitaleBeforeFseTla = _rhs.UnloadVitaleBeforeFseTla;
			this.IsDeleted = _rhs.IsDeleted;
		}

		/// <summary>
		/// Returns true when any copied column differed, ORed onto the base result. The stamp
		/// columns need _includeMedicalProperties. A timestamp change counts only with
		/// _includeTimeStampChanges, and an empty user stamp in rhs is ignored.
		/// </summary>
		protected override Boolean InitWith( Tla _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges )
		{
			var retVal = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
			if( _includeMedicalProperties )
			{
				if( this.TlaId != _rhs.TlaId )
				{
					this.TlaId = _rhs.TlaId;
					retVal = true;
				}
				if( ( this.TlaTs == null && _rhs.TlaTs != null ) || ( this.TlaTs != null && _rhs.TlaTs == null ) )
				{
					this.TlaTs = _rhs.TlaTs;
					retVal |= _includeTimeStampChanges;
				}
				else if( _rhs.TlaTs != null && this.TlaTs != null && !this.TlaTs.SequenceEqual( _rhs.TlaTs ) )
				{
					this.TlaTs = _rhs.TlaTs;
					retVal |= _includeTimeStampChanges;
				}
				if( this.TlaUs != _rhs.TlaUs && _rhs.TlaUs != Guid.Empty )
				{
					this.TlaUs = _rhs.TlaUs;
					retVal = true;
				}
				// Compares down to the second. For example, 08:15:30.100 and 08:15:30.999 are
				// treated as equal and TlaDt keeps its value.
				if( this.TlaDt.AddMilliseconds( -this.TlaDt.Millisecond ) != _rhs.TlaDt.AddMilliseconds( -_rhs.TlaDt.Millisecond ) )
				{
					this.TlaDt = _rhs.TlaDt;
					retVal = true;
				}
			}
			// The descriptive columns below are copied regardless of the flags, and each one that
			// differs sets the result to true.
			if( this.Name != _rhs.Name )
			{
				this.Name = _rhs.Name;
				retVal = true;
			}
			if( this.SvCdcVersion != _rhs.SvCdcVersion )
			{
				this.SvCdcVersion = _rhs.SvCdcVersion;
				retVal = true;
			}
			if( this.ProgramVersion != _rhs.ProgramVersion )
			{
				this.ProgramVersion = _rhs.ProgramVersion;
				retVal = true;
			}
			if( this.SerialNumber != _rhs.SerialNumber )
			{
				this.SerialNumber = _rhs.SerialNumber;
				retVal = true;
			}
			if( FunctionalityType != _rhs.FunctionalityType )
			{
				this.FunctionalityType = _rhs.FunctionalityType;
				retVal = true;
			}
			if( FseHeader != _rhs.FseHeader )
			{
				this.FseHeader = _rhs.FseHeader;
				retVal = true;
			}
			if( this.Manufacturer != _rhs.Manufacturer )
			{
				this.Manufacturer = _rhs.Manufacturer;
				retVal = true;
			}
			if( this.HardwareType != _rhs.HardwareType )
			{
				this.HardwareType = _rhs.HardwareType;
				retVal = true;
			}
			if( OsVersion != _rhs.OsVersion )
			{
				this.OsVersion = _rhs.OsVersion;
				retVal = true;
			}
			if( DateControlRequired != _rhs.DateControlRequired )
			{
				this.DateControlRequired = _rhs.DateControlRequired;
				retVal = true;
			}
			if( PartialInvoiceWarning != _rhs.PartialInvoiceWarning )
			{
				this.PartialInvoiceWarning = _rhs.PartialInvoiceWarning;
				retVal = true;
			}
			if( UndecryptPrescriberSelection != _rhs.UndecryptPrescriberSelection )
			{
				this.UndecryptPrescriberSelection = _rhs.UndecryptPrescriberSelection;
				retVal = true;
			}
			if( UnloadVitaleBeforeFseTla != _rhs.UnloadVitaleBeforeFseTla )
			{
				this.UnloadVitaleBeforeFseTla = _rhs.UnloadVitaleBeforeFseTla;
				retVal = true;
			}
			// IsDeleted is copied, merged and compared like any data column, so a deletion mark
			// travels through InitWith and Merge too.
			if( IsDeleted != _rhs.IsDeleted )
			{
				this.IsDeleted = _rhs.IsDeleted;
				retVal = true;
			}

			// Replaces both collections with rhs's instances, so afterwards the two objects share
			// the same sets. The result is true even if nothing differed.
			if( _includeNavigationProperties )
			{
				retVal = true;
				this.TlaHps = _rhs.TlaHps;
				this.FseDres = _rhs.FseDres;
			}
			return retVal;
		}

		/// <summary>
		/// Applies one three-way rule to every column: keep the edited value only when it differs
		/// from the historical one and the updated value does not; otherwise take the updated
		/// value, so incoming changes win a conflict. Example for IsDeleted: historical false,
		/// edited true, updated false gives true; historical false, edited false, updated true
		/// gives true. Stamps and collections are not set by this override.
		/// </summary>
		protected override void Merge( Tla _historycalEntity, Tla _updatedEntity, Tla _editedEntity )
		{
			base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
			if( _historycalEntity.Name != _editedEntity.Name )
			{				if( _historycalEntity.Name == _updatedEntity.Name )					this.Name = _editedEntity.Name;				else					this.Name = _updatedEntity.Name;			}			else				this.Name = _updatedEntity.Name;
			if( _historycalEntity.SvCdcVersion != _editedEntity.SvCdcVersion )
			{				if( _historycalEntity.SvCdcVersion == _updatedEntity.SvCdcVersion )					this.SvCdcVersion = _editedEntity.SvCdcVersion;				else					this.SvCdcVersion = _updatedEntity.SvCdcVersion;			}			else				this.SvCdcVersion = _updatedEntity.SvCdcVersion;
			if( _historycalEntity.ProgramVersion != _editedEntity.ProgramVersion )
			{				if( _historycalEntity.ProgramVersion == _updatedEntity.ProgramVersion )					this.ProgramVersion = _editedEntity.ProgramVersion;				else					this.ProgramVersion = _updatedEntity.ProgramVersion;			}			else				this.ProgramVersion = _updatedEntity.ProgramVersion;
			if( _historycalEntity.SerialNumber != _editedEntity.SerialNumber )
			{				if( _historycalEntity.SerialNumber == _updatedEntity.SerialNumber )					this.SerialNumber = _editedEntity.SerialNumber;				else					this.SerialNumber = _updatedEntity.SerialNumber;			}			else				this.SerialNumber = _updatedEntity.SerialNumber;
			if( _historycalEntity.FunctionalityType != _editedEntity.FunctionalityType )
			{				if( _historycalEntity.FunctionalityType == _updatedEntity.FunctionalityType )					this.FunctionalityType = _editedEntity.FunctionalityType;				else					this.FunctionalityType = _updatedEntity.FunctionalityType;			}			else				this.FunctionalityType = _updatedEntity.FunctionalityType; 
			if( _historycalEntity.FseHeader != _editedEntity.FseHeader )
			{				if( _historycalEntity.FseHeader == _updatedEntity.FseHeader )					this.FseHeader = _editedEntity.FseHeader;				else					this.FseHeader = _updatedEntity.FseHeader;			}			else				this.FseHeader = _updatedEntity.FseHeader; 
			if( _historycalEntity.Manufacturer != _editedEntity.Manufacturer )
			{				if( _historycalEntity.Manufacturer == _updatedEntity.Manufacturer )					this.Manufacturer = _editedEntity.Manufacturer;				else					this.Manufacturer = _updatedEntity.Manufacturer;			}			else				this.Manufacturer = _updatedEntity.Manufacturer;
			if( _historycalEntity.HardwareType != _editedEntity.HardwareType )
			{				if( _historycalEntity.HardwareType == _updatedEntity.HardwareType )					this.HardwareType = _editedEntity.HardwareType;				else					this.HardwareType = _updatedEntity.HardwareType;			}			else				this.HardwareType = _updatedEntity.HardwareType;
			if( _historycalEntity.OsVersion != _editedEntity.OsVersion )
			{				if( _historycalEntity.OsVersion == _updatedEntity.OsVersion )					this.OsVersion = _editedEntity.OsVersion;				else					this.OsVersion = _updatedEntity.OsVersion;			}			else				this.OsVersion = _updatedEntity.OsVersion; 
			if( _historycalEntity.DateControlRequired != _editedEntity.DateControlRequired )
			{				if( _historycalEntity.DateControlRequired == _updatedEntity.DateControlRequired )					this.DateControlRequired = _editedEntity.DateControlRequired;				else					this.DateControlRequired = _updatedEntity.DateControlRequired;			}			else				this.DateControlRequired = _updatedEntity.DateControlRequired; 
			if( _historycalEntity.PartialInvoiceWarning != _editedEntity.PartialInvoiceWarning )
			{				if( _historycalEntity.PartialInvoiceWarning == _updatedEntity.PartialInvoiceWarning )					this.PartialInvoiceWarning = _editedEntity.PartialInvoiceWarning;				else					this.PartialInvoiceWarning = _updatedEntity.PartialInvoiceWarning;			}			else				this.PartialInvoiceWarning = _updatedEntity.PartialInvoiceWarning; 
			if( _historycalEntity.UndecryptPrescriberSelection != _editedEntity.UndecryptPrescriberSelection )
			{				if( _historycalEntity.UndecryptPrescriberSelection == _updatedEntity.UndecryptPrescriberSelection )					this.UndecryptPrescriberSelection = _editedEntity.UndecryptPrescriberSelection;				else					this.UndecryptPrescriberSelection = _updatedEntity.UndecryptPrescriberSelection;			}			else				this.UndecryptPrescriberSelection = _updatedEntity.UndecryptPrescriberSelection; 
			if( _historycalEntity.UnloadVitaleBeforeFseTla != _editedEntity.UnloadVitaleBeforeFseTla )
			{				if( _historycalEntity.UnloadVitaleBeforeFseTla == _updatedEntity.UnloadVitaleBeforeFseTla )					this.UnloadVitaleBeforeFseTla = _editedEntity.UnloadVitaleBeforeFseTla;				else					this.UnloadVitaleBeforeFseTla = _updatedEntity.UnloadVitaleBeforeFseTla;			}			else				this.UnloadVitaleBeforeFseTla = _updatedEntity.UnloadVitaleBeforeFseTla; 
			if( _historycalEntity.IsDeleted != _editedEntity.IsDeleted )
			{				if( _historycalEntity.IsDeleted == _updatedEntity.IsDeleted )					this.IsDeleted = _editedEntity.IsDeleted;				else					this.IsDeleted = _updatedEntity.IsDeleted;			}			else				this.IsDeleted = _updatedEntity.IsDeleted; 
		}

		/// <summary>
		/// Compares the same columns as InitWith but never looks at the child collections. Unlike
		/// InitWith, an empty user stamp is compared as is, and times ignore whole milliseconds.
		/// </summary>
		public override Boolean IsSame( Tla _rhs, Boolean _includeMedicalProperties )
		{
			if( !base.IsSame( _rhs, _includeMedicalProperties ) ) return false;
			if( _includeMedicalProperties )
			{
				if( this.TlaId != _rhs.TlaId ) return false;
				if( ( this.TlaTs == null && _rhs.TlaTs != null ) || ( this.TlaTs != null && _rhs.TlaTs == null ) || ( this.TlaTs != null && _rhs.TlaTs != null && !this.TlaTs.SequenceEqual( _rhs.TlaTs ) ) )
					return false;
				if( this.TlaUs != _rhs.TlaUs ) return false;
				if( this.TlaDt.AddMilliseconds( -this.TlaDt.Millisecond ) != _rhs.TlaDt.AddMilliseconds( -_rhs.TlaDt.Millisecond ) ) return false;
			}
			if( this.Name != _rhs.Name ) return false;
			if( this.SvCdcVersion != _rhs.SvCdcVersion ) return false;
			if( this.ProgramVersion != _rhs.ProgramVersion ) return false;
			if( this.SerialNumber != _rhs.SerialNumber ) return false;
			if( FunctionalityType != _rhs.FunctionalityType ) return false;
			if( FseHeader != _rhs.FseHeader ) return false;
			if( this.Manufacturer != _rhs.Manufacturer ) return false;
			if( this.HardwareType != _rhs.HardwareType ) return false;
			if( OsVersion != _rhs.OsVersion ) return false;
			if( DateControlRequired != _rhs.DateControlRequired ) return false;
			if( PartialInvoiceWarning != _rhs.PartialInvoiceWarning ) return false;
			if( UndecryptPrescriberSelection != _rhs.UndecryptPrescriberSelection ) return false;
			if( UnloadVitaleBeforeFseTla != _rhs.UnloadVitaleBeforeFseTla ) return false;
			if( IsDeleted != _rhs.IsDeleted ) return false;
			return true;
		}

		#endregion

		#region Properties

		public Guid TlaId
		{ get; set; }

		public Byte[] TlaTs
		{ get; set; }

		public Guid TlaUs
		{ get; set; }

		public DateTime TlaDt
		{ get; set; }

		/// <summary>
		/// ConvertEmptyStringToNull = false asks data-annotation consumers to keep an empty string
		/// as "" instead of null, matching the constructor defaults.
		/// </summary>
		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public String Name
		{ get; set; }

		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public String SvCdcVersion
		{ get; set; }

		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public String ProgramVersion
		{ get; set; }

		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public String SerialNumber
		{ get; set; }

		public Int16 FunctionalityType
		{ get; set; }

		public Int16 FseHeader
		{ get; set; }

		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public String Manufacturer
		{ get; set; }

		[DisplayFormat( ConvertEmptyStringToNull = false )]
		public String HardwareType
		{ get; set; }

		public Int16 OsVersion
		{ get; set; }

		public Boolean DateControlRequired
		{ get; set; }

		public Boolean PartialInvoiceWarning
		{ get; set; }

		public Boolean UndecryptPrescriberSelection
		{ get; set; }

		public Boolean UnloadVitaleBeforeFseTla
		{ get; set; }

		public Boolean IsDeleted
		{ get; set; }


		#endregion

		#region Navigation properties

		/// <summary>
		/// [Ignore] keeps the child sets out of SQLite. The private setter means only this class
		/// swaps the collection objects, though callers can still add or remove items.
		/// </summary>
		[IgnoreAttribute]
		public ICollection<Selvolia.Medical.Objects.TlaHp> TlaHps
		{ get; private set; }

		[IgnoreAttribute]
		public ICollection<Selvolia.Medical.Objects.FseDre> FseDres
		{ get; private set; }


		#endregion

		#region NavigationCollections

		/// <summary>
		/// Snapshots each set with ToArray, returning TlaHps first and FseDres second. Later edits
		/// to the sets do not alter the returned arrays.
		/// </summary>
		protected override IEnumerable<IEnumerable<Selvolia.Data.Entity.IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new Selvolia.Data.Entity.IStructuredEntity[][]
				{  
				TlaHps.ToArray(),  
				FseDres.ToArray()
					};
			}
		}

		/// <summary>
		/// Empty: Tla has no single-entity reference to attach by entity or by Guid.
		/// </summary>
		protected override IEnumerable<Selvolia.Data.Entity.NavigationProperty> NavigationProperties
		{
			get
			{
				return new Selvolia.Data.Entity.NavigationProperty[]
				{
					};
			}
		}

		#endregion

	}
}
