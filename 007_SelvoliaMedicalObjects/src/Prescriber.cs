/*
 * Holds one prescriber record for a SQLite table and keeps it in step with other copies of the
 * same record. Its own Prescriber-prefixed columns back the generic stamp properties of the base
 * class. The copy constructor, InitWith, Merge and IsSame all walk the same list of stored fields:
 * InitWith copies values from another instance and reports whether anything changed, Merge does a
 * three-way merge, and IsSame compares. InitWith, Merge and IsSame each call the base version
 * first. Related invoices, patients, prescriptions, Dsi entries, accountancy writings and the
 * locality reach the base class through NavigationCollections and NavigationProperties. A new
 * stored field must be added to all four routines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using SQLite;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Maps rows of the SQLite table "Prescriber". Members marked [Ignore] get no column, so only
	/// the Prescriber-prefixed stamp columns and the plain fields below are stored.
	/// </summary>
	[Table("Prescriber")]
	public class Prescriber : EvbeTecMobileWithLocality<Prescriber>
	{
		#region IEntityStamp<Guid> implementation

		/// <summary>
		/// Id is another name for PrescriberId, so setting Id changes PrescriberId. [Ignore] stops
		/// the same value from being written as a second column.
		/// </summary>
		[Ignore]
		public override Guid Id { get { return PrescriberId; } set { PrescriberId = value; } }

		#endregion

		#region IEntityStamp<byte[]> implementation

		/// <summary>
		/// Forwards to PrescriberTs and hands back the stored array itself, not a copy.
		/// </summary>
		[Ignore]
		public override byte[] TimeStampDatas { get { return PrescriberTs; } set { PrescriberTs = value; } }

		#endregion

		#region IEntityStamp<DateTime> implementation

		/// <summary>
		/// TimeStamp forwards to PrescriberDt, and UserStamp below forwards to PrescriberUs, in the
		/// same way.
		/// </summary>
		[Ignore]
		public override DateTime TimeStamp { get { return PrescriberDt; } set { PrescriberDt = value; } }

		#endregion

		#region IEntityStamp<Guid> implementation

		[Ignore]
		public override Guid UserStamp { get { return PrescriberUs; } set { PrescriberUs = value; } }

		#endregion

		#region EvbeTecMobileWithLocality<Prescriber> implementation

		/// <summary>
		/// Has no setter, so every instance reports eMedicalType.Prescriber.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.Prescriber; } }

		/// <summary>
		/// Returns false for every Prescriber, whatever its field values.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData { get { return false; } }

		#endregion

		#region Public Properties

		/// <summary>
		/// Joins the last name and then the first name with a single space between them, each
		/// passed through Proper first.
		/// </summary>
		public string	FullName				{ get { return string.Format("{0} {1}", LastName.Proper(), FirstName.Proper()); } }
		/// <summary>
		/// Uses the same parts as FullName in the opposite order, first name then last name.
		/// </summary>
		public string	FullNameWithFirstNameFirst	{ get { return string.Format("{0} {1}", FirstName.Proper(), LastName.Proper()); } }

		#endregion

		/// <summary>
		/// Starts the five listed strings as "" and every navigation collection as an empty
		/// HashSet, so callers can add to the collections at once. The other string fields, such as
		/// Address1, OfficeName and the phone numbers, are not set here.
		/// </summary>
		public Prescriber()
		{
			FirstName					= "";
			LastName					= "";
			Email						= "";
			InvoicingNumber				= "";
			RppsNumber					= "";

			Invoices					= new HashSet<Invoice>();
			Patients					= new HashSet<Patient>();
			Prescriptions				= new HashSet<Prescription>();
			Dsis						= new HashSet<Dsi>();
			AccountancyWritings			= new HashSet<AccountancyWriting>();
		}

		/// <summary>
		/// Chains to this() first, so the five collections are new empty sets and are not taken
		/// from _rhs, and Locality is not copied. Only the stored fields below come over.
		/// </summary>
		public Prescriber(Prescriber _rhs) : this()
		{
			PrescriberId				= _rhs.PrescriberId;
            // Copies the timestamp when exactly one side is null, or when both are non-null with
            // different bytes. If both are null or byte-equal, this instance keeps its own array.
            // A copy takes _rhs's array reference, so both instances then share one array.
            if ((PrescriberTs == null && _rhs.PrescriberTs != null) || (PrescriberTs != null && _rhs.PrescriberTs == null))
            {
                PrescriberTs = _rhs.PrescriberTs;
            }
            else if ((_rhs.PrescriberTs != null) && (PrescriberTs != null) && !_rhs.PrescriberTs.SequenceEqual(PrescriberTs))
			{
				PrescriberTs			= _rhs.PrescriberTs;
			}

			// The other stored fields are assigned directly, nulls included, so a null in _rhs
			// replaces the "" that this() set.
			PrescriberUs				= _rhs.PrescriberUs;
			PrescriberDt				= _rhs.PrescriberDt;
			FirstName					= _rhs.FirstName;
			LastName					= _rhs.LastName;
			Address1					= _rhs.Address1;
			Address2					= _rhs.Address2;
			LocalityId					= _rhs.LocalityId;
			OfficeName					= _rhs.OfficeName;
			PhoneNumber					= _rhs.PhoneNumber;
			FaxNumber					= _rhs.FaxNumber;
			CellNumber					= _rhs.CellNumber;
			Email						= _rhs.Email;
			PersonalNumber				= _rhs.PersonalNumber;
			SpecialityCode				= _rhs.SpecialityCode;
			PracticeMode				= _rhs.PracticeMode;
			InvoicingNumber				= _rhs.InvoicingNumber;
			RppsNumber					= _rhs.RppsNumber;
			StructureNumber				= _rhs.StructureNumber;
			IsHadSsiad					= _rhs.IsHadSsiad;
			HadInvoicingMode			= _rhs.HadInvoicingMode;
			HadInvoicingFullCount		= _rhs.HadInvoicingFullCount;
			HadInvoicingHalfCount		= _rhs.HadInvoicingHalfCount;
			IsInactive					= _rhs.IsInactive;
			Account						= _rhs.Account;
		}

		/// <summary>
		/// Copies values from _rhs into this instance field by field and returns true if any copy
		/// counted as a change. The result of base.InitWith seeds hasChanged, so a change found by
		/// the base class is kept even when none is found here.
		/// </summary>
		protected override bool InitWith(Prescriber _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool	hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			// Identity and stamp columns are touched only when medical properties are requested;
			// otherwise they keep their current values.
			if (_includeMedicalProperties)
			{
				if (PrescriberId != _rhs.PrescriberId)
				{
					PrescriberId		= _rhs.PrescriberId;
					hasChanged				= true;
				}

                // A differing timestamp (null against non-null, or different bytes) is always
                // copied, but it counts as a change only when _includeTimeStampChanges is true.
                // With that flag off, a call that refreshes only the timestamp returns false.
                if ((PrescriberTs == null && _rhs.PrescriberTs != null) || (PrescriberTs != null && _rhs.PrescriberTs == null))
                {
                    PrescriberTs = _rhs.PrescriberTs;
					hasChanged				|= _includeTimeStampChanges;
                }
                else if ((_rhs.PrescriberTs != null) && (PrescriberTs != null) && !_rhs.PrescriberTs.SequenceEqual(PrescriberTs))
				{
					PrescriberTs		= _rhs.PrescriberTs;
					hasChanged				|= _includeTimeStampChanges;
				}

				// An empty Guid in _rhs never overwrites the current user stamp, so a source
				// without a stamp leaves the existing one in place.
				if ((PrescriberUs != _rhs.PrescriberUs) && (_rhs.PrescriberUs != Guid.Empty))
				{
					PrescriberUs		= _rhs.PrescriberUs;
					hasChanged				= true;
				}

				// Compares both dates with their whole-millisecond part removed. For example,
				// 10:00:00.250 and 10:00:00.900 both become 10:00:00 and count as equal, so
				// PrescriberDt is not copied and no change is reported.
				if (PrescriberDt.AddMilliseconds(-PrescriberDt.Millisecond) != _rhs.PrescriberDt.AddMilliseconds(-_rhs.PrescriberDt.Millisecond))
				{
					PrescriberDt		= _rhs.PrescriberDt;
					hasChanged				= true;
				}
			}

			// From here each field is compared with != and copied only when it differs. Strings
			// compare by value, and nullable values treat null as equal only to null.
			if (FirstName != _rhs.FirstName)
			{
				FirstName				= _rhs.FirstName;
				hasChanged					= true;
			}

			if (LastName != _rhs.LastName)
			{
				LastName				= _rhs.LastName;
				hasChanged					= true;
			}

			if (Address1 != _rhs.Address1)
			{
				Address1				= _rhs.Address1;
				hasChanged					= true;
			}

            if (Address2 != _rhs.Address2)
            {
                Address2 = _rhs.Address2;
                hasChanged = true;
            }

			if (LocalityId != _rhs.LocalityId)
			{
				LocalityId				= _rhs.LocalityId;
				hasChanged					= true;
			}

			if (OfficeName != _rhs.OfficeName)
			{
				OfficeName				= _rhs.OfficeName;
				hasChanged					= true;
			}

			if (PhoneNumber != _rhs.PhoneNumber)
			{
				PhoneNumber				= _rhs.PhoneNumber;
				hasChanged					= true;
			}

			if (FaxNumber != _rhs.FaxNumber)
			{
				FaxNumber				= _rhs.FaxNumber;
				hasChanged					= true;
			}

			if (CellNumber != _rhs.CellNumber)
			{
				CellNumber				= _rhs.CellNumber;
				hasChanged					= true;
			}

			if (Email != _rhs.Email)
			{
				Email					= _rhs.Email;
				hasChanged					= true;
			}

			if (PersonalNumber != _rhs.PersonalNumber)
			{
				PersonalNumber			= _rhs.PersonalNumber;
				hasChanged					= true;
			}

			if (SpecialityCode != _rhs.SpecialityCode)
			{
				SpecialityCode			= _rhs.SpecialityCode;
				hasChanged					= true;
			}

			if (PracticeMode != _rhs.PracticeMode)
			{
				PracticeMode			= _rhs.PracticeMode;
				hasChanged					= true;
			}

			if (InvoicingNumber != _rhs.InvoicingNumber)
			{
				InvoicingNumber			= _rhs.InvoicingNumber;
				hasChanged					= true;
			}

			if (RppsNumber != _rhs.RppsNumber)
			{
				RppsNumber				= _rhs.RppsNumber;
				hasChanged					= true;
			}

			if (StructureNumber != _rhs.StructureNumber)
			{
				StructureNumber			= _rhs.StructureNumber;
				hasChanged					= true;
			}

			if (IsHadSsiad != _rhs.IsHadSsiad)
			{
				IsHadSsiad				= _rhs.IsHadSsiad;
				hasChanged					= true;
			}

			if (HadInvoicingMode != _rhs.HadInvoicingMode)
			{
				HadInvoicingMode		= _rhs.HadInvoicingMode;
				hasChanged					= true;
			}

            // Lifts both byte? counts to int? before comparing. Null matches only null, so null
            // against 0 is a change.
            if ((HadInvoicingFullCount == null ? (int?)null : (int)HadInvoicingFullCount) != (_rhs.HadInvoicingFullCount == null ? (int?)null : (int)_rhs.HadInvoicingFullCount))
            {
				HadInvoicingFullCount	= _rhs.HadInvoicingFullCount;
				hasChanged					= true;
			}

            if ((HadInvoicingHalfCount == null ? (int?)null : (int)HadInvoicingHalfCount) != (_rhs.HadInvoicingHalfCount == null ? (int?)null : (int)_rhs.HadInvoicingHalfCount))
            {
				HadInvoicingHalfCount	= _rhs.HadInvoicingHalfCount;
				hasChanged					= true;
			}

			if (IsInactive != _rhs.IsInactive)
			{
				IsInactive				= _rhs.IsInactive;
				hasChanged					= true;
			}

			if (Account != _rhs.Account)
			{
                Account = _rhs.Account;
				hasChanged = true;
			}

			// Navigation data is not compared. When it is included, hasChanged is forced to true
			// and the five collections and Locality are replaced by _rhs's own references, so both
			// instances then share the same collection objects.
			if (_includeNavigationProperties)
			{
				hasChanged							= true;

				Invoices						= _rhs.Invoices;
				Locality						= _rhs.Locality;
				Patients						= _rhs.Patients;
				Prescriptions					= _rhs.Prescriptions;
				Dsis							= _rhs.Dsis;
				AccountancyWritings				= _rhs.AccountancyWritings;
			}

			return (hasChanged);
		}

		/// <summary>
		/// Merges the descriptive fields three ways into this instance. _historycalEntity is the
		/// common starting point, _editedEntity holds the local edit and _updatedEntity the
		/// incoming version. A field keeps the edited value only when the edit changed it and the
		/// update left it at its historical value; in every other case, including both sides
		/// changing it, the updated value wins. This override merges no identity, stamp or
		/// navigation data.
		/// </summary>
		protected override void Merge(Prescriber _historycalEntity, Prescriber _updatedEntity, Prescriber _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			// For example, with history "Anne", edit "Anna" and update "Anne", the result is
			// "Anna". If the update is "Ann" instead, the result is "Ann". If the edit is still
			// "Anne", the update's value is taken.
			if (_historycalEntity.FirstName != _editedEntity.FirstName)
			{
				if (_historycalEntity.FirstName == _updatedEntity.FirstName)
					FirstName	=  _editedEntity.FirstName;
				else
					FirstName	=  _updatedEntity.FirstName;
			}
			else
				FirstName	=  _updatedEntity.FirstName;

			if (_historycalEntity.LastName != _editedEntity.LastName)
			{
				if (_historycalEntity.LastName == _updatedEntity.LastName)
					LastName	=  _editedEntity.LastName;
				else
					LastName	=  _updatedEntity.LastName;
			}
			else
				LastName	=  _updatedEntity.LastName;

			if (_historycalEntity.Address1 != _editedEntity.Address1)
			{
				if (_historycalEntity.Address1 == _updatedEntity.Address1)
					Address1	=  _editedEntity.Address1;
				else
					Address1	=  _updatedEntity.Address1;
			}
			else
				Address1	=  _updatedEntity.Address1;

			if (_historycalEntity.Address2 != _editedEntity.Address2)
			{
				if (_historycalEntity.Address2 == _updatedEntity.Address2)
					Address2	=  _editedEntity.Address2;
				else
					Address2	=  _updatedEntity.Address2;
			}
			else
				Address2	=  _updatedEntity.Address2;

			if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
			{
				if (_historycalEntity.LocalityId == _updatedEntity.LocalityId)
					LocalityId	=  _editedEntity.LocalityId;
				else
					LocalityId	=  _updatedEntity.LocalityId;
			}
			else
				LocalityId	=  _updatedEntity.LocalityId;

			if (_historycalEntity.OfficeName != _editedEntity.OfficeName)
			{
				if (_historycalEntity.OfficeName == _updatedEntity.OfficeName)
					OfficeName	=  _editedEntity.OfficeName;
				else
					OfficeName	=  _updatedEntity.OfficeName;
			}
			else
				OfficeName	=  _updatedEntity.OfficeName;

			if (_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber)
			{
				if (_historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber)
					PhoneNumber	=  _editedEntity.PhoneNumber;
				else
					PhoneNumber	=  _updatedEntity.PhoneNumber;
			}
			else
				PhoneNumber	=  _updatedEntity.PhoneNumber;

			if (_historycalEntity.FaxNumber != _editedEntity.FaxNumber)
			{
				if (_historycalEntity.FaxNumber == _updatedEntity.FaxNumber)
					FaxNumber	=  _editedEntity.FaxNumber;
				else
					FaxNumber	=  _updatedEntity.FaxNumber;
			}
			else
				FaxNumber	=  _updatedEntity.FaxNumber;

			if (_historycalEntity.CellNumber != _editedEntity.CellNumber)
			{
				if (_historycalEntity.CellNumber == _updatedEntity.CellNumber)
					CellNumber	=  _editedEntity.CellNumber;
				else
					CellNumber	=  _updatedEntity.CellNumber;
			}
			else
				CellNumber	=  _updatedEntity.CellNumber;

			if (_historycalEntity.Email != _editedEntity.Email)
			{
				if (_historycalEntity.Email == _updatedEntity.Email)
					Email	=  _editedEntity.Email;
				else
					Email	=  _updatedEntity.Email;
			}
			else
				Email	=  _updatedEntity.Email;

			if (_historycalEntity.PersonalNumber != _editedEntity.PersonalNumber)
			{
				if (_historycalEntity.PersonalNumber == _updatedEntity.PersonalNumber)
					PersonalNumber	=  _editedEntity.PersonalNumber;
				else
					PersonalNumber	=  _updatedEntity.PersonalNumber;
			}
			else
				PersonalNumber	=  _updatedEntity.PersonalNumber;

			if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
			{
				if (_historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode)
					SpecialityCode	=  _editedEntity.SpecialityCode;
				else
					SpecialityCode	=  _updatedEntity.SpecialityCode;
			}
			else
				SpecialityCode	=  _updatedEntity.SpecialityCode;

			if (_historycalEntity.PracticeMode != _editedEntity.PracticeMode)
			{
				if (_historycalEntity.PracticeMode == _updatedEntity.PracticeMode)
					PracticeMode	=  _editedEntity.PracticeMode;
				else
					PracticeMode	=  _updatedEntity.PracticeMode;
			}
			else
				PracticeMode	=  _updatedEntity.PracticeMode;

			if (_historycalEntity.InvoicingNumber != _editedEntity.InvoicingNumber)
			{
				if (_historycalEntity.InvoicingNumber == _updatedEntity.InvoicingNumber)
					InvoicingNumber	=  _editedEntity.InvoicingNumber;
				else
					InvoicingNumber	=  _updatedEntity.InvoicingNumber;
			}
			else
				InvoicingNumber	=  _updatedEntity.InvoicingNumber;

			if (_historycalEntity.RppsNumber != _editedEntity.RppsNumber)
			{
				if (_historycalEntity.RppsNumber == _updatedEntity.RppsNumber)
					RppsNumber	=  _editedEntity.RppsNumber;
				else
					RppsNumber	=  _updatedEntity.RppsNumber;
			}
			else
				RppsNumber	=  _updatedEntity.RppsNumber;

			if (_historycalEntity.StructureNumber != _editedEntity.StructureNumber)
			{
				if (_historycalEntity.StructureNumber == _updatedEntity.StructureNumber)
					StructureNumber	=  _editedEntity.StructureNumber;
				else
					StructureNumber	=  _updatedEntity.StructureNumber;
			}
			else
				StructureNumber	=  _updatedEntity.StructureNumber;

			if (_historycalEntity.IsHadSsiad != _editedEntity.IsHadSsiad)
			{
				if (_historycalEntity.IsHadSsiad == _updatedEntity.IsHadSsiad)
					IsHadSsiad	=  _editedEntity.IsHadSsiad;
				else
					IsHadSsiad	=  _updatedEntity.IsHadSsiad;
			}
			else
				IsHadSsiad	=  _updatedEntity.IsHadSsiad;

			if (_historycalEntity.HadInvoicingMode != _editedEntity.HadInvoicingMode)
			{
				if (_historycalEntity.HadInvoicingMode == _updatedEntity.HadInvoicingMode)
					HadInvoicingMode	=  _editedEntity.HadInvoicingMode;
				else
					HadInvoicingMode	=  _updatedEntity.HadInvoicingMode;
			}
			else
				HadInvoicingMode	=  _updatedEntity.HadInvoicingMode;

            // The counts use the same int? lifting as InitWith in both checks, so null matches
            // only null and null against 0 counts as a difference.
            if ((_historycalEntity.HadInvoicingFullCount == null ? (int?)null : (int)_historycalEntity.HadInvoicingFullCount) != (_editedEntity.HadInvoicingFullCount == null ? (int?)null : (int)_editedEntity.HadInvoicingFullCount))
            {
                if ( (_historycalEntity.HadInvoicingFullCount == null ? (int?)null : (int)_historycalEntity.HadInvoicingFullCount) == (_updatedEntity.HadInvoicingFullCount == null ? (int?)null : (int)_updatedEntity.HadInvoicingFullCount))
					HadInvoicingFullCount	=  _editedEntity.HadInvoicingFullCount;
				else
					HadInvoicingFullCount	=  _updatedEntity.HadInvoicingFullCount;
			}
			else
				HadInvoicingFullCount	=  _updatedEntity.HadInvoicingFullCount;

            if ((_historycalEntity.HadInvoicingHalfCount == null ? (int?)null : (int)_historycalEntity.HadInvoicingHalfCount) != (_editedEntity.HadInvoicingHalfCount == null ? (int?)null : (int)_editedEntity.HadInvoicingHalfCount))
            {
                if ((_historycalEntity.HadInvoicingHalfCount == null ? (int?)null : (int)_historycalEntity.HadInvoicingHalfCount) == (_updatedEntity.HadInvoicingHalfCount == null ? (int?)null : (int)_updatedEntity.HadInvoicingHalfCount))
					HadInvoicingHalfCount	=  _editedEntity.HadInvoicingHalfCount;
				else
					HadInvoicingHalfCount	=  _updatedEntity.HadInvoicingHalfCount;
			}
			else
				HadInvoicingHalfCount	=  _updatedEntity.HadInvoicingHalfCount;

			if (_historycalEntity.IsInactive != _editedEntity.IsInactive)
			{
				if (_historycalEntity.IsInactive == _updatedEntity.IsInactive)
					IsInactive	=  _editedEntity.IsInactive;
				else
					IsInactive	=  _updatedEntity.IsInactive;
			}
			else
				IsInactive	=  _updatedEntity.IsInactive;

			// This is the last field merged. A new field needs a block here as well as in the copy
			// constructor, InitWith and IsSame.
			if (_historycalEntity.Account != _editedEntity.Account)
			{
				if (_historycalEntity.Account == _updatedEntity.Account)
                    Account = _editedEntity.Account;
				else
                    Account = _updatedEntity.Account;
			}
			else
                Account = _updatedEntity.Account;
		}

		/// <summary>
		/// Compares stored data only and returns false at the first difference, starting with
		/// base.IsSame. Navigation collections and Locality are never compared.
		/// </summary>
		public override bool IsSame(Prescriber _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
				return (false);

			// Unlike InitWith, an empty PrescriberUs on _rhs still counts as a difference here.
			// Two null timestamps count as equal.
			if (_includeMedicalProperties)
			{
				if (PrescriberId != _rhs.PrescriberId)
					return (false);

                if ((PrescriberTs == null && _rhs.PrescriberTs != null) || (PrescriberTs != null && _rhs.PrescriberTs == null))
					return (false);

                if ((_rhs.PrescriberTs != null) && (PrescriberTs != null) && !_rhs.PrescriberTs.SequenceEqual(PrescriberTs))
					return (false);

				if (PrescriberUs != _rhs.PrescriberUs)
					return (false);

				// Trims the milliseconds as InitWith does, so dates that differ only in their
				// millisecond part count as equal.
				if   (PrescriberDt.AddMilliseconds(-PrescriberDt.Millisecond)
					!= _rhs.PrescriberDt.AddMilliseconds(-_rhs.PrescriberDt.Millisecond))
					return (false);
			}

			// The remaining checks follow InitWith's field order and comparisons, including the
			// int? lifting of the two counts.
			if (FirstName != _rhs.FirstName)
				return (false);

			if (LastName != _rhs.LastName)
				return (false);

			if (Address1 != _rhs.Address1)
				return (false);

			if (Address2 != _rhs.Address2)
				return (false);

			if (LocalityId != _rhs.LocalityId)
				return (false);

			if (OfficeName != _rhs.OfficeName)
				return (false);

			if (PhoneNumber != _rhs.PhoneNumber)
				return (false);

			if (FaxNumber != _rhs.FaxNumber)
				return (false);

			if (CellNumber != _rhs.CellNumber)
				return (false);

			if (Email != _rhs.Email)
				return (false);

			if (PersonalNumber != _rhs.PersonalNumber)
				return (false);

			if (SpecialityCode != _rhs.SpecialityCode)
				return (false);

			if (PracticeMode != _rhs.PracticeMode)
				return (false);

			if (InvoicingNumber != _rhs.InvoicingNumber)
				return (false);

			if (RppsNumber != _rhs.RppsNumber)
				return (false);

			if (StructureNumber != _rhs.StructureNumber)
				return (false);

			if (IsHadSsiad != _rhs.IsHadSsiad)
				return (false);

			if (HadInvoicingMode != _rhs.HadInvoicingMode)
				return (false);

            if ((HadInvoicingFullCount == null ? (int?)null : (int)HadInvoicingFullCount) != (_rhs.HadInvoicingFullCount == null ? (int?)null : (int)_rhs.HadInvoicingFullCount))
				return (false);

            if ((HadInvoicingHalfCount == null ? (int?)null : (int)HadInvoicingHalfCount) != (_rhs.HadInvoicingHalfCount == null ? (int?)null : (int)_rhs.HadInvoicingHalfCount))
			    return (false);

			if (IsInactive != _rhs.IsInactive)
				return (false);

			if (Account != _rhs.Account)
                return (false);

			return (true);
		}

		#region IMedicalEntity implementation

		/// <summary>
		/// Primary key column; Id reads and writes this value.
		/// </summary>
		public Guid		PrescriberId				{ get; set; }

		/// <summary>
		/// Compared byte by byte with SequenceEqual in InitWith, IsSame and the copy constructor,
		/// not by reference.
		/// </summary>
		public byte[]	PrescriberTs				{ get; set; }
		public Guid		PrescriberUs				{ get; set; }
		/// <summary>
		/// Every comparison of this date first drops its millisecond component.
		/// </summary>
		public DateTime	PrescriberDt				{ get; set; }

		/// <summary>
		/// ConvertEmptyStringToNull = false asks data-annotation-aware binders to keep an empty
		/// string as "" rather than turn it into null. The same attribute sits on every string
		/// field below.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	FirstName					{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	LastName					{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	Address1					{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	Address2					{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	OfficeName					{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	PhoneNumber					{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	FaxNumber					{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	CellNumber					{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	Email						{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	PersonalNumber				{ get; set; }
		/// <summary>
		/// An enum value, compared with == and != like the strings in every routine above.
		/// </summary>
		public eSpecialityCode
						SpecialityCode				{ get; set; }
		public ePracticeMode
						PracticeMode				{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	InvoicingNumber				{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	RppsNumber					{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	StructureNumber				{ get; set; }
		/// <summary>
		/// Nullable, so null stays a value apart from false in every comparison and merge above.
		/// </summary>
		public bool?	IsHadSsiad					{ get; set; }
		public eHadSsiadInvoicingMode?
						HadInvoicingMode			{ get; set; }
		/// <summary>
		/// Both counts are byte?, so each holds 0 to 255 or null.
		/// </summary>
		public byte?	HadInvoicingFullCount		{ get; set; }
		public byte?	HadInvoicingHalfCount		{ get; set; }
		/// <summary>
		/// Not nullable, unlike IsHadSsiad, so a new instance starts at false.
		/// </summary>
		public bool		IsInactive					{ get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string	Account						{ get; set; }

		#endregion

		#region IStructuredEntity implementation's properties

		/// <summary>
		/// Navigation collections get no column because of [Ignore]. With a private setter, only
		/// the constructors and InitWith replace the set objects; other code can only change their
		/// contents.
		/// </summary>
		[Ignore]
		public ICollection<Invoice>					Invoices					{ get; private set; }
		[Ignore]
		public ICollection<Patient> 				Patients					{ get; private set; }
		[Ignore]
		public ICollection<Prescription> 			Prescriptions				{ get; private set; }
		[Ignore]
		public ICollection<Dsi>						Dsis						{ get; private set; }
		[Ignore]
		public ICollection<AccountancyWriting>		AccountancyWritings			{ get; private set; }

		#endregion

		/// <summary>
		/// Builds a new list on every read that holds the five collections in a fixed order.
		/// Locality is a single reference and is exposed through NavigationProperties instead.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections				{ get { return (new List<IEnumerable<IStructuredEntity>>() { Invoices, Patients, Prescriptions, Dsis, AccountancyWritings }); } }

		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				// Describes the single Locality link. The first delegate stores a child by casting
				// it to Locality, so a child of any other type makes the cast throw; the second
				// reads the reference back, and the third writes the key into LocalityId.
				return (new List<NavigationProperty>(){new NavigationProperty(
						_child =>				Locality = (Locality)_child,
						() =>					Locality,
						_id =>					LocalityId = _id)});
			}
		}
	}
}
