/*
 * Holds one lot record as a row of the SQLite table FseDreLot, with its scalar columns, a
 * self-link to a previous lot, and in-memory links to related FseDre, LotScor, LotFile and Hp
 * objects. The overridden Id, TimeStampDatas, TimeStamp and UserStamp members redirect the base
 * class's generic members to this type's own FseDreLotId, FseDreLotTs, FseDreLotDt and FseDreLotUs
 * columns. InitWith copies another instance into this one and reports whether anything changed,
 * IsSame compares two instances, and Merge does a three-way merge of a historical, an updated and
 * an edited copy; each calls the base version first. InitWith and IsSame compare dates after
 * removing the millisecond component, while Merge compares them exactly. NavigationCollections and
 * NavigationProperties hand the related objects and their foreign-key setters to the base class as
 * collections and delegates.
 */
#pragma warning disable 108, 1591

namespace Selvolia.Medical.Objects
{
	using SQLite;
	using Selvolia.Data.Entity;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
	using System.Linq;

	/// <summary>
	/// SQLite-net maps the class to the table named here; every member marked [Ignore] is left out
	/// of the table, so only the plain auto-properties below become columns.
	/// </summary>
	[Table("FseDreLot")]
	public class FseDreLot : EvbeTecMobileObject<FseDreLot>
    {
        /// <summary>
        /// Id reads and writes FseDreLotId directly; [Ignore] keeps it from being stored as a
        /// second copy of the key column.
        /// </summary>
        [Ignore]
		public override Guid Id
		{
			get { return FseDreLotId; }
			set { FseDreLotId = value; }
		}
		
        /// <summary>
        /// The timestamp bytes live in FseDreLotTs; the array reference is passed through, not
        /// copied, so a caller that changes the returned array changes the entity.
        /// </summary>
        [Ignore]
		public override byte[] TimeStampDatas
		{
			get { return FseDreLotTs; }
			set { FseDreLotTs = value; }
		}
		
        /// <summary>
        /// TimeStamp forwards to FseDreLotDt, which InitWith and IsSame compare with milliseconds
        /// removed.
        /// </summary>
        [Ignore]
		public override DateTime TimeStamp
		{
			get { return FseDreLotDt; }
			set { FseDreLotDt = value; }
		}
		
        /// <summary>
        /// UserStamp forwards to FseDreLotUs; InitWith never overwrites it with an empty Guid
        /// coming from another instance.
        /// </summary>
        [Ignore]
		public override Guid UserStamp
		{
			get { return FseDreLotUs; }
			set { FseDreLotUs = value; }
		}

        /// <summary>
        /// Fixed per type: every FseDreLot reports the same eMedicalType value regardless of its
        /// data.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.FseDreLot; } }

        /// <summary>
        /// Always false for this type, whatever the column values hold.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return false; } }

        #region constructors

        /// <summary>
        /// Sets every string column except Crf to an empty string and both non-nullable dates to
        /// one fixed early date, so the string comparisons in InitWith and IsSame see empty values
        /// rather than null on new objects. The three collections start as empty HashSets; their
        /// setters are private, so within this class only this constructor and InitWith replace
        /// them.
        /// </summary>
        public FseDreLot()
        {
            Number = "";
            RecipientOrganizationName = "";
            ReceiptCode = "";
            ReceiptMessage = "";
            History = "";
            Syntax = "";
            TransmitterNumber = "";
            RecipientNumber = "";
            SmtpSubjectHeader = "";
            AmcNumber = "";
            AmcLeftEmailAdress = "";
            AmcRightEmailAdress = "";
            AgreementNumber = "";

            // Both non-nullable dates share one fixed default; ReceiptDate and DateSent are
            // nullable and stay null instead.
            CreationDate = new DateTime( 1899, 12, 31 );
            StatusDate = new DateTime( 1899, 12, 31 );

            // A HashSet keeps one entry when the same object is added twice, unless the entity
            // types define their own equality.
            FseDres = new HashSet < FseDre >();
            NextFseDreLots = new HashSet < FseDreLot >();
            LotScors = new HashSet < LotScor >();
        }

        /// <summary>
        /// Copy constructor: runs the default constructor first, then copies every column value
        /// from _rhs. Navigation collections and references are not copied, so the copy keeps the
        /// empty sets from this() and null references. Byte arrays (FseDreLotTs, BinaryDatas) are
        /// assigned by reference, so both objects share the same array.
        /// </summary>
        public FseDreLot( FseDreLot _rhs ) : this()
        {
            FseDreLotId = _rhs.FseDreLotId;
            // Right after this(), FseDreLotTs is null, so the first branch copies _rhs's array
            // when it has one and nothing happens when it is null; either way the result equals
            // _rhs.FseDreLotTs. The else-if branch cannot fire here because it needs both sides
            // non-null.
            if( ( null == FseDreLotTs && null != _rhs.FseDreLotTs ) || ( null != FseDreLotTs && null == _rhs.FseDreLotTs ) )
				FseDreLotTs = _rhs.FseDreLotTs;
			else if( null != _rhs.FseDreLotTs && null != FseDreLotTs && !FseDreLotTs.SequenceEqual( _rhs.FseDreLotTs ) )
				FseDreLotTs = _rhs.FseDreLotTs;
            FseDreLotUs = _rhs.FseDreLotUs;
            FseDreLotDt = _rhs.FseDreLotDt;
            // Foreign keys are copied as plain values; the related objects they point to are
            // neither fetched nor copied.
            SignatoryHpId = _rhs.SignatoryHpId;
            LotFileId = _rhs.LotFileId;
            PreviousFseDreLotId = _rhs.PreviousFseDreLotId;
            Number = _rhs.Number;
            CreationDate = _rhs.CreationDate;
            Status = _rhs.Status;
            StatusDate = _rhs.StatusDate;
            RecipientRegimeCode = _rhs.RecipientRegimeCode;
            RecipientOrganizationCode = _rhs.RecipientOrganizationCode;
            RecipientOrganizationName = _rhs.RecipientOrganizationName;
            // Only the array reference is copied; the bytes are shared with _rhs.
            BinaryDatas = _rhs.BinaryDatas;
            Crf = _rhs.Crf;
            ReceiptAcknowledgment = _rhs.ReceiptAcknowledgment;
            ReceiptDate = _rhs.ReceiptDate;
            ReceiptCode = _rhs.ReceiptCode;
            ReceiptMessage = _rhs.ReceiptMessage;
            RejectedInvoiceNumber = _rhs.RejectedInvoiceNumber;
            History = _rhs.History;
            Syntax = _rhs.Syntax;
            LotTransmitterType = _rhs.LotTransmitterType;
            TransmitterNumber = _rhs.TransmitterNumber;
            RecipientNumber = _rhs.RecipientNumber;
            FlowType = _rhs.FlowType;
            SmtpSubjectHeader = _rhs.SmtpSubjectHeader;
            AmcNumber = _rhs.AmcNumber;
            AmcLeftEmailAdress = _rhs.AmcLeftEmailAdress;
            AmcRightEmailAdress = _rhs.AmcRightEmailAdress;
            DateSent = _rhs.DateSent;
            PreviousLotFileId = _rhs.PreviousLotFileId;
            IsScorPaper = _rhs.IsScorPaper;
            AgreementNumber = _rhs.AgreementNumber;
            FseCount = _rhs.FseCount;
        }

		#endregion

		/// <summary>
		/// Copies _rhs into this object field by field and returns true when any copied value
		/// differed or the base call reported a difference. _includeMedicalProperties gates only
		/// the key and the three stamp columns; every other column is always compared and copied.
		/// _includeTimeStampChanges decides whether a changed FseDreLotTs counts toward the result;
		/// the array is copied either way.
		/// </summary>
		protected override bool InitWith( FseDreLot _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
		{
			// The base result seeds isDifferent, so a difference found there is kept even if every
			// field below matches.
			bool isDifferent = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );

			if( _includeMedicalProperties )
			{
	            // Copying the key replaces this entity's identity, so a call with
	            // _includeMedicalProperties true can make it stand for another record.
	            if( FseDreLotId != _rhs.FseDreLotId )
	            {
	                FseDreLotId = _rhs.FseDreLotId;
	                isDifferent = true;
	            }
            
	            // Null-aware test: a change from null to an array or back, or two arrays whose
	            // contents differ under SequenceEqual, triggers the copy. Example: with
	            // _includeTimeStampChanges false the array is replaced but isDifferent keeps its
	            // earlier value, so a timestamp-only change returns false.
	            if( ( null == FseDreLotTs && null != _rhs.FseDreLotTs ) || ( null != FseDreLotTs && null == _rhs.FseDreLotTs ) )
				{
					FseDreLotTs = _rhs.FseDreLotTs;
					isDifferent |= _includeTimeStampChanges;
				}
				else if( null != _rhs.FseDreLotTs && null != FseDreLotTs && !FseDreLotTs.SequenceEqual( _rhs.FseDreLotTs ) )
				{
					FseDreLotTs = _rhs.FseDreLotTs;
					isDifferent |= _includeTimeStampChanges;
				}
	            // An empty Guid on _rhs is treated as no user stamp: it never overwrites a set
	            // value and does not mark the object as different.
	            if( FseDreLotUs != _rhs.FseDreLotUs && _rhs.FseDreLotUs != Guid.Empty )
	            {
	                FseDreLotUs = _rhs.FseDreLotUs;
	                isDifferent = true;
	            }
	            // AddMilliseconds(-Millisecond) drops the whole milliseconds but keeps
	            // sub-millisecond ticks. Example: 10:00:00.250 and 10:00:00.900 both become
	            // 10:00:00.000 and count as equal, so nothing is copied; 10:00:00.2505 and
	            // 10:00:00.0000 become 10:00:00.0005 and 10:00:00.0000 and still differ.
	            if( FseDreLotDt.AddMilliseconds( -FseDreLotDt.Millisecond ) != _rhs.FseDreLotDt.AddMilliseconds( -_rhs.FseDreLotDt.Millisecond ) )
	            {
	                FseDreLotDt = _rhs.FseDreLotDt;
	                isDifferent = true;
	            }
			}

            // From here on every column is compared and copied whatever the flags say. String
            // fields compare with ==, which is ordinal and case-sensitive, and null equals only
            // null.
            if( SignatoryHpId != _rhs.SignatoryHpId )
            {
                SignatoryHpId = _rhs.SignatoryHpId;
                isDifferent = true;
            }
            if( LotFileId != _rhs.LotFileId )
            {
                LotFileId = _rhs.LotFileId;
                isDifferent = true;
            }
            if( PreviousFseDreLotId != _rhs.PreviousFseDreLotId )
            {
                PreviousFseDreLotId = _rhs.PreviousFseDreLotId;
                isDifferent = true;
            }
            if( Number != _rhs.Number )
            {
                Number = _rhs.Number;
                isDifferent = true;
            }
            // Same millisecond-stripping rule as FseDreLotDt; when a difference is found the full
            // value, milliseconds included, is copied.
            if( CreationDate.AddMilliseconds( -CreationDate.Millisecond ) != _rhs.CreationDate.AddMilliseconds( -_rhs.CreationDate.Millisecond ) )
            {
                CreationDate = _rhs.CreationDate;
                isDifferent = true;
            }
            if( Status != _rhs.Status )
            {
                Status = _rhs.Status;
                isDifferent = true;
            }
            if( StatusDate.AddMilliseconds( -StatusDate.Millisecond ) != _rhs.StatusDate.AddMilliseconds( -_rhs.StatusDate.Millisecond ) )
            {
                StatusDate = _rhs.StatusDate;
                isDifferent = true;
            }
            if( RecipientRegimeCode != _rhs.RecipientRegimeCode )
            {
                RecipientRegimeCode = _rhs.RecipientRegimeCode;
                isDifferent = true;
            }
            if( RecipientOrganizationCode != _rhs.RecipientOrganizationCode )
            {
                RecipientOrganizationCode = _rhs.RecipientOrganizationCode;
                isDifferent = true;
            }
            if( RecipientOrganizationName != _rhs.RecipientOrganizationName )
            {
                RecipientOrganizationName = _rhs.RecipientOrganizationName;
                isDifferent = true;
            }
            // Same null-aware content test as FseDreLotTs, but always counted as a difference; the
            // array is taken by reference, so later changes through either object's array are seen
            // by both.
            if( ( null == BinaryDatas && null != _rhs.BinaryDatas ) || ( null != BinaryDatas && null == _rhs.BinaryDatas ) || ( BinaryDatas != null && _rhs.BinaryDatas != null && !BinaryDatas.SequenceEqual( _rhs.BinaryDatas ) ) )
            {
                BinaryDatas = _rhs.BinaryDatas;
                isDifferent = true;
            }
            if( Crf != _rhs.Crf )
            {
                Crf = _rhs.Crf;
                isDifferent = true;
            }
            if( ReceiptAcknowledgment != _rhs.ReceiptAcknowledgment )
            {
                ReceiptAcknowledgment = _rhs.ReceiptAcknowledgment;
                isDifferent = true;
            }
            // Nullable dates: two nulls are equal, exactly one null differs, and two values are
            // compared after stripping milliseconds. Example: null versus 10:00:00.400 copies;
            // 10:00:00.100 versus 10:00:00.400 does not.
            if( ( ReceiptDate.HasValue ? ReceiptDate.Value.AddMilliseconds( -ReceiptDate.Value.Millisecond ) : ( DateTime? )null ) != ( _rhs.ReceiptDate.HasValue ? _rhs.ReceiptDate.Value.AddMilliseconds( -_rhs.ReceiptDate.Value.Millisecond ) : ( DateTime? )null ) )
            {
                ReceiptDate = _rhs.ReceiptDate;
                isDifferent = true;
            }
            if( ReceiptCode != _rhs.ReceiptCode )
            {
                ReceiptCode = _rhs.ReceiptCode;
                isDifferent = true;
            }
            if( ReceiptMessage != _rhs.ReceiptMessage )
            {
                ReceiptMessage = _rhs.ReceiptMessage;
                isDifferent = true;
            }
            if( RejectedInvoiceNumber != _rhs.RejectedInvoiceNumber )
            {
                RejectedInvoiceNumber = _rhs.RejectedInvoiceNumber;
                isDifferent = true;
            }
            if( History != _rhs.History )
            {
                History = _rhs.History;
                isDifferent = true;
            }
            if( Syntax != _rhs.Syntax )
            {
                Syntax = _rhs.Syntax;
                isDifferent = true;
            }
            if( LotTransmitterType != _rhs.LotTransmitterType )
            {
                LotTransmitterType = _rhs.LotTransmitterType;
                isDifferent = true;
            }
            if( TransmitterNumber != _rhs.TransmitterNumber )
            {
                TransmitterNumber = _rhs.TransmitterNumber;
                isDifferent = true;
            }
            if( RecipientNumber != _rhs.RecipientNumber )
            {
                RecipientNumber = _rhs.RecipientNumber;
                isDifferent = true;
            }
            if( FlowType != _rhs.FlowType )
            {
                FlowType = _rhs.FlowType;
                isDifferent = true;
            }
            if( SmtpSubjectHeader != _rhs.SmtpSubjectHeader )
            {
                SmtpSubjectHeader = _rhs.SmtpSubjectHeader;
                isDifferent = true;
            }
            if( AmcNumber != _rhs.AmcNumber )
            {
                AmcNumber = _rhs.AmcNumber;
                isDifferent = true;
            }
            if( AmcLeftEmailAdress != _rhs.AmcLeftEmailAdress )
            {
                AmcLeftEmailAdress = _rhs.AmcLeftEmailAdress;
                isDifferent = true;
            }
            if( AmcRightEmailAdress != _rhs.AmcRightEmailAdress )
            {
                AmcRightEmailAdress = _rhs.AmcRightEmailAdress;
                isDifferent = true;
            }
            // Same nullable-date rule as ReceiptDate.
            if( ( DateSent.HasValue ? DateSent.Value.AddMilliseconds( -DateSent.Value.Millisecond ) : ( DateTime? )null ) != ( _rhs.DateSent.HasValue ? _rhs.DateSent.Value.AddMilliseconds( -_rhs.DateSent.Value.Millisecond ) : ( DateTime? )null ) )
            {
                DateSent = _rhs.DateSent;
                isDifferent = true;
            }
            if( PreviousLotFileId != _rhs.PreviousLotFileId )
            {
                PreviousLotFileId = _rhs.PreviousLotFileId;
                isDifferent = true;
            }
            if( IsScorPaper != _rhs.IsScorPaper )
            {
                IsScorPaper = _rhs.IsScorPaper;
                isDifferent = true;
            }
            if( AgreementNumber != _rhs.AgreementNumber )
            {
                AgreementNumber = _rhs.AgreementNumber;
                isDifferent = true;
            }
            // FseCount is taken as a value and not checked against the size of FseDres.
            if( FseCount != _rhs.FseCount )
            {
                FseCount = _rhs.FseCount;
                isDifferent = true;
            }

            // With navigation requested, the result is forced to true without any comparison, and
            // this object takes _rhs's collection instances and references themselves, so
            // afterwards both objects share the same FseDres, NextFseDreLots and LotScors sets.
            if( _includeNavigationProperties )
            {
                isDifferent = true;
            
                FseDres = _rhs.FseDres;
                NextFseDreLots = _rhs.NextFseDreLots;
                PreviousFseDreLot = _rhs.PreviousFseDreLot;
                LotFile = _rhs.LotFile;
                LotScors = _rhs.LotScors;
                SignatoryHp = _rhs.SignatoryHp;
            }

			return isDifferent;
		}

        /// <summary>
        /// Three-way merge into this object: _historycalEntity is the common starting point,
        /// _updatedEntity the other side's version and _editedEntity the local version. For each
        /// column a local edit survives only when the updated version still holds the historical
        /// value; if both changed, or only the updated side changed, the updated value wins. After
        /// the base call, the key, the stamp columns and the navigation members are not touched
        /// here.
        /// </summary>
        protected override void Merge( FseDreLot _historycalEntity, FseDreLot _updatedEntity, FseDreLot _editedEntity )
        {
            base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
            // Example: historical Status A, edited B, updated A gives B; edited B, updated C gives
            // C; edited A, updated C gives C; all three A gives A.
            if( _historycalEntity.SignatoryHpId != _editedEntity.SignatoryHpId )
            {
                if( _historycalEntity.SignatoryHpId == _updatedEntity.SignatoryHpId )
                    SignatoryHpId = _editedEntity.SignatoryHpId;
                else
                    SignatoryHpId = _updatedEntity.SignatoryHpId;
            }
            else
            {
                SignatoryHpId = _updatedEntity.SignatoryHpId;
            }

            if( _historycalEntity.LotFileId != _editedEntity.LotFileId )
            {
                if( _historycalEntity.LotFileId == _updatedEntity.LotFileId )
                    LotFileId = _editedEntity.LotFileId;
                else
                    LotFileId = _updatedEntity.LotFileId;
            }
            else
            {
                LotFileId = _updatedEntity.LotFileId;
            }

            // PreviousFseDreLotId is merged but PreviousFseDreLot is left as it was, so the key
            // and the reference can disagree after Merge.
            if( _historycalEntity.PreviousFseDreLotId != _editedEntity.PreviousFseDreLotId )
            {
                if( _historycalEntity.PreviousFseDreLotId == _updatedEntity.PreviousFseDreLotId )
                    PreviousFseDreLotId = _editedEntity.PreviousFseDreLotId;
                else
                    PreviousFseDreLotId = _updatedEntity.PreviousFseDreLotId;
            }
            else
            {
                PreviousFseDreLotId = _updatedEntity.PreviousFseDreLotId;
            }

            if( _historycalEntity.Number != _editedEntity.Number )
            {
                if( _historycalEntity.Number == _updatedEntity.Number )
                    Number = _editedEntity.Number;
                else
                    Number = _updatedEntity.Number;
            }
            else
            {
                Number = _updatedEntity.Number;
            }

            // Dates here are compared at full precision, unlike InitWith and IsSame, so a change
            // of a few milliseconds counts as an edit.
            if( _historycalEntity.CreationDate != _editedEntity.CreationDate )
            {
                if( _historycalEntity.CreationDate == _updatedEntity.CreationDate )
                    CreationDate = _editedEntity.CreationDate;
                else
                    CreationDate = _updatedEntity.CreationDate;
            }
            else
            {
                CreationDate = _updatedEntity.CreationDate;
            }

            if( _historycalEntity.Status != _editedEntity.Status )
            {
                if( _historycalEntity.Status == _updatedEntity.Status )
                    Status = _editedEntity.Status;
                else
                    Status = _updatedEntity.Status;
            }
            else
            {
                Status = _updatedEntity.Status;
            }

            if( _historycalEntity.StatusDate != _editedEntity.StatusDate )
            {
                if( _historycalEntity.StatusDate == _updatedEntity.StatusDate )
                    StatusDate = _editedEntity.StatusDate;
                else
                    StatusDate = _updatedEntity.StatusDate;
            }
            else
            {
                StatusDate = _updatedEntity.StatusDate;
            }

            if( _historycalEntity.RecipientRegimeCode != _editedEntity.RecipientRegimeCode )
            {
                if( _historycalEntity.RecipientRegimeCode == _updatedEntity.RecipientRegimeCode )
                    RecipientRegimeCode = _editedEntity.RecipientRegimeCode;
                else
                    RecipientRegimeCode = _updatedEntity.RecipientRegimeCode;
            }
            else
            {
                RecipientRegimeCode = _updatedEntity.RecipientRegimeCode;
            }

            if( _historycalEntity.RecipientOrganizationCode != _editedEntity.RecipientOrganizationCode )
            {
                if( _historycalEntity.RecipientOrganizationCode == _updatedEntity.RecipientOrganizationCode )
                    RecipientOrganizationCode = _editedEntity.RecipientOrganizationCode;
                else
                    RecipientOrganizationCode = _updatedEntity.RecipientOrganizationCode;
            }
            else
            {
                RecipientOrganizationCode = _updatedEntity.RecipientOrganizationCode;
            }

            if( _historycalEntity.RecipientOrganizationName != _editedEntity.RecipientOrganizationName )
            {
                if( _historycalEntity.RecipientOrganizationName == _updatedEntity.RecipientOrganizationName )
                    RecipientOrganizationName = _editedEntity.RecipientOrganizationName;
                else
                    RecipientOrganizationName = _updatedEntity.RecipientOrganizationName;
            }
            else
            {
                RecipientOrganizationName = _updatedEntity.RecipientOrganizationName;
            }

            // Arrays need StructuralEqualityComparer because != on byte[] compares references; it
            // compares element by element and treats two nulls as equal.
            if( !System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals( _historycalEntity.BinaryDatas, _editedEntity.BinaryDatas ) )
            {
                if( System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals( _historycalEntity.BinaryDatas, _updatedEntity.BinaryDatas ) )
                    BinaryDatas = _editedEntity.BinaryDatas;
                else
                    BinaryDatas = _updatedEntity.BinaryDatas;
            }
            else
            {
                BinaryDatas = _updatedEntity.BinaryDatas;
            }

            if( _historycalEntity.Crf != _editedEntity.Crf )
            {
                if( _historycalEntity.Crf == _updatedEntity.Crf )
                    Crf = _editedEntity.Crf;
                else
                    Crf = _updatedEntity.Crf;
            }
            else
            {
                Crf = _updatedEntity.Crf;
            }

            if( _historycalEntity.ReceiptAcknowledgment != _editedEntity.ReceiptAcknowledgment )
            {
                if( _historycalEntity.ReceiptAcknowledgment == _updatedEntity.ReceiptAcknowledgment )
                    ReceiptAcknowledgment = _editedEntity.ReceiptAcknowledgment;
                else
                    ReceiptAcknowledgment = _updatedEntity.ReceiptAcknowledgment;
            }
            else
            {
                ReceiptAcknowledgment = _updatedEntity.ReceiptAcknowledgment;
            }

            // Nullable DateTime != is lifted: two nulls are equal, one null differs, otherwise the
            // exact values are compared.
            if( _historycalEntity.ReceiptDate != _editedEntity.ReceiptDate )
            {
                if( _historycalEntity.ReceiptDate == _updatedEntity.ReceiptDate )
                    ReceiptDate = _editedEntity.ReceiptDate;
                else
                    ReceiptDate = _updatedEntity.ReceiptDate;
            }
            else
            {
                ReceiptDate = _updatedEntity.ReceiptDate;
            }

            if( _historycalEntity.ReceiptCode != _editedEntity.ReceiptCode )
            {
                if( _historycalEntity.ReceiptCode == _updatedEntity.ReceiptCode )
                    ReceiptCode = _editedEntity.ReceiptCode;
                else
                    ReceiptCode = _updatedEntity.ReceiptCode;
            }
            else
            {
                ReceiptCode = _updatedEntity.ReceiptCode;
            }

            if( _historycalEntity.ReceiptMessage != _editedEntity.ReceiptMessage )
            {
                if( _historycalEntity.ReceiptMessage == _updatedEntity.ReceiptMessage )
                    ReceiptMessage = _editedEntity.ReceiptMessage;
                else
                    ReceiptMessage = _updatedEntity.ReceiptMessage;
            }
            else
            {
                ReceiptMessage = _updatedEntity.ReceiptMessage;
            }

            if( _historycalEntity.RejectedInvoiceNumber != _editedEntity.RejectedInvoiceNumber )
            {
                if( _historycalEntity.RejectedInvoiceNumber == _updatedEntity.RejectedInvoiceNumber )
                    RejectedInvoiceNumber = _editedEntity.RejectedInvoiceNumber;
                else
                    RejectedInvoiceNumber = _updatedEntity.RejectedInvoiceNumber;
            }
            else
            {
                RejectedInvoiceNumber = _updatedEntity.RejectedInvoiceNumber;
            }

            if( _historycalEntity.History != _editedEntity.History )
            {
                if( _historycalEntity.History == _updatedEntity.History )
                    History = _editedEntity.History;
                else
                    History = _updatedEntity.History;
            }
            else
            {
                History = _updatedEntity.History;
            }

            if( _historycalEntity.Syntax != _editedEntity.Syntax )
            {
                if( _historycalEntity.Syntax == _updatedEntity.Syntax )
                    Syntax = _editedEntity.Syntax;
                else
                    Syntax = _updatedEntity.Syntax;
            }
            else
            {
                Syntax = _updatedEntity.Syntax;
            }

            if( _historycalEntity.LotTransmitterType != _editedEntity.LotTransmitterType )
            {
                if( _historycalEntity.LotTransmitterType == _updatedEntity.LotTransmitterType )
                    LotTransmitterType = _editedEntity.LotTransmitterType;
                else
                    LotTransmitterType = _updatedEntity.LotTransmitterType;
            }
            else
            {
                LotTransmitterType = _updatedEntity.LotTransmitterType;
            }

            if( _historycalEntity.TransmitterNumber != _editedEntity.TransmitterNumber )
            {
                if( _historycalEntity.TransmitterNumber == _updatedEntity.TransmitterNumber )
                    TransmitterNumber = _editedEntity.TransmitterNumber;
                else
                    TransmitterNumber = _updatedEntity.TransmitterNumber;
            }
            else
            {
                TransmitterNumber = _updatedEntity.TransmitterNumber;
            }

            if( _historycalEntity.RecipientNumber != _editedEntity.RecipientNumber )
            {
                if( _historycalEntity.RecipientNumber == _updatedEntity.RecipientNumber )
                    RecipientNumber = _editedEntity.RecipientNumber;
                else
                    RecipientNumber = _updatedEntity.RecipientNumber;
            }
            else
            {
                RecipientNumber = _updatedEntity.RecipientNumber;
            }

            if( _historycalEntity.FlowType != _editedEntity.FlowType )
            {
                if( _historycalEntity.FlowType == _updatedEntity.FlowType )
                    FlowType = _editedEntity.FlowType;
                else
                    FlowType = _updatedEntity.FlowType;
            }
            else
            {
                FlowType = _updatedEntity.FlowType;
            }

            if( _historycalEntity.SmtpSubjectHeader != _editedEntity.SmtpSubjectHeader )
            {
                if( _historycalEntity.SmtpSubjectHeader == _updatedEntity.SmtpSubjectHeader )
                    SmtpSubjectHeader = _editedEntity.SmtpSubjectHeader;
                else
                    SmtpSubjectHeader = _updatedEntity.SmtpSubjectHeader;
            }
            else
            {
                SmtpSubjectHeader = _updatedEntity.SmtpSubjectHeader;
            }

            if( _historycalEntity.AmcNumber != _editedEntity.AmcNumber )
            {
                if( _historycalEntity.AmcNumber == _updatedEntity.AmcNumber )
                    AmcNumber = _editedEntity.AmcNumber;
                else
                    AmcNumber = _updatedEntity.AmcNumber;
            }
            else
            {
                AmcNumber = _updatedEntity.AmcNumber;
            }

            if( _historycalEntity.AmcLeftEmailAdress != _editedEntity.AmcLeftEmailAdress )
            {
                if( _historycalEntity.AmcLeftEmailAdress == _updatedEntity.AmcLeftEmailAdress )
                    AmcLeftEmailAdress = _editedEntity.AmcLeftEmailAdress;
                else
                    AmcLeftEmailAdress = _updatedEntity.AmcLeftEmailAdress;
            }
            else
            {
                AmcLeftEmailAdress = _updatedEntity.AmcLeftEmailAdress;
            }

            if( _historycalEntity.AmcRightEmailAdress != _editedEntity.AmcRightEmailAdress )
            {
                if( _historycalEntity.AmcRightEmailAdress == _updatedEntity.AmcRightEmailAdress )
                    AmcRightEmailAdress = _editedEntity.AmcRightEmailAdress;
                else
                    AmcRightEmailAdress = _updatedEntity.AmcRightEmailAdress;
            }
            else
            {
                AmcRightEmailAdress = _updatedEntity.AmcRightEmailAdress;
            }

            if( _historycalEntity.DateSent != _editedEntity.DateSent )
            {
                if( _historycalEntity.DateSent == _updatedEntity.DateSent )
                    DateSent = _editedEntity.DateSent;
                else
                    DateSent = _updatedEntity.DateSent;
            }
            else
            {
                DateSent = _updatedEntity.DateSent;
            }

            // LotFileId and PreviousLotFileId are merged independently, so the result can take one
            // from the edited side and the other from the updated side.
            if( _historycalEntity.PreviousLotFileId != _editedEntity.PreviousLotFileId )
            {
                if( _historycalEntity.PreviousLotFileId == _updatedEntity.PreviousLotFileId )
                    PreviousLotFileId = _editedEntity.PreviousLotFileId;
                else
                    PreviousLotFileId = _updatedEntity.PreviousLotFileId;
            }
            else
            {
                PreviousLotFileId = _updatedEntity.PreviousLotFileId;
            }

            if( _historycalEntity.IsScorPaper != _editedEntity.IsScorPaper )
            {
                if( _historycalEntity.IsScorPaper == _updatedEntity.IsScorPaper )
                    IsScorPaper = _editedEntity.IsScorPaper;
                else
                    IsScorPaper = _updatedEntity.IsScorPaper;
            }
            else
            {
                IsScorPaper = _updatedEntity.IsScorPaper;
            }

            if( _historycalEntity.AgreementNumber != _editedEntity.AgreementNumber )
            {
                if( _historycalEntity.AgreementNumber == _updatedEntity.AgreementNumber )
                    AgreementNumber = _editedEntity.AgreementNumber;
                else
                    AgreementNumber = _updatedEntity.AgreementNumber;
            }
            else
            {
                AgreementNumber = _updatedEntity.AgreementNumber;
            }

            if( _historycalEntity.FseCount != _editedEntity.FseCount )
            {
                if( _historycalEntity.FseCount == _updatedEntity.FseCount )
                    FseCount = _editedEntity.FseCount;
                else
                    FseCount = _updatedEntity.FseCount;
            }
            else
            {
                FseCount = _updatedEntity.FseCount;
            }
        }

		/// <summary>
		/// Returns true only when the base check passes and every column matches; navigation
		/// collections and references are never compared. _includeMedicalProperties adds the key
		/// and the three stamp columns to the check.
		/// </summary>
		public override bool IsSame( FseDreLot _rhs, bool _includeMedicalProperties )
		{
			if( base.IsSame( _rhs, _includeMedicalProperties ) == false )
				return false;

            if (_includeMedicalProperties)
            {
			if( FseDreLotId != _rhs.FseDreLotId )
				return false;
			// The timestamp always counts here, even though InitWith can be told to ignore
			// timestamp changes, so an InitWith result of false does not guarantee that IsSame
			// returns true.
			if( ( null == FseDreLotTs && null != _rhs.FseDreLotTs ) || ( null != FseDreLotTs && null == _rhs.FseDreLotTs ) )
				return false;
			else if( null != _rhs.FseDreLotTs && null != FseDreLotTs && !FseDreLotTs.SequenceEqual( _rhs.FseDreLotTs ) )
				return false;
			// Compared strictly, empty Guid included: after InitWith skipped an empty FseDreLotUs
			// from _rhs, IsSame with medical properties still returns false for the pair.
			if( FseDreLotUs != _rhs.FseDreLotUs )
				return false;
			if( FseDreLotDt.AddMilliseconds( -FseDreLotDt.Millisecond ) != _rhs.FseDreLotDt.AddMilliseconds( -_rhs.FseDreLotDt.Millisecond ) )
				return false;
            }
			// The remaining checks mirror InitWith's always-compared columns, with the same
			// millisecond rule for dates and the same null-aware content test for BinaryDatas.
			if( SignatoryHpId != _rhs.SignatoryHpId )
				return false;
			if( LotFileId != _rhs.LotFileId )
				return false;
			if( PreviousFseDreLotId != _rhs.PreviousFseDreLotId )
				return false;
			if( Number != _rhs.Number )
				return false;
			if( CreationDate.AddMilliseconds( -CreationDate.Millisecond ) != _rhs.CreationDate.AddMilliseconds( -_rhs.CreationDate.Millisecond ) )
				return false;
			if( Status != _rhs.Status )
				return false;
			if( StatusDate.AddMilliseconds( -StatusDate.Millisecond ) != _rhs.StatusDate.AddMilliseconds( -_rhs.StatusDate.Millisecond ) )
				return false;
			if( RecipientRegimeCode != _rhs.RecipientRegimeCode )
				return false;
			if( RecipientOrganizationCode != _rhs.RecipientOrganizationCode )
				return false;
			if( RecipientOrganizationName != _rhs.RecipientOrganizationName )
				return false;
			if( ( null == BinaryDatas && null != _rhs.BinaryDatas ) || ( null != BinaryDatas && null == _rhs.BinaryDatas ) || ( BinaryDatas != null && _rhs.BinaryDatas != null && !BinaryDatas.SequenceEqual( _rhs.BinaryDatas ) ) )
				return false;
			if( Crf != _rhs.Crf )
				return false;
			if( ReceiptAcknowledgment != _rhs.ReceiptAcknowledgment )
				return false;
			if( ( ReceiptDate.HasValue ? ReceiptDate.Value.AddMilliseconds( -ReceiptDate.Value.Millisecond ) : ( DateTime? )null ) != ( _rhs.ReceiptDate.HasValue ? _rhs.ReceiptDate.Value.AddMilliseconds( -_rhs.ReceiptDate.Value.Millisecond ) : ( DateTime? )null ) )
				return false;
			if( ReceiptCode != _rhs.ReceiptCode )
				return false;
			if( ReceiptMessage != _rhs.ReceiptMessage )
				return false;
			if( RejectedInvoiceNumber != _rhs.RejectedInvoiceNumber )
				return false;
			if( History != _rhs.History )
				return false;
			if( Syntax != _rhs.Syntax )
				return false;
			if( LotTransmitterType != _rhs.LotTransmitterType )
				return false;
			if( TransmitterNumber != _rhs.TransmitterNumber )
				return false;
			if( RecipientNumber != _rhs.RecipientNumber )
				return false;
			if( FlowType != _rhs.FlowType )
				return false;
			if( SmtpSubjectHeader != _rhs.SmtpSubjectHeader )
				return false;
			if( AmcNumber != _rhs.AmcNumber )
				return false;
			if( AmcLeftEmailAdress != _rhs.AmcLeftEmailAdress )
				return false;
			if( AmcRightEmailAdress != _rhs.AmcRightEmailAdress )
				return false;
			if( ( DateSent.HasValue ? DateSent.Value.AddMilliseconds( -DateSent.Value.Millisecond ) : ( DateTime? )null ) != ( _rhs.DateSent.HasValue ? _rhs.DateSent.Value.AddMilliseconds( -_rhs.DateSent.Value.Millisecond ) : ( DateTime? )null ) )
				return false;
			if( PreviousLotFileId != _rhs.PreviousLotFileId )
				return false;
			if( IsScorPaper != _rhs.IsScorPaper )
				return false;
			if( AgreementNumber != _rhs.AgreementNumber )
				return false;
			if( FseCount != _rhs.FseCount )
				return false;

			// Reached only when every check above matched.
			return true;
		}

        #region medical-properties
        
        /// <summary>
        /// Primary key column, also exposed as Id.
        /// </summary>
        public System.Guid FseDreLotId { get; set; }
        
        /// <summary>
        /// Timestamp bytes; InitWith and IsSame compare them by content, not by reference.
        /// </summary>
        public byte[] FseDreLotTs { get; set; }
        
        /// <summary>
        /// Row user stamp; InitWith skips an empty Guid coming from another instance.
        /// </summary>
        public System.Guid FseDreLotUs { get; set; }
        
        /// <summary>
        /// Row date stamp; InitWith and IsSame ignore its millisecond part.
        /// </summary>
        public System.DateTime FseDreLotDt { get; set; }
        
        /// <summary>
        /// Nullable foreign key paired with SignatoryHp in NavigationProperties, whose id setter
        /// writes this value.
        /// </summary>
        public System.Nullable<System.Guid> SignatoryHpId { get; set; }
        
        public System.Nullable<System.Guid> LotFileId { get; set; }
        
        /// <summary>
        /// Nullable key of another FseDreLot, paired with PreviousFseDreLot in
        /// NavigationProperties.
        /// </summary>
        public System.Nullable<System.Guid> PreviousFseDreLotId { get; set; }
        
        /// <summary>
        /// ConvertEmptyStringToNull = false tells data-annotation-aware binding to keep an empty
        /// string instead of turning it into null, in line with the empty-string defaults set by
        /// the constructor.
        /// </summary>
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string Number { get; set; }
        
        public System.DateTime CreationDate { get; set; }
        
        /// <summary>
        /// Compared with == and merged like any other column; this class applies no transition
        /// rules between eLotState values.
        /// </summary>
        public eLotState Status { get; set; }
        
        public System.DateTime StatusDate { get; set; }
        
        public short RecipientRegimeCode { get; set; }
        
        public short RecipientOrganizationCode { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string RecipientOrganizationName { get; set; }
        
        /// <summary>
        /// Raw bytes with no default; stays null until assigned.
        /// </summary>
        public byte[] BinaryDatas { get; set; }
        
        /// <summary>
        /// The one string column the default constructor leaves null.
        /// </summary>
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string Crf { get; set; }
        
        public bool ReceiptAcknowledgment { get; set; }
        
        /// <summary>
        /// Nullable date; InitWith and IsSame strip its milliseconds only when it has a value.
        /// </summary>
        public System.Nullable<System.DateTime> ReceiptDate { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string ReceiptCode { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string ReceiptMessage { get; set; }
        
        public int RejectedInvoiceNumber { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string History { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string Syntax { get; set; }
        
        public short LotTransmitterType { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string TransmitterNumber { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string RecipientNumber { get; set; }
        
        public eFlowMessageType FlowType { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string SmtpSubjectHeader { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string AmcNumber { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string AmcLeftEmailAdress { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string AmcRightEmailAdress { get; set; }
        
        public System.Nullable<System.DateTime> DateSent { get; set; }
        
        public System.Nullable<System.Guid> PreviousLotFileId { get; set; }
        
        public bool IsScorPaper { get; set; }
        
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string AgreementNumber { get; set; }
        
        /// <summary>
        /// Stored as a plain column; nothing in this class keeps it in step with the size of
        /// FseDres.
        /// </summary>
        public int FseCount { get; set; }
        
        /// <summary>
        /// [Ignore] keeps the collection out of the table; the private setter limits replacement to
        /// this class.
        /// </summary>
        [Ignore]
        public ICollection < FseDre > FseDres { get; private set; }
        
        [Ignore]
        public ICollection < FseDreLot > NextFseDreLots { get; private set; }
        
        /// <summary>
        /// Not stored; within this class it is assigned by the NavigationProperties setter and by
        /// InitWith.
        /// </summary>
        [Ignore]
        public FseDreLot PreviousFseDreLot { get; set; }

        /// <summary>
        /// Not stored; its key lives in LotFileId.
        /// </summary>
        [Ignore]
        public LotFile LotFile { get; set; }

        /// <summary>
        /// Not stored; listed last in NavigationCollections.
        /// </summary>
        [Ignore]
        public ICollection < LotScor > LotScors { get; private set; }

        /// <summary>
        /// Not stored; its key lives in SignatoryHpId.
        /// </summary>
        [Ignore]
        public Hp SignatoryHp { get; set; }
        
        
        #endregion

        #region navigation properties

        /// <summary>
        /// Gives the base class the three collections as one sequence, in the order FseDres,
        /// NextFseDreLots, LotScors; a new array is built on every read, but it holds the live
        /// collection objects, not copies.
        /// </summary>
        protected override IEnumerable < IEnumerable < IStructuredEntity > > NavigationCollections
        {
			get
			{
				return new IEnumerable < IStructuredEntity >[]
				{
					FseDres,
					NextFseDreLots,
					LotScors,
				};
			}
		}
		
        /// <summary>
        /// Each entry pairs a setter that casts the incoming entity to the expected type, a getter,
        /// and a setter for the matching foreign-key column. The cast throws InvalidCastException
        /// for an object of another type and lets null through. A new array with three entries is
        /// built on each read; the collections are not listed here.
        /// </summary>
        protected override IEnumerable < NavigationProperty > NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(
						e => PreviousFseDreLot = ( FseDreLot )e,
                        () => PreviousFseDreLot,
                        id => PreviousFseDreLotId = id ),
                    new NavigationProperty(
						e => LotFile = ( LotFile )e,
                        () => LotFile,
                        id => LotFileId = id ),
                    new NavigationProperty(
						e => SignatoryHp = ( Hp )e,
                        () => SignatoryHp,
                        id => SignatoryHpId = id ),
            };
            }
        }
        #endregion

	}
}
#pragma warning restore 108, 1591
