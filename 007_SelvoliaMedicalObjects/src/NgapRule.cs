/*
 * Stores a rule row in the SQLite table "NgapRule" and links it to an Ngap record through NgapId,
 * with application dates, a coefficient, flags and counts. The copy constructor and InitWith both
 * copy field values from another instance; InitWith also reports whether anything differed, while
 * IsSame only compares and stops at the first difference. Merge does a three-way merge of a
 * historical, an updated and an edited instance, field by field. The overrides at the end expose
 * this row's key, timestamp bytes, date and user stamp to the base class under generic names, and
 * describe its single link to Ngap.
 */
using SQLite;
using System;
using System.Linq;
using Selvolia.Data.Entity;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Cotation
    /// </summary>
    [Table("NgapRule")]
    public class NgapRule : EvbeTecMobileObject<NgapRule>
    {
        #region base
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public NgapRule()
        {
            // Designation and AllowanceCodeList start empty rather than null, so comparisons and
            // storage see a value; BodyPart, Notes and IfdCode are not set here and stay null
            // until assigned.
            Designation = "";
            AllowanceCodeList = "";
            // StartApplicationDate is a non-nullable DateTime, so it gets this fixed initial
            // value; EndApplicationDate is nullable and stays null.
            StartApplicationDate = new DateTime(1899, 12, 31);
        }

        /// <summary>
        /// Constructeur par recopie
        /// </summary>
        /// <param name="_rhs"></param>
        public NgapRule(NgapRule _rhs) : this()
        {
            // this() runs first, so any member not copied below keeps its default; the Ngap
            // navigation reference is not copied by this constructor.
            NgapRuleId = _rhs.NgapRuleId;
            // The timestamp is taken from _rhs when exactly one side is null, or when both are set
            // but differ byte by byte; when the contents already match, the existing array is
            // kept. The array is assigned by reference, not cloned, so both instances then share
            // it.
            if ((NgapRuleTs != null || _rhs.NgapRuleTs != null) && (NgapRuleTs == null || _rhs.NgapRuleTs == null))
                NgapRuleTs = _rhs.NgapRuleTs;
            else if (_rhs.NgapRuleTs != null && NgapRuleTs != null && !NgapRuleTs.SequenceEqual(_rhs.NgapRuleTs))
                NgapRuleTs = _rhs.NgapRuleTs;
            // The user stamp, the stamp date and all business fields below are copied
            // unconditionally, including a null or empty value.
            NgapRuleUs = _rhs.NgapRuleUs;
            NgapRuleDt = _rhs.NgapRuleDt;
            StartApplicationDate = _rhs.StartApplicationDate;
            EndApplicationDate = _rhs.EndApplicationDate;
            NgapId = _rhs.NgapId;
            Designation = _rhs.Designation;
            BodyPart = _rhs.BodyPart;
            Quantity = _rhs.Quantity;
            AllowanceCodeList = _rhs.AllowanceCodeList;
            Coefficient = _rhs.Coefficient;
            ExtraCare = _rhs.ExtraCare;
            AgreementRequired = _rhs.AgreementRequired;
            Notes = _rhs.Notes;
            DefaultRatio = _rhs.DefaultRatio;
            AmoSupportedActCount = _rhs.AmoSupportedActCount;
            AmoSupportedDurationCount = _rhs.AmoSupportedDurationCount;
            AmoSupportedDurationType = _rhs.AmoSupportedDurationType;
            AddMauAllowance = _rhs.AddMauAllowance;
            AddMciAllowance = _rhs.AddMciAllowance;
            NightIncreaseForbidden = _rhs.NightIncreaseForbidden;
            PublicHolidayIncreaseForbidden = _rhs.PublicHolidayIncreaseForbidden;
            TravelAllowanceForbidden = _rhs.TravelAllowanceForbidden;
            IfdCode = _rhs.IfdCode;
            GroupTreatmentAllowed = _rhs.GroupTreatmentAllowed;
            ParallelTreatmentForbidden = _rhs.ParallelTreatmentForbidden;
            ActivationState = _rhs.ActivationState;
            // SinglePrice is copied even though it is marked [Ignore] and so is not stored in the
            // table.
            SinglePrice = _rhs.SinglePrice;
        }

        /// <summary>
        /// Comparaison champ à champ 
        /// Retourne vrai s'il y a eu des changements (avec modification du _rhs)
        /// </summary>
        /// <param name="_rhs"></param>
        /// <param name="_includeNavigationProperties"></param>
        /// <param name="_includeMedicalProperties"></param>
        /// <param name="_includeTimeStampChanges"></param>
        /// <returns></returns>
        protected override bool InitWith(NgapRule _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result seeds _changed; each field check below can only set it to true,
            // never back to false.
            bool _changed = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // The key and the three version fields (timestamp bytes, user stamp, stamp date) are
            // compared and copied only when _includeMedicalProperties is true.
            if (_includeMedicalProperties)
            {
                if (this.NgapRuleId != _rhs.NgapRuleId)
                {
                    this.NgapRuleId = _rhs.NgapRuleId;
                    _changed = true;
                }

                // The timestamp array is replaced whenever it differs, but the change counts
                // toward the result only when _includeTimeStampChanges is true. For example, with
                // that flag false and only the bytes differing, the bytes are updated and the
                // method can still return false.
                if ((NgapRuleTs != null || _rhs.NgapRuleTs != null) && (NgapRuleTs == null || _rhs.NgapRuleTs == null))
                {
                    this.NgapRuleTs = _rhs.NgapRuleTs;
                    _changed |= _includeTimeStampChanges;
                }
                else if (_rhs.NgapRuleTs != null && NgapRuleTs != null && !NgapRuleTs.SequenceEqual(_rhs.NgapRuleTs))
                {
                    this.NgapRuleTs = _rhs.NgapRuleTs;
                    _changed |= _includeTimeStampChanges;
                }

                // An empty Guid on _rhs never overwrites the current user stamp, and such a
                // difference is not reported as a change.
                if (this.NgapRuleUs != _rhs.NgapRuleUs && _rhs.NgapRuleUs != Guid.Empty)
                {
                    this.NgapRuleUs = _rhs.NgapRuleUs;
                    _changed = true;
                }
                // AddMilliseconds(-Millisecond) drops the whole milliseconds before comparing. For
                // example, 10:00:00.437 and 10:00:00.912 both become 10:00:00.000 and count as
                // equal; ticks finer than one millisecond are kept and still count.
                if (this.NgapRuleDt.AddMilliseconds(-this.NgapRuleDt.Millisecond) != _rhs.NgapRuleDt.AddMilliseconds(-_rhs.NgapRuleDt.Millisecond))
                {
                    this.NgapRuleDt = _rhs.NgapRuleDt;
                    _changed = true;
                }
            }
            // The application dates are compared regardless of the flags, with the same
            // millisecond truncation as the stamp date.
            if (this.StartApplicationDate.AddMilliseconds(-this.StartApplicationDate.Millisecond) != _rhs.StartApplicationDate.AddMilliseconds(-_rhs.StartApplicationDate.Millisecond))
            {
                this.StartApplicationDate = _rhs.StartApplicationDate;
                _changed = true;
            }
            // Each side is truncated only when it has a value. Two nulls count as equal, while a
            // null against any date counts as a change.
            if ((EndApplicationDate == null ? (DateTime?)null : EndApplicationDate.Value.AddMilliseconds(-EndApplicationDate.Value.Millisecond)) != (_rhs.EndApplicationDate == null ? (DateTime?)null : _rhs.EndApplicationDate.Value.AddMilliseconds(-_rhs.EndApplicationDate.Value.Millisecond)))
            {
                this.EndApplicationDate = _rhs.EndApplicationDate;
                _changed = true;
            }
            // NgapId is compared by value here; the Ngap object itself is handled only at the end
            // under _includeNavigationProperties.
            if (this.NgapId != _rhs.NgapId)
            {
                this.NgapId = _rhs.NgapId;
                _changed = true;
            }
            // Strings use ordinal equality, so case differences count, and a null and an empty
            // string differ.
            if (this.Designation != _rhs.Designation)
            {
                this.Designation = _rhs.Designation;
                _changed = true;
            }
            if (this.BodyPart != _rhs.BodyPart)
            {
                this.BodyPart = _rhs.BodyPart;
                _changed = true;
            }
            // Casting the short? values to int? keeps null as null. Two nulls are equal, while
            // null against 0 differs.
            if ((int?)this.Quantity != (int?)_rhs.Quantity)
            {
                this.Quantity = _rhs.Quantity;
                _changed = true;
            }
            if (this.AllowanceCodeList != _rhs.AllowanceCodeList)
            {
                this.AllowanceCodeList = _rhs.AllowanceCodeList;
                _changed = true;
            }
            // Decimal equality compares numeric value and ignores scale. For example, 1.0 and 1.00
            // are equal and do not trigger a change.
            if (this.Coefficient != _rhs.Coefficient)
            {
                this.Coefficient = _rhs.Coefficient;
                _changed = true;
            }
            // bool? has three states, so null against false counts as a change here and in the
            // other nullable flags below.
            if (this.ExtraCare != _rhs.ExtraCare)
            {
                this.ExtraCare = _rhs.ExtraCare;
                _changed = true;
            }
            if (this.AgreementRequired != _rhs.AgreementRequired)
            {
                this.AgreementRequired = _rhs.AgreementRequired;
                _changed = true;
            }
            if (this.Notes != _rhs.Notes)
            {
                this.Notes = _rhs.Notes;
                _changed = true;
            }
            if ((int?)this.DefaultRatio != (int?)_rhs.DefaultRatio)
            {
                this.DefaultRatio = _rhs.DefaultRatio;
                _changed = true;
            }
            if ((int?)this.AmoSupportedActCount != (int?)_rhs.AmoSupportedActCount)
            {
                this.AmoSupportedActCount = _rhs.AmoSupportedActCount;
                _changed = true;
            }
            if ((int?)this.AmoSupportedDurationCount != (int?)_rhs.AmoSupportedDurationCount)
            {
                this.AmoSupportedDurationCount = _rhs.AmoSupportedDurationCount;
                _changed = true;
            }
            if ((int?)this.AmoSupportedDurationType != (int?)_rhs.AmoSupportedDurationType)
            {
                this.AmoSupportedDurationType = _rhs.AmoSupportedDurationType;
                _changed = true;
            }
            if (this.AddMauAllowance != _rhs.AddMauAllowance)
            {
                this.AddMauAllowance = _rhs.AddMauAllowance;
                _changed = true;
            }
            if (this.AddMciAllowance != _rhs.AddMciAllowance)
            {
                this.AddMciAllowance = _rhs.AddMciAllowance;
                _changed = true;
            }
            if (this.NightIncreaseForbidden != _rhs.NightIncreaseForbidden)
            {
                this.NightIncreaseForbidden = _rhs.NightIncreaseForbidden;
                _changed = true;
            }
            if (this.PublicHolidayIncreaseForbidden != _rhs.PublicHolidayIncreaseForbidden)
            {
                this.PublicHolidayIncreaseForbidden = _rhs.PublicHolidayIncreaseForbidden;
                _changed = true;
            }
            if (this.TravelAllowanceForbidden != _rhs.TravelAllowanceForbidden)
            {
                this.TravelAllowanceForbidden = _rhs.TravelAllowanceForbidden;
                _changed = true;
            }
            if (this.IfdCode != _rhs.IfdCode)
            {
                this.IfdCode = _rhs.IfdCode;
                _changed = true;
            }
            if (this.GroupTreatmentAllowed != _rhs.GroupTreatmentAllowed)
            {
                this.GroupTreatmentAllowed = _rhs.GroupTreatmentAllowed;
                _changed = true;
            }
            if (this.ParallelTreatmentForbidden != _rhs.ParallelTreatmentForbidden)
            {
                this.ParallelTreatmentForbidden = _rhs.ParallelTreatmentForbidden;
                _changed = true;
            }
            // ActivationState is an eNgapState enum, compared by its underlying value.
            if (this.ActivationState != _rhs.ActivationState)
            {
                this.ActivationState = _rhs.ActivationState;
                _changed = true;
            }
            // SinglePrice takes part in change detection even though it is not a stored column.
            if (this.SinglePrice != _rhs.SinglePrice)
            {
                this.SinglePrice = _rhs.SinglePrice;
                _changed = true;
            }
            // Whenever navigation properties are included, the method reports a change and takes
            // the Ngap reference from _rhs without comparing the two references.
            if (_includeNavigationProperties)
            {
                _changed = true;
                this.Ngap = _rhs.Ngap;
            }
            // The result is true if the base or any enabled check found a difference; this
            // instance has then been brought in line with _rhs for those fields.
            return _changed;
        }

        /// <summary>
        /// Merges three versions: _historycalEntity is the common starting point, _updatedEntity
        /// the other side's version, and _editedEntity the local edit. For each field, the edited
        /// value is kept only when the edit changed it and the updated side did not; otherwise the
        /// updated value wins, so when both sides changed it, the updated side wins. The key, the
        /// version fields and Ngap are not touched by this method.
        /// </summary>
        protected override void Merge(NgapRule _historycalEntity, NgapRule _updatedEntity, NgapRule _editedEntity)
        {
            // The base merge runs first, so the field assignments below come after anything it
            // sets.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // Example: historical 01/01, updated 01/01, edited 02/01 gives 02/01; if updated were
            // 03/01 instead, both sides changed and the result is 03/01. Unlike InitWith, dates
            // here are compared exactly, with no millisecond truncation.
            if (_historycalEntity.StartApplicationDate != _editedEntity.StartApplicationDate)
            {
                if (_historycalEntity.StartApplicationDate == _updatedEntity.StartApplicationDate)
                    this.StartApplicationDate = _editedEntity.StartApplicationDate;
                else
                    this.StartApplicationDate = _updatedEntity.StartApplicationDate;
            }
            else
                this.StartApplicationDate = _updatedEntity.StartApplicationDate;
            // Nullable comparison: a null on one side and a date on the other counts as a
            // difference, and null can be chosen as the merged value.
            if (_historycalEntity.EndApplicationDate != _editedEntity.EndApplicationDate)
            {
                if (_historycalEntity.EndApplicationDate == _updatedEntity.EndApplicationDate)
                    this.EndApplicationDate = _editedEntity.EndApplicationDate;
                else
                    this.EndApplicationDate = _updatedEntity.EndApplicationDate;
            }
            else
                this.EndApplicationDate = _updatedEntity.EndApplicationDate;
            // NgapId merges like a plain value; the Ngap reference is left as it is, so it may no
            // longer match the merged id.
            if (_historycalEntity.NgapId != _editedEntity.NgapId)
            {
                if (_historycalEntity.NgapId == _updatedEntity.NgapId)
                    this.NgapId = _editedEntity.NgapId;
                else
                    this.NgapId = _updatedEntity.NgapId;
            }
            else
                this.NgapId = _updatedEntity.NgapId;
            // String fields compare ordinally, so a change only in letter case counts as an edit.
            if (_historycalEntity.Designation != _editedEntity.Designation)
            {
                if (_historycalEntity.Designation == _updatedEntity.Designation)
                    this.Designation = _editedEntity.Designation;
                else
                    this.Designation = _updatedEntity.Designation;
            }
            else
                this.Designation = _updatedEntity.Designation;
            if (_historycalEntity.BodyPart != _editedEntity.BodyPart)
            {
                if (_historycalEntity.BodyPart == _updatedEntity.BodyPart)
                    this.BodyPart = _editedEntity.BodyPart;
                else
                    this.BodyPart = _updatedEntity.BodyPart;
            }
            else
                this.BodyPart = _updatedEntity.BodyPart;
            // The int? casts make null compare equal only to null, the same as in InitWith and
            // IsSame.
            if ((int?)_historycalEntity.Quantity != (int?)_editedEntity.Quantity)
            {
                if ((int?)_historycalEntity.Quantity == (int?)_updatedEntity.Quantity)
                    this.Quantity = _editedEntity.Quantity;
                else
                    this.Quantity = _updatedEntity.Quantity;
            }
            else
                this.Quantity = _updatedEntity.Quantity;
            if (_historycalEntity.AllowanceCodeList != _editedEntity.AllowanceCodeList)
            {
                if (_historycalEntity.AllowanceCodeList == _updatedEntity.AllowanceCodeList)
                    this.AllowanceCodeList = _editedEntity.AllowanceCodeList;
                else
                    this.AllowanceCodeList = _updatedEntity.AllowanceCodeList;
            }
            else
                this.AllowanceCodeList = _updatedEntity.AllowanceCodeList;
            // Decimal comparison by value, so 1.0 and 1.00 count as the same and the updated value
            // is taken.
            if (_historycalEntity.Coefficient != _editedEntity.Coefficient)
            {
                if (_historycalEntity.Coefficient == _updatedEntity.Coefficient)
                    this.Coefficient = _editedEntity.Coefficient;
                else
                    this.Coefficient = _updatedEntity.Coefficient;
            }
            else
                this.Coefficient = _updatedEntity.Coefficient;
            // For nullable flags, a change from null to false counts as an edit just like a change
            // from true to false.
            if (_historycalEntity.ExtraCare != _editedEntity.ExtraCare)
            {
                if (_historycalEntity.ExtraCare == _updatedEntity.ExtraCare)
                    this.ExtraCare = _editedEntity.ExtraCare;
                else
                    this.ExtraCare = _updatedEntity.ExtraCare;
            }
            else
                this.ExtraCare = _updatedEntity.ExtraCare;
            if (_historycalEntity.AgreementRequired != _editedEntity.AgreementRequired)
            {
                if (_historycalEntity.AgreementRequired == _updatedEntity.AgreementRequired)
                    this.AgreementRequired = _editedEntity.AgreementRequired;
                else
                    this.AgreementRequired = _updatedEntity.AgreementRequired;
            }
            else
                this.AgreementRequired = _updatedEntity.AgreementRequired;
            if (_historycalEntity.Notes != _editedEntity.Notes)
            {
                if (_historycalEntity.Notes == _updatedEntity.Notes)
                    this.Notes = _editedEntity.Notes;
                else
                    this.Notes = _updatedEntity.Notes;
            }
            else
                this.Notes = _updatedEntity.Notes;
            if ((int?)_historycalEntity.DefaultRatio != (int?)_editedEntity.DefaultRatio)
            {
                if ((int?)_historycalEntity.DefaultRatio == (int?)_updatedEntity.DefaultRatio)
                    this.DefaultRatio = _editedEntity.DefaultRatio;
                else
                    this.DefaultRatio = _updatedEntity.DefaultRatio;
            }
            else
                this.DefaultRatio = _updatedEntity.DefaultRatio;
            if ((int?)_historycalEntity.AmoSupportedActCount != (int?)_editedEntity.AmoSupportedActCount)
            {
                if ((int?)_historycalEntity.AmoSupportedActCount == (int?)_updatedEntity.AmoSupportedActCount)
                    this.AmoSupportedActCount = _editedEntity.AmoSupportedActCount;
                else
                    this.AmoSupportedActCount = _updatedEntity.AmoSupportedActCount;
            }
            else
                this.AmoSupportedActCount = _updatedEntity.AmoSupportedActCount;
            if ((int?)_historycalEntity.AmoSupportedDurationCount != (int?)_editedEntity.AmoSupportedDurationCount)
            {
                if ((int?)_historycalEntity.AmoSupportedDurationCount == (int?)_updatedEntity.AmoSupportedDurationCount)
                    this.AmoSupportedDurationCount = _editedEntity.AmoSupportedDurationCount;
                else
                    this.AmoSupportedDurationCount = _updatedEntity.AmoSupportedDurationCount;
            }
            else
                this.AmoSupportedDurationCount = _updatedEntity.AmoSupportedDurationCount;
            if ((int?)_historycalEntity.AmoSupportedDurationType != (int?)_editedEntity.AmoSupportedDurationType)
            {
                if ((int?)_historycalEntity.AmoSupportedDurationType == (int?)_updatedEntity.AmoSupportedDurationType)
                    this.AmoSupportedDurationType = _editedEntity.AmoSupportedDurationType;
                else
                    this.AmoSupportedDurationType = _updatedEntity.AmoSupportedDurationType;
            }
            else
                this.AmoSupportedDurationType = _updatedEntity.AmoSupportedDurationType;
            if (_historycalEntity.AddMauAllowance != _editedEntity.AddMauAllowance)
            {
                if (_historycalEntity.AddMauAllowance == _updatedEntity.AddMauAllowance)
                    this.AddMauAllowance = _editedEntity.AddMauAllowance;
                else
                    this.AddMauAllowance = _updatedEntity.AddMauAllowance;
            }
            else
                this.AddMauAllowance = _updatedEntity.AddMauAllowance;
            if (_historycalEntity.AddMciAllowance != _editedEntity.AddMciAllowance)
            {
                if (_historycalEntity.AddMciAllowance == _updatedEntity.AddMciAllowance)
                    this.AddMciAllowance = _editedEntity.AddMciAllowance;
                else
                    this.AddMciAllowance = _updatedEntity.AddMciAllowance;
            }
            else
                this.AddMciAllowance = _updatedEntity.AddMciAllowance;
            if (_historycalEntity.NightIncreaseForbidden != _editedEntity.NightIncreaseForbidden)
            {
                if (_historycalEntity.NightIncreaseForbidden == _updatedEntity.NightIncreaseForbidden)
                    this.NightIncreaseForbidden = _editedEntity.NightIncreaseForbidden;
                else
                    this.NightIncreaseForbidden = _updatedEntity.NightIncreaseForbidden;
            }
            else
                this.NightIncreaseForbidden = _updatedEntity.NightIncreaseForbidden;
            if (_historycalEntity.PublicHolidayIncreaseForbidden != _editedEntity.PublicHolidayIncreaseForbidden)
            {
                if (_historycalEntity.PublicHolidayIncreaseForbidden == _updatedEntity.PublicHolidayIncreaseForbidden)
                    this.PublicHolidayIncreaseForbidden = _editedEntity.PublicHolidayIncreaseForbidden;
                else
                    this.PublicHolidayIncreaseForbidden = _updatedEntity.PublicHolidayIncreaseForbidden;
            }
            else
                this.PublicHolidayIncreaseForbidden = _updatedEntity.PublicHolidayIncreaseForbidden;
            if (_historycalEntity.TravelAllowanceForbidden != _editedEntity.TravelAllowanceForbidden)
            {
                if (_historycalEntity.TravelAllowanceForbidden == _updatedEntity.TravelAllowanceForbidden)
                    this.TravelAllowanceForbidden = _editedEntity.TravelAllowanceForbidden;
                else
                    this.TravelAllowanceForbidden = _updatedEntity.TravelAllowanceForbidden;
            }
            else
                this.TravelAllowanceForbidden = _updatedEntity.TravelAllowanceForbidden;
            if (_historycalEntity.IfdCode != _editedEntity.IfdCode)
            {
                if (_historycalEntity.IfdCode == _updatedEntity.IfdCode)
                    this.IfdCode = _editedEntity.IfdCode;
                else
                    this.IfdCode = _updatedEntity.IfdCode;
            }
            else
                this.IfdCode = _updatedEntity.IfdCode;
            if (_historycalEntity.GroupTreatmentAllowed != _editedEntity.GroupTreatmentAllowed)
            {
                if (_historycalEntity.GroupTreatmentAllowed == _updatedEntity.GroupTreatmentAllowed)
                    this.GroupTreatmentAllowed = _editedEntity.GroupTreatmentAllowed;
                else
                    this.GroupTreatmentAllowed = _updatedEntity.GroupTreatmentAllowed;
            }
            else
                this.GroupTreatmentAllowed = _updatedEntity.GroupTreatmentAllowed;
            if (_historycalEntity.ParallelTreatmentForbidden != _editedEntity.ParallelTreatmentForbidden)
            {
                if (_historycalEntity.ParallelTreatmentForbidden == _updatedEntity.ParallelTreatmentForbidden)
                    this.ParallelTreatmentForbidden = _editedEntity.ParallelTreatmentForbidden;
                else
                    this.ParallelTreatmentForbidden = _updatedEntity.ParallelTreatmentForbidden;
            }
            else
                this.ParallelTreatmentForbidden = _updatedEntity.ParallelTreatmentForbidden;
            // The enum state merges the same way as the other fields.
            if (_historycalEntity.ActivationState != _editedEntity.ActivationState)
            {
                if (_historycalEntity.ActivationState == _updatedEntity.ActivationState)
                    this.ActivationState = _editedEntity.ActivationState;
                else
                    this.ActivationState = _updatedEntity.ActivationState;
            }
            else
                this.ActivationState = _updatedEntity.ActivationState;
            // SinglePrice is merged as well, even though it is not stored in the table.
            if (_historycalEntity.SinglePrice != _editedEntity.SinglePrice)
            {
                if (_historycalEntity.SinglePrice == _updatedEntity.SinglePrice)
                    this.SinglePrice = _editedEntity.SinglePrice;
                else
                    this.SinglePrice = _updatedEntity.SinglePrice;
            }
            else
                this.SinglePrice = _updatedEntity.SinglePrice;
        }

        /// <summary>
        /// Comparaison de tous les chanps à l'exception éventuelle des propriétés de gestion de version
        /// </summary>
        /// <param name="_rhs"></param>
        /// <param name="_includeMedicalProperties"></param>
        /// <returns></returns>
        public override bool IsSame(NgapRule _rhs, bool _includeMedicalProperties)
        {
            // The base comparison runs first and returns false early, so the fields here are only
            // checked when the base members match.
            if (!base.IsSame(_rhs, _includeMedicalProperties)) return false;
            // The key and the version fields are compared only when _includeMedicalProperties is
            // true; every business field below is always compared.
            if (_includeMedicalProperties)
            {
                if (this.NgapRuleId != _rhs.NgapRuleId)
                    return false;
                // && binds tighter than ||, so this is false when exactly one array is null or
                // when both are set with different bytes. Two nulls, or two arrays with the same
                // bytes, pass.
                if ((NgapRuleTs != null || _rhs.NgapRuleTs != null) && (NgapRuleTs == null || _rhs.NgapRuleTs == null) || NgapRuleTs != null && _rhs.NgapRuleTs != null && !NgapRuleTs.SequenceEqual(_rhs.NgapRuleTs))
                    return false;
                // Any difference counts here, including an empty Guid on _rhs, whereas InitWith
                // skips copying an empty one.
                if (this.NgapRuleUs != _rhs.NgapRuleUs)
                    return false;
                // Dates are truncated to the whole second before comparing, in the same way as in
                // InitWith, so the two methods agree on these fields.
                if (this.NgapRuleDt.AddMilliseconds(-this.NgapRuleDt.Millisecond) != _rhs.NgapRuleDt.AddMilliseconds(-_rhs.NgapRuleDt.Millisecond))
                    return false;
            }
            if (this.StartApplicationDate.AddMilliseconds(-this.StartApplicationDate.Millisecond) != _rhs.StartApplicationDate.AddMilliseconds(-_rhs.StartApplicationDate.Millisecond))
                return false;
            if ((EndApplicationDate == null ? (DateTime?)null : EndApplicationDate.Value.AddMilliseconds(-EndApplicationDate.Value.Millisecond)) != (_rhs.EndApplicationDate == null ? (DateTime?)null : _rhs.EndApplicationDate.Value.AddMilliseconds(-_rhs.EndApplicationDate.Value.Millisecond)))
                return false;
            if (this.NgapId != _rhs.NgapId)
                return false;
            if (this.Designation != _rhs.Designation)
                return false;
            if (this.BodyPart != _rhs.BodyPart)
                return false;
            if ((int?)this.Quantity != (int?)_rhs.Quantity)
                return false;
            if (this.AllowanceCodeList != _rhs.AllowanceCodeList)
                return false;
            if (this.Coefficient != _rhs.Coefficient)
                return false;
            if (this.ExtraCare != _rhs.ExtraCare)
                return false;
            if (this.AgreementRequired != _rhs.AgreementRequired)
                return false;
            if (this.Notes != _rhs.Notes)
                return false;
            if ((int?)this.DefaultRatio != (int?)_rhs.DefaultRatio)
                return false;
            if ((int?)this.AmoSupportedActCount != (int?)_rhs.AmoSupportedActCount)
                return false;
            if ((int?)this.AmoSupportedDurationCount != (int?)_rhs.AmoSupportedDurationCount)
                return false;
            if ((int?)this.AmoSupportedDurationType != (int?)_rhs.AmoSupportedDurationType)
                return false;
            if (this.AddMauAllowance != _rhs.AddMauAllowance)
                return false;
            if (this.AddMciAllowance != _rhs.AddMciAllowance)
                return false;
            if (this.NightIncreaseForbidden != _rhs.NightIncreaseForbidden)
                return false;
            if (this.PublicHolidayIncreaseForbidden != _rhs.PublicHolidayIncreaseForbidden)
                return false;
            if (this.TravelAllowanceForbidden != _rhs.TravelAllowanceForbidden)
                return false;
            if (this.IfdCode != _rhs.IfdCode)
                return false;
            if (this.GroupTreatmentAllowed != _rhs.GroupTreatmentAllowed)
                return false;
            if (this.ParallelTreatmentForbidden != _rhs.ParallelTreatmentForbidden)
                return false;
            if (this.ActivationState != _rhs.ActivationState)
                return false;
            if (this.SinglePrice != _rhs.SinglePrice)
                return false;
            // Every field compared matches; the Ngap reference and NavigationCollections are not
            // compared.
            return true;
        }

        #endregion
        #region fields&properties
        /// <summary>
        /// Primary key of the row; the Id override reads and writes it.
        /// </summary>
        public Guid NgapRuleId { get; set; }

        /// <summary>
        /// Version bytes exposed as TimeStampDatas; the methods above compare them by content, not
        /// by reference.
        /// </summary>
        public byte[] NgapRuleTs { get; set; }

        /// <summary>
        /// User stamp exposed as UserStamp; InitWith ignores an empty value coming from the source.
        /// </summary>
        public Guid NgapRuleUs { get; set; }

        /// <summary>
        /// Stamp date exposed as TimeStamp; compared with its milliseconds truncated.
        /// </summary>
        public DateTime NgapRuleDt { get; set; }

        /// <summary>
        /// Start of the application period; the default constructor gives it a fixed initial value.
        /// </summary>
        public DateTime StartApplicationDate { get; set; }

        /// <summary>
        /// End of the application period; null means no end date is set.
        /// </summary>
        public DateTime? EndApplicationDate { get; set; }

        /// <summary>
        /// Link to the Ngap record; the NavigationProperty id callback also writes this value.
        /// </summary>
        public Guid NgapId { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]   // pour ne pas avoir de valeur à null
        public string Designation { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]   // pour ne pas avoir de valeur à null
        public string BodyPart { get; set; }

        /// <summary>
        /// This and the other short? counts are compared through int? casts in InitWith, Merge and
        /// IsSame.
        /// </summary>
        public short? Quantity { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]   // pour ne pas avoir de valeur à null
        public string AllowanceCodeList { get; set; }

        /// <summary>
        /// Non-nullable decimal, so it defaults to 0 and is compared by numeric value.
        /// </summary>
        public decimal Coefficient { get; set; }

        public bool? ExtraCare { get; set; }

        public bool? AgreementRequired { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]   // pour ne pas avoir de valeur à null
        public string Notes { get; set; }

        public short? DefaultRatio { get; set; }

        public short? AmoSupportedActCount { get; set; }

        public short? AmoSupportedDurationCount { get; set; }

        public short? AmoSupportedDurationType { get; set; }

        public bool? AddMauAllowance { get; set; }

        public bool? AddMciAllowance { get; set; }

        public bool? NightIncreaseForbidden { get; set; }

        public bool? PublicHolidayIncreaseForbidden { get; set; }

        public bool? TravelAllowanceForbidden { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]   // pour ne pas avoir de valeur à null
        public string IfdCode { get; set; }

        public bool? GroupTreatmentAllowed { get; set; }

        public bool? ParallelTreatmentForbidden { get; set; }

        /// <summary>
        /// Stored like the other columns, and compared and merged by enum value.
        /// </summary>
        public eNgapState ActivationState { get; set; }

        /// <summary>
        /// [Ignore] keeps SQLite from mapping this property to a column, yet the copy constructor,
        /// InitWith, Merge and IsSame all include it.
        /// </summary>
        [Ignore]
        public decimal? SinglePrice { get; set; }

        #region MASTER-DETAILS
        /// <summary>
        /// Related Ngap object, not stored in this table; NgapId holds the link, and this reference
        /// is set through NavigationProperties or by InitWith.
        /// </summary>
        [Ignore]
        public Ngap Ngap { get; set; }
        #endregion
        #endregion
        #region specific methods

        #endregion
        #region override

        /// <summary>
        /// NavigationProperties
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // A new array is built on each read. The single entry gives the base a setter for
                // Ngap, a getter for it, and a callback that writes the related id into NgapId.
                return new NavigationProperty[]{
                   new NavigationProperty(e => this.Ngap = (Ngap)e,
                    () => this.Ngap,
                    id => this.NgapId = id)
                };
            }
        }
        /// <summary>
        /// NavigationCollections
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // The array is empty, so this entity lists no child collections for the base to
                // walk.
                return new IEnumerable<IStructuredEntity>[]{
                };
            }
        }

        /// <summary>
        /// Id
        /// </summary>
        public override Guid Id
        {
            get
            {
                // Id reads and writes NgapRuleId, so assigning Id changes this row's key.
                return NgapRuleId;
            }

            set
            {
                NgapRuleId = value;
            }
        }

        public override byte[] TimeStampDatas
        {
            get
            {
                // The generic timestamp bytes map to NgapRuleTs, the same field that InitWith and
                // IsSame compare by content.
                return NgapRuleTs;
            }

            set
            {
                NgapRuleTs = value;
            }
        }

        public override DateTime TimeStamp
        {
            get
            {
                // The generic timestamp date maps to NgapRuleDt.
                return NgapRuleDt;
            }

            set
            {
                NgapRuleDt = value;
            }
        }

        public override Guid UserStamp
        {
            get
            {
                // The generic user stamp maps to NgapRuleUs.
                return NgapRuleUs;
            }

            set
            {
                NgapRuleUs = value;
            }
        }

        public override eMedicalType MedicalType
        {
            // A fixed value that tells the base which eMedicalType this entity is.
            get { return eMedicalType.NgapRule; }
        }

        public override bool ContainsHealthData
        {
            // This entity always reports that it holds no health data.
            get { return false; }
        }
        #endregion
    }
}
