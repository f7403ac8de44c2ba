    /*
     * Defines the SQLite-mapped FseDre record, which is stored in the FseDre table and handled
     * through the EvbeTecMobileObject<FseDre> base contract. Its generic identity and stamp
     * members are routed onto the FseDre-prefixed columns. InitWith copies another instance into
     * this one field by field and reports whether any value changed. Merge does a three-way merge
     * of an original, a server-updated and a locally edited copy, and IsSame compares two
     * instances. Date fields are compared with the millisecond part removed in InitWith and
     * IsSame, but exactly in Merge. Navigation references are kept out of the table and exposed to
     * the base class as getter/setter/id-setter triples and collections.
     */
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    using Selvolia.Compta;
    using Selvolia.Data.Entity;
    using Selvolia.Medical.Contract;
    using Selvolia.Medical.Contract.Mobile;
    using Selvolia.Web;

    using SQLite;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// SQLite-net maps this class to the FseDre table; every public read/write property not marked
    /// [Ignore] becomes a column, so adding a property here adds a column.
    /// </summary>
    [Table("FseDre")]
	public class FseDre : EvbeTecMobileObject<FseDre>
    {
		/// <summary>
		/// Id, TimeStampDatas, TimeStamp and UserStamp are aliases that forward to FseDreId,
		/// FseDreTs, FseDreDt and FseDreUs. They are [Ignore]d so the same value is not stored
		/// twice under two column names.
		/// </summary>
		[Ignore]
        public override Guid Id { get { return FseDreId; } set { FseDreId = value; } }
        [Ignore]
        public override byte[] TimeStampDatas { get { return FseDreTs; } set { FseDreTs = value; } }
        [Ignore]
        public override DateTime TimeStamp { get { return FseDreDt; } set { FseDreDt = value; } }
        [Ignore]
        public override Guid UserStamp { get { return FseDreUs; } set { FseDreUs = value; } }
        /// <summary>
        /// The record kind is fixed for every instance and has no setter, so it cannot be changed
        /// after construction or by InitWith.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType { get { return eMedicalType.FseDre; } }
        /// <summary>
        /// Always false for this type, whatever the field values are.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData { get { return false; } }
       	
        /// <summary>
        /// Ctor
        /// </summary>
        public FseDre()
        {
			// History and Crl start as empty strings rather than null; the string comparisons in
			// InitWith, Merge and IsSame treat null and "" as different.
			History = "";
			Crl = "";
			// StatusDate starts at a fixed non-default date instead of DateTime.MinValue, so a
			// freshly built record already carries that value into comparisons and storage.
			StatusDate = new DateTime(1899, 12, 31);
            // All three navigation collections are created empty here. NavigationCollections and
            // callers can enumerate them without a null check until InitWith replaces them with
            // another instance's collections.
            DreChilds = new HashSet<FseDre>(); ScorPjs = new HashSet<ScorPj>(); SvRsps = new HashSet<SvRsp>(); 
        }

        /// <summary>
        /// Copy ctor
        /// </summary>
        /// <param name="_rhs">Propriété d'entrée.</param> 
        public FseDre(@FseDre _rhs) 
            : this()
        {
			// Copies scalar columns only; navigation references are not copied, and the
			// collections stay the empty sets made by this().
			FseDreId = _rhs.FseDreId;
			// FseDreTs is still null at this point, so the first branch runs whenever the source
			// has a timestamp and nothing happens when both are null. Either way the result is the
			// source's array reference.
			if ((FseDreTs != null || _rhs.FseDreTs != null) && (FseDreTs == null || _rhs.FseDreTs == null))
			{
				FseDreTs = _rhs.FseDreTs;
			}
			else if (_rhs.FseDreTs != null && FseDreTs != null && !FseDreTs.SequenceEqual(_rhs.FseDreTs))
			{
				FseDreTs = _rhs.FseDreTs;
			}
			FseDreUs = _rhs.FseDreUs;
			FseDreDt = _rhs.FseDreDt;
			InvoiceId = _rhs.InvoiceId;
			FseDreLotId = _rhs.FseDreLotId;
			ContentType = _rhs.ContentType;
			DreType = _rhs.DreType;
			InitialDreId = _rhs.InitialDreId;
			Fse131 = _rhs.Fse131;
			EnhancedFse = _rhs.EnhancedFse;
			Status = _rhs.Status;
			StatusDate = _rhs.StatusDate;
			History = _rhs.History;
			// Byte-array columns (BinaryDatas, TlaLoadedStamping, InputData) are assigned by
			// reference, so the copy and the source share the same arrays; writing into one
			// array's elements is seen by both.
			BinaryDatas = _rhs.BinaryDatas;
			Crl = _rhs.Crl;
			Payement = _rhs.Payement;
			PayementDate = _rhs.PayementDate;
			PayementValue = _rhs.PayementValue;
			Rejection = _rhs.Rejection;
			RejectionDate = _rhs.RejectionDate;
			RejectionCode = _rhs.RejectionCode;
			RejectionMessage = _rhs.RejectionMessage;
			TlaLoadedSerialNumber = _rhs.TlaLoadedSerialNumber;
			TlaLoadedDate = _rhs.TlaLoadedDate;
			TlaLoadedStamping = _rhs.TlaLoadedStamping;
			TlaCrl = _rhs.TlaCrl;
			InputData = _rhs.InputData;
			TlaId = _rhs.TlaId;
			CreatingOS = _rhs.CreatingOS;
        }

        /// <summary>
        /// InitWith
        /// </summary>
        /// <param name="_rhs">Propriété d'entrée.</param><param name="_includeNavigationProperties">Propriété d'entrée.</param><param name="_includeMedicalProperties">Propriété d'entrée.</param><param name="_includeTimeStampChanges">Propriété d'entrée.</param> 
        protected override bool InitWith(FseDre @_rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result is the starting value of the flag, so a change detected by the base
            // class makes this method return true even if no field below differs.
            bool lModified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // Identity and stamp columns are synchronised only when medical properties are
            // requested; otherwise this instance keeps its own Id, timestamp, user stamp and date.
            if (_includeMedicalProperties)
            {
	            if (FseDreId != _rhs.FseDreId) 
	            {
	                 FseDreId = _rhs.FseDreId;
	                 lModified = true;
	             }
	             // Null-aware comparison: exactly one side null, or both present with different
	             // bytes, triggers a copy. For example, a 3-byte stamp {1,2,3} against {1,2,4} is
	             // copied, while two null stamps are left alone.
	             if ((FseDreTs != null || _rhs.FseDreTs != null) && (FseDreTs == null || _rhs.FseDreTs == null))
				 {
					 FseDreTs = _rhs.FseDreTs;
					 // The timestamp is always copied when it differs, but it counts as a
					 // modification only when _includeTimeStampChanges is true. A pure stamp
					 // refresh can therefore return false.
					 lModified |= _includeTimeStampChanges;
				 }
				 else if (_rhs.FseDreTs != null && FseDreTs != null && !FseDreTs.SequenceEqual(_rhs.FseDreTs))
				 {
					 FseDreTs = _rhs.FseDreTs;
					 lModified |= _includeTimeStampChanges;
				 }
	            // An empty user stamp on the source never overwrites the current one. Syncing from
	            // an instance with Guid.Empty keeps the existing user and reports no change for
	            // this field.
	            if (FseDreUs != _rhs.FseDreUs && _rhs.FseDreUs != Guid.Empty) 
	            {
	                 FseDreUs = _rhs.FseDreUs;
	                 lModified = true;
	             }
	            // Subtracting each value's own Millisecond drops the milliseconds before
	            // comparing. For example, 10:15:30.250 and 10:15:30.900 both become 10:15:30.000
	            // and count as equal, so FseDreDt is not copied; 10:15:30.250 against 10:15:31.250
	            // differ and the full source value, milliseconds included, is copied.
	            if (FseDreDt.AddMilliseconds(-FseDreDt.Millisecond) != _rhs.FseDreDt.AddMilliseconds(-_rhs.FseDreDt.Millisecond)) 
	            {
	                 FseDreDt = _rhs.FseDreDt; 
	                 lModified = true;
	             }
            }
            // Every remaining column follows the same pattern: assign only on inequality and set
            // the flag, so the return value is true if at least one column actually changed.
            if (InvoiceId != _rhs.InvoiceId) 
            {
                 InvoiceId = _rhs.InvoiceId;
                 lModified = true;
             }
            if (FseDreLotId != _rhs.FseDreLotId) 
            {
                 FseDreLotId = _rhs.FseDreLotId;
                 lModified = true;
             }
            if (ContentType != _rhs.ContentType) 
            {
                 ContentType = _rhs.ContentType;
                 lModified = true;
             }
            if (DreType != _rhs.DreType) 
            {
                 DreType = _rhs.DreType;
                 lModified = true;
             }
            if (InitialDreId != _rhs.InitialDreId) 
            {
                 InitialDreId = _rhs.InitialDreId;
                 lModified = true;
             }
            if (Fse131 != _rhs.Fse131) 
            {
                 Fse131 = _rhs.Fse131;
                 lModified = true;
             }
            if (EnhancedFse != _rhs.EnhancedFse) 
            {
                 EnhancedFse = _rhs.EnhancedFse;
                 lModified = true;
             }
            if (Status != _rhs.Status) 
            {
                 Status = _rhs.Status;
                 lModified = true;
             }
            // Same millisecond-insensitive rule as FseDreDt; when a copy happens, the source's
            // full value is stored.
            if (StatusDate.AddMilliseconds(-StatusDate.Millisecond) != _rhs.StatusDate.AddMilliseconds(-_rhs.StatusDate.Millisecond)) 
            {
                 StatusDate = _rhs.StatusDate; 
                 lModified = true;
             }
            // String == is an ordinal, case-sensitive comparison, so "abc" and "ABC" count as a
            // change, and so do null and "".
            if (History != _rhs.History) 
            {
                 History = _rhs.History;
                 lModified = true;
             }
            // Same null-aware byte comparison as the timestamp, but any difference here always
            // marks the instance modified.
            if ((BinaryDatas == null && _rhs.BinaryDatas != null) || (BinaryDatas != null && _rhs.BinaryDatas == null) || (BinaryDatas != null && _rhs.BinaryDatas != null && !BinaryDatas.SequenceEqual(_rhs.BinaryDatas))) 
            {
                 BinaryDatas = _rhs.BinaryDatas;
                 lModified = true;
             }
            if (Crl != _rhs.Crl) 
            {
                 Crl = _rhs.Crl;
                 lModified = true;
             }
            if (Payement != _rhs.Payement) 
            {
                 Payement = _rhs.Payement;
                 lModified = true;
             }
            // Nullable dates lose their milliseconds only when present. Null against null is
            // equal, null against any value differs, and two values differing only in milliseconds
            // are equal; RejectionDate and TlaLoadedDate follow the same rule.
            if (((PayementDate.HasValue ? PayementDate.Value.AddMilliseconds(-PayementDate.Value.Millisecond) : default(DateTime?)) != (_rhs.PayementDate.HasValue ? _rhs.PayementDate.Value.AddMilliseconds(-_rhs.PayementDate.Value.Millisecond) : default(DateTime?)))) 
            {
                 PayementDate = _rhs.PayementDate; 
                 lModified = true;
             }
            // Lifted decimal? comparison: null equals null, and null differs from 0. Numerically
            // equal values such as 1.0 and 1.00 compare equal.
            if ((PayementValue != _rhs.PayementValue)) 
            {
                 PayementValue = _rhs.PayementValue;
                 lModified = true;
             }
            if (Rejection != _rhs.Rejection) 
            {
                 Rejection = _rhs.Rejection;
                 lModified = true;
             }
            if (((RejectionDate.HasValue ? RejectionDate.Value.AddMilliseconds(-RejectionDate.Value.Millisecond) : default(DateTime?)) != (_rhs.RejectionDate.HasValue ? _rhs.RejectionDate.Value.AddMilliseconds(-_rhs.RejectionDate.Value.Millisecond) : default(DateTime?)))) 
            {
                 RejectionDate = _rhs.RejectionDate; 
                 lModified = true;
             }
            if (RejectionCode != _rhs.RejectionCode) 
            {
                 RejectionCode = _rhs.RejectionCode;
                 lModified = true;
             }
            if (RejectionMessage != _rhs.RejectionMessage) 
            {
                 RejectionMessage = _rhs.RejectionMessage;
                 lModified = true;
             }
            if (TlaLoadedSerialNumber != _rhs.TlaLoadedSerialNumber) 
            {
                 TlaLoadedSerialNumber = _rhs.TlaLoadedSerialNumber;
                 lModified = true;
             }
            if (((TlaLoadedDate.HasValue ? TlaLoadedDate.Value.AddMilliseconds(-TlaLoadedDate.Value.Millisecond) : default(DateTime?)) != (_rhs.TlaLoadedDate.HasValue ? _rhs.TlaLoadedDate.Value.AddMilliseconds(-_rhs.TlaLoadedDate.Value.Millisecond) : default(DateTime?)))) 
            {
                 TlaLoadedDate = _rhs.TlaLoadedDate; 
                 lModified = true;
             }
            if ((TlaLoadedStamping == null && _rhs.TlaLoadedStamping != null) || (TlaLoadedStamping != null && _rhs.TlaLoadedStamping == null) || (TlaLoadedStamping != null && _rhs.TlaLoadedStamping != null && !TlaLoadedStamping.SequenceEqual(_rhs.TlaLoadedStamping))) 
            {
                 TlaLoadedStamping = _rhs.TlaLoadedStamping;
                 lModified = true;
             }
            if (TlaCrl != _rhs.TlaCrl) 
            {
                 TlaCrl = _rhs.TlaCrl;
                 lModified = true;
             }
            if ((InputData == null && _rhs.InputData != null) || (InputData != null && _rhs.InputData == null) || (InputData != null && _rhs.InputData != null && !InputData.SequenceEqual(_rhs.InputData))) 
            {
                 InputData = _rhs.InputData;
                 lModified = true;
             }
            if (TlaId != _rhs.TlaId) 
            {
                 TlaId = _rhs.TlaId;
                 lModified = true;
             }
            if (CreatingOS != _rhs.CreatingOS) 
            {
                 CreatingOS = _rhs.CreatingOS;
                 lModified = true;
             }
            // When navigation properties are requested, the flag is set to true unconditionally,
            // even if every reference is already the same. The source's collection instances are
            // adopted rather than copied, so both objects then share the same DreChilds, ScorPjs
            // and SvRsps.
            if (_includeNavigationProperties)
            {
                lModified = true;
                FseDreLot = _rhs.FseDreLot;
                Invoice = _rhs.Invoice;
                DreChilds = _rhs.DreChilds;
                DreInitial = _rhs.DreInitial;
                ScorPjs = _rhs.ScorPjs;
                SvRsps = _rhs.SvRsps;
                Tla = _rhs.Tla;
            }
            // True if the base class, any compared column, a counted timestamp change or the
            // navigation block reported a change.
            return lModified;
        }
        /// <summary>
        /// Three-way merge: for each column, a local edit is kept only when the updated copy still
        /// holds the historical value; in every other case the updated copy wins. Identity and
        /// stamp columns are not handled here, only in base.Merge, which runs first. Navigation
        /// properties are not merged.
        /// </summary>
        protected override void Merge(@FseDre _historycalEntity, @FseDre _updatedEntity, @FseDre _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            // Worked cases: historical X, edited Y, updated X gives Y (only the local side
            // changed). Historical X, edited Y, updated Z gives Z (both changed, updated wins).
            // Historical X, edited X gives updated, whatever it holds.
            if (_historycalEntity.InvoiceId != _editedEntity.InvoiceId)
	        {
	            if (_historycalEntity.InvoiceId == _updatedEntity.InvoiceId)
	                InvoiceId = _editedEntity.InvoiceId;
	            else
	                InvoiceId = _updatedEntity.InvoiceId;
	        }
	        else
	        {
	            InvoiceId = _updatedEntity.InvoiceId;
	        }
            if (_historycalEntity.FseDreLotId != _editedEntity.FseDreLotId)
	        {
	            if (_historycalEntity.FseDreLotId == _updatedEntity.FseDreLotId)
	                FseDreLotId = _editedEntity.FseDreLotId;
	            else
	                FseDreLotId = _updatedEntity.FseDreLotId;
	        }
	        else
	        {
	            FseDreLotId = _updatedEntity.FseDreLotId;
	        }
            if (_historycalEntity.ContentType != _editedEntity.ContentType)
	        {
	            if (_historycalEntity.ContentType == _updatedEntity.ContentType)
	                ContentType = _editedEntity.ContentType;
	            else
	                ContentType = _updatedEntity.ContentType;
	        }
	        else
	        {
	            ContentType = _updatedEntity.ContentType;
	        }
            if (_historycalEntity.DreType != _editedEntity.DreType)
	        {
	            if (_historycalEntity.DreType == _updatedEntity.DreType)
	                DreType = _editedEntity.DreType;
	            else
	                DreType = _updatedEntity.DreType;
	        }
	        else
	        {
	            DreType = _updatedEntity.DreType;
	        }
            if (_historycalEntity.InitialDreId != _editedEntity.InitialDreId)
	        {
	            if (_historycalEntity.InitialDreId == _updatedEntity.InitialDreId)
	                InitialDreId = _editedEntity.InitialDreId;
	            else
	                InitialDreId = _updatedEntity.InitialDreId;
	        }
	        else
	        {
	            InitialDreId = _updatedEntity.InitialDreId;
	        }
            if (_historycalEntity.Fse131 != _editedEntity.Fse131)
	        {
	            if (_historycalEntity.Fse131 == _updatedEntity.Fse131)
	                Fse131 = _editedEntity.Fse131;
	            else
	                Fse131 = _updatedEntity.Fse131;
	        }
	        else
	        {
	            Fse131 = _updatedEntity.Fse131;
	        }
            if (_historycalEntity.EnhancedFse != _editedEntity.EnhancedFse)
	        {
	            if (_historycalEntity.EnhancedFse == _updatedEntity.EnhancedFse)
	                EnhancedFse = _editedEntity.EnhancedFse;
	            else
	                EnhancedFse = _updatedEntity.EnhancedFse;
	        }
	        else
	        {
	            EnhancedFse = _updatedEntity.EnhancedFse;
	        }
            if (_historycalEntity.Status != _editedEntity.Status)
	        {
	            if (_historycalEntity.Status == _updatedEntity.Status)
	                Status = _editedEntity.Status;
	            else
	                Status = _updatedEntity.Status;
	        }
	        else
	        {
	            Status = _updatedEntity.Status;
	        }
            // Dates are compared exactly here, with milliseconds. A value that InitWith and IsSame
            // treat as unchanged can still count as an edit during a merge.
            if (_historycalEntity.StatusDate != _editedEntity.StatusDate)
	        {
	            if (_historycalEntity.StatusDate == _updatedEntity.StatusDate)
	                StatusDate = _editedEntity.StatusDate;
	            else
	                StatusDate = _updatedEntity.StatusDate;
	        }
	        else
	        {
	            StatusDate = _updatedEntity.StatusDate;
	        }
            if (_historycalEntity.History != _editedEntity.History)
	        {
	            if (_historycalEntity.History == _updatedEntity.History)
	                History = _editedEntity.History;
	            else
	                History = _updatedEntity.History;
	        }
	        else
	        {
	            History = _updatedEntity.History;
	        }
            // StructuralEqualityComparer compares arrays element by element; two nulls are equal
            // and null against any array is not, so the same three-way rule applies to byte
            // contents rather than array references.
            if (!System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.BinaryDatas, _editedEntity.BinaryDatas))
	        {
	            if (System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.BinaryDatas, _updatedEntity.BinaryDatas))
	                BinaryDatas = _editedEntity.BinaryDatas;
	            else
	                BinaryDatas = _updatedEntity.BinaryDatas;
	        }
	        else
	        {
	            BinaryDatas = _updatedEntity.BinaryDatas;
	        }
            if (_historycalEntity.Crl != _editedEntity.Crl)
	        {
	            if (_historycalEntity.Crl == _updatedEntity.Crl)
	                Crl = _editedEntity.Crl;
	            else
	                Crl = _updatedEntity.Crl;
	        }
	        else
	        {
	            Crl = _updatedEntity.Crl;
	        }
            if (_historycalEntity.Payement != _editedEntity.Payement)
	        {
	            if (_historycalEntity.Payement == _updatedEntity.Payement)
	                Payement = _editedEntity.Payement;
	            else
	                Payement = _updatedEntity.Payement;
	        }
	        else
	        {
	            Payement = _updatedEntity.Payement;
	        }
            if (_historycalEntity.PayementDate != _editedEntity.PayementDate)
	        {
	            if (_historycalEntity.PayementDate == _updatedEntity.PayementDate)
	                PayementDate = _editedEntity.PayementDate;
	            else
	                PayementDate = _updatedEntity.PayementDate;
	        }
	        else
	        {
	            PayementDate = _updatedEntity.PayementDate;
	        }
            // The nullable decimal comparisons here follow the same lifted rules as in InitWith,
            // with null treated as a value distinct from 0.
            if ((_historycalEntity.PayementValue != _editedEntity.PayementValue))
	        {
	            if ((_historycalEntity.PayementValue == _updatedEntity.PayementValue))
	                PayementValue = _editedEntity.PayementValue;
	            else
	                PayementValue = _updatedEntity.PayementValue;
	        }
	        else
	        {
	            PayementValue = _updatedEntity.PayementValue;
	        }
            if (_historycalEntity.Rejection != _editedEntity.Rejection)
	        {
	            if (_historycalEntity.Rejection == _updatedEntity.Rejection)
	                Rejection = _editedEntity.Rejection;
	            else
	                Rejection = _updatedEntity.Rejection;
	        }
	        else
	        {
	            Rejection = _updatedEntity.Rejection;
	        }
            if (_historycalEntity.RejectionDate != _editedEntity.RejectionDate)
	        {
	            if (_historycalEntity.RejectionDate == _updatedEntity.RejectionDate)
	                RejectionDate = _editedEntity.RejectionDate;
	            else
	                RejectionDate = _updatedEntity.RejectionDate;
	        }
	        else
	        {
	            RejectionDate = _updatedEntity.RejectionDate;
	        }
            if (_historycalEntity.RejectionCode != _editedEntity.RejectionCode)
	        {
	            if (_historycalEntity.RejectionCode == _updatedEntity.RejectionCode)
	                RejectionCode = _editedEntity.RejectionCode;
	            else
	                RejectionCode = _updatedEntity.RejectionCode;
	        }
	        else
	        {
	            RejectionCode = _updatedEntity.RejectionCode;
	        }
            if (_historycalEntity.RejectionMessage != _editedEntity.RejectionMessage)
	        {
	            if (_historycalEntity.RejectionMessage == _updatedEntity.RejectionMessage)
	                RejectionMessage = _editedEntity.RejectionMessage;
	            else
	                RejectionMessage = _updatedEntity.RejectionMessage;
	        }
	        else
	        {
	            RejectionMessage = _updatedEntity.RejectionMessage;
	        }
            if (_historycalEntity.TlaLoadedSerialNumber != _editedEntity.TlaLoadedSerialNumber)
	        {
	            if (_historycalEntity.TlaLoadedSerialNumber == _updatedEntity.TlaLoadedSerialNumber)
	                TlaLoadedSerialNumber = _editedEntity.TlaLoadedSerialNumber;
	            else
	                TlaLoadedSerialNumber = _updatedEntity.TlaLoadedSerialNumber;
	        }
	        else
	        {
	            TlaLoadedSerialNumber = _updatedEntity.TlaLoadedSerialNumber;
	        }
            if (_historycalEntity.TlaLoadedDate != _editedEntity.TlaLoadedDate)
	        {
	            if (_historycalEntity.TlaLoadedDate == _updatedEntity.TlaLoadedDate)
	                TlaLoadedDate = _editedEntity.TlaLoadedDate;
	            else
	                TlaLoadedDate = _updatedEntity.TlaLoadedDate;
	        }
	        else
	        {
	            TlaLoadedDate = _updatedEntity.TlaLoadedDate;
	        }
            if (!System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.TlaLoadedStamping, _editedEntity.TlaLoadedStamping))
	        {
	            if (System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.TlaLoadedStamping, _updatedEntity.TlaLoadedStamping))
	                TlaLoadedStamping = _editedEntity.TlaLoadedStamping;
	            else
	                TlaLoadedStamping = _updatedEntity.TlaLoadedStamping;
	        }
	        else
	        {
	            TlaLoadedStamping = _updatedEntity.TlaLoadedStamping;
	        }
            if (_historycalEntity.TlaCrl != _editedEntity.TlaCrl)
	        {
	            if (_historycalEntity.TlaCrl == _updatedEntity.TlaCrl)
	                TlaCrl = _editedEntity.TlaCrl;
	            else
	                TlaCrl = _updatedEntity.TlaCrl;
	        }
	        else
	        {
	            TlaCrl = _updatedEntity.TlaCrl;
	        }
            if (!System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.InputData, _editedEntity.InputData))
	        {
	            if (System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.InputData, _updatedEntity.InputData))
	                InputData = _editedEntity.InputData;
	            else
	                InputData = _updatedEntity.InputData;
	        }
	        else
	        {
	            InputData = _updatedEntity.InputData;
	        }
            if (_historycalEntity.TlaId != _editedEntity.TlaId)
	        {
	            if (_historycalEntity.TlaId == _updatedEntity.TlaId)
	                TlaId = _editedEntity.TlaId;
	            else
	                TlaId = _updatedEntity.TlaId;
	        }
	        else
	        {
	            TlaId = _updatedEntity.TlaId;
	        }
            if (_historycalEntity.CreatingOS != _editedEntity.CreatingOS)
	        {
	            if (_historycalEntity.CreatingOS == _updatedEntity.CreatingOS)
	                CreatingOS = _editedEntity.CreatingOS;
	            else
	                CreatingOS = _updatedEntity.CreatingOS;
	        }
	        else
	        {
	            CreatingOS = _updatedEntity.CreatingOS;
	        }
        }
        /// <summary>
        /// Equality over stored columns using the same rules as InitWith: dates without
        /// milliseconds, null-aware byte contents, ordinal strings. Navigation references and
        /// collections are never compared.
        /// </summary>
        public override bool IsSame(@FseDre _rhs, bool _includeMedicalProperties)
        {
            // The identity and stamp group is checked only when _includeMedicalProperties is true.
            // Unlike InitWith, the user stamp is compared strictly here, so Guid.Empty against a
            // real user makes the instances differ even though InitWith would not copy it.
            return (base.IsSame(_rhs, _includeMedicalProperties)
                && (!_includeMedicalProperties ||
                    (FseDreId == _rhs.FseDreId
                     && !((FseDreTs == null && _rhs.FseDreTs != null) || (FseDreTs != null && _rhs.FseDreTs == null) || (FseDreTs != null && _rhs.FseDreTs != null && !FseDreTs.SequenceEqual(_rhs.FseDreTs)))
                     && FseDreUs == _rhs.FseDreUs
                     && (FseDreDt.AddMilliseconds(-FseDreDt.Millisecond) == _rhs.FseDreDt.AddMilliseconds(-_rhs.FseDreDt.Millisecond))))
                 && InvoiceId == _rhs.InvoiceId
                 && FseDreLotId == _rhs.FseDreLotId
                 && ContentType == _rhs.ContentType
                 && DreType == _rhs.DreType
                 && InitialDreId == _rhs.InitialDreId
                 && Fse131 == _rhs.Fse131
                 && EnhancedFse == _rhs.EnhancedFse
                 && Status == _rhs.Status
                 && (StatusDate.AddMilliseconds(-StatusDate.Millisecond) == _rhs.StatusDate.AddMilliseconds(-_rhs.StatusDate.Millisecond))
                 && History == _rhs.History
                 && !((BinaryDatas == null && _rhs.BinaryDatas != null) || (BinaryDatas != null && _rhs.BinaryDatas == null) || (BinaryDatas != null && _rhs.BinaryDatas != null && !BinaryDatas.SequenceEqual(_rhs.BinaryDatas)))
                 && Crl == _rhs.Crl
                 && Payement == _rhs.Payement
                 && ((PayementDate.HasValue ? PayementDate.Value.AddMilliseconds(-PayementDate.Value.Millisecond) : default(DateTime?)) == (_rhs.PayementDate.HasValue ? _rhs.PayementDate.Value.AddMilliseconds(-_rhs.PayementDate.Value.Millisecond) : default(DateTime?)))
                 && (PayementValue == _rhs.PayementValue)
                 && Rejection == _rhs.Rejection
                 && ((RejectionDate.HasValue ? RejectionDate.Value.AddMilliseconds(-RejectionDate.Value.Millisecond) : default(DateTime?)) == (_rhs.RejectionDate.HasValue ? _rhs.RejectionDate.Value.AddMilliseconds(-_rhs.RejectionDate.Value.Millisecond) : default(DateTime?)))
                 && RejectionCode == _rhs.RejectionCode
                 && RejectionMessage == _rhs.RejectionMessage
                 && TlaLoadedSerialNumber == _rhs.TlaLoadedSerialNumber
                 && ((TlaLoadedDate.HasValue ? TlaLoadedDate.Value.AddMilliseconds(-TlaLoadedDate.Value.Millisecond) : default(DateTime?)) == (_rhs.TlaLoadedDate.HasValue ? _rhs.TlaLoadedDate.Value.AddMilliseconds(-_rhs.TlaLoadedDate.Value.Millisecond) : default(DateTime?)))
                 && !((TlaLoadedStamping == null && _rhs.TlaLoadedStamping != null) || (TlaLoadedStamping != null && _rhs.TlaLoadedStamping == null) || (TlaLoadedStamping != null && _rhs.TlaLoadedStamping != null && !TlaLoadedStamping.SequenceEqual(_rhs.TlaLoadedStamping)))
                 && TlaCrl == _rhs.TlaCrl
                 && !((InputData == null && _rhs.InputData != null) || (InputData != null && _rhs.InputData == null) || (InputData != null && _rhs.InputData != null && !InputData.SequenceEqual(_rhs.InputData)))
                 && TlaId == _rhs.TlaId
                 && CreatingOS == _rhs.CreatingOS);
        }

        /// <summary>
        /// FseDreId
        /// </summary>
        public Guid FseDreId { get; set; }
        /// <summary>
        /// FseDreTs
        /// </summary>
        public byte[] FseDreTs { get; set; }
        /// <summary>
        /// FseDreUs
        /// </summary>
        public Guid FseDreUs { get; set; }
        /// <summary>
        /// FseDreDt
        /// </summary>
        public DateTime FseDreDt { get; set; }
        /// <summary>
        /// InvoiceId
        /// </summary>
        public Guid InvoiceId { get; set; }
        /// <summary>
        /// FseDreLotId
        /// </summary>
        public Guid? FseDreLotId { get; set; }
        /// <summary>
        /// ContentType
        /// </summary>
        public eFseDreContentType ContentType { get; set; }
        /// <summary>
        /// DreType
        /// </summary>
        public eDreType DreType { get; set; }
        /// <summary>
        /// InitialDreId
        /// </summary>
        public Guid? InitialDreId { get; set; }
        /// <summary>
        /// Fse131
        /// </summary>
        public bool Fse131 { get; set; }
        /// <summary>
        /// EnhancedFse
        /// </summary>
        public bool EnhancedFse { get; set; }
        /// <summary>
        /// Status
        /// </summary>
        public eFseDreState Status { get; set; }
        /// <summary>
        /// StatusDate
        /// </summary>
        public DateTime StatusDate { get; set; }
        /// <summary>
        /// History
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string History { get; set; }
        /// <summary>
        /// BinaryDatas
        /// </summary>
        public byte[] BinaryDatas { get; set; }
        /// <summary>
        /// Crl
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string Crl { get; set; }
        /// <summary>
        /// Payement
        /// </summary>
        public bool Payement { get; set; }
        /// <summary>
        /// PayementDate
        /// </summary>
        public DateTime? PayementDate { get; set; }
        /// <summary>
        /// PayementValue
        /// </summary>
        public decimal? PayementValue { get; set; }
        /// <summary>
        /// Rejection
        /// </summary>
        public bool Rejection { get; set; }
        /// <summary>
        /// RejectionDate
        /// </summary>
        public DateTime? RejectionDate { get; set; }
        /// <summary>
        /// RejectionCode
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RejectionCode { get; set; }
        /// <summary>
        /// RejectionMessage
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RejectionMessage { get; set; }
        /// <summary>
        /// TlaLoadedSerialNumber
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string TlaLoadedSerialNumber { get; set; }
        /// <summary>
        /// TlaLoadedDate
        /// </summary>
        public DateTime? TlaLoadedDate { get; set; }
        /// <summary>
        /// TlaLoadedStamping
        /// </summary>
        public byte[] TlaLoadedStamping { get; set; }
        /// <summary>
        /// TlaCrl
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string TlaCrl { get; set; }
        /// <summary>
        /// InputData
        /// </summary>
        public byte[] InputData { get; set; }
        /// <summary>
        /// TlaId
        /// </summary>
        public Guid? TlaId { get; set; }
        /// <summary>
        /// CreatingOS
        /// </summary>
        public eClientOs CreatingOS { get; set; }
               	
        /// <summary>
        /// [Ignore] keeps SQLite from treating the referenced entity as a column; the link is
        /// persisted only through FseDreLotId, and Invoice, DreInitial and Tla work the same way
        /// through their id columns.
        /// </summary>
        [Ignore]
        /// <summary>
        /// FseDreLot
        /// </summary>
        public FseDreLot FseDreLot { get; set; }
        [Ignore]
        /// <summary>
        /// Invoice
        /// </summary>
        public Invoice Invoice { get; set; }
        /// <summary>
        /// Child records in this collection are stored on their own rows, not in this table. The
        /// setter is private, so only this class (the constructor and InitWith) can swap the
        /// collection instance.
        /// </summary>
        [Ignore]
        /// <summary>
        /// DreChilds
        /// </summary>
        public ICollection<FseDre> DreChilds { get; private set; }
        [Ignore]
        /// <summary>
        /// DreInitial
        /// </summary>
        public FseDre DreInitial { get; set; }
        [Ignore]
        /// <summary>
        /// ScorPjs
        /// </summary>
        public ICollection<ScorPj> ScorPjs { get; private set; }
        [Ignore]
        /// <summary>
        /// SvRsps
        /// </summary>
        public ICollection<SvRsp> SvRsps { get; private set; }
        [Ignore]
        /// <summary>
        /// Tla
        /// </summary>
        public Tla Tla { get; set; }
       	
        /// <summary>
        /// Returns the three collections in a fresh array on each call, so the base class sees
        /// whatever collection instances are current, including ones adopted through InitWith.
        /// </summary>
        [Ignore]
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new IEnumerable<IStructuredEntity>[] {  DreChilds, ScorPjs, SvRsps, }; } }
		
        /// <summary>
        /// Each entry pairs a typed setter, a getter and a foreign-key setter for one reference.
        /// The casts require the matching entity type. InvoiceId is a non-nullable Guid, so the id
        /// given for Invoice must be a boxed Guid; the other three id setters also accept null.
        /// </summary>
        [Ignore]
        protected override IEnumerable<NavigationProperty> NavigationProperties { get { return new NavigationProperty[] {
			new NavigationProperty(e => FseDreLot = (FseDreLot)e, () => FseDreLot, id => FseDreLotId = (Guid?)id),
			new NavigationProperty(e => Invoice = (Invoice)e, () => Invoice, id => InvoiceId = (Guid)id),
			new NavigationProperty(e => DreInitial = (FseDre)e, () => DreInitial, id => InitialDreId = (Guid?)id),
			new NavigationProperty(e => Tla = (Tla)e, () => Tla, id => TlaId = (Guid?)id),			 }; } }
    }
}
