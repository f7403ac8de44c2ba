/*
 * Holds one AmoSupport record as a SQLite table row and keeps copies of it in step with each
 * other. A new instance starts empty or is copied from another. InitWith then overwrites every
 * field that differs from another copy and reports whether anything changed, while IsSame runs the
 * same comparisons without writing anything. Merge reconciles a common ancestor, an incoming
 * version and a locally edited version field by field. Date comparisons in InitWith and IsSame
 * ignore the millisecond component, but Merge compares dates exactly. GetSecondaryEndPoint builds
 * a code string from the linked Amo.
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
	/// [Table] maps the class to the AmoSupport table. The four stamp columns (Id, Ts, Us, Dt) back
	/// the base class's abstract Id, TimeStampDatas, UserStamp and TimeStamp through the overrides
	/// near the end of the class. Navigation members are marked [Ignore], so they are not stored as
	/// columns.
	/// </summary>
	[Table("AmoSupport")]
	public class AmoSupport : EvbeTecMobileObject<AmoSupport>
	{
		#region Constructors

		/// <summary>
		/// Starts the strings at String.Empty rather than null and gives each navigation collection
		/// its own empty HashSet, so callers can add to Invoices, Patients and Prescriptions
		/// without a null check.
		/// </summary>
		public AmoSupport()
			: base()
		{
			AmoCoverageText = String.Empty;
			AmoManagementCode = String.Empty;
			Invoices = new HashSet<Invoice>();
			Patients = new HashSet<Patient>();
			Prescriptions = new HashSet<Prescription>();
		}

		/// <summary>
		/// Copies every stored column from _rhs but none of the navigation properties, so Amo stays
		/// null and the three collections stay the empty sets made by this(). A null _rhs throws
		/// NullReferenceException on the first read.
		/// </summary>
		public AmoSupport(AmoSupport _rhs)
			: this()
		{
			AmoSupportId = _rhs.AmoSupportId;
			// The timestamp array is assigned only when it differs in null-ness or content. The
			// assignment shares the array reference with _rhs rather than cloning it.
			if ((AmoSupportTs == null && _rhs.AmoSupportTs != null) ||
				 (AmoSupportTs != null && _rhs.AmoSupportTs == null) ||
				 (AmoSupportTs != null && _rhs.AmoSupportTs != null && !AmoSupportTs.SequenceEqual(_rhs.AmoSupportTs)))
			{
				AmoSupportTs = _rhs.AmoSupportTs;
			}
			AmoSupportUs = _rhs.AmoSupportUs;
			AmoSupportDt = _rhs.AmoSupportDt;

			AmoId = _rhs.AmoId;
			AmoCoverageText = _rhs.AmoCoverageText;
			AmoCoverageEnd = _rhs.AmoCoverageEnd;
			AmoManagementCode = _rhs.AmoManagementCode;
			LocalPlan = _rhs.LocalPlan;
			WarPensioner = _rhs.WarPensioner;
			AldBeneficiary = _rhs.AldBeneficiary;
			AldBeneficiaryBegin = _rhs.AldBeneficiaryBegin;
			AldBeneficiaryEnd = _rhs.AldBeneficiaryEnd;
			BeneficiaryAmoService = _rhs.BeneficiaryAmoService;
			BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;
			BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;
			BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;
			SmgSupport = _rhs.SmgSupport;
			SmgAmount = _rhs.SmgAmount;
			ChildBirthAtOtherDate = _rhs.ChildBirthAtOtherDate;
			ChildBirthRealDate = _rhs.ChildBirthRealDate;
			MaternityRiskEndDate = _rhs.MaternityRiskEndDate;
			AmoRightsDocumentType = _rhs.AmoRightsDocumentType;
			ADRiQueryDate = _rhs.ADRiQueryDate;
			ADRiRightsSupportCode = _rhs.ADRiRightsSupportCode;
			ADRiBeneficiaryAmoRightsSupportCode = _rhs.ADRiBeneficiaryAmoRightsSupportCode;
			ADRiQueryResponseDate = _rhs.ADRiQueryResponseDate;
			ADRiRightsPeriodBegin = _rhs.ADRiRightsPeriodBegin;
			ADRiRightsPeriodEnd = _rhs.ADRiRightsPeriodEnd;
		}

		/// <summary>
		/// Brings this object in line with _rhs and returns true if any counted field changed.
		/// Plain fields are always compared and copied. _includeMedicalProperties adds the key and
		/// stamp columns, _includeNavigationProperties adds the linked objects, and
		/// _includeTimeStampChanges decides whether a timestamp difference alone counts as a
		/// change. The base class result seeds isChanged, so a change reported there is kept even
		/// when no field here differs.
		/// </summary>
		protected override bool
		InitWith(AmoSupport _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			bool isChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

			if (_includeMedicalProperties)
			{
				// The key is overwritten when it differs, so this call can move the object onto
				// another row's identity.
				if (AmoSupportId != _rhs.AmoSupportId)
				{
					AmoSupportId = _rhs.AmoSupportId;
					isChanged = true;
				}

				// The first branch covers null on exactly one side, the second covers differing
				// bytes when both arrays are present. When both are null or the contents are
				// equal, the array is left alone. Either branch copies the new array, but
				// isChanged only rises when _includeTimeStampChanges is true.
				if ((AmoSupportTs == null && _rhs.AmoSupportTs != null) ||
					 (AmoSupportTs != null && _rhs.AmoSupportTs == null))
				{
					AmoSupportTs = _rhs.AmoSupportTs;
					isChanged |= _includeTimeStampChanges;
				}
				else if (AmoSupportTs != null && _rhs.AmoSupportTs != null && !AmoSupportTs.SequenceEqual(_rhs.AmoSupportTs))
				{
					AmoSupportTs = _rhs.AmoSupportTs;
					isChanged |= _includeTimeStampChanges;
				}

				// An empty incoming user stamp never overwrites the current one. When
				// _rhs.AmoSupportUs is Guid.Empty, this block is skipped even though the values
				// differ.
				if (AmoSupportUs != _rhs.AmoSupportUs && _rhs.AmoSupportUs != Guid.Empty)
				{
					AmoSupportUs = _rhs.AmoSupportUs;
					isChanged = true;
				}

				// AddMilliseconds(-Millisecond) removes each side's millisecond component before
				// comparing. For example, 10:00:00.250 and 10:00:00.900 both become 10:00:00.000,
				// count as equal and nothing is copied. Ticks finer than a millisecond still take
				// part in the comparison.
				if (AmoSupportDt.AddMilliseconds(-AmoSupportDt.Millisecond) !=
					 _rhs.AmoSupportDt.AddMilliseconds(-_rhs.AmoSupportDt.Millisecond))
				{
					AmoSupportDt = _rhs.AmoSupportDt;
					isChanged = true;
				}
			}

			// From here on, fields are compared and copied regardless of the flags. Strings use
			// value equality, so null and String.Empty count as different.
			if (AmoId != _rhs.AmoId)
			{
				AmoId = _rhs.AmoId;
				isChanged = true;
			}
			if (AmoCoverageText != _rhs.AmoCoverageText)
			{
				AmoCoverageText = _rhs.AmoCoverageText;
				isChanged = true;
			}
			// Nullable dates are mapped through HasValue and then stripped of milliseconds like
			// AmoSupportDt. Null equals null, and null against a value counts as a change. The
			// same pattern repeats for each nullable date below.
			if ((AmoCoverageEnd.HasValue ? AmoCoverageEnd.Value.AddMilliseconds(-AmoCoverageEnd.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.AmoCoverageEnd.HasValue ? _rhs.AmoCoverageEnd.Value.AddMilliseconds(-_rhs.AmoCoverageEnd.Value.Millisecond) : (DateTime?)null))
			{
				AmoCoverageEnd = _rhs.AmoCoverageEnd;
				isChanged = true;
			}
			if (AmoManagementCode != _rhs.AmoManagementCode)
			{
				AmoManagementCode = _rhs.AmoManagementCode;
				isChanged = true;
			}
			if (LocalPlan != _rhs.LocalPlan)
			{
				LocalPlan = _rhs.LocalPlan;
				isChanged = true;
			}
			if (WarPensioner != _rhs.WarPensioner)
			{
				WarPensioner = _rhs.WarPensioner;
				isChanged = true;
			}
			if (AldBeneficiary != _rhs.AldBeneficiary)
			{
				AldBeneficiary = _rhs.AldBeneficiary;
				isChanged = true;
			}
			if ((AldBeneficiaryBegin.HasValue ? AldBeneficiaryBegin.Value.AddMilliseconds(-AldBeneficiaryBegin.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.AldBeneficiaryBegin.HasValue ? _rhs.AldBeneficiaryBegin.Value.AddMilliseconds(-_rhs.AldBeneficiaryBegin.Value.Millisecond) : (DateTime?)null))
			{
				AldBeneficiaryBegin = _rhs.AldBeneficiaryBegin;
				isChanged = true;
			}
			if ((AldBeneficiaryEnd.HasValue ? AldBeneficiaryEnd.Value.AddMilliseconds(-AldBeneficiaryEnd.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.AldBeneficiaryEnd.HasValue ? _rhs.AldBeneficiaryEnd.Value.AddMilliseconds(-_rhs.AldBeneficiaryEnd.Value.Millisecond) : (DateTime?)null))
			{
				AldBeneficiaryEnd = _rhs.AldBeneficiaryEnd;
				isChanged = true;
			}
			if (BeneficiaryAmoService != _rhs.BeneficiaryAmoService)
			{
				BeneficiaryAmoService = _rhs.BeneficiaryAmoService;
				isChanged = true;
			}
			if (BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode)
			{
				BeneficiaryAmoServiceCode = _rhs.BeneficiaryAmoServiceCode;
				isChanged = true;
			}
			if ((BeneficiaryAmoServiceBegin.HasValue ? BeneficiaryAmoServiceBegin.Value.AddMilliseconds(-BeneficiaryAmoServiceBegin.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.BeneficiaryAmoServiceBegin.HasValue ? _rhs.BeneficiaryAmoServiceBegin.Value.AddMilliseconds(-_rhs.BeneficiaryAmoServiceBegin.Value.Millisecond) : (DateTime?)null))
			{
				BeneficiaryAmoServiceBegin = _rhs.BeneficiaryAmoServiceBegin;
				isChanged = true;
			}
			if ((BeneficiaryAmoServiceEnd.HasValue ? BeneficiaryAmoServiceEnd.Value.AddMilliseconds(-BeneficiaryAmoServiceEnd.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.BeneficiaryAmoServiceEnd.HasValue ? _rhs.BeneficiaryAmoServiceEnd.Value.AddMilliseconds(-_rhs.BeneficiaryAmoServiceEnd.Value.Millisecond) : (DateTime?)null))
			{
				BeneficiaryAmoServiceEnd = _rhs.BeneficiaryAmoServiceEnd;
				isChanged = true;
			}
			if (SmgSupport != _rhs.SmgSupport)
			{
				SmgSupport = _rhs.SmgSupport;
				isChanged = true;
			}
			if (SmgAmount != _rhs.SmgAmount)
			{
				SmgAmount = _rhs.SmgAmount;
				isChanged = true;
			}
			if (ChildBirthAtOtherDate != _rhs.ChildBirthAtOtherDate)
			{
				ChildBirthAtOtherDate = _rhs.ChildBirthAtOtherDate;
				isChanged = true;
			}
			if ((ChildBirthRealDate.HasValue ? ChildBirthRealDate.Value.AddMilliseconds(-ChildBirthRealDate.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.ChildBirthRealDate.HasValue ? _rhs.ChildBirthRealDate.Value.AddMilliseconds(-_rhs.ChildBirthRealDate.Value.Millisecond) : (DateTime?)null))
			{
				ChildBirthRealDate = _rhs.ChildBirthRealDate;
				isChanged = true;
			}
			if ((MaternityRiskEndDate.HasValue ? MaternityRiskEndDate.Value.AddMilliseconds(-MaternityRiskEndDate.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.MaternityRiskEndDate.HasValue ? _rhs.MaternityRiskEndDate.Value.AddMilliseconds(-_rhs.MaternityRiskEndDate.Value.Millisecond) : (DateTime?)null))
			{
				MaternityRiskEndDate = _rhs.MaternityRiskEndDate;
				isChanged = true;
			}
			if (AmoRightsDocumentType != _rhs.AmoRightsDocumentType)
			{
				AmoRightsDocumentType = _rhs.AmoRightsDocumentType;
				isChanged = true;
			}
			if ((ADRiQueryDate.HasValue ? ADRiQueryDate.Value.AddMilliseconds(-ADRiQueryDate.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.ADRiQueryDate.HasValue ? _rhs.ADRiQueryDate.Value.AddMilliseconds(-_rhs.ADRiQueryDate.Value.Millisecond) : (DateTime?)null))
			{
				ADRiQueryDate = _rhs.ADRiQueryDate;
				isChanged = true;
			}
			if (ADRiRightsSupportCode != _rhs.ADRiRightsSupportCode)
			{
				ADRiRightsSupportCode = _rhs.ADRiRightsSupportCode;
				isChanged = true;
			}
			if (ADRiBeneficiaryAmoRightsSupportCode != _rhs.ADRiBeneficiaryAmoRightsSupportCode)
			{
				ADRiBeneficiaryAmoRightsSupportCode = _rhs.ADRiBeneficiaryAmoRightsSupportCode;
				isChanged = true;
			}
			if ((ADRiQueryResponseDate.HasValue ? ADRiQueryResponseDate.Value.AddMilliseconds(-ADRiQueryResponseDate.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.ADRiQueryResponseDate.HasValue ? _rhs.ADRiQueryResponseDate.Value.AddMilliseconds(-_rhs.ADRiQueryResponseDate.Value.Millisecond) : (DateTime?)null))
			{
				ADRiQueryResponseDate = _rhs.ADRiQueryResponseDate;
				isChanged = true;
			}
			if ((ADRiRightsPeriodBegin.HasValue ? ADRiRightsPeriodBegin.Value.AddMilliseconds(-ADRiRightsPeriodBegin.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.ADRiRightsPeriodBegin.HasValue ? _rhs.ADRiRightsPeriodBegin.Value.AddMilliseconds(-_rhs.ADRiRightsPeriodBegin.Value.Millisecond) : (DateTime?)null))
			{
				ADRiRightsPeriodBegin = _rhs.ADRiRightsPeriodBegin;
				isChanged = true;
			}
			if ((ADRiRightsPeriodEnd.HasValue ? ADRiRightsPeriodEnd.Value.AddMilliseconds(-ADRiRightsPeriodEnd.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.ADRiRightsPeriodEnd.HasValue ? _rhs.ADRiRightsPeriodEnd.Value.AddMilliseconds(-_rhs.ADRiRightsPeriodEnd.Value.Millisecond) : (DateTime?)null))
			{
				ADRiRightsPeriodEnd = _rhs.ADRiRightsPeriodEnd;
				isChanged = true;
			}

			// Navigation properties are replaced by reference without any comparison, and
			// isChanged is forced true whenever they are included. Afterward this object and _rhs
			// share the same collection instances, so an item added through one shows up through
			// the other.
			if (_includeNavigationProperties)
			{
				isChanged = true;
				Amo = _rhs.Amo;
				Invoices = _rhs.Invoices;
				Patients = _rhs.Patients;
				Prescriptions = _rhs.Prescriptions;
			}
			return isChanged;
		}

		/// <summary>
		/// Three-way merge of the plain fields: _historycalEntity is the common starting point,
		/// _updatedEntity the incoming version and _editedEntity the local one. A field keeps the
		/// edited value only when the edit changed it and the update did not. In every other case,
		/// including both sides changing the field, the updated value wins. The key, the stamp
		/// columns and the navigation properties are not set here.
		/// </summary>
		protected override void Merge(AmoSupport _historycalEntity, AmoSupport _updatedEntity, AmoSupport _editedEntity)
		{
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

			// Worked cases for AmoId: history A, edited B, updated A gives B; history A, edited B,
			// updated C gives C; history A, edited A, updated C gives C. Dates in this method use
			// exact == on DateTime?, without the millisecond stripping that InitWith and IsSame
			// apply.
			if (_historycalEntity.AmoId != _editedEntity.AmoId) { if (_historycalEntity.AmoId == _updatedEntity.AmoId) { AmoId = _editedEntity.AmoId; } else { AmoId = _updatedEntity.AmoId; } } else { AmoId = _updatedEntity.AmoId; }
			if (_historycalEntity.AmoCoverageText != _editedEntity.AmoCoverageText) { if (_historycalEntity.AmoCoverageText == _updatedEntity.AmoCoverageText) { AmoCoverageText = _editedEntity.AmoCoverageText; } else { AmoCoverageText = _updatedEntity.AmoCoverageText; } } else { AmoCoverageText = _updatedEntity.AmoCoverageText; }
			if (_historycalEntity.AmoCoverageEnd != _editedEntity.AmoCoverageEnd) { if (_historycalEntity.AmoCoverageEnd == _updatedEntity.AmoCoverageEnd) { AmoCoverageEnd = _editedEntity.AmoCoverageEnd; } else { AmoCoverageEnd = _updatedEntity.AmoCoverageEnd; } } else { AmoCoverageEnd = _updatedEntity.AmoCoverageEnd; }
			if (_historycalEntity.AmoManagementCode != _editedEntity.AmoManagementCode) { if (_historycalEntity.AmoManagementCode == _updatedEntity.AmoManagementCode) { AmoManagementCode = _editedEntity.AmoManagementCode; } else { AmoManagementCode = _updatedEntity.AmoManagementCode; } } else { AmoManagementCode = _updatedEntity.AmoManagementCode; }
			if (_historycalEntity.LocalPlan != _editedEntity.LocalPlan) { if (_historycalEntity.LocalPlan == _updatedEntity.LocalPlan) { LocalPlan = _editedEntity.LocalPlan; } else { LocalPlan = _updatedEntity.LocalPlan; } } else { LocalPlan = _updatedEntity.LocalPlan; }
			if (_historycalEntity.WarPensioner != _editedEntity.WarPensioner) { if (_historycalEntity.WarPensioner == _updatedEntity.WarPensioner) { WarPensioner = _editedEntity.WarPensioner; } else { WarPensioner = _updatedEntity.WarPensioner; } } else { WarPensioner = _updatedEntity.WarPensioner; }
			if (_historycalEntity.AldBeneficiary != _editedEntity.AldBeneficiary) { if (_historycalEntity.AldBeneficiary == _updatedEntity.AldBeneficiary) { AldBeneficiary = _editedEntity.AldBeneficiary; } else { AldBeneficiary = _updatedEntity.AldBeneficiary; } } else { AldBeneficiary = _updatedEntity.AldBeneficiary; }
			if (_historycalEntity.AldBeneficiaryBegin != _editedEntity.AldBeneficiaryBegin) { if (_historycalEntity.AldBeneficiaryBegin == _updatedEntity.AldBeneficiaryBegin) { AldBeneficiaryBegin = _editedEntity.AldBeneficiaryBegin; } else { AldBeneficiaryBegin = _updatedEntity.AldBeneficiaryBegin; } } else { AldBeneficiaryBegin = _updatedEntity.AldBeneficiaryBegin; }
			if (_historycalEntity.AldBeneficiaryEnd != _editedEntity.AldBeneficiaryEnd) { if (_historycalEntity.AldBeneficiaryEnd == _updatedEntity.AldBeneficiaryEnd) { AldBeneficiaryEnd = _editedEntity.AldBeneficiaryEnd; } else { AldBeneficiaryEnd = _updatedEntity.AldBeneficiaryEnd; } } else { AldBeneficiaryEnd = _updatedEntity.AldBeneficiaryEnd; }
			if (_historycalEntity.BeneficiaryAmoService != _editedEntity.BeneficiaryAmoService) { if (_historycalEntity.BeneficiaryAmoService == _updatedEntity.BeneficiaryAmoService) { BeneficiaryAmoService = _editedEntity.BeneficiaryAmoService; } else { BeneficiaryAmoService = _updatedEntity.BeneficiaryAmoService; } } else { BeneficiaryAmoService = _updatedEntity.BeneficiaryAmoService; }
			if (_historycalEntity.BeneficiaryAmoServiceCode != _editedEntity.BeneficiaryAmoServiceCode) { if (_historycalEntity.BeneficiaryAmoServiceCode == _updatedEntity.BeneficiaryAmoServiceCode) { BeneficiaryAmoServiceCode = _editedEntity.BeneficiaryAmoServiceCode; } else { BeneficiaryAmoServiceCode = _updatedEntity.BeneficiaryAmoServiceCode; } } else { BeneficiaryAmoServiceCode = _updatedEntity.BeneficiaryAmoServiceCode; }
			if (_historycalEntity.BeneficiaryAmoServiceBegin != _editedEntity.BeneficiaryAmoServiceBegin) { if (_historycalEntity.BeneficiaryAmoServiceBegin == _updatedEntity.BeneficiaryAmoServiceBegin) { BeneficiaryAmoServiceBegin = _editedEntity.BeneficiaryAmoServiceBegin; } else { BeneficiaryAmoServiceBegin = _updatedEntity.BeneficiaryAmoServiceBegin; } } else { BeneficiaryAmoServiceBegin = _updatedEntity.BeneficiaryAmoServiceBegin; }
			if (_historycalEntity.BeneficiaryAmoServiceEnd != _editedEntity.BeneficiaryAmoServiceEnd) { if (_historycalEntity.BeneficiaryAmoServiceEnd == _updatedEntity.BeneficiaryAmoServiceEnd) { BeneficiaryAmoServiceEnd = _editedEntity.BeneficiaryAmoServiceEnd; } else { BeneficiaryAmoServiceEnd = _updatedEntity.BeneficiaryAmoServiceEnd; } } else { BeneficiaryAmoServiceEnd = _updatedEntity.BeneficiaryAmoServiceEnd; }
			if (_historycalEntity.SmgSupport != _editedEntity.SmgSupport) { if (_historycalEntity.SmgSupport == _updatedEntity.SmgSupport) { SmgSupport = _editedEntity.SmgSupport; } else { SmgSupport = _updatedEntity.SmgSupport; } } else { SmgSupport = _updatedEntity.SmgSupport; }
			if (_historycalEntity.SmgAmount != _editedEntity.SmgAmount) { if (_historycalEntity.SmgAmount == _updatedEntity.SmgAmount) { SmgAmount = _editedEntity.SmgAmount; } else { SmgAmount = _updatedEntity.SmgAmount; } } else { SmgAmount = _updatedEntity.SmgAmount; }
			if (_historycalEntity.ChildBirthAtOtherDate != _editedEntity.ChildBirthAtOtherDate) { if (_historycalEntity.ChildBirthAtOtherDate == _updatedEntity.ChildBirthAtOtherDate) { ChildBirthAtOtherDate = _editedEntity.ChildBirthAtOtherDate; } else { ChildBirthAtOtherDate = _updatedEntity.ChildBirthAtOtherDate; } } else { ChildBirthAtOtherDate = _updatedEntity.ChildBirthAtOtherDate; }
			if (_historycalEntity.ChildBirthRealDate != _editedEntity.ChildBirthRealDate) { if (_historycalEntity.ChildBirthRealDate == _updatedEntity.ChildBirthRealDate) { ChildBirthRealDate = _editedEntity.ChildBirthRealDate; } else { ChildBirthRealDate = _updatedEntity.ChildBirthRealDate; } } else { ChildBirthRealDate = _updatedEntity.ChildBirthRealDate; }
			if (_historycalEntity.MaternityRiskEndDate != _editedEntity.MaternityRiskEndDate) { if (_historycalEntity.MaternityRiskEndDate == _updatedEntity.MaternityRiskEndDate) { MaternityRiskEndDate = _editedEntity.MaternityRiskEndDate; } else { MaternityRiskEndDate = _updatedEntity.MaternityRiskEndDate; } } else { MaternityRiskEndDate = _updatedEntity.MaternityRiskEndDate; }
			if (_historycalEntity.AmoRightsDocumentType != _editedEntity.AmoRightsDocumentType) { if (_historycalEntity.AmoRightsDocumentType == _updatedEntity.AmoRightsDocumentType) { AmoRightsDocumentType = _editedEntity.AmoRightsDocumentType; } else { AmoRightsDocumentType = _updatedEntity.AmoRightsDocumentType; } } else { AmoRightsDocumentType = _updatedEntity.AmoRightsDocumentType; }
			if (_historycalEntity.ADRiQueryDate != _editedEntity.ADRiQueryDate) { if (_historycalEntity.ADRiQueryDate == _updatedEntity.ADRiQueryDate) { ADRiQueryDate = _editedEntity.ADRiQueryDate; } else { ADRiQueryDate = _updatedEntity.ADRiQueryDate; } } else { ADRiQueryDate = _updatedEntity.ADRiQueryDate; }
			if (_historycalEntity.ADRiRightsSupportCode != _editedEntity.ADRiRightsSupportCode) { if (_historycalEntity.ADRiRightsSupportCode == _updatedEntity.ADRiRightsSupportCode) { ADRiRightsSupportCode = _editedEntity.ADRiRightsSupportCode; } else { ADRiRightsSupportCode = _updatedEntity.ADRiRightsSupportCode; } } else { ADRiRightsSupportCode = _updatedEntity.ADRiRightsSupportCode; }
			if (_historycalEntity.ADRiBeneficiaryAmoRightsSupportCode != _editedEntity.ADRiBeneficiaryAmoRightsSupportCode) { if (_historycalEntity.ADRiBeneficiaryAmoRightsSupportCode == _updatedEntity.ADRiBeneficiaryAmoRightsSupportCode) { ADRiBeneficiaryAmoRightsSupportCode = _editedEntity.ADRiBeneficiaryAmoRightsSupportCode; } else { ADRiBeneficiaryAmoRightsSupportCode = _updatedEntity.ADRiBeneficiaryAmoRightsSupportCode; } } else { ADRiBeneficiaryAmoRightsSupportCode = _updatedEntity.ADRiBeneficiaryAmoRightsSupportCode; }
			if (_historycalEntity.ADRiQueryResponseDate != _editedEntity.ADRiQueryResponseDate) { if (_historycalEntity.ADRiQueryResponseDate == _updatedEntity.ADRiQueryResponseDate) { ADRiQueryResponseDate = _editedEntity.ADRiQueryResponseDate; } else { ADRiQueryResponseDate = _updatedEntity.ADRiQueryResponseDate; } } else { ADRiQueryResponseDate = _updatedEntity.ADRiQueryResponseDate; }
			if (_historycalEntity.ADRiRightsPeriodBegin != _editedEntity.ADRiRightsPeriodBegin) { if (_historycalEntity.ADRiRightsPeriodBegin == _updatedEntity.ADRiRightsPeriodBegin) { ADRiRightsPeriodBegin = _editedEntity.ADRiRightsPeriodBegin; } else { ADRiRightsPeriodBegin = _updatedEntity.ADRiRightsPeriodBegin; } } else { ADRiRightsPeriodBegin = _updatedEntity.ADRiRightsPeriodBegin; }
			if (_historycalEntity.ADRiRightsPeriodEnd != _editedEntity.ADRiRightsPeriodEnd) { if (_historycalEntity.ADRiRightsPeriodEnd == _updatedEntity.ADRiRightsPeriodEnd) { ADRiRightsPeriodEnd = _editedEntity.ADRiRightsPeriodEnd; } else { ADRiRightsPeriodEnd = _updatedEntity.ADRiRightsPeriodEnd; } } else { ADRiRightsPeriodEnd = _updatedEntity.ADRiRightsPeriodEnd; }
		}

		/// <summary>
		/// Checks equality field by field, after the base check, mirroring the comparisons in
		/// InitWith and returning false at the first difference. Navigation properties are not
		/// compared. Unlike InitWith, the user stamp is compared strictly, so Guid.Empty on only
		/// one side makes the objects differ.
		/// </summary>
		public override bool IsSame(AmoSupport _rhs, bool _includeMedicalProperties)
		{
			if (!base.IsSame(_rhs, _includeMedicalProperties))
			{
				return false;
			}

			if (_includeMedicalProperties)
			{
				if (AmoSupportId != _rhs.AmoSupportId) { return false; }
				// Same null-or-content test as InitWith. Two null arrays count as equal.
				if ((AmoSupportTs == null && _rhs.AmoSupportTs != null) ||
					 (AmoSupportTs != null && _rhs.AmoSupportTs == null) ||
					 (AmoSupportTs != null && _rhs.AmoSupportTs != null && !AmoSupportTs.SequenceEqual(_rhs.AmoSupportTs)))
				{
					return false;
				}

				if (AmoSupportUs != _rhs.AmoSupportUs) { return false; }
				if (AmoSupportDt.AddMilliseconds(-AmoSupportDt.Millisecond) !=
					 _rhs.AmoSupportDt.AddMilliseconds(-_rhs.AmoSupportDt.Millisecond)) { return false; }
			}

			// Plain fields are always compared, whatever _includeMedicalProperties says.
			if (AmoId != _rhs.AmoId) { return false; }
			if (AmoCoverageText != _rhs.AmoCoverageText) { return false; }
			if ((AmoCoverageEnd.HasValue ? AmoCoverageEnd.Value.AddMilliseconds(-AmoCoverageEnd.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.AmoCoverageEnd.HasValue ? _rhs.AmoCoverageEnd.Value.AddMilliseconds(-_rhs.AmoCoverageEnd.Value.Millisecond) : (DateTime?)null)) { return false; }
			if (AmoManagementCode != _rhs.AmoManagementCode) { return false; }
			if (LocalPlan != _rhs.LocalPlan) { return false; }
			if (WarPensioner != _rhs.WarPensioner) { return false; }
			if (AldBeneficiary != _rhs.AldBeneficiary) { return false; }
			if ((AldBeneficiaryBegin.HasValue ? AldBeneficiaryBegin.Value.AddMilliseconds(-AldBeneficiaryBegin.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.AldBeneficiaryBegin.HasValue ? _rhs.AldBeneficiaryBegin.Value.AddMilliseconds(-_rhs.AldBeneficiaryBegin.Value.Millisecond) : (DateTime?)null)) { return false; }
			if ((AldBeneficiaryEnd.HasValue ? AldBeneficiaryEnd.Value.AddMilliseconds(-AldBeneficiaryEnd.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.AldBeneficiaryEnd.HasValue ? _rhs.AldBeneficiaryEnd.Value.AddMilliseconds(-_rhs.AldBeneficiaryEnd.Value.Millisecond) : (DateTime?)null)) { return false; }
			if (BeneficiaryAmoService != _rhs.BeneficiaryAmoService) { return false; }
			if (BeneficiaryAmoServiceCode != _rhs.BeneficiaryAmoServiceCode) { return false; }
			if ((BeneficiaryAmoServiceBegin.HasValue ? BeneficiaryAmoServiceBegin.Value.AddMilliseconds(-BeneficiaryAmoServiceBegin.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.BeneficiaryAmoServiceBegin.HasValue ? _rhs.BeneficiaryAmoServiceBegin.Value.AddMilliseconds(-_rhs.BeneficiaryAmoServiceBegin.Value.Millisecond) : (DateTime?)null)) { return false; }
			if ((BeneficiaryAmoServiceEnd.HasValue ? BeneficiaryAmoServiceEnd.Value.AddMilliseconds(-BeneficiaryAmoServiceEnd.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.BeneficiaryAmoServiceEnd.HasValue ? _rhs.BeneficiaryAmoServiceEnd.Value.AddMilliseconds(-_rhs.BeneficiaryAmoServiceEnd.Value.Millisecond) : (DateTime?)null)) { return false; }
			if (SmgSupport != _rhs.SmgSupport) { return false; }
			if (SmgAmount != _rhs.SmgAmount) { return false; }
			if (ChildBirthAtOtherDate != _rhs.ChildBirthAtOtherDate) { return false; }
			if ((ChildBirthRealDate.HasValue ? ChildBirthRealDate.Value.AddMilliseconds(-ChildBirthRealDate.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.ChildBirthRealDate.HasValue ? _rhs.ChildBirthRealDate.Value.AddMilliseconds(-_rhs.ChildBirthRealDate.Value.Millisecond) : (DateTime?)null)) { return false; }
			if ((MaternityRiskEndDate.HasValue ? MaternityRiskEndDate.Value.AddMilliseconds(-MaternityRiskEndDate.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.MaternityRiskEndDate.HasValue ? _rhs.MaternityRiskEndDate.Value.AddMilliseconds(-_rhs.MaternityRiskEndDate.Value.Millisecond) : (DateTime?)null)) { return false; }
			if (AmoRightsDocumentType != _rhs.AmoRightsDocumentType) { return false; }
			if ((ADRiQueryDate.HasValue ? ADRiQueryDate.Value.AddMilliseconds(-ADRiQueryDate.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.ADRiQueryDate.HasValue ? _rhs.ADRiQueryDate.Value.AddMilliseconds(-_rhs.ADRiQueryDate.Value.Millisecond) : (DateTime?)null)) { return false; }
			if (ADRiRightsSupportCode != _rhs.ADRiRightsSupportCode) { return false; }
			if (ADRiBeneficiaryAmoRightsSupportCode != _rhs.ADRiBeneficiaryAmoRightsSupportCode) { return false; }
			if ((ADRiQueryResponseDate.HasValue ? ADRiQueryResponseDate.Value.AddMilliseconds(-ADRiQueryResponseDate.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.ADRiQueryResponseDate.HasValue ? _rhs.ADRiQueryResponseDate.Value.AddMilliseconds(-_rhs.ADRiQueryResponseDate.Value.Millisecond) : (DateTime?)null)) { return false; }
			if ((ADRiRightsPeriodBegin.HasValue ? ADRiRightsPeriodBegin.Value.AddMilliseconds(-ADRiRightsPeriodBegin.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.ADRiRightsPeriodBegin.HasValue ? _rhs.ADRiRightsPeriodBegin.Value.AddMilliseconds(-_rhs.ADRiRightsPeriodBegin.Value.Millisecond) : (DateTime?)null)) { return false; }
			if ((ADRiRightsPeriodEnd.HasValue ? ADRiRightsPeriodEnd.Value.AddMilliseconds(-ADRiRightsPeriodEnd.Value.Millisecond) : (DateTime?)null) !=
				(_rhs.ADRiRightsPeriodEnd.HasValue ? _rhs.ADRiRightsPeriodEnd.Value.AddMilliseconds(-_rhs.ADRiRightsPeriodEnd.Value.Millisecond) : (DateTime?)null)) { return false; }

			// Reached only when every compared field matches.
			return true;
		}
		#endregion

		#region PK

		/// <summary>
		/// Primary key column, also exposed as the base Id.
		/// </summary>
		public Guid AmoSupportId { get; set; }
		#endregion

		#region TS

		/// <summary>
		/// Row timestamp bytes, exposed as TimeStampDatas. They are compared by content with
		/// SequenceEqual, not by reference.
		/// </summary>
		public Byte[] AmoSupportTs { get; set; }
		#endregion

		#region US

		/// <summary>
		/// User stamp, exposed as UserStamp. InitWith will not replace it with Guid.Empty.
		/// </summary>
		public Guid AmoSupportUs { get; set; }
		#endregion

		#region DT

		/// <summary>
		/// Modification date, exposed as TimeStamp. InitWith and IsSame ignore its millisecond
		/// component.
		/// </summary>
		public DateTime AmoSupportDt { get; set; }
		#endregion

		#region Properties

		/// <summary>
		/// Foreign key to the linked Amo, null when there is none. Besides direct assignment, it is
		/// written by the id callback in NavigationProperties.
		/// </summary>
		public Guid? AmoId { get; set; }

		/// <summary>
		/// ConvertEmptyStringToNull = false tells DataAnnotations-aware consumers to keep an empty
		/// string as empty instead of turning it into null. This matches the String.Empty default
		/// set by the constructor.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmoCoverageText { get; set; }

		public DateTime? AmoCoverageEnd { get; set; }

		/// <summary>
		/// Kept as an empty string rather than null, like AmoCoverageText.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmoManagementCode { get; set; }

		public bool LocalPlan { get; set; }

		public bool WarPensioner { get; set; }

		public bool AldBeneficiary { get; set; }

		public DateTime? AldBeneficiaryBegin { get; set; }

		public DateTime? AldBeneficiaryEnd { get; set; }

		public bool BeneficiaryAmoService { get; set; }

		public Int16 BeneficiaryAmoServiceCode { get; set; }

		public DateTime? BeneficiaryAmoServiceBegin { get; set; }

		public DateTime? BeneficiaryAmoServiceEnd { get; set; }

		public bool SmgSupport { get; set; }

		public decimal SmgAmount { get; set; }

		public bool ChildBirthAtOtherDate { get; set; }

		public DateTime? ChildBirthRealDate { get; set; }

		public DateTime? MaternityRiskEndDate { get; set; }

		public eAmoRightsDocumentType AmoRightsDocumentType { get; set; }

		public DateTime? ADRiQueryDate { get; set; }

		/// <summary>
		/// Empty strings stay empty here too, which matters because InitWith and IsSame treat null
		/// and empty as different values.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ADRiRightsSupportCode { get; set; }

		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ADRiBeneficiaryAmoRightsSupportCode { get; set; }

		public DateTime? ADRiQueryResponseDate { get; set; }

		public DateTime? ADRiRightsPeriodBegin { get; set; }

		public DateTime? ADRiRightsPeriodEnd { get; set; }
		#endregion

		#region Navigation Properties
		/// <summary>
		/// [Ignore] keeps this linked object out of the SQLite columns. It is null after
		/// construction until something assigns it or InitWith copies it.
		/// </summary>
		[Ignore]
		public Amo Amo { get; set; }

		/// <summary>
		/// The private setter means only this class, through its constructor and InitWith, can swap
		/// the collection instance. Outside code changes the items in place.
		/// </summary>
		[Ignore]
		public ICollection<Invoice> Invoices { get; private set; }

		[Ignore]
		public ICollection<Patient> Patients { get; private set; }

		[Ignore]
		public ICollection<Prescription> Prescriptions { get; private set; }

		/// <summary>
		/// Returns a new array on each read, with the three collections in a fixed order (Invoices,
		/// Patients, Prescriptions). Each is typed as a sequence of IStructuredEntity through
		/// interface covariance.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get { return new IEnumerable<IStructuredEntity>[] { Invoices, Patients, Prescriptions }; }
		}

		/// <summary>
		/// Describes the single reference to Amo as three delegates: one that stores an entity, one
		/// that reads it back, and one that writes the related Guid? into AmoId. The store delegate
		/// casts to Amo, which throws InvalidCastException for a non-null entity of another type. A
		/// new array is built on each read.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new NavigationProperty[]
				{
					new NavigationProperty(e => Amo = (Amo)e, () => Amo, i => AmoId = i)
				};
			}
		}
		#endregion

		#region Abstracts

		/// <summary>
		/// Maps the base class's abstract key onto AmoSupportId. [Ignore] stops SQLite from storing
		/// the same value a second time under another column name.
		/// </summary>
		[Ignore]
		public override Guid Id
		{
			get { return AmoSupportId; }
			set { AmoSupportId = value; }
		}
		/// <summary>
		/// TimeStampDatas, TimeStamp and UserStamp follow the same pattern, reading and writing
		/// AmoSupportTs, AmoSupportDt and AmoSupportUs. Setting either name updates the same stored
		/// value.
		/// </summary>
		[Ignore]
		public override Byte[] TimeStampDatas
		{
			get { return AmoSupportTs; }
			set { AmoSupportTs = value; }
		}
		[Ignore]
		public override DateTime TimeStamp
		{
			get { return AmoSupportDt; }
			set { AmoSupportDt = value; }
		}
		[Ignore]
		public override Guid UserStamp
		{
			get { return AmoSupportUs; }
			set { AmoSupportUs = value; }
		}
		/// <summary>
		/// Fixed type tag returned for every AmoSupport instance. There is no setter.
		/// </summary>
		[Ignore]
		public override eMedicalType MedicalType
		{
			get { return eMedicalType.AmoSupport; }
		}
		/// <summary>
		/// Always false for this type.
		/// </summary>
		[Ignore]
		public override bool ContainsHealthData { get { return false; } }
		#endregion

		#region Methods

		/// <summary>
		/// Concatenates the linked Amo's RegimeCode, CaisseCode and CentreCode. Returns
		/// String.Empty when Amo is null.
		/// </summary>
		public string GetSecondaryEndPoint()
		{
			string endPoint = String.Empty;
			// The cast to object makes this a reference null test that bypasses any == overload
			// defined on Amo.
			if ((object)Amo != null)
			{
				string regimeCode = Amo.RegimeCode;
				string caisseCode = Amo.CaisseCode;
				string centreCode = Amo.CentreCode;
				// When the regime is "02" and the third character of the caisse code is "5", the
				// caisse code becomes its first two characters plus "1", dropping anything after
				// the third. Example: regime "02", caisse "125", centre "0001" gives "02" + "121"
				// + "0001" = "021210001". Substring needs a caisse code of at least three
				// characters. It is evaluated only when the regime matches, because &&
				// short-circuits.
				if (regimeCode == "02" && caisseCode.Substring(2, 1) == "5")
				{
					caisseCode = caisseCode.Substring(0, 2) + "1";
				}
				// String concatenation treats a null part as empty, so a null centre code adds
				// nothing to the result.
				endPoint = regimeCode + caisseCode + centreCode;
			}
			return endPoint;
		}
		#endregion
	}
}
