/*
 * Stores one accounting writing line as a row of the SQLite table "WritingLine". The row is linked
 * by id to an invoice and, optionally, to an accounting export, and the class builds on the
 * EvbeTecMobileObject base. The base's Id, TimeStampDatas, TimeStamp and UserStamp are routed to
 * the WritingLine-prefixed columns. The copy constructor, InitWith, Merge and IsSame all walk the
 * same list of data columns, so a new column has to be added to all four. Dates are compared with
 * their millisecond part removed, and the two linked objects reach the base only through
 * NavigationProperties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Newtonsoft.Json;

using SQLite;

using Selvolia.Data.Entity;
using Selvolia.Medical.Objects;
using System.ComponentModel.DataAnnotations;
using Selvolia.Compta;

////////////////////////////////////////////////////////////////////////////////////////

namespace Selvolia.Medical.Objects
{
   #region public class WritingLine : EvbeTecMobileObject<WritingLine>
   [Table("WritingLine")]
   public class WritingLine : EvbeTecMobileObject<WritingLine>
   {
      #region public override Guid Id => WritingLineId;

      /// <summary>
      /// Any base-class code that reads or writes Id works directly on the WritingLineId column.
      /// </summary>
      public override Guid Id
      {
         get
         {
            return WritingLineId;
         }

         set
         {
            WritingLineId = value;
         }
      }

      #endregion

      #region public override byte[] TimeStampDatas => WritingLineTs;

      /// <summary>
      /// The row-version bytes live in WritingLineTs. Code further down compares them by content
      /// with SequenceEqual, not by array reference.
      /// </summary>
      public override byte[] TimeStampDatas
      {
         get
         {
            return WritingLineTs;
         }

         set
         {
            WritingLineTs = value;
         }
      }

      #endregion

      #region public override DateTime TimeStamp  => WritingLineDt;

      /// <summary>
      /// Backed by WritingLineDt. Comparisons in this class ignore its millisecond part.
      /// </summary>
      public override DateTime TimeStamp
      {
         get
         {
            return WritingLineDt;
         }

         set
         {
            WritingLineDt = value;
         }
      }

      #endregion

      #region public override Guid UserStamp => WritingLineUs;

      /// <summary>
      /// Backed by WritingLineUs. InitWith never replaces it with an empty Guid coming from the
      /// other side.
      /// </summary>
      public override Guid UserStamp
      {
         get
         {
            return WritingLineUs;
         }

         set
         {
            WritingLineUs = value;
         }
      }

      #endregion

      #region public override eMedicalType MedicalType => eMedicalType.WritingLine;

      public override eMedicalType MedicalType => eMedicalType.WritingLine;

      #endregion

      #region public override bool ContainsHealthData => false;

      /// <summary>
      /// A constant false for this type; it does not depend on the line's content.
      /// </summary>
      public override bool ContainsHealthData => false;

      #endregion

      #region Writing label
      /// <summary>
      /// as per Write Label
      /// </summary>
      private string writingLabel;
      /// <summary>
      /// Every assignment, including those made in the copy constructor, InitWith and Merge, goes
      /// through EmptyIfNull and SSubstring(0, 100) before it is stored. Later comparisons
      /// therefore see the processed value, not the raw input.
      /// </summary>
      public string WritingLabel
      {
         set
         {
            this.writingLabel = value.EmptyIfNull().SSubstring(0, 100);
         }
         get
         {
            return this.writingLabel;
         }
      }
      #endregion

      #region public WritingLine()
      /// <summary>
      /// Initializes a new instance of the <see cref="T:WritingLine"/> class.
      /// </summary>
      public WritingLine()
      {
         // String columns start as "" rather than null. This way the != comparisons and the stored
         // row begin from a defined value, which matches the ConvertEmptyStringToNull = false
         // attributes on these properties.
         this.Account = "";
         this.CollectifAccount = "";
         this.AccountingNumber = "";
         this.Diary = "";
         this.WritingReference = "";
         this.WritingLabel = "";
         this.PieceNumber = "";
         // Both dates start at the fixed value shown here instead of default(DateTime). Code that
         // checks for an unset date has to test for this value.
         AccountingDate = DeadlineDate = new DateTime(1899,12,31);
      }
      #endregion

      #region public WritingLine(WritingLine _rhs)
      /// <summary>
      /// Initializes a new instance of the <see cref="T:WritingLine"/> class.
      /// </summary>
      /// <param name="_rhs">source object.</param>
      public WritingLine(WritingLine _rhs) : this()
      {
         // Only the timestamp, the stamps and the data columns are copied. Invoice and
         // AccountingExport are not copied; only their ids (InvoiceId, AccountingExportId) are.
         this.WritingLineId = _rhs.WritingLineId;
         // The bytes are copied when exactly one side is null, or when both are set but differ
         // byte by byte. If they already match, the current array is kept. When copied, the array
         // reference is shared with _rhs, not cloned.
         if (this.WritingLineTs == null && _rhs.WritingLineTs != null || this.WritingLineTs != null && _rhs.WritingLineTs == null)
         {
            this.WritingLineTs = _rhs.WritingLineTs;
         }
         else if (_rhs.WritingLineTs != null && this.WritingLineTs != null && !this.WritingLineTs.SequenceEqual(_rhs.WritingLineTs))
         {
            this.WritingLineTs = _rhs.WritingLineTs;
         }

         // so device can read it even without change stamping
         this.WritingLineUs = _rhs.WritingLineUs;
         this.WritingLineDt = _rhs.WritingLineDt;
         this.InvoiceId = _rhs.InvoiceId;
         this.Account = _rhs.Account;
         this.CollectifAccount = _rhs.CollectifAccount;
         this.AccountingNumber = _rhs.AccountingNumber;
         this.AccountType = _rhs.AccountType;
         this.Diary = _rhs.Diary;
         this.AccountingDate = _rhs.AccountingDate;
         this.WritingReference = _rhs.WritingReference;
         // The value goes through the WritingLabel setter again, so it is processed a second time
         // on entry.
         this.WritingLabel = _rhs.WritingLabel;
         this.DeadlineDate = _rhs.DeadlineDate;
         this.Amount = _rhs.Amount;
         this.PieceNumber = _rhs.PieceNumber;
         this.RdvDate = _rhs.RdvDate;
         this.AccountingExportId = _rhs.AccountingExportId;
         this.AccountName = _rhs.AccountName;
         this.AnalyticalCode = _rhs.AnalyticalCode;
         this.Lettering = _rhs.Lettering;
         this.WritingHp = _rhs.WritingHp;
      }
      #endregion

      #region Unprotected Helpers

      /// <summary>
      /// Inits the with the specified WritingLine.
      /// </summary>
      /// <param name="_rhs">source object.</param>
      /// <param name="_includeNavigationProperties">true to include the navigation properties.</param>
      /// <param name="_includeMedicalProperties">true to include the medical properties.</param>
      /// <param name="_includeTimeStampChanges">true to include time stamp changes.</param>
      /// <returns>true if some properties changed.</returns>
      protected override bool InitWith(WritingLine _rhs,
         bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
      {
         // The base result is kept so that changes the base detects still make this method return
         // true.
         bool
            hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

         // The id and the three stamp columns are synced only when _includeMedicalProperties is
         // true. The data columns below are synced in every case.
         if (_includeMedicalProperties)
         {
            if (WritingLineId != _rhs.WritingLineId)
            {
               WritingLineId = _rhs.WritingLineId;
               hasChanged = true;
            }

            // The bytes are copied whenever they differ, but this counts as a change only if
            // _includeTimeStampChanges is true. For example, with that flag false and only the
            // timestamp differing, the bytes are updated and the method can still return false.
            if (this.WritingLineTs == null && _rhs.WritingLineTs != null || this.WritingLineTs != null && _rhs.WritingLineTs == null)
            {
               this.WritingLineTs = _rhs.WritingLineTs;
               hasChanged |= _includeTimeStampChanges;
            }
            else if (_rhs.WritingLineTs != null && this.WritingLineTs != null && !this.WritingLineTs.SequenceEqual(_rhs.WritingLineTs))
            {
               this.WritingLineTs = _rhs.WritingLineTs;
               hasChanged |= _includeTimeStampChanges;
            }

            // An empty Guid on the other side never overwrites a set local user stamp. A different
            // non-empty stamp is copied and counts as a change.
            if (WritingLineUs != _rhs.WritingLineUs && _rhs.WritingLineUs != Guid.Empty)
            {
               WritingLineUs = _rhs.WritingLineUs;
               hasChanged = true;
            }

            // The millisecond part is stripped from both sides before comparing. For example,
            // 10:00:00.250 and 10:00:00.000 compare equal, and no change is reported. When they do
            // differ, the full remote value, milliseconds included, is copied.
            if (WritingLineDt.AddMilliseconds(-WritingLineDt.Millisecond) != _rhs.WritingLineDt.AddMilliseconds(-_rhs.WritingLineDt.Millisecond))
            {
               WritingLineDt = _rhs.WritingLineDt;
               hasChanged = true;
            }
         }

         // From here on, each column that differs is copied and hasChanged is set. A single
         // differing column is enough to make the method return true.
         if (InvoiceId != _rhs.InvoiceId)
         {
            InvoiceId = _rhs.InvoiceId;
            hasChanged = true;
         }

         if (Account != _rhs.Account)
         {
            Account = _rhs.Account;
            hasChanged = true;
         }

         if (CollectifAccount != _rhs.CollectifAccount)
         {
            CollectifAccount = _rhs.CollectifAccount;
            hasChanged = true;
         }

         if (AccountingNumber != _rhs.AccountingNumber)
         {
            AccountingNumber = _rhs.AccountingNumber;
            hasChanged = true;
         }

         if (AccountType != _rhs.AccountType)
         {
            AccountType = _rhs.AccountType;
            hasChanged = true;
         }

         if (Diary != _rhs.Diary)
         {
            Diary = _rhs.Diary;
            hasChanged = true;
         }

         // Same millisecond-insensitive comparison as for WritingLineDt, so a date that lost its
         // milliseconds when stored does not show up as a change.
         if (AccountingDate.AddMilliseconds(-AccountingDate.Millisecond) != _rhs.AccountingDate.AddMilliseconds(-_rhs.AccountingDate.Millisecond))
         {
            AccountingDate = _rhs.AccountingDate;
            hasChanged = true;
         }

         if (WritingReference != _rhs.WritingReference)
         {
            WritingReference = _rhs.WritingReference;
            hasChanged = true;
         }

         if (WritingLabel != _rhs.WritingLabel)
         {
            WritingLabel = _rhs.WritingLabel;
            hasChanged = true;
         }

         if (DeadlineDate.AddMilliseconds(-DeadlineDate.Millisecond) != _rhs.DeadlineDate.AddMilliseconds(-_rhs.DeadlineDate.Millisecond))
         {
            DeadlineDate = _rhs.DeadlineDate;
            hasChanged = true;
         }

         if (Amount != _rhs.Amount)
         {
            Amount = _rhs.Amount;
            hasChanged = true;
         }

         if (PieceNumber != _rhs.PieceNumber)
         {
            PieceNumber = _rhs.PieceNumber;
            hasChanged = true;
         }

         // Both nullable dates are normalized first. Two nulls compare equal, a null against a
         // value is a change, and two values are compared with their milliseconds removed.
         DateTime?
            localRdvDate = RdvDate != null ? new DateTime?(RdvDate.Value.AddMilliseconds(-RdvDate.Value.Millisecond)) : (DateTime?)null,
            remoteRdvDate = _rhs.RdvDate != null ? new DateTime?(_rhs.RdvDate.Value.AddMilliseconds(-_rhs.RdvDate.Value.Millisecond)) : (DateTime?)null;
         if (localRdvDate != remoteRdvDate)
         {
            RdvDate = _rhs.RdvDate;
            hasChanged = true;
         }

         if (AccountingExportId != _rhs.AccountingExportId)
         {
            AccountingExportId = _rhs.AccountingExportId;
            hasChanged = true;
         }

         if (AccountName != _rhs.AccountName)
         {
            AccountName = _rhs.AccountName;
            hasChanged = true;
         }

         if (AnalyticalCode != _rhs.AnalyticalCode)
         {
            AnalyticalCode = _rhs.AnalyticalCode;
            hasChanged = true;
         }

         if (Lettering != _rhs.Lettering)
         {
            Lettering = _rhs.Lettering;
            hasChanged = true;
         }

         if (WritingHp != _rhs.WritingHp)
         {
            WritingHp = _rhs.WritingHp;
            hasChanged = true;
         }


         // When navigation properties are included, both references are taken from _rhs
         // unconditionally, and a change is always reported, even if the references were already
         // identical.
         if (_includeNavigationProperties)
         {
            hasChanged = true; // to simplify : changed if only have one or the other not null...
            this.Invoice = _rhs.Invoice;
            this.AccountingExport = _rhs.AccountingExport;
         }

         return hasChanged;
      }

      #endregion

      #region ProtectedHelpers
      /// <summary>
      /// Three-way merge of each data column. If the local edit differs from the historical copy
      /// and the remote copy still matches the historical one, the local edit is kept. If both
      /// sides changed it, the remote wins. If only the remote changed it, or nobody did, the
      /// remote value is taken. Example with Amount: historical 10, edited 12, updated 10 gives 12;
      /// historical 10, edited 12, updated 15 gives 15. The id, stamps and navigation references
      /// are not handled in this method.
      /// </summary>
      protected override void Merge(WritingLine _historycalEntity, WritingLine _updatedEntity, WritingLine _editedEntity)
      {
         // The base merge runs first, and the column assignments below then set this entity's own
         // fields.
         base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

         if (_historycalEntity.InvoiceId != _editedEntity.InvoiceId)
         {
            this.InvoiceId = (_historycalEntity.InvoiceId == _updatedEntity.InvoiceId) ? _editedEntity.InvoiceId : _updatedEntity.InvoiceId; // remote win
         }
         else
         {
            this.InvoiceId = _updatedEntity.InvoiceId;
         }

         if (_historycalEntity.Account != _editedEntity.Account)
         {
            this.Account = (_historycalEntity.Account == _updatedEntity.Account) ? _editedEntity.Account : _updatedEntity.Account; // remote win
         }
         else
         {
            this.Account = _updatedEntity.Account;
         }

         if (_historycalEntity.CollectifAccount != _editedEntity.CollectifAccount)
         {
            this.CollectifAccount = (_historycalEntity.CollectifAccount == _updatedEntity.CollectifAccount) ? _editedEntity.CollectifAccount : _updatedEntity.CollectifAccount; // remote win
         }
         else
         {
            this.CollectifAccount = _updatedEntity.CollectifAccount;
         }

         if (_historycalEntity.AccountingNumber != _editedEntity.AccountingNumber)
         {
            this.AccountingNumber = (_historycalEntity.AccountingNumber == _updatedEntity.AccountingNumber) ? _editedEntity.AccountingNumber : _updatedEntity.AccountingNumber; // remote win
         }
         else
         {
            this.AccountingNumber = _updatedEntity.AccountingNumber;
         }

         if (_historycalEntity.AccountType != _editedEntity.AccountType)
         {
            this.AccountType = (_historycalEntity.AccountType == _updatedEntity.AccountType) ? _editedEntity.AccountType : _updatedEntity.AccountType; // remote win
         }
         else
         {
            this.AccountType = _updatedEntity.AccountType;
         }

         if (_historycalEntity.Diary != _editedEntity.Diary)
         {
            this.Diary = (_historycalEntity.Diary == _updatedEntity.Diary) ? _editedEntity.Diary : _updatedEntity.Diary; // remote win
         }
         else
         {
            this.Diary = _updatedEntity.Diary;
         }

         // Unlike InitWith and IsSame, Merge compares dates exactly, milliseconds included, so a
         // difference of a few milliseconds counts as an edit here.
         if (_historycalEntity.AccountingDate != _editedEntity.AccountingDate)
         {
            this.AccountingDate = (_historycalEntity.AccountingDate == _updatedEntity.AccountingDate) ? _editedEntity.AccountingDate : _updatedEntity.AccountingDate; // remote win
         }
         else
         {
            this.AccountingDate = _updatedEntity.AccountingDate;
         }

         if (_historycalEntity.WritingReference != _editedEntity.WritingReference)
         {
            this.WritingReference = (_historycalEntity.WritingReference == _updatedEntity.WritingReference) ? _editedEntity.WritingReference : _updatedEntity.WritingReference; // remote win
         }
         else
         {
            this.WritingReference = _updatedEntity.WritingReference;
         }

         // Assigning through the WritingLabel setter means the merged label is processed by
         // EmptyIfNull and SSubstring again.
         if (_historycalEntity.WritingLabel != _editedEntity.WritingLabel)
         {
            this.WritingLabel = (_historycalEntity.WritingLabel == _updatedEntity.WritingLabel) ? _editedEntity.WritingLabel : _updatedEntity.WritingLabel; // remote win
         }
         else
         {
            this.WritingLabel = _updatedEntity.WritingLabel;
         }

         if (_historycalEntity.DeadlineDate != _editedEntity.DeadlineDate)
         {
            this.DeadlineDate = (_historycalEntity.DeadlineDate == _updatedEntity.DeadlineDate) ? _editedEntity.DeadlineDate : _updatedEntity.DeadlineDate; // remote win
         }
         else
         {
            this.DeadlineDate = _updatedEntity.DeadlineDate;
         }

         if (_historycalEntity.Amount != _editedEntity.Amount)
         {
            this.Amount = (_historycalEntity.Amount == _updatedEntity.Amount) ? _editedEntity.Amount : _updatedEntity.Amount; // remote win
         }
         else
         {
            this.Amount = _updatedEntity.Amount;
         }

         if (_historycalEntity.PieceNumber != _editedEntity.PieceNumber)
         {
            this.PieceNumber = (_historycalEntity.PieceNumber == _updatedEntity.PieceNumber) ? _editedEntity.PieceNumber : _updatedEntity.PieceNumber; // remote win
         }
         else
         {
            this.PieceNumber = _updatedEntity.PieceNumber;
         }

         // Nullable comparison: two nulls are equal, and null against a value is a difference. A
         // local edit that cleared the date is therefore kept when the remote left it alone.
         if (_historycalEntity.RdvDate != _editedEntity.RdvDate)
         {
            this.RdvDate = (_historycalEntity.RdvDate == _updatedEntity.RdvDate) ? _editedEntity.RdvDate : _updatedEntity.RdvDate; // remote win
         }
         else
         {
            this.RdvDate = _updatedEntity.RdvDate;
         }

         if (_historycalEntity.AccountingExportId != _editedEntity.AccountingExportId)
         {
            this.AccountingExportId = (_historycalEntity.AccountingExportId == _updatedEntity.AccountingExportId) ? _editedEntity.AccountingExportId : _updatedEntity.AccountingExportId; // remote win
         }
         else
         {
            this.AccountingExportId = _updatedEntity.AccountingExportId;
         }

         if (_historycalEntity.AccountName != _editedEntity.AccountName)
         {
            this.AccountName = (_historycalEntity.AccountName == _updatedEntity.AccountName) ? _editedEntity.AccountName : _updatedEntity.AccountName; // remote win
         }
         else
         {
            this.AccountName = _updatedEntity.AccountName;
         }

         if (_historycalEntity.AnalyticalCode != _editedEntity.AnalyticalCode)
         {
            this.AnalyticalCode = (_historycalEntity.AnalyticalCode == _updatedEntity.AnalyticalCode) ? _editedEntity.AnalyticalCode : _updatedEntity.AnalyticalCode; // remote win
         }
         else
         {
            this.AnalyticalCode = _updatedEntity.AnalyticalCode;
         }

         if (_historycalEntity.Lettering != _editedEntity.Lettering)
         {
            this.Lettering = (_historycalEntity.Lettering == _updatedEntity.Lettering) ? _editedEntity.Lettering : _updatedEntity.Lettering; // remote win
         }
         else
         {
            this.Lettering = _updatedEntity.Lettering;
         }

         // Same rule as above. With no local edit, WritingHp simply takes the remote value.
         if (_historycalEntity.WritingHp != _editedEntity.WritingHp)
         {
            this.WritingHp = (_historycalEntity.WritingHp == _updatedEntity.WritingHp) ? _editedEntity.WritingHp : _updatedEntity.WritingHp; // remote win
         }
         else
         {
            this.WritingHp = _updatedEntity.WritingHp;
         }
      }

      #endregion

      #region Overrides can be public

      /// <summary>
      /// Mirrors InitWith, returning false at the first difference. The base check runs first, and
      /// the stamp columns are checked only when _includeMedicalProperties is true. Unlike
      /// InitWith, an empty user stamp on _rhs counts as a difference here. The timestamp bytes are
      /// compared regardless of any time-stamp flag. Invoice and AccountingExport are not compared.
      /// </summary>
      public override bool IsSame(WritingLine _rhs, bool _includeMedicalProperties)
      {
         if (!base.IsSame(_rhs, _includeMedicalProperties))
            return false;

         if (_includeMedicalProperties)
         {
            if (WritingLineId != _rhs.WritingLineId)
               return false;
            // The lines differ if exactly one timestamp is null, or if both are set and differ
            // byte by byte. Two nulls count as equal.
            if (WritingLineTs == null && _rhs.WritingLineTs != null || this.WritingLineTs != null && _rhs.WritingLineTs == null || WritingLineTs != null && _rhs.WritingLineTs != null && !WritingLineTs.SequenceEqual(_rhs.WritingLineTs))
               return false;
            if (WritingLineUs != _rhs.WritingLineUs)
               return false;
            // Milliseconds are stripped before comparing, so a value that gained or lost its
            // milliseconds in storage still counts as the same.
            if (WritingLineDt.AddMilliseconds(-WritingLineDt.Millisecond) != _rhs.WritingLineDt.AddMilliseconds(-_rhs.WritingLineDt.Millisecond))
               return false;
         }
         if (InvoiceId != _rhs.InvoiceId)
            return false;

         if (Account != _rhs.Account)
            return false;

         if (CollectifAccount != _rhs.CollectifAccount)
            return false;

         if (AccountingNumber != _rhs.AccountingNumber)
            return false;

         if (AccountType != _rhs.AccountType)
            return false;

         if (Diary != _rhs.Diary)
            return false;

         // Same millisecond-insensitive rule as in InitWith. Keeping the two methods aligned stops
         // IsSame from reporting a difference that InitWith would not copy.
         if (AccountingDate.AddMilliseconds(-AccountingDate.Millisecond) != _rhs.AccountingDate.AddMilliseconds(-_rhs.AccountingDate.Millisecond))
            return false;

         if (WritingReference != _rhs.WritingReference)
            return false;

         if (WritingLabel != _rhs.WritingLabel)
            return false;

         if (DeadlineDate.AddMilliseconds(-DeadlineDate.Millisecond) != _rhs.DeadlineDate.AddMilliseconds(-_rhs.DeadlineDate.Millisecond))
            return false;

         if (Amount != _rhs.Amount)
            return false;

         if (PieceNumber != _rhs.PieceNumber)
            return false;

         // Same null handling and millisecond stripping as in InitWith: two nulls match, and null
         // against a value does not.
         DateTime?
            localRdvDate = RdvDate != null ? new DateTime?(RdvDate.Value.AddMilliseconds(-RdvDate.Value.Millisecond)) : (DateTime?)null,
            remoteRdvDate = _rhs.RdvDate != null ? new DateTime?(_rhs.RdvDate.Value.AddMilliseconds(-_rhs.RdvDate.Value.Millisecond)) : (DateTime?)null;
         if (localRdvDate != remoteRdvDate)
            return false;

         if (AccountingExportId != _rhs.AccountingExportId)
            return false;

         if (AccountName != _rhs.AccountName)
            return false;

         if (AnalyticalCode != _rhs.AnalyticalCode)
            return false;

         if (Lettering != _rhs.Lettering)
            return false;

         // Reaching here means every column checked above matched.
         if (WritingHp != _rhs.WritingHp)
            return false;

         return true;
      }
      #endregion

      public Guid WritingLineId { get; set; }
      /// <summary>
      /// Row-version bytes. Both copy paths assign the array reference rather than cloning it.
      /// </summary>
      public byte[] WritingLineTs { get; set; }
      /// <summary>
      /// In InitWith, an empty Guid coming from the other side is treated as "no stamp" and
      /// ignored.
      /// </summary>
      public Guid WritingLineUs { get; set; }
      public DateTime WritingLineDt { get; set; }
      /// <summary>
      /// Foreign key for Invoice. NavigationProperties sets it through its id callback.
      /// </summary>
      public Guid InvoiceId { get; set; }
      /// <summary>
      /// Tells DataAnnotations-aware consumers to keep "" as "" instead of turning it into null,
      /// which matches the "" defaults set in the constructor.
      /// </summary>
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public string Account { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public string CollectifAccount { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public string AccountingNumber { get; set; }
      /// <summary>
      /// Enum value compared directly in InitWith, Merge and IsSame.
      /// </summary>
      public eWritingType AccountType { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public string Diary { get; set; }
      /// <summary>
      /// Starts at the fixed constructor default. Compared without milliseconds in InitWith and
      /// IsSame, but exactly in Merge.
      /// </summary>
      public DateTime AccountingDate { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public string WritingReference { get; set; }
      public DateTime DeadlineDate { get; set; }
      /// <summary>
      /// Compared with decimal equality, so 1.0 and 1.00 count as equal.
      /// </summary>
      public decimal Amount { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public string PieceNumber { get; set; }
      /// <summary>
      /// Optional date. Null is a valid value and is handled explicitly in InitWith and IsSame.
      /// </summary>
      public DateTime? RdvDate { get; set; }
      /// <summary>
      /// Optional foreign key for AccountingExport. The second entry in NavigationProperties
      /// assigns it.
      /// </summary>
      public Guid? AccountingExportId { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public string AccountName { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public string AnalyticalCode { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public string Lettering { get; set; }
      [DisplayFormat(ConvertEmptyStringToNull = false)]
      public string WritingHp { get; set; }

      #region Navigation Properties
      /// <summary>
      /// [Ignore] keeps SQLite from storing the object; only InvoiceId is persisted. InitWith
      /// copies it only when _includeNavigationProperties is true.
      /// </summary>
      [Ignore]
      public Invoice Invoice { get; set; }
      /// <summary>
      /// Not stored by SQLite either. The link survives in storage only through AccountingExportId.
      /// </summary>
      [Ignore]
      public AccountingExport AccountingExport { get; set; }
      #endregion

      #region protected overrides

      /// <summary>
      /// Returns an empty array, so the base finds no child collections to walk for this type.
      /// </summary>
      protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
      {
         get
         {
            // WritingLine has no navigation collections
            return new IEnumerable<IStructuredEntity>[0];
         }
      }

      /// <summary>
      /// A new array is built on every read. Each entry pairs a setter for the linked object (with
      /// a cast to its type), a getter, and a setter for the matching foreign key. Passing an
      /// object of the wrong type to the first callback throws InvalidCastException.
      /// </summary>
      protected override IEnumerable<NavigationProperty> NavigationProperties
      {
         get
         {
            return new NavigationProperty[] {
               new NavigationProperty(e => this.Invoice = (Invoice)e, () => this.Invoice, id => this.InvoiceId = id),
               new NavigationProperty(e => this.AccountingExport = (AccountingExport)e, () => this.AccountingExport, id => this.AccountingExportId = id),
            };
         }
      }

      #endregion
   }

   #endregion
}
