/*
 * Maps one row of the SQLite table "TreatmentCare" to an object that the shared base class can
 * copy, compare, refresh and three-way merge. The generic base properties (Id, TimeStampDatas,
 * TimeStamp, UserStamp) read and write the TreatmentCare* columns directly, so base logic and the
 * table mapper share one storage. The copy constructor, InitWith, Merge and IsSame each walk the
 * same list of data columns in the same order. A column added under Properties must be added to
 * all four, or it will be left out of copies, refreshes, merges and equality checks. Related
 * objects reach the base class through NavigationCollections and NavigationProperties, which hand
 * it the child collection and per-relation getter/setter delegates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using SQLite;

using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	#region TreatmentCare

	/// <summary>
	/// Rows are stored under the table name given here, and only properties without [Ignore] become
	/// columns.
	/// </summary>
	[TableAttribute( "TreatmentCare" )]
	public class TreatmentCare : EvbeTecMobileObject<TreatmentCare>
	{
		#region Base Class Properties

		/// <summary>
		/// [Ignore] keeps this alias out of the table mapping, so the value is stored once, under
		/// TreatmentCareId. The same holds for the other base-class aliases below.
		/// </summary>
		[Ignore]
		public override Guid Id 
		{
			get { return TreatmentCareId; }
			set { TreatmentCareId = value; }
		}

		[Ignore]
		public override byte[] TimeStampDatas
		{
			get { return TreatmentCareTs; }
			set { TreatmentCareTs = value; }
		}

		[Ignore]
		public override DateTime TimeStamp
		{
			get { return TreatmentCareDt; }
			set { TreatmentCareDt = value; }
		}

		[Ignore]
		public override Guid UserStamp
		{
			get { return TreatmentCareUs; }
			set { TreatmentCareUs = value; }
		}

		#region Medical type identifyer

		/// <summary>
		/// This is a fixed tag the base class can use to tell entity kinds apart; it has no setter
		/// and no backing column.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.TreatmentCare; }
		}

		/// <summary>
		/// Always true for this entity, and it is not stored.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData
		{
			get { return true; }
		}

		#endregion

		#endregion

		#region Constructors

		/// <summary>
		/// The four code strings start as "" rather than null, and the navigation set starts empty.
		/// A fresh object therefore compares equal, with the string != checks in InitWith, Merge
		/// and IsSame, to one loaded with empty codes.
		/// </summary>
		public TreatmentCare()
		{
			#region Properties default initialisation

			#region Default initialized string members

			// Together with ConvertEmptyStringToNull = false on the properties, this keeps "no
			// code" as "" instead of null.
			AllowanceCode = "";

			IncreaseCode = "";

			IfdCode = "";

			CostQualifier = "";

			#endregion

			// This is the only place the collection is created, since its setter is private. Apart
			// from this, InitWith is the only code that replaces it.
			RdvTreatmentCares = new HashSet<RdvTreatmentCare>();

			#endregion
		}

		/// <summary>
		/// Copies every stored column of _rhs but no navigation object, so Treatment,
		/// TreatmentCareAgreement and Ngap stay null and RdvTreatmentCares stays the empty set from
		/// this(). The base-class state of _rhs is not copied here beyond the aliased columns.
		/// </summary>
		public TreatmentCare( TreatmentCare _rhs ): this()
		{
			// The copy keeps the same identity, so it refers to the same row as _rhs.
			TreatmentCareId = _rhs.TreatmentCareId;

			// After this() the local timestamp is null, so in practice the first branch runs
			// whenever _rhs has one. The array reference is assigned, not cloned, so both objects
			// share the same byte array.
			if( ( TreatmentCareTs == null && _rhs.TreatmentCareTs != null ) || ( TreatmentCareTs != null && _rhs.TreatmentCareTs == null ) )
			{ TreatmentCareTs = _rhs.TreatmentCareTs; }
			else if( _rhs.TreatmentCareTs != null && TreatmentCareTs != null
				&& !TreatmentCareTs.SequenceEqual( _rhs.TreatmentCareTs ) )
			{ TreatmentCareTs = _rhs.TreatmentCareTs; }

			// The user stamp and date are copied as is, including an empty Guid and milliseconds.
			// InitWith handles both differently.
			TreatmentCareUs = _rhs.TreatmentCareUs;
			TreatmentCareDt = _rhs.TreatmentCareDt;

			// This is the start of the data columns. From here the order matches InitWith, Merge
			// and IsSame.
			TreatmentId = _rhs.TreatmentId;
			NgapId = _rhs.NgapId;
			LineNumber = _rhs.LineNumber;
			Hour = _rhs.Hour;
			AllowanceCode = _rhs.AllowanceCode;
			AllowanceForcing = _rhs.AllowanceForcing;
			Counting = _rhs.Counting;
			Quantity = _rhs.Quantity;
			Coefficient = _rhs.Coefficient;
			CoefficientForcing = _rhs.CoefficientForcing;
			AutomaticInvoicingRatio = _rhs.AutomaticInvoicingRatio;
			InvoicingRatio = _rhs.InvoicingRatio;
			IncreaseCode = _rhs.IncreaseCode;
			IfdCode = _rhs.IfdCode;
			IfdCodeForcing = _rhs.IfdCodeForcing;
			AldRelated = _rhs.AldRelated;
			AldQuestionAsked = _rhs.AldQuestionAsked;
			AgreementRequired = _rhs.AgreementRequired;
			CostQualifier = _rhs.CostQualifier;
			ExcessAmount = _rhs.ExcessAmount;
			ExtraVisitCount = _rhs.ExtraVisitCount;
			TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;
			CareDuration = _rhs.CareDuration;
			BsiDistribution = _rhs.BsiDistribution;
		}

		#endregion

		#region InitWith Methods

		/// <summary>
		/// Copies values from _rhs onto this object and reports whether anything changed. The base
		/// class runs first and its result seeds isChanged. Identity and stamp columns are only
		/// touched when _includeMedicalProperties is set. Data columns are always compared one by
		/// one and copied only when they differ. Navigation references are copied, and flagged as a
		/// change, only on request.
		/// </summary>
		protected override bool InitWith( TreatmentCare _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
		{
			// The base call must come first. Its result is then OR-ed with the per-field results
			// below, so a base-level change is never lost.
			bool isChanged = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );

			// When this flag is off, the row keeps its own id, timestamp, user stamp and date, and
			// only data columns are refreshed.
			if( _includeMedicalProperties )
			{
				if( TreatmentCareId != _rhs.TreatmentCareId )
				{
					TreatmentCareId = _rhs.TreatmentCareId;
					isChanged = true;
				}

				// The timestamp is copied on any null mismatch or byte difference. It counts as a
				// change only when _includeTimeStampChanges is true, so a difference in the
				// timestamp alone can return false while the bytes have still been replaced.
				if( ( TreatmentCareTs == null && _rhs.TreatmentCareTs != null ) || ( TreatmentCareTs != null && _rhs.TreatmentCareTs == null ) )
				{ TreatmentCareTs = _rhs.TreatmentCareTs; isChanged |= _includeTimeStampChanges; }
				else if( TreatmentCareTs != null && _rhs.TreatmentCareTs != null
					&& !TreatmentCareTs.SequenceEqual( _rhs.TreatmentCareTs ) )
				{ TreatmentCareTs = _rhs.TreatmentCareTs; isChanged |= _includeTimeStampChanges; }

				// An empty user stamp on _rhs never overwrites the local one. For example, local =
				// A and rhs = Guid.Empty leaves A and does not set isChanged.
				if( TreatmentCareUs != _rhs.TreatmentCareUs && _rhs.TreatmentCareUs != Guid.Empty )
				{
					TreatmentCareUs = _rhs.TreatmentCareUs;
					isChanged = true;
				}

				// Both dates have their whole milliseconds removed before comparing. For example,
				// 10:00:00.400 and 10:00:00.900 both become 10:00:00.000, so nothing is copied.
				// Only whole milliseconds are dropped, so ticks below a millisecond still take
				// part in the comparison.
				if( TreatmentCareDt.AddMilliseconds( -TreatmentCareDt.Millisecond ) != _rhs.TreatmentCareDt.AddMilliseconds( -_rhs.TreatmentCareDt.Millisecond ) )
				{
					TreatmentCareDt = _rhs.TreatmentCareDt;
					isChanged = true;
				}
			}

			// Each data column follows the same compare-then-copy pattern. Strings use ordinal ==
			// on string, so "" and null count as different.
			if( TreatmentId != _rhs.TreatmentId )
			{
				TreatmentId = _rhs.TreatmentId;
				isChanged = true;
			}
			if( NgapId != _rhs.NgapId )
			{
				NgapId = _rhs.NgapId;
				isChanged = true;
			}
			if( LineNumber != _rhs.LineNumber )
			{
				LineNumber = _rhs.LineNumber;
				isChanged = true;
			}
			if( Hour != _rhs.Hour )
			{
				Hour = _rhs.Hour;
				isChanged = true;
			}
			if( AllowanceCode != _rhs.AllowanceCode )
			{
				AllowanceCode = _rhs.AllowanceCode;
				isChanged = true;
			}
			if( AllowanceForcing != _rhs.AllowanceForcing )
			{
				AllowanceForcing = _rhs.AllowanceForcing;
				isChanged = true;
			}
			if( Counting != _rhs.Counting )
			{
				Counting = _rhs.Counting;
				isChanged = true;
			}
			if( Quantity != _rhs.Quantity )
			{
				Quantity = _rhs.Quantity;
				isChanged = true;
			}
			if( Coefficient != _rhs.Coefficient )
			{
				Coefficient = _rhs.Coefficient;
				isChanged = true;
			}
			if( CoefficientForcing != _rhs.CoefficientForcing )
			{
				CoefficientForcing = _rhs.CoefficientForcing;
				isChanged = true;
			}
			if( AutomaticInvoicingRatio != _rhs.AutomaticInvoicingRatio )
			{
				AutomaticInvoicingRatio = _rhs.AutomaticInvoicingRatio;
				isChanged = true;
			}
			if( InvoicingRatio != _rhs.InvoicingRatio )
			{
				InvoicingRatio = _rhs.InvoicingRatio;
				isChanged = true;
			}
			if( IncreaseCode != _rhs.IncreaseCode )
			{
				IncreaseCode = _rhs.IncreaseCode;
				isChanged = true;
			}
			if( IfdCode != _rhs.IfdCode )
			{
				IfdCode = _rhs.IfdCode;
				isChanged = true;
			}
			if( IfdCodeForcing != _rhs.IfdCodeForcing )
			{
				IfdCodeForcing = _rhs.IfdCodeForcing;
				isChanged = true;
			}
			if( AldRelated != _rhs.AldRelated )
			{
				AldRelated = _rhs.AldRelated;
				isChanged = true;
			}
			if( AldQuestionAsked != _rhs.AldQuestionAsked )
			{
				AldQuestionAsked = _rhs.AldQuestionAsked;
				isChanged = true;
			}
			if( AgreementRequired != _rhs.AgreementRequired )
			{
				AgreementRequired = _rhs.AgreementRequired;
				isChanged = true;
			}
			if( CostQualifier != _rhs.CostQualifier )
			{
				CostQualifier = _rhs.CostQualifier;
				isChanged = true;
			}
			if( ExcessAmount != _rhs.ExcessAmount )
			{
				ExcessAmount = _rhs.ExcessAmount;
				isChanged = true;
			}
			if( ExtraVisitCount != _rhs.ExtraVisitCount )
			{
				ExtraVisitCount = _rhs.ExtraVisitCount;
				isChanged = true;
			}
			if( TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId )
			{
				TreatmentCareAgreementId = _rhs.TreatmentCareAgreementId;
				isChanged = true;
			}
			if( CareDuration != _rhs.CareDuration )
			{
				CareDuration = _rhs.CareDuration;
				isChanged = true;
			}
			if( BsiDistribution != _rhs.BsiDistribution )
			{
				BsiDistribution = _rhs.BsiDistribution;
				isChanged = true;
			}

			// Navigation members are not compared. Asking for them always marks the object as
			// changed, even when the references are identical.
			if( _includeNavigationProperties )
			{
				isChanged = true;
				// The collection instance of _rhs is shared, not copied, so later adds on either
				// object show up on both.
				RdvTreatmentCares = _rhs.RdvTreatmentCares;
				TreatmentCareAgreement = _rhs.TreatmentCareAgreement;
				Treatment = _rhs.Treatment;
			}

			// True if the base class or any compared field reported a difference.
			return isChanged;
		}

		#region Merge Methods

		/// <summary>
		/// Three-way merge per column. If the local edit left a column equal to the historical
		/// value, the updated value wins. If the local edit changed it and the updated side did
		/// not, the edit is kept. If both sides changed it, the updated value wins. For example,
		/// with Quantity historical 1 and edited 2, updated 1 gives 2, while updated 3 gives 3.
		/// Identity and stamp columns are left to the base call.
		/// </summary>
		protected override void Merge( TreatmentCare _historycalEntity, TreatmentCare _updatedEntity, TreatmentCare _editedEntity )
		{
			// The base class merges its own state first. The column rules below then overwrite
			// this object's data fields, whatever they held before.
			base.Merge( _historycalEntity, _updatedEntity, _editedEntity );

			#region medical members

			// Each block repeats the same decision table for one column. In both fall-through
			// cases the updated side is taken, so edited values survive only when the updated side
			// still holds the historical value.
			if( _historycalEntity.TreatmentId != _editedEntity.TreatmentId )
			{
				if( _historycalEntity.TreatmentId == _updatedEntity.TreatmentId )
				{ TreatmentId = _editedEntity.TreatmentId; }
				else
				{ TreatmentId = _updatedEntity.TreatmentId; }
			}
			else
			{ TreatmentId = _updatedEntity.TreatmentId; }

			if( _historycalEntity.NgapId != _editedEntity.NgapId )
			{
				if( _historycalEntity.NgapId == _updatedEntity.NgapId )
				{ NgapId = _editedEntity.NgapId; }
				else
				{ NgapId = _updatedEntity.NgapId; }
			}
			else
			{ NgapId = _updatedEntity.NgapId; }

			if( _historycalEntity.LineNumber != _editedEntity.LineNumber )
			{
				if( _historycalEntity.LineNumber == _updatedEntity.LineNumber )
				{ LineNumber = _editedEntity.LineNumber; }
				else
				{ LineNumber = _updatedEntity.LineNumber; }
			}
			else
			{ LineNumber = _updatedEntity.LineNumber; }

			if( _historycalEntity.Hour != _editedEntity.Hour )
			{
				if( _historycalEntity.Hour == _updatedEntity.Hour )
				{ Hour = _editedEntity.Hour; }
				else
				{ Hour = _updatedEntity.Hour; }
			}
			else
			{ Hour = _updatedEntity.Hour; }

			if( _historycalEntity.AllowanceCode != _editedEntity.AllowanceCode )
			{
				if( _historycalEntity.AllowanceCode == _updatedEntity.AllowanceCode )
				{ AllowanceCode = _editedEntity.AllowanceCode; }
				else
				{ AllowanceCode = _updatedEntity.AllowanceCode; }
			}
			else
			{ AllowanceCode = _updatedEntity.AllowanceCode; }

			if( _historycalEntity.AllowanceForcing != _editedEntity.AllowanceForcing )
			{
				if( _historycalEntity.AllowanceForcing == _updatedEntity.AllowanceForcing )
				{ AllowanceForcing = _editedEntity.AllowanceForcing; }
				else
				{ AllowanceForcing = _updatedEntity.AllowanceForcing; }
			}
			else
			{ AllowanceForcing = _updatedEntity.AllowanceForcing; }

			if( _historycalEntity.Counting != _editedEntity.Counting )
			{
				if( _historycalEntity.Counting == _updatedEntity.Counting )
				{ Counting = _editedEntity.Counting; }
				else
				{ Counting = _updatedEntity.Counting; }
			}
			else
			{ Counting = _updatedEntity.Counting; }

			if( _historycalEntity.Quantity != _editedEntity.Quantity )
			{
				if( _historycalEntity.Quantity == _updatedEntity.Quantity )
				{ Quantity = _editedEntity.Quantity; }
				else
				{ Quantity = _updatedEntity.Quantity; }
			}
			else
			{ Quantity = _updatedEntity.Quantity; }

			if( _historycalEntity.Coefficient != _editedEntity.Coefficient )
			{
				if( _historycalEntity.Coefficient == _updatedEntity.Coefficient )
				{ Coefficient = _editedEntity.Coefficient; }
				else
				{ Coefficient = _updatedEntity.Coefficient; }
			}
			else
			{ Coefficient = _updatedEntity.Coefficient; }

			if( _historycalEntity.CoefficientForcing != _editedEntity.CoefficientForcing )
			{
				if( _historycalEntity.CoefficientForcing == _updatedEntity.CoefficientForcing )
				{ CoefficientForcing = _editedEntity.CoefficientForcing; }
				else
				{ CoefficientForcing = _updatedEntity.CoefficientForcing; }
			}
			else
			{ CoefficientForcing = _updatedEntity.CoefficientForcing; }

			if( _historycalEntity.AutomaticInvoicingRatio != _editedEntity.AutomaticInvoicingRatio )
			{
				if( _historycalEntity.AutomaticInvoicingRatio == _updatedEntity.AutomaticInvoicingRatio )
				{ AutomaticInvoicingRatio = _editedEntity.AutomaticInvoicingRatio; }
				else
				{ AutomaticInvoicingRatio = _updatedEntity.AutomaticInvoicingRatio; }
			}
			else
			{ AutomaticInvoicingRatio = _updatedEntity.AutomaticInvoicingRatio; }

			if( _historycalEntity.InvoicingRatio != _editedEntity.InvoicingRatio )
			{
				if( _historycalEntity.InvoicingRatio == _updatedEntity.InvoicingRatio )
				{ InvoicingRatio = _editedEntity.InvoicingRatio; }
				else
				{ InvoicingRatio = _updatedEntity.InvoicingRatio; }
			}
			else
			{ InvoicingRatio = _updatedEntity.InvoicingRatio; }

			if( _historycalEntity.IncreaseCode != _editedEntity.IncreaseCode )
			{
				if( _historycalEntity.IncreaseCode == _updatedEntity.IncreaseCode )
				{ IncreaseCode = _editedEntity.IncreaseCode; }
				else
				{ IncreaseCode = _updatedEntity.IncreaseCode; }
			}
			else
			{ IncreaseCode = _updatedEntity.IncreaseCode; }

			if( _historycalEntity.IfdCode != _editedEntity.IfdCode )
			{
				if( _historycalEntity.IfdCode == _updatedEntity.IfdCode )
				{ IfdCode = _editedEntity.IfdCode; }
				else
				{ IfdCode = _updatedEntity.IfdCode; }
			}
			else
			{ IfdCode = _updatedEntity.IfdCode; }

			if( _historycalEntity.IfdCodeForcing != _editedEntity.IfdCodeForcing )
			{
				if( _historycalEntity.IfdCodeForcing == _updatedEntity.IfdCodeForcing )
				{ IfdCodeForcing = _editedEntity.IfdCodeForcing; }
				else
				{ IfdCodeForcing = _updatedEntity.IfdCodeForcing; }
			}
			else
			{ IfdCodeForcing = _updatedEntity.IfdCodeForcing; }

			if( _historycalEntity.AldRelated != _editedEntity.AldRelated )
			{
				if( _historycalEntity.AldRelated == _updatedEntity.AldRelated )
				{ AldRelated = _editedEntity.AldRelated; }
				else
				{ AldRelated = _updatedEntity.AldRelated; }
			}
			else
			{ AldRelated = _updatedEntity.AldRelated; }

			if( _historycalEntity.AldQuestionAsked != _editedEntity.AldQuestionAsked )
			{
				if( _historycalEntity.AldQuestionAsked == _updatedEntity.AldQuestionAsked )
				{ AldQuestionAsked = _editedEntity.AldQuestionAsked; }
				else
				{ AldQuestionAsked = _updatedEntity.AldQuestionAsked; }
			}
			else
			{ AldQuestionAsked = _updatedEntity.AldQuestionAsked; }

			if( _historycalEntity.AgreementRequired != _editedEntity.AgreementRequired )
			{
				if( _historycalEntity.AgreementRequired == _updatedEntity.AgreementRequired )
				{ AgreementRequired = _editedEntity.AgreementRequired; }
				else
				{ AgreementRequired = _updatedEntity.AgreementRequired; }
			}
			else
			{ AgreementRequired = _updatedEntity.AgreementRequired; }

			if( _historycalEntity.CostQualifier != _editedEntity.CostQualifier )
			{
				if( _historycalEntity.CostQualifier == _updatedEntity.CostQualifier )
				{ CostQualifier = _editedEntity.CostQualifier; }
				else
				{ CostQualifier = _updatedEntity.CostQualifier; }
			}
			else
			{ CostQualifier = _updatedEntity.CostQualifier; }

			if( _historycalEntity.ExcessAmount != _editedEntity.ExcessAmount )
			{
				if( _historycalEntity.ExcessAmount == _updatedEntity.ExcessAmount )
				{ ExcessAmount = _editedEntity.ExcessAmount; }
				else
				{ ExcessAmount = _updatedEntity.ExcessAmount; }
			}
			else
			{ ExcessAmount = _updatedEntity.ExcessAmount; }

			if( _historycalEntity.ExtraVisitCount != _editedEntity.ExtraVisitCount )
			{
				if( _historycalEntity.ExtraVisitCount == _updatedEntity.ExtraVisitCount )
				{ ExtraVisitCount = _editedEntity.ExtraVisitCount; }
				else
				{ ExtraVisitCount = _updatedEntity.ExtraVisitCount; }
			}
			else
			{ ExtraVisitCount = _updatedEntity.ExtraVisitCount; }

			if( _historycalEntity.TreatmentCareAgreementId != _editedEntity.TreatmentCareAgreementId )
			{
				if( _historycalEntity.TreatmentCareAgreementId == _updatedEntity.TreatmentCareAgreementId )
				{ TreatmentCareAgreementId = _editedEntity.TreatmentCareAgreementId; }
				else
				{ TreatmentCareAgreementId = _updatedEntity.TreatmentCareAgreementId; }
			}
			else
			{ TreatmentCareAgreementId = _updatedEntity.TreatmentCareAgreementId; }

			if( _historycalEntity.CareDuration != _editedEntity.CareDuration )
			{
				if( _historycalEntity.CareDuration == _updatedEntity.CareDuration )
				{ CareDuration = _editedEntity.CareDuration; }
				else
				{ CareDuration = _updatedEntity.CareDuration; }
			}
			else
			{ CareDuration = _updatedEntity.CareDuration; }

			if( _historycalEntity.BsiDistribution != _editedEntity.BsiDistribution )
			{
				if( _historycalEntity.BsiDistribution == _updatedEntity.BsiDistribution )
				{ BsiDistribution = _editedEntity.BsiDistribution; }
				else
				{ BsiDistribution = _updatedEntity.BsiDistribution; }
			}
			else
			{ BsiDistribution = _updatedEntity.BsiDistribution; }

			#endregion
		}

		#endregion

		#endregion

		#region IsSame Method

		/// <summary>
		/// Returns false at the first differing field. The base comparison runs first and
		/// short-circuits everything. Identity and stamps are checked only with
		/// _includeMedicalProperties. Navigation objects and the child collection are never
		/// compared.
		/// </summary>
		public override bool IsSame( TreatmentCare _rhs, bool _includeMedicalProperties )
		{
			// If the base comparison fails, none of this class's fields are examined.
			if( !base.IsSame( _rhs, _includeMedicalProperties ) )
			{ return false; }
			else
			{
				if( _includeMedicalProperties )
				{
					// The timestamp must match on both nullness and byte content. Two null arrays
					// count as equal, and so do two distinct arrays with the same bytes.
					if( TreatmentCareId != _rhs.TreatmentCareId ) return false;
					if( ( TreatmentCareTs == null && _rhs.TreatmentCareTs != null ) || ( TreatmentCareTs != null && _rhs.TreatmentCareTs == null ) )
					{ return false; }
					else if( TreatmentCareTs != null && _rhs.TreatmentCareTs != null
						&& !TreatmentCareTs.SequenceEqual( _rhs.TreatmentCareTs ) ) return false;
					// Unlike InitWith, an empty user stamp on either side is not skipped, so
					// Guid.Empty versus a set stamp makes the objects differ.
					if( TreatmentCareUs != _rhs.TreatmentCareUs ) return false;
					// Whole milliseconds are ignored here in the same way as in InitWith, so a row
					// that passed through a store keeping only whole seconds still compares equal.
					if( TreatmentCareDt.AddMilliseconds( -TreatmentCareDt.Millisecond ) != _rhs.TreatmentCareDt.AddMilliseconds( -_rhs.TreatmentCareDt.Millisecond ) ) return false;
				}
				// The data columns are always compared, whatever _includeMedicalProperties is. The
				// order matches InitWith and Merge.
				if( TreatmentId != _rhs.TreatmentId ) return false;
				if( NgapId != _rhs.NgapId ) return false;
				if( LineNumber != _rhs.LineNumber ) return false;
				if( Hour != _rhs.Hour ) return false;
				if( AllowanceCode != _rhs.AllowanceCode ) return false;
				if( AllowanceForcing != _rhs.AllowanceForcing ) return false;
				if( Counting != _rhs.Counting ) return false;
				if( Quantity != _rhs.Quantity ) return false;
				if( Coefficient != _rhs.Coefficient ) return false;
				if( CoefficientForcing != _rhs.CoefficientForcing ) return false;
				if( AutomaticInvoicingRatio != _rhs.AutomaticInvoicingRatio ) return false;
				if( InvoicingRatio != _rhs.InvoicingRatio ) return false;
				if( IncreaseCode != _rhs.IncreaseCode ) return false;
				if( IfdCode != _rhs.IfdCode ) return false;
				if( IfdCodeForcing != _rhs.IfdCodeForcing ) return false;
				if( AldRelated != _rhs.AldRelated ) return false;
				if( AldQuestionAsked != _rhs.AldQuestionAsked ) return false;
				if( AgreementRequired != _rhs.AgreementRequired ) return false;
				if( CostQualifier != _rhs.CostQualifier ) return false;
				if( ExcessAmount != _rhs.ExcessAmount ) return false;
				if( ExtraVisitCount != _rhs.ExtraVisitCount ) return false;
				if( TreatmentCareAgreementId != _rhs.TreatmentCareAgreementId ) return false;
				if( CareDuration != _rhs.CareDuration ) return false;
				if( BsiDistribution != _rhs.BsiDistribution ) return false;

				return true;
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// This is the stored row identity. Id reads and writes this value, so setting either one
		/// changes both.
		/// </summary>
		public Guid TreatmentCareId { get; set; }

		/// <summary>
		/// The row-version bytes are compared by content, not by reference, in InitWith and IsSame.
		/// </summary>
		public byte[] TreatmentCareTs { get; set; }

		public Guid TreatmentCareUs { get; set; }

		/// <summary>
		/// The date is written as is, but it is compared with whole milliseconds removed.
		/// </summary>
		public DateTime TreatmentCareDt { get; set; }

		public Guid TreatmentId { get; set; }

		/// <summary>
		/// Nullable, so a row may have no linked act. The Ngap object below is not wired into
		/// NavigationProperties, InitWith or the copy constructor.
		/// </summary>
		public Guid? NgapId { get; set; }

		public Int16 LineNumber { get; set; }

		/// <summary>
		/// This is a time-of-day or duration value, stored as a TimeSpan.
		/// </summary>
		public TimeSpan Hour { get; set; }

		/// <summary>
		/// Asks data annotation consumers to keep "" as "" rather than turning it into null,
		/// matching the constructor default.
		/// </summary>
		[DisplayFormatAttribute( ConvertEmptyStringToNull = false )]
		public String AllowanceCode { get; set; }

		public Boolean AllowanceForcing { get; set; }

		public Int16 Counting { get; set; }

		public Int16 Quantity { get; set; }

		public Decimal Coefficient { get; set; }

		public Boolean CoefficientForcing { get; set; }

		public Boolean AutomaticInvoicingRatio { get; set; }

		public Int16 InvoicingRatio { get; set; }

		[DisplayFormatAttribute( ConvertEmptyStringToNull = false )]
		public String IncreaseCode { get; set; }

		[DisplayFormatAttribute( ConvertEmptyStringToNull = false )]
		public String IfdCode { get; set; }

		public Boolean IfdCodeForcing { get; set; }

		public Boolean AldRelated { get; set; }

		public Boolean AldQuestionAsked { get; set; }

		public Boolean AgreementRequired { get; set; }

		[DisplayFormatAttribute( ConvertEmptyStringToNull = false )]
		public String CostQualifier { get; set; }

		public Decimal ExcessAmount { get; set; }

		public Int16 ExtraVisitCount { get; set; }

		public Guid? TreatmentCareAgreementId { get; set; }

		/// <summary>
		/// A single byte, so valid values run from 0 to 255.
		/// </summary>
		public Byte CareDuration { get; set; }

		/// <summary>
		/// Nullable. In the merge, null versus a value counts as a difference like any other.
		/// </summary>
		public int? BsiDistribution { get; set; }

		/// <summary>
		/// [Ignore] keeps related rows out of this table. The private setter means only the
		/// constructor and InitWith replace the instance, while callers may still add or remove
		/// items.
		/// </summary>
		[Ignore]
		public ICollection<RdvTreatmentCare> RdvTreatmentCares { get; private set; }

		[Ignore]
		public TreatmentCareAgreement TreatmentCareAgreement { get; set; }

		/// <summary>
		/// The owning treatment object is loaded and linked outside this class. TreatmentId holds
		/// the stored key.
		/// </summary>
		[Ignore]
		public Treatment Treatment { get; set; }

		#region Navigation Members

		/// <summary>
		/// Gives the base class every child collection, here only RdvTreatmentCares. A new
		/// one-element array is built on each read.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				// The typed local variable lets the covariant conversion to
				// IEnumerable<IStructuredEntity> happen. RdvTreatmentCare must be a reference type
				// implementing IStructuredEntity for this to compile.
				IEnumerable<RdvTreatmentCare> rdvTreatmentCares = RdvTreatmentCares;

				// If RdvTreatmentCares is null, the array holds a null entry rather than being
				// empty.
				IEnumerable<IEnumerable<IStructuredEntity>> collectionsList = new IEnumerable<IStructuredEntity>[] { rdvTreatmentCares };

				return collectionsList;
			}
		}

		/// <summary>
		/// Each entry pairs three delegates for one relation: set the related object, read it, and
		/// set its foreign key. A caller can then attach a loaded object and its key without
		/// knowing the property names. A new array is built on each read.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// The object setters use hard casts, so passing an entity of another type throws
				// InvalidCastException. The key setters assign the Guid to
				// TreatmentCareAgreementId (nullable) and TreatmentId.
				NavigationProperty[] navigationProperties =
				{
					new NavigationProperty( delegate( IStructuredEntity e ){ TreatmentCareAgreement = ( TreatmentCareAgreement )e; },
					delegate(){ return TreatmentCareAgreement; },
					delegate( Guid id ){ TreatmentCareAgreementId = id; } ),

					new NavigationProperty( delegate( IStructuredEntity e ){ Treatment = ( Treatment )e; },
					delegate(){ return Treatment; },
					delegate( Guid id ){ TreatmentId = id; } )
				};

				return navigationProperties;
			}
		}

		/// <summary>
		/// The corresponding ngap act via its nomenclature version and section identifier.
		/// </summary>
		[Ignore]
		public Ngap Ngap { get; set; }

		#endregion

		#endregion
	}

	#endregion
}
