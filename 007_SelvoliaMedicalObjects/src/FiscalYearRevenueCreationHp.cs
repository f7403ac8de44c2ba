/*
 * Maps the link between a fiscal year and an Hp record, keyed by RevenueCreationHpId, to a SQLite
 * row, with a child collection of default accounts. The base class's Id, TimeStamp, TimeStampDatas
 * and UserStamp are aliases for this row's key, date, timestamp-byte and user-stamp columns.
 * InitWith copies from another instance and reports whether anything changed, Merge does a
 * three-way merge of the two foreign keys, and IsSame compares instances; each calls the base
 * version first. The base here is EvbeTecMobileObject, and no AccountEntitled field is copied,
 * merged or compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// [Ignore] keeps the alias, type-tag and navigation members below out of the column mapping.
    /// </summary>
    [Table("FiscalYearRevenueCreationHp")]
    public class FiscalYearRevenueCreationHp : EvbeTecMobileObject<FiscalYearRevenueCreationHp>
    {
        #region Overrides
        /// <summary>
        /// Reads and writes FiscalYearRevenueCreationHpId, so assigning Id changes the stored key;
        /// TimeStamp, TimeStampDatas and UserStamp below alias the Dt, Ts and Us columns the same
        /// way.
        /// </summary>
        [Ignore()]
        public override Guid Id
        {
            get { return FiscalYearRevenueCreationHpId; }
            set { FiscalYearRevenueCreationHpId = value; }
        }

        [Ignore()]
        public override DateTime TimeStamp
        {
            get { return FiscalYearRevenueCreationHpDt; }
            set { FiscalYearRevenueCreationHpDt = value; }
        }

        [Ignore()]
        public override byte[] TimeStampDatas
        {
            get { return FiscalYearRevenueCreationHpTs; }
            set { FiscalYearRevenueCreationHpTs = value; }
        }

        [Ignore()]
        public override Guid UserStamp
        {
            get { return FiscalYearRevenueCreationHpUs; }
            set { FiscalYearRevenueCreationHpUs = value; }
        }

        /// <summary>
        /// Constant false: no instance reports health data.
        /// </summary>
        [Ignore()]
        public override Boolean ContainsHealthData
        {
            get { return false; }
        }

        /// <summary>
        /// Constant tag, the same for every instance.
        /// </summary>
        [Ignore()]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.FiscalYearRevenueCreationHp; }
        }
        #endregion

        #region Contructors
        /// <summary>
        /// Starts the default-accounts collection empty so it is not null on a new object; its
        /// setter is private and only InitWith replaces it afterwards.
        /// </summary>
        public FiscalYearRevenueCreationHp()
        {
            FiscalYearRevenueCreationHpDefaultAccounts = new HashSet<FiscalYearRevenueCreationHpDefaultAccount>();
        }

        /// <summary>
        /// Copies the key, stamps and both foreign keys but not FiscalYear, Hp or the default
        /// accounts, which stay unset or empty on the copy.
        /// </summary>
        public FiscalYearRevenueCreationHp(FiscalYearRevenueCreationHp _rhs)
            : this()
        {
            this.FiscalYearRevenueCreationHpId = _rhs.FiscalYearRevenueCreationHpId;
            // Ends with _rhs's array reference unless both arrays exist with equal bytes, where
            // the existing one is kept; the array is shared, not cloned.
            if ((this.FiscalYearRevenueCreationHpTs == null) && (_rhs.FiscalYearRevenueCreationHpTs == null))
            {
                this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
            }
            else if ((this.FiscalYearRevenueCreationHpTs == null) && (_rhs.FiscalYearRevenueCreationHpTs != null))
            {
                this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
            }
            else if ((this.FiscalYearRevenueCreationHpTs != null) && (_rhs.FiscalYearRevenueCreationHpTs == null))
            {
                this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
            }
            else if ((this.FiscalYearRevenueCreationHpTs != null) && (_rhs.FiscalYearRevenueCreationHpTs != null))
            {
                if ((!this.FiscalYearRevenueCreationHpTs.SequenceEqual(_rhs.FiscalYearRevenueCreationHpTs)))
                {
                    this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
                }
            }
            this.FiscalYearRevenueCreationHpUs = _rhs.FiscalYearRevenueCreationHpUs;
            this.FiscalYearRevenueCreationHpDt = _rhs.FiscalYearRevenueCreationHpDt;
            this.FiscalYearId = _rhs.FiscalYearId;
            this.RevenueCreationHpId = _rhs.RevenueCreationHpId;
        }

        /// <summary>
        /// Returns true when any copied value counted as a change, starting from the base result
        /// and only raised after that. Key and stamps are handled only with
        /// _includeMedicalProperties; the two foreign keys are always compared and copied.
        /// </summary>
        protected override Boolean InitWith(FiscalYearRevenueCreationHp _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            var retValue = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties == true)
            {
                if (this.FiscalYearRevenueCreationHpId != _rhs.FiscalYearRevenueCreationHpId)
                {
                    this.FiscalYearRevenueCreationHpId = _rhs.FiscalYearRevenueCreationHpId;
                    retValue = true;
                }
                // Timestamp branches OR in _includeTimeStampChanges instead of true, so with that
                // flag false they never affect the result.
                if ((this.FiscalYearRevenueCreationHpTs == null) && (_rhs.FiscalYearRevenueCreationHpTs == null))
                {
                    this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
                    retValue |= _includeTimeStampChanges;
                }
                else if ((this.FiscalYearRevenueCreationHpTs == null) && (_rhs.FiscalYearRevenueCreationHpTs != null))
                {
                    this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
                    retValue |= _includeTimeStampChanges;
                }
                else if ((this.FiscalYearRevenueCreationHpTs != null) && (_rhs.FiscalYearRevenueCreationHpTs == null))
                {
                    this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
                    retValue |= _includeTimeStampChanges;
                }
                else if ((this.FiscalYearRevenueCreationHpTs != null) && (_rhs.FiscalYearRevenueCreationHpTs != null))
                {
                    if ((!this.FiscalYearRevenueCreationHpTs.SequenceEqual(_rhs.FiscalYearRevenueCreationHpTs)))
                    {
                        this.FiscalYearRevenueCreationHpTs = _rhs.FiscalYearRevenueCreationHpTs;
                        retValue |= _includeTimeStampChanges;
                    }
                }
                // A Guid.Empty user stamp on _rhs is skipped, keeping the current value and the
                // result.
                if ((this.FiscalYearRevenueCreationHpUs != _rhs.FiscalYearRevenueCreationHpUs) && (_rhs.FiscalYearRevenueCreationHpUs != Guid.Empty))
                {
                    this.FiscalYearRevenueCreationHpUs = _rhs.FiscalYearRevenueCreationHpUs;
                    retValue |= true;
                }
                // The Millisecond component is removed before comparing: 08:30:00.010 and
                // 08:30:00.990 count as equal and nothing is copied; sub-millisecond ticks still
                // count.
                if (this.FiscalYearRevenueCreationHpDt.AddMilliseconds(-(this.FiscalYearRevenueCreationHpDt.Millisecond)) != _rhs.FiscalYearRevenueCreationHpDt.AddMilliseconds(-(_rhs.FiscalYearRevenueCreationHpDt.Millisecond)))
                {
                    this.FiscalYearRevenueCreationHpDt = _rhs.FiscalYearRevenueCreationHpDt;
                    retValue |= true;
                }
            }
            // Foreign keys are copied only when they differ, each difference marking a change.
            if (this.FiscalYearId != _rhs.FiscalYearId)
            {
                this.FiscalYearId = _rhs.FiscalYearId;
                retValue |= true;
            }

            if (this.RevenueCreationHpId != _rhs.RevenueCreationHpId)
            {
                this.RevenueCreationHpId = _rhs.RevenueCreationHpId;
                retValue |= true;
            }
            // Navigation references and the collection object are taken by reference and always
            // mark a change; both instances then share one collection.
            if (_includeNavigationProperties == true)
            {
                retValue = true;
                this.FiscalYear = _rhs.FiscalYear;
                this.Hp = _rhs.Hp;
                this.FiscalYearRevenueCreationHpDefaultAccounts = _rhs.FiscalYearRevenueCreationHpDefaultAccounts;
            }
            return retValue;
        }

        /// <summary>
        /// The edited value survives only when it differs from the historical one while the updated
        /// value still matches history; otherwise, conflicts included, the updated value is used.
        /// For example historical A, edited B, updated A gives B, while updated C instead gives C.
        /// </summary>
        protected override void Merge(FiscalYearRevenueCreationHp _historycalEntity, FiscalYearRevenueCreationHp _updatedEntity, FiscalYearRevenueCreationHp _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.FiscalYearId != _editedEntity.FiscalYearId)
            {
                if (_historycalEntity.FiscalYearId == _updatedEntity.FiscalYearId)
                    this.FiscalYearId = _editedEntity.FiscalYearId;
                else
                    this.FiscalYearId = _updatedEntity.FiscalYearId;
            }
            else
                this.FiscalYearId = _updatedEntity.FiscalYearId;

            if (_historycalEntity.RevenueCreationHpId != _editedEntity.RevenueCreationHpId)
            {
                if (_historycalEntity.RevenueCreationHpId == _updatedEntity.RevenueCreationHpId)
                    this.RevenueCreationHpId = _editedEntity.RevenueCreationHpId;
                else
                    this.RevenueCreationHpId = _updatedEntity.RevenueCreationHpId;
            }
            else
                this.RevenueCreationHpId = _updatedEntity.RevenueCreationHpId;
        }
        #endregion

        #region Equality
        /// <summary>
        /// Stops at the first difference. The key, timestamp bytes, user stamp and
        /// millisecond-stripped date are compared only with _includeMedicalProperties; both foreign
        /// keys are always compared.
        /// </summary>
        public override bool IsSame(FiscalYearRevenueCreationHp _rhs, Boolean _includeMedicalProperties)
        {
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
            {
                return false;
            }
            else
            {
                if (_includeMedicalProperties == true)
                {
                    if (this.FiscalYearRevenueCreationHpId != _rhs.FiscalYearRevenueCreationHpId)
                        return false;
                    // Unequal when exactly one timestamp is null or when both exist with different
                    // bytes; two nulls are equal.
                    if ((this.FiscalYearRevenueCreationHpTs != null || _rhs.FiscalYearRevenueCreationHpTs != null)
                        && (this.FiscalYearRevenueCreationHpTs == null || _rhs.FiscalYearRevenueCreationHpTs == null) || (this.FiscalYearRevenueCreationHpTs != null && _rhs.FiscalYearRevenueCreationHpTs != null
                        && !this.FiscalYearRevenueCreationHpTs.SequenceEqual(_rhs.FiscalYearRevenueCreationHpTs)))
                        return false;
                    if (this.FiscalYearRevenueCreationHpUs != _rhs.FiscalYearRevenueCreationHpUs)
                        return false;
                    // Same millisecond stripping as InitWith, so the two methods agree on which
                    // dates differ.
                    if (this.FiscalYearRevenueCreationHpDt.AddMilliseconds(-(this.FiscalYearRevenueCreationHpDt.Millisecond)) != _rhs.FiscalYearRevenueCreationHpDt.AddMilliseconds(-(_rhs.FiscalYearRevenueCreationHpDt.Millisecond)))
                        return false;
                }

                if (this.FiscalYearId != _rhs.FiscalYearId)
                    return false;
                else if (this.RevenueCreationHpId != _rhs.RevenueCreationHpId)
                    return false;

                return true;
            }
        }
        #endregion

        #region Properties
        public Guid FiscalYearRevenueCreationHpId { get; set; }

        /// <summary>
        /// Timestamp bytes behind TimeStampDatas; compared by content throughout this class.
        /// </summary>
        public byte[] FiscalYearRevenueCreationHpTs { get; set; }

        /// <summary>
        /// User stamp behind UserStamp; InitWith treats Guid.Empty here as no value to copy.
        /// </summary>
        public Guid FiscalYearRevenueCreationHpUs { get; set; }

        public DateTime FiscalYearRevenueCreationHpDt { get; set; }

        public Guid FiscalYearId { get; set; }

        /// <summary>
        /// Foreign key for the Hp navigation property, as wired in NavigationProperties.
        /// </summary>
        public Guid RevenueCreationHpId { get; set; }
        #endregion

        #region Navigation properties
        [Ignore()]
        public FiscalYear FiscalYear { get; set; }

        /// <summary>
        /// Not stored; its key lives in RevenueCreationHpId.
        /// </summary>
        [Ignore()]
        public Hp Hp { get; set; }

        [Ignore()]
        public ICollection<FiscalYearRevenueCreationHpDefaultAccount> FiscalYearRevenueCreationHpDefaultAccounts { get; private set; }

        /// <summary>
        /// Built fresh on each read, so it holds the current collection object.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { this.FiscalYearRevenueCreationHpDefaultAccounts };
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Pairs FiscalYear with FiscalYearId and Hp with RevenueCreationHpId; each entry
                // holds setters for the object and its key plus a getter, all bound to this
                // instance.
                return new NavigationProperty[] { new NavigationProperty(e => this.FiscalYear = (FiscalYear)e, () => this.FiscalYear, id => this.FiscalYearId = id), new NavigationProperty(e => this.Hp = (Hp)e, () => this.Hp, id => this.RevenueCreationHpId = id) };
            }
        }
        #endregion
    }
}
