/*
 * SvRsp is an entity stored in the SQLite table "SvRsp". It holds one record of sender details,
 * Amo and Amc amounts asked and paid, status codes and texts, payment figures and rejection data,
 * plus links to an Hp, an SvFileIn, an FseDre and two child collections. The base class's
 * identity, timestamp and user-stamp members are mapped onto the record's own SvRsp* columns.
 * InitWith copies fields from another instance and reports whether anything changed, Merge does a
 * field-by-field three-way merge, and IsSame compares two instances. The navigation members are
 * not stored as columns; the base class reaches them through NavigationCollections and
 * NavigationProperties.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
	/// <summary>
	/// Persisted entity whose columns are the public scalar properties below. Members marked
	/// SQLite.Ignore are computed or navigation values and get no column.
	/// </summary>
	[SQLite.Table("SvRsp")]
	public class SvRsp: EvbeTecMobileObject<SvRsp>
	{
		#region AlbusObject Stuff

		/// <summary>
		/// Routes the base class's generic Id to the SvRspId column, so reading or writing Id reads
		/// or writes the primary key.
		/// </summary>
		[SQLite.Ignore]
		public override Guid Id { 
			get { return this.SvRspId; } 
			set { this.SvRspId = value;} 
		}
		
		/// <summary>
		/// Routes the base class's timestamp bytes to SvRspTs. The array is handed out as is, so a
		/// caller that changes its contents changes this entity's timestamp.
		/// </summary>
		[SQLite.Ignore]
		public override byte[] TimeStampDatas { 
			get { return this.SvRspTs; } 
			set { this.SvRspTs = value;} 
		}
		
		/// <summary>
		/// Routes the base class's TimeStamp to the SvRspDt column.
		/// </summary>
		[SQLite.Ignore]
		public override DateTime TimeStamp { 
			get { return this.SvRspDt; } 
			set { this.SvRspDt = value;} 
		}
		
		/// <summary>
		/// Routes the base class's UserStamp to the SvRspUs column.
		/// </summary>
		[SQLite.Ignore]
		public override Guid UserStamp {
			get { return this.SvRspUs; } 
			set { this.SvRspUs = value; } 
		}

		/// <summary>
		/// Fixed type tag for this entity. It is not stored and never changes per instance.
		/// </summary>
		[SQLite.Ignore]
		public override eMedicalType MedicalType { get { return eMedicalType.SvRsp; } }

		/// <summary>
		/// Always false for this type, whatever the field values are.
		/// </summary>
		[SQLite.Ignore]
		public override bool ContainsHealthData { 
			get { 
				return false;
				}
			}

		#endregion

		#region Constructors

		/// <summary>
		/// Gives every string property an empty string instead of null. InvoiceNumber, the decimal
		/// amounts, the Guid ids and the enums keep their language defaults (0, Guid.Empty, null
		/// for the nullable ids, the zero enum value).
		/// </summary>
		public SvRsp()
		{
			ReturnType = "";
			ReturnLabel = "";
			SenderType = "";
			SenderOrganizationCode = "";
			SenderOrganizationName = "";
			PayementRecipientNumber = "";
			LotNumber = "";
			RiskCode = "";
			BeneficiaryName = "";
			AmcMemberNumber = "";
			AmoPartStatusCode = "";
			AmoPartStatusText = "";
			AmcPartStatusCode = "";
			AmcPartStatusText = "";
			AmcProcessingCode = "";
			AmcProcessingText = "";
			AmcPayingCode = "";
			FinancialMovementStatusCode = "";
			FinancialMovementStatusText = "";
			PonctualPayementCode = "";
			PonctualPayementText = "";
			PayingOrganization = "";
			ArchivingCriterion = "";
			BankTransferText = "";
			RejectionText = "";
			Message = "";
			RejectionCode = "";
			
			// A new record carries this fixed date until RspDate is set. SvRspDt is not set here
			// and stays at default(DateTime).
			RspDate = new DateTime(1899, 12, 31);

			// Both child collections start as empty sets, so callers can add to them without a
			// null check. Their setters are private, so only this class can replace the collection
			// objects (in the constructor or in InitWith).
			Writings = new HashSet<Writing>();
			AccountancyWritingLines = new HashSet<AccountancyWritingLine>();
			
			
		}

		/// <summary>
		/// Copy constructor. It runs the default constructor first, so the copy gets its own empty
		/// Writings and AccountancyWritingLines sets. It then copies every scalar column from _rhs.
		/// Hp, SvFileIn, FseDre and the collection contents are not copied, and nothing from _rhs
		/// reaches base-class state here.
		/// </summary>
		public SvRsp(SvRsp _rhs)
			:
			this()
		{
			SvRspId = _rhs.SvRspId;
			// Right after this(), SvRspTs is null. So when _rhs has a timestamp, the first branch
			// assigns it, and when both are null nothing happens. The array reference is shared
			// with _rhs, not cloned.
			if ((SvRspTs == null && _rhs.SvRspTs != null) ||
				(SvRspTs != null && _rhs.SvRspTs == null))
			{
				SvRspTs = _rhs.SvRspTs;
			}
			else if (_rhs.SvRspTs != null && SvRspTs != null && !_rhs.SvRspTs.SequenceEqual(SvRspTs))
			{
				SvRspTs = _rhs.SvRspTs;
			}
			SvRspUs = _rhs.SvRspUs;
			SvRspDt = _rhs.SvRspDt;
			SvFileInId = _rhs.SvFileInId;
			HpId = _rhs.HpId;
			FseDreId = _rhs.FseDreId;
			NoemieStandardCode = _rhs.NoemieStandardCode;
			ReturnType = _rhs.ReturnType;
			ReturnLabel = _rhs.ReturnLabel;
			SenderType = _rhs.SenderType;
			SenderOrganizationCode = _rhs.SenderOrganizationCode;
			SenderOrganizationName = _rhs.SenderOrganizationName;
			RspDate = _rhs.RspDate;
			PayementRecipientNumber = _rhs.PayementRecipientNumber;
			LotNumber = _rhs.LotNumber;
			InvoiceNumber = _rhs.InvoiceNumber;
			RiskCode = _rhs.RiskCode;
			BeneficiaryName = _rhs.BeneficiaryName;
			AmcMemberNumber = _rhs.AmcMemberNumber;
			AmoAskedAmount = _rhs.AmoAskedAmount;
			AmoPaidAmount = _rhs.AmoPaidAmount;
			AmoPartStatusCode = _rhs.AmoPartStatusCode;
			AmoPartStatusText = _rhs.AmoPartStatusText;
			AmcAskedAmount = _rhs.AmcAskedAmount;
			AmcPaidAmount = _rhs.AmcPaidAmount;
			AmcPartStatusCode = _rhs.AmcPartStatusCode;
			AmcPartStatusText = _rhs.AmcPartStatusText;
			AmcProcessingCode = _rhs.AmcProcessingCode;
			AmcProcessingText = _rhs.AmcProcessingText;
			AmcPayingCode = _rhs.AmcPayingCode;
			FinancialMouvementPay = _rhs.FinancialMouvementPay;
			FinancialMovementStatusCode = _rhs.FinancialMovementStatusCode;
			FinancialMovementStatusText = _rhs.FinancialMovementStatusText;
			PonctualPayementAmount = _rhs.PonctualPayementAmount;
			PonctualPayementCode = _rhs.PonctualPayementCode;
			PonctualPayementText = _rhs.PonctualPayementText;
			TotalPaidAmount = _rhs.TotalPaidAmount;
			PayingOrganization = _rhs.PayingOrganization;
			ArchivingCriterion = _rhs.ArchivingCriterion;
			BankTransferText = _rhs.BankTransferText;
			RejectionText = _rhs.RejectionText;
			Message = _rhs.Message;
			UpFlowNatureCode = _rhs.UpFlowNatureCode;
			RejectionCode = _rhs.RejectionCode;
			SvRspType = _rhs.SvRspType;
			
			
		}

		/// <summary>
		/// Base values are copied first. The id, timestamp, user stamp and SvRspDt are handled only
		/// when _includeMedicalProperties is true; every other scalar is always compared and
		/// copied. The method returns true when at least one compared value differed, so callers
		/// can tell whether the entity was modified.
		/// </summary>
		protected override bool InitWith(SvRsp _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
		{
			var changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

		// With _includeMedicalProperties false, this instance keeps its own id, timestamp and
		// stamps even if _rhs carries different ones.
		if(_includeMedicalProperties)
		{
			if (SvRspId != _rhs.SvRspId) 
			{ 
				SvRspId = _rhs.SvRspId;
				changed = true;
			}
			// A timestamp difference is always copied, but it counts as a change only when
			// _includeTimeStampChanges is true. A row whose only difference is a new timestamp
			// therefore returns false by default.
			if ((SvRspTs == null && _rhs.SvRspTs != null) ||
				(SvRspTs != null && _rhs.SvRspTs == null))
			{
				SvRspTs = _rhs.SvRspTs;
				changed |= _includeTimeStampChanges;
			}
			else if (_rhs.SvRspTs != null && SvRspTs != null && !_rhs.SvRspTs.SequenceEqual(SvRspTs))
			{
				SvRspTs = _rhs.SvRspTs;
				changed |= _includeTimeStampChanges;
			}
			// An empty user stamp on _rhs never overwrites the local one. For example, a local
			// stamp G with Guid.Empty on _rhs keeps G and reports no change.
			if (SvRspUs != _rhs.SvRspUs && _rhs.SvRspUs != Guid.Empty) 
			{ 
				SvRspUs = _rhs.SvRspUs;
				changed = true;
			}
			
			// Both dates drop their millisecond component before the comparison. For example,
			// 10:00:00.250 and 10:00:00.900 both become 10:00:00.000, so they count as equal and
			// nothing is copied. Ticks finer than a millisecond are not removed. When the dates do
			// differ, the full value including milliseconds is copied.
			if(				(SvRspDt.AddMilliseconds(-SvRspDt.Millisecond)) != 
				(_rhs.SvRspDt.AddMilliseconds(-_rhs.SvRspDt.Millisecond)))
			{
				SvRspDt = _rhs.SvRspDt;
				changed = true;
			}
			
			
		}
			// From here on, each scalar is compared and copied no matter which flags were passed.
			if (SvFileInId != _rhs.SvFileInId) 
			{ 
				SvFileInId = _rhs.SvFileInId;
				changed = true;
			}
			if (HpId != _rhs.HpId) 
			{ 
				HpId = _rhs.HpId;
				changed = true;
			}
			if (FseDreId != _rhs.FseDreId) 
			{ 
				FseDreId = _rhs.FseDreId;
				changed = true;
			}
			if (NoemieStandardCode != _rhs.NoemieStandardCode) 
			{ 
				NoemieStandardCode = _rhs.NoemieStandardCode;
				changed = true;
			}
			if (ReturnType != _rhs.ReturnType) 
			{ 
				ReturnType = _rhs.ReturnType;
				changed = true;
			}
			if (ReturnLabel != _rhs.ReturnLabel) 
			{ 
				ReturnLabel = _rhs.ReturnLabel;
				changed = true;
			}
			if (SenderType != _rhs.SenderType) 
			{ 
				SenderType = _rhs.SenderType;
				changed = true;
			}
			if (SenderOrganizationCode != _rhs.SenderOrganizationCode) 
			{ 
				SenderOrganizationCode = _rhs.SenderOrganizationCode;
				changed = true;
			}
			if (SenderOrganizationName != _rhs.SenderOrganizationName) 
			{ 
				SenderOrganizationName = _rhs.SenderOrganizationName;
				changed = true;
			}
			
			// RspDate follows the same millisecond-stripping rule as SvRspDt. The value is only
			// replaced when the dates differ at second level or below a millisecond.
			if(				(RspDate.AddMilliseconds(-RspDate.Millisecond)) != 
				(_rhs.RspDate.AddMilliseconds(-_rhs.RspDate.Millisecond)))
			{
				RspDate = _rhs.RspDate;
				changed = true;
			}
			
			if (PayementRecipientNumber != _rhs.PayementRecipientNumber) 
			{ 
				PayementRecipientNumber = _rhs.PayementRecipientNumber;
				changed = true;
			}
			if (LotNumber != _rhs.LotNumber) 
			{ 
				LotNumber = _rhs.LotNumber;
				changed = true;
			}
			if (InvoiceNumber != _rhs.InvoiceNumber) 
			{ 
				InvoiceNumber = _rhs.InvoiceNumber;
				changed = true;
			}
			if (RiskCode != _rhs.RiskCode) 
			{ 
				RiskCode = _rhs.RiskCode;
				changed = true;
			}
			if (BeneficiaryName != _rhs.BeneficiaryName) 
			{ 
				BeneficiaryName = _rhs.BeneficiaryName;
				changed = true;
			}
			if (AmcMemberNumber != _rhs.AmcMemberNumber) 
			{ 
				AmcMemberNumber = _rhs.AmcMemberNumber;
				changed = true;
			}
			// Decimal amounts compare by value, so 1.0m and 1.00m count as equal and are not
			// copied, even though their scale differs.
			if (AmoAskedAmount != _rhs.AmoAskedAmount) 
			{ 
				AmoAskedAmount = _rhs.AmoAskedAmount;
				changed = true;
			}
			if (AmoPaidAmount != _rhs.AmoPaidAmount) 
			{ 
				AmoPaidAmount = _rhs.AmoPaidAmount;
				changed = true;
			}
			if (AmoPartStatusCode != _rhs.AmoPartStatusCode) 
			{ 
				AmoPartStatusCode = _rhs.AmoPartStatusCode;
				changed = true;
			}
			if (AmoPartStatusText != _rhs.AmoPartStatusText) 
			{ 
				AmoPartStatusText = _rhs.AmoPartStatusText;
				changed = true;
			}
			if (AmcAskedAmount != _rhs.AmcAskedAmount) 
			{ 
				AmcAskedAmount = _rhs.AmcAskedAmount;
				changed = true;
			}
			if (AmcPaidAmount != _rhs.AmcPaidAmount) 
			{ 
				AmcPaidAmount = _rhs.AmcPaidAmount;
				changed = true;
			}
			if (AmcPartStatusCode != _rhs.AmcPartStatusCode) 
			{ 
				AmcPartStatusCode = _rhs.AmcPartStatusCode;
				changed = true;
			}
			if (AmcPartStatusText != _rhs.AmcPartStatusText) 
			{ 
				AmcPartStatusText = _rhs.AmcPartStatusText;
				changed = true;
			}
			if (AmcProcessingCode != _rhs.AmcProcessingCode) 
			{ 
				AmcProcessingCode = _rhs.AmcProcessingCode;
				changed = true;
			}
			if (AmcProcessingText != _rhs.AmcProcessingText) 
			{ 
				AmcProcessingText = _rhs.AmcProcessingText;
				changed = true;
			}
			if (AmcPayingCode != _rhs.AmcPayingCode) 
			{ 
				AmcPayingCode = _rhs.AmcPayingCode;
				changed = true;
			}
			if (FinancialMouvementPay != _rhs.FinancialMouvementPay) 
			{ 
				FinancialMouvementPay = _rhs.FinancialMouvementPay;
				changed = true;
			}
			if (FinancialMovementStatusCode != _rhs.FinancialMovementStatusCode) 
			{ 
				FinancialMovementStatusCode = _rhs.FinancialMovementStatusCode;
				changed = true;
			}
			if (FinancialMovementStatusText != _rhs.FinancialMovementStatusText) 
			{ 
				FinancialMovementStatusText = _rhs.FinancialMovementStatusText;
				changed = true;
			}
			if (PonctualPayementAmount != _rhs.PonctualPayementAmount) 
			{ 
				PonctualPayementAmount = _rhs.PonctualPayementAmount;
				changed = true;
			}
			if (PonctualPayementCode != _rhs.PonctualPayementCode) 
			{ 
				PonctualPayementCode = _rhs.PonctualPayementCode;
				changed = true;
			}
			if (PonctualPayementText != _rhs.PonctualPayementText) 
			{ 
				PonctualPayementText = _rhs.PonctualPayementText;
				changed = true;
			}
			if (TotalPaidAmount != _rhs.TotalPaidAmount) 
			{ 
				TotalPaidAmount = _rhs.TotalPaidAmount;
				changed = true;
			}
			if (PayingOrganization != _rhs.PayingOrganization) 
			{ 
				PayingOrganization = _rhs.PayingOrganization;
				changed = true;
			}
			if (ArchivingCriterion != _rhs.ArchivingCriterion) 
			{ 
				ArchivingCriterion = _rhs.ArchivingCriterion;
				changed = true;
			}
			if (BankTransferText != _rhs.BankTransferText) 
			{ 
				BankTransferText = _rhs.BankTransferText;
				changed = true;
			}
			if (RejectionText != _rhs.RejectionText) 
			{ 
				RejectionText = _rhs.RejectionText;
				changed = true;
			}
			if (Message != _rhs.Message) 
			{ 
				Message = _rhs.Message;
				changed = true;
			}
			if (UpFlowNatureCode != _rhs.UpFlowNatureCode) 
			{ 
				UpFlowNatureCode = _rhs.UpFlowNatureCode;
				changed = true;
			}
			if (RejectionCode != _rhs.RejectionCode) 
			{ 
				RejectionCode = _rhs.RejectionCode;
				changed = true;
			}
			if (SvRspType != _rhs.SvRspType) 
			{ 
				SvRspType = _rhs.SvRspType;
				changed = true;
			}
			// With navigation properties included, the method reports a change without comparing
			// anything. This instance then refers to the same Hp, SvFileIn and FseDre objects and
			// the same collection objects as _rhs. Adding to Writings afterwards therefore also
			// adds to _rhs.Writings.
			if (_includeNavigationProperties)
			{
				changed = true;
				
				this.Hp = _rhs.Hp;
				this.SvFileIn = _rhs.SvFileIn;
				this.FseDre = _rhs.FseDre;
				this.Writings = _rhs.Writings;
				this.AccountancyWritingLines = _rhs.AccountancyWritingLines;
			}
// True if the base call or any field above changed, or if navigation properties were copied.
return changed;
		}
		
		/// <summary>
		/// Three-way merge. _historycalEntity is the common starting version, _updatedEntity the
		/// incoming version and _editedEntity the local edit. For each field: if the edit left the
		/// value unchanged, the updated value is taken. If the edit changed it, the edited value is
		/// kept only when the updated version did not also change it; otherwise the updated value
		/// wins. Example: history "A", edit "B", update "A" gives "B"; history "A", edit "B",
		/// update "C" gives "C". Ids, the timestamp, the user stamp and navigation properties are
		/// not merged in this method.
		/// </summary>
		protected override void Merge(SvRsp _historycalEntity, SvRsp _updatedEntity, SvRsp _editedEntity)
		{
		
			base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
		
			if (_historycalEntity.SvFileInId != _editedEntity.SvFileInId)
				SvFileInId = (_historycalEntity.SvFileInId == _updatedEntity.SvFileInId) ? _editedEntity.SvFileInId : _updatedEntity.SvFileInId;
			else
				SvFileInId = _updatedEntity.SvFileInId;
			if (_historycalEntity.HpId != _editedEntity.HpId)
				HpId = (_historycalEntity.HpId == _updatedEntity.HpId) ? _editedEntity.HpId : _updatedEntity.HpId;
			else
				HpId = _updatedEntity.HpId;
			if (_historycalEntity.FseDreId != _editedEntity.FseDreId)
				FseDreId = (_historycalEntity.FseDreId == _updatedEntity.FseDreId) ? _editedEntity.FseDreId : _updatedEntity.FseDreId;
			else
				FseDreId = _updatedEntity.FseDreId;
			if (_historycalEntity.NoemieStandardCode != _editedEntity.NoemieStandardCode)
				NoemieStandardCode = (_historycalEntity.NoemieStandardCode == _updatedEntity.NoemieStandardCode) ? _editedEntity.NoemieStandardCode : _updatedEntity.NoemieStandardCode;
			else
				NoemieStandardCode = _updatedEntity.NoemieStandardCode;
			if (_historycalEntity.ReturnType != _editedEntity.ReturnType)
				ReturnType = (_historycalEntity.ReturnType == _updatedEntity.ReturnType) ? _editedEntity.ReturnType : _updatedEntity.ReturnType;
			else
				ReturnType = _updatedEntity.ReturnType;
			if (_historycalEntity.ReturnLabel != _editedEntity.ReturnLabel)
				ReturnLabel = (_historycalEntity.ReturnLabel == _updatedEntity.ReturnLabel) ? _editedEntity.ReturnLabel : _updatedEntity.ReturnLabel;
			else
				ReturnLabel = _updatedEntity.ReturnLabel;
			if (_historycalEntity.SenderType != _editedEntity.SenderType)
				SenderType = (_historycalEntity.SenderType == _updatedEntity.SenderType) ? _editedEntity.SenderType : _updatedEntity.SenderType;
			else
				SenderType = _updatedEntity.SenderType;
			if (_historycalEntity.SenderOrganizationCode != _editedEntity.SenderOrganizationCode)
				SenderOrganizationCode = (_historycalEntity.SenderOrganizationCode == _updatedEntity.SenderOrganizationCode) ? _editedEntity.SenderOrganizationCode : _updatedEntity.SenderOrganizationCode;
			else
				SenderOrganizationCode = _updatedEntity.SenderOrganizationCode;
			if (_historycalEntity.SenderOrganizationName != _editedEntity.SenderOrganizationName)
				SenderOrganizationName = (_historycalEntity.SenderOrganizationName == _updatedEntity.SenderOrganizationName) ? _editedEntity.SenderOrganizationName : _updatedEntity.SenderOrganizationName;
			else
				SenderOrganizationName = _updatedEntity.SenderOrganizationName;
			// Unlike InitWith and IsSame, RspDate is compared exactly here, milliseconds included.
			// Two dates that differ only in milliseconds therefore count as an edit.
			if (_historycalEntity.RspDate != _editedEntity.RspDate)
				RspDate = (_historycalEntity.RspDate == _updatedEntity.RspDate) ? _editedEntity.RspDate : _updatedEntity.RspDate;
			else
				RspDate = _updatedEntity.RspDate;
			if (_historycalEntity.PayementRecipientNumber != _editedEntity.PayementRecipientNumber)
				PayementRecipientNumber = (_historycalEntity.PayementRecipientNumber == _updatedEntity.PayementRecipientNumber) ? _editedEntity.PayementRecipientNumber : _updatedEntity.PayementRecipientNumber;
			else
				PayementRecipientNumber = _updatedEntity.PayementRecipientNumber;
			if (_historycalEntity.LotNumber != _editedEntity.LotNumber)
				LotNumber = (_historycalEntity.LotNumber == _updatedEntity.LotNumber) ? _editedEntity.LotNumber : _updatedEntity.LotNumber;
			else
				LotNumber = _updatedEntity.LotNumber;
			if (_historycalEntity.InvoiceNumber != _editedEntity.InvoiceNumber)
				InvoiceNumber = (_historycalEntity.InvoiceNumber == _updatedEntity.InvoiceNumber) ? _editedEntity.InvoiceNumber : _updatedEntity.InvoiceNumber;
			else
				InvoiceNumber = _updatedEntity.InvoiceNumber;
			if (_historycalEntity.RiskCode != _editedEntity.RiskCode)
				RiskCode = (_historycalEntity.RiskCode == _updatedEntity.RiskCode) ? _editedEntity.RiskCode : _updatedEntity.RiskCode;
			else
				RiskCode = _updatedEntity.RiskCode;
			if (_historycalEntity.BeneficiaryName != _editedEntity.BeneficiaryName)
				BeneficiaryName = (_historycalEntity.BeneficiaryName == _updatedEntity.BeneficiaryName) ? _editedEntity.BeneficiaryName : _updatedEntity.BeneficiaryName;
			else
				BeneficiaryName = _updatedEntity.BeneficiaryName;
			if (_historycalEntity.AmcMemberNumber != _editedEntity.AmcMemberNumber)
				AmcMemberNumber = (_historycalEntity.AmcMemberNumber == _updatedEntity.AmcMemberNumber) ? _editedEntity.AmcMemberNumber : _updatedEntity.AmcMemberNumber;
			else
				AmcMemberNumber = _updatedEntity.AmcMemberNumber;
			if (_historycalEntity.AmoAskedAmount != _editedEntity.AmoAskedAmount)
				AmoAskedAmount = (_historycalEntity.AmoAskedAmount == _updatedEntity.AmoAskedAmount) ? _editedEntity.AmoAskedAmount : _updatedEntity.AmoAskedAmount;
			else
				AmoAskedAmount = _updatedEntity.AmoAskedAmount;
			if (_historycalEntity.AmoPaidAmount != _editedEntity.AmoPaidAmount)
				AmoPaidAmount = (_historycalEntity.AmoPaidAmount == _updatedEntity.AmoPaidAmount) ? _editedEntity.AmoPaidAmount : _updatedEntity.AmoPaidAmount;
			else
				AmoPaidAmount = _updatedEntity.AmoPaidAmount;
			if (_historycalEntity.AmoPartStatusCode != _editedEntity.AmoPartStatusCode)
				AmoPartStatusCode = (_historycalEntity.AmoPartStatusCode == _updatedEntity.AmoPartStatusCode) ? _editedEntity.AmoPartStatusCode : _updatedEntity.AmoPartStatusCode;
			else
				AmoPartStatusCode = _updatedEntity.AmoPartStatusCode;
			if (_historycalEntity.AmoPartStatusText != _editedEntity.AmoPartStatusText)
				AmoPartStatusText = (_historycalEntity.AmoPartStatusText == _updatedEntity.AmoPartStatusText) ? _editedEntity.AmoPartStatusText : _updatedEntity.AmoPartStatusText;
			else
				AmoPartStatusText = _updatedEntity.AmoPartStatusText;
			if (_historycalEntity.AmcAskedAmount != _editedEntity.AmcAskedAmount)
				AmcAskedAmount = (_historycalEntity.AmcAskedAmount == _updatedEntity.AmcAskedAmount) ? _editedEntity.AmcAskedAmount : _updatedEntity.AmcAskedAmount;
			else
				AmcAskedAmount = _updatedEntity.AmcAskedAmount;
			if (_historycalEntity.AmcPaidAmount != _editedEntity.AmcPaidAmount)
				AmcPaidAmount = (_historycalEntity.AmcPaidAmount == _updatedEntity.AmcPaidAmount) ? _editedEntity.AmcPaidAmount : _updatedEntity.AmcPaidAmount;
			else
				AmcPaidAmount = _updatedEntity.AmcPaidAmount;
			if (_historycalEntity.AmcPartStatusCode != _editedEntity.AmcPartStatusCode)
				AmcPartStatusCode = (_historycalEntity.AmcPartStatusCode == _updatedEntity.AmcPartStatusCode) ? _editedEntity.AmcPartStatusCode : _updatedEntity.AmcPartStatusCode;
			else
				AmcPartStatusCode = _updatedEntity.AmcPartStatusCode;
			if (_historycalEntity.AmcPartStatusText != _editedEntity.AmcPartStatusText)
				AmcPartStatusText = (_historycalEntity.AmcPartStatusText == _updatedEntity.AmcPartStatusText) ? _editedEntity.AmcPartStatusText : _updatedEntity.AmcPartStatusText;
			else
				AmcPartStatusText = _updatedEntity.AmcPartStatusText;
			if (_historycalEntity.AmcProcessingCode != _editedEntity.AmcProcessingCode)
				AmcProcessingCode = (_historycalEntity.AmcProcessingCode == _updatedEntity.AmcProcessingCode) ? _editedEntity.AmcProcessingCode : _updatedEntity.AmcProcessingCode;
			else
				AmcProcessingCode = _updatedEntity.AmcProcessingCode;
			if (_historycalEntity.AmcProcessingText != _editedEntity.AmcProcessingText)
				AmcProcessingText = (_historycalEntity.AmcProcessingText == _updatedEntity.AmcProcessingText) ? _editedEntity.AmcProcessingText : _updatedEntity.AmcProcessingText;
			else
				AmcProcessingText = _updatedEntity.AmcProcessingText;
			if (_historycalEntity.AmcPayingCode != _editedEntity.AmcPayingCode)
				AmcPayingCode = (_historycalEntity.AmcPayingCode == _updatedEntity.AmcPayingCode) ? _editedEntity.AmcPayingCode : _updatedEntity.AmcPayingCode;
			else
				AmcPayingCode = _updatedEntity.AmcPayingCode;
			if (_historycalEntity.FinancialMouvementPay != _editedEntity.FinancialMouvementPay)
				FinancialMouvementPay = (_historycalEntity.FinancialMouvementPay == _updatedEntity.FinancialMouvementPay) ? _editedEntity.FinancialMouvementPay : _updatedEntity.FinancialMouvementPay;
			else
				FinancialMouvementPay = _updatedEntity.FinancialMouvementPay;
			if (_historycalEntity.FinancialMovementStatusCode != _editedEntity.FinancialMovementStatusCode)
				FinancialMovementStatusCode = (_historycalEntity.FinancialMovementStatusCode == _updatedEntity.FinancialMovementStatusCode) ? _editedEntity.FinancialMovementStatusCode : _updatedEntity.FinancialMovementStatusCode;
			else
				FinancialMovementStatusCode = _updatedEntity.FinancialMovementStatusCode;
			if (_historycalEntity.FinancialMovementStatusText != _editedEntity.FinancialMovementStatusText)
				FinancialMovementStatusText = (_historycalEntity.FinancialMovementStatusText == _updatedEntity.FinancialMovementStatusText) ? _editedEntity.FinancialMovementStatusText : _updatedEntity.FinancialMovementStatusText;
			else
				FinancialMovementStatusText = _updatedEntity.FinancialMovementStatusText;
			if (_historycalEntity.PonctualPayementAmount != _editedEntity.PonctualPayementAmount)
				PonctualPayementAmount = (_historycalEntity.PonctualPayementAmount == _updatedEntity.PonctualPayementAmount) ? _editedEntity.PonctualPayementAmount : _updatedEntity.PonctualPayementAmount;
			else
				PonctualPayementAmount = _updatedEntity.PonctualPayementAmount;
			if (_historycalEntity.PonctualPayementCode != _editedEntity.PonctualPayementCode)
				PonctualPayementCode = (_historycalEntity.PonctualPayementCode == _updatedEntity.PonctualPayementCode) ? _editedEntity.PonctualPayementCode : _updatedEntity.PonctualPayementCode;
			else
				PonctualPayementCode = _updatedEntity.PonctualPayementCode;
			if (_historycalEntity.PonctualPayementText != _editedEntity.PonctualPayementText)
				PonctualPayementText = (_historycalEntity.PonctualPayementText == _updatedEntity.PonctualPayementText) ? _editedEntity.PonctualPayementText : _updatedEntity.PonctualPayementText;
			else
				PonctualPayementText = _updatedEntity.PonctualPayementText;
			if (_historycalEntity.TotalPaidAmount != _editedEntity.TotalPaidAmount)
				TotalPaidAmount = (_historycalEntity.TotalPaidAmount == _updatedEntity.TotalPaidAmount) ? _editedEntity.TotalPaidAmount : _updatedEntity.TotalPaidAmount;
			else
				TotalPaidAmount = _updatedEntity.TotalPaidAmount;
			if (_historycalEntity.PayingOrganization != _editedEntity.PayingOrganization)
				PayingOrganization = (_historycalEntity.PayingOrganization == _updatedEntity.PayingOrganization) ? _editedEntity.PayingOrganization : _updatedEntity.PayingOrganization;
			else
				PayingOrganization = _updatedEntity.PayingOrganization;
			if (_historycalEntity.ArchivingCriterion != _editedEntity.ArchivingCriterion)
				ArchivingCriterion = (_historycalEntity.ArchivingCriterion == _updatedEntity.ArchivingCriterion) ? _editedEntity.ArchivingCriterion : _updatedEntity.ArchivingCriterion;
			else
				ArchivingCriterion = _updatedEntity.ArchivingCriterion;
			if (_historycalEntity.BankTransferText != _editedEntity.BankTransferText)
				BankTransferText = (_historycalEntity.BankTransferText == _updatedEntity.BankTransferText) ? _editedEntity.BankTransferText : _updatedEntity.BankTransferText;
			else
				BankTransferText = _updatedEntity.BankTransferText;
			if (_historycalEntity.RejectionText != _editedEntity.RejectionText)
				RejectionText = (_historycalEntity.RejectionText == _updatedEntity.RejectionText) ? _editedEntity.RejectionText : _updatedEntity.RejectionText;
			else
				RejectionText = _updatedEntity.RejectionText;
			if (_historycalEntity.Message != _editedEntity.Message)
				Message = (_historycalEntity.Message == _updatedEntity.Message) ? _editedEntity.Message : _updatedEntity.Message;
			else
				Message = _updatedEntity.Message;
			if (_historycalEntity.UpFlowNatureCode != _editedEntity.UpFlowNatureCode)
				UpFlowNatureCode = (_historycalEntity.UpFlowNatureCode == _updatedEntity.UpFlowNatureCode) ? _editedEntity.UpFlowNatureCode : _updatedEntity.UpFlowNatureCode;
			else
				UpFlowNatureCode = _updatedEntity.UpFlowNatureCode;
			if (_historycalEntity.RejectionCode != _editedEntity.RejectionCode)
				RejectionCode = (_historycalEntity.RejectionCode == _updatedEntity.RejectionCode) ? _editedEntity.RejectionCode : _updatedEntity.RejectionCode;
			else
				RejectionCode = _updatedEntity.RejectionCode;
			if (_historycalEntity.SvRspType != _editedEntity.SvRspType)
				SvRspType = (_historycalEntity.SvRspType == _updatedEntity.SvRspType) ? _editedEntity.SvRspType : _updatedEntity.SvRspType;
			else
				SvRspType = _updatedEntity.SvRspType;
		}

		/// <summary>
		/// Runs the base comparison first, then checks fields in order and returns false at the
		/// first difference. The id, timestamp, user stamp and SvRspDt are compared only when
		/// _includeMedicalProperties is true. Navigation properties and collection contents are
		/// never compared.
		/// </summary>
		public override bool IsSame(SvRsp _rhs, bool _includeMedicalProperties)
		{
			if(!base.IsSame(_rhs, _includeMedicalProperties))
				return false;
			if(_includeMedicalProperties)
			{
			if (SvRspId != _rhs.SvRspId) 
				return false;
			// Two null timestamps count as equal. One null and one non-null are different. Two
			// arrays are equal only when they hold the same bytes in the same order.
			if (!((SvRspTs == null && _rhs.SvRspTs == null) || (SvRspTs != null && _rhs.SvRspTs != null && SvRspTs.SequenceEqual(_rhs.SvRspTs))))
				return false;
			// Compared exactly here, so Guid.Empty differs from a real stamp. InitWith, by
			// contrast, never copies an empty stamp from _rhs, so a compare after an InitWith can
			// still report a difference.
			if (SvRspUs != _rhs.SvRspUs) 
				return false;
			
				// Same millisecond stripping as in InitWith, so dates that differ only in
				// milliseconds count as the same.
				if((SvRspDt.AddMilliseconds(-SvRspDt.Millisecond)) != 
				(_rhs.SvRspDt.AddMilliseconds(-_rhs.SvRspDt.Millisecond)))
					return false;
				
			
			}
			if (SvFileInId != _rhs.SvFileInId) 
				return false;
			if (HpId != _rhs.HpId) 
				return false;
			if (FseDreId != _rhs.FseDreId) 
				return false;
			if (NoemieStandardCode != _rhs.NoemieStandardCode) 
				return false;
			if (ReturnType != _rhs.ReturnType) 
				return false;
			if (ReturnLabel != _rhs.ReturnLabel) 
				return false;
			if (SenderType != _rhs.SenderType) 
				return false;
			if (SenderOrganizationCode != _rhs.SenderOrganizationCode) 
				return false;
			if (SenderOrganizationName != _rhs.SenderOrganizationName) 
				return false;
			
				// RspDate counts as equal after dropping milliseconds, for example 12:30:15.100
				// and 12:30:15.999.
				if((RspDate.AddMilliseconds(-RspDate.Millisecond)) != 
				(_rhs.RspDate.AddMilliseconds(-_rhs.RspDate.Millisecond)))
					return false;
				
			
			if (PayementRecipientNumber != _rhs.PayementRecipientNumber) 
				return false;
			if (LotNumber != _rhs.LotNumber) 
				return false;
			if (InvoiceNumber != _rhs.InvoiceNumber) 
				return false;
			if (RiskCode != _rhs.RiskCode) 
				return false;
			if (BeneficiaryName != _rhs.BeneficiaryName) 
				return false;
			if (AmcMemberNumber != _rhs.AmcMemberNumber) 
				return false;
			if (AmoAskedAmount != _rhs.AmoAskedAmount) 
				return false;
			if (AmoPaidAmount != _rhs.AmoPaidAmount) 
				return false;
			if (AmoPartStatusCode != _rhs.AmoPartStatusCode) 
				return false;
			if (AmoPartStatusText != _rhs.AmoPartStatusText) 
				return false;
			if (AmcAskedAmount != _rhs.AmcAskedAmount) 
				return false;
			if (AmcPaidAmount != _rhs.AmcPaidAmount) 
				return false;
			if (AmcPartStatusCode != _rhs.AmcPartStatusCode) 
				return false;
			if (AmcPartStatusText != _rhs.AmcPartStatusText) 
				return false;
			if (AmcProcessingCode != _rhs.AmcProcessingCode) 
				return false;
			if (AmcProcessingText != _rhs.AmcProcessingText) 
				return false;
			if (AmcPayingCode != _rhs.AmcPayingCode) 
				return false;
			if (FinancialMouvementPay != _rhs.FinancialMouvementPay) 
				return false;
			if (FinancialMovementStatusCode != _rhs.FinancialMovementStatusCode) 
				return false;
			if (FinancialMovementStatusText != _rhs.FinancialMovementStatusText) 
				return false;
			if (PonctualPayementAmount != _rhs.PonctualPayementAmount) 
				return false;
			if (PonctualPayementCode != _rhs.PonctualPayementCode) 
				return false;
			if (PonctualPayementText != _rhs.PonctualPayementText) 
				return false;
			if (TotalPaidAmount != _rhs.TotalPaidAmount) 
				return false;
			if (PayingOrganization != _rhs.PayingOrganization) 
				return false;
			if (ArchivingCriterion != _rhs.ArchivingCriterion) 
				return false;
			if (BankTransferText != _rhs.BankTransferText) 
				return false;
			if (RejectionText != _rhs.RejectionText) 
				return false;
			if (Message != _rhs.Message) 
				return false;
			if (UpFlowNatureCode != _rhs.UpFlowNatureCode) 
				return false;
			if (RejectionCode != _rhs.RejectionCode) 
				return false;
			if (SvRspType != _rhs.SvRspType) 
				return false;
			return true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Primary key, also exposed as the base class's Id.
		/// </summary>
		public System.Guid SvRspId { get; set; }
		/// <summary>
		/// Timestamp bytes, also exposed as TimeStampDatas. It starts as null on a new instance.
		/// </summary>
		public byte[] SvRspTs { get; set; }
		public System.Guid SvRspUs { get; set; }
		public System.DateTime SvRspDt { get; set; }
		/// <summary>
		/// Required link to the SvFileIn record. It is not nullable, so an unset value is
		/// Guid.Empty.
		/// </summary>
		public System.Guid SvFileInId { get; set; }
		/// <summary>
		/// Optional links. Null means the record has no Hp or FseDre.
		/// </summary>
		public System.Guid? HpId { get; set; }
		public System.Guid? FseDreId { get; set; }
		public eNoemiePsStandardCode NoemieStandardCode { get; set; }
		/// <summary>
		/// Asks consumers that honor data annotations to keep an empty string as empty rather than
		/// turn it into null. The same attribute is on every string column below.
		/// </summary>
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ReturnType { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ReturnLabel { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string SenderType { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string SenderOrganizationCode { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string SenderOrganizationName { get; set; }
		/// <summary>
		/// Defaults to 1899-12-31 through the constructor rather than DateTime.MinValue.
		/// </summary>
		public System.DateTime RspDate { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string PayementRecipientNumber { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string LotNumber { get; set; }
		/// <summary>
		/// Numeric, so it defaults to 0 and has no empty-string default like the string columns.
		/// </summary>
		public long InvoiceNumber { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string RiskCode { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string BeneficiaryName { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcMemberNumber { get; set; }
		/// <summary>
		/// Amounts are decimals defaulting to 0; IsSame and InitWith compare them by value.
		/// </summary>
		public decimal AmoAskedAmount { get; set; }
		public decimal AmoPaidAmount { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmoPartStatusCode { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmoPartStatusText { get; set; }
		public decimal AmcAskedAmount { get; set; }
		public decimal AmcPaidAmount { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcPartStatusCode { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcPartStatusText { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcProcessingCode { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcProcessingText { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string AmcPayingCode { get; set; }
		public decimal FinancialMouvementPay { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string FinancialMovementStatusCode { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string FinancialMovementStatusText { get; set; }
		public decimal PonctualPayementAmount { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string PonctualPayementCode { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string PonctualPayementText { get; set; }
		public decimal TotalPaidAmount { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string PayingOrganization { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string ArchivingCriterion { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string BankTransferText { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string RejectionText { get; set; }
		[DisplayFormat(ConvertEmptyStringToNull = false)]
		public string Message { get; set; }

		///<summary>
		/// UpFlowNatureCode
		///</summary>
		public eNatureUpFlow UpFlowNatureCode { get; set; }

		///<summary>
		/// RejectionCode
		///</summary>
		[DisplayFormat(ConvertEmptyStringToNull=false)]
		public string RejectionCode { get; set; }

		///<summary>
		/// Type de l'acquittement (Prestations ou Facture)
		///</summary>
		public eSvRspType SvRspType { get; set; }

		#endregion
		
		#region Navigation Properties

	/// <summary>
	/// Loaded object for HpId. It is not stored as a column, and setting it does not update HpId by
	/// itself.
	/// </summary>
	[SQLite.Ignore]
	public Hp Hp 
	{
		get; set;
	}

	/// <summary>
	/// Loaded object for SvFileInId. It is not stored as a column.
	/// </summary>
	[SQLite.Ignore]
	public SvFileIn SvFileIn 
	{
		get; set;
	}

	/// <summary>
	/// Loaded object for FseDreId. It is not stored as a column.
	/// </summary>
	[SQLite.Ignore]
	public FseDre FseDre 
	{
		get; set;
	}

	/// <summary>
	/// Child entries. The setter is private, so outside code can only change the collection's
	/// contents, not replace it.
	/// </summary>
	[SQLite.Ignore]
	public ICollection<Writing> Writings 
	{ 
		get; private set;
	}

	/// <summary>
	/// Child accountancy lines, with the same private-setter rule as Writings.
	/// </summary>
	[SQLite.Ignore]
	public ICollection<AccountancyWritingLine> AccountancyWritingLines 
	{ 
		get; private set;
	}

		/// <summary>
		/// Gives the base class both child collections as one sequence. OfType drops an entry that
		/// is null, so an unset collection is skipped instead of being returned as null. A new
		/// array is built on each access.
		/// </summary>
		protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
		{
			get
			{
				return new IEnumerable<IStructuredEntity>[] {
				this.Writings,
				this.AccountancyWritingLines,
				}.OfType<IEnumerable<IStructuredEntity>>();
			}
		}

		/// <summary>
		/// Each entry bundles three lambdas: one assigns the loaded entity (cast to its type, which
		/// throws if the object has another type), one reads it back, and one writes the matching
		/// foreign-key column. This lets base-class code wire up Hp, SvFileIn and FseDre without
		/// knowing their types. A new array is built on each access.
		/// </summary>
		protected override IEnumerable<NavigationProperty> NavigationProperties
		{
			get
			{
				return new[] {
				new NavigationProperty(e => this.Hp = (Hp)e, () => this.Hp, id => this.HpId = id),
				new NavigationProperty(e => this.SvFileIn = (SvFileIn)e, () => this.SvFileIn, id => this.SvFileInId = id),
				new NavigationProperty(e => this.FseDre = (FseDre)e, () => this.FseDre, id => this.FseDreId = id),
				};
			}
		}

		#endregion
	}
}
