/*
 * Holds one convention record as a SQLite table row: a set of codes, names and yes/no values, plus
 * four bookkeeping columns for id, time-stamp bytes, last user and last date. The constructors
 * start it with empty strings or copy another record. InitWith overwrites this object from another
 * one and reports whether anything changed. Merge settles each field from a historical, an updated
 * and an edited copy. IsSame tests equality with the same field rules as InitWith. Each of these
 * three calls the base class first and then handles the fields declared here. The base Id,
 * TimeStampDatas, TimeStamp and UserStamp properties read and write the four bookkeeping columns.
 */
using Selvolia.Data.Entity;
using SQLite;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Client version of the class AmcConvention
    /// </summary>
    /// <remarks>
    /// Automatically generated code. DO NOT ALTER THIS CODE !
	/// Any updates should be made in the associated Partial class
	/// </remarks>
    [SQLite.Table("AmcConvention")]
    public partial class AmcConvention : EvbeTecMobileNormedFile<AmcConvention>, IAmcGroupingConvention
    {
        /// <summary>
        /// Every string property starts as "" instead of null, so the != tests in InitWith, Merge
        /// and IsSame, and the padding in GetCompositeKey, see empty text on a fresh object. Enums
        /// and numbers start at zero, bools at false, Guids at Guid.Empty and the date at
        /// DateTime.MinValue, and the time-stamp array stays null.
        /// </summary>
        public AmcConvention()
        {
            SignatoryCode = "";
            SignatoryName = "";
            ConventionType = "";
            ConventionDesignation = "";
            SecondaryEndPoint = "";
            AgreementType = "";
            AmcCode = "";
            AmcDesignation = "";
            StsSwitchCode = "";
            OperatorCode = "";
            RoutingCode = "";
            HostIdentifier = "";
            DomaineName = "";
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public AmcConvention(AmcConvention _rhs) : this()
        {
            // this() runs first, so every string here is "" and AmcConventionTs is null before any
            // copy. Only fields declared in this class are copied; the constructor passes nothing
            // to a base copy.
            AmcConventionId = _rhs.AmcConventionId;
            // The local stamp is still null at this point, so only the first branch can match, and
            // only when the source stamp is non-null; a null source leaves it null. The array
            // reference is assigned, not cloned, so both objects share one byte array.
            if ((AmcConventionTs == null && _rhs.AmcConventionTs != null) || (AmcConventionTs != null && _rhs.AmcConventionTs == null))
            {
                AmcConventionTs = _rhs.AmcConventionTs;
            }
            else if ((_rhs.AmcConventionTs != null) && (AmcConventionTs != null) && (!AmcConventionTs.SequenceEqual(_rhs.AmcConventionTs)))
            {
                AmcConventionTs = _rhs.AmcConventionTs;
            }
            // The user and the date are copied as they are, including Guid.Empty and the full
            // DateTime precision. InitWith filters both values.
            AmcConventionUs = _rhs.AmcConventionUs;
            AmcConventionDt = _rhs.AmcConventionDt;
            // Every remaining value is copied straight across, nulls included, so a null string on
            // the source replaces the "" set by this().
            CategoryCode = _rhs.CategoryCode;
            SpecialityCode = _rhs.SpecialityCode;
            SignatoryCode = _rhs.SignatoryCode;
            SignatoryName = _rhs.SignatoryName;
            ConventionGrouped = _rhs.ConventionGrouped;
            ConventionType = _rhs.ConventionType;
            ConventionDesignation = _rhs.ConventionDesignation;
            SecondaryEndPoint = _rhs.SecondaryEndPoint;
            AgreementType = _rhs.AgreementType;
            AmcCode = _rhs.AmcCode;
            AmcDesignation = _rhs.AmcDesignation;
            PaperAttestationUse = _rhs.PaperAttestationUse;
            StsDeactivated = _rhs.StsDeactivated;
            StsSwitchCode = _rhs.StsSwitchCode;
            CancellationDreAllowed = _rhs.CancellationDreAllowed;
            CorrectionDreAllowed = _rhs.CorrectionDreAllowed;
            OperatorCode = _rhs.OperatorCode;
            RoutingCode = _rhs.RoutingCode;
            HostIdentifier = _rhs.HostIdentifier;
            DomaineName = _rhs.DomaineName;
            ChoiceConfirmationRequired = _rhs.ChoiceConfirmationRequired;
            CsvImported = _rhs.CsvImported;
        }

        /// <summary>
        /// Overwrites this object field by field from _rhs and returns true if a tracked value
        /// changed. The base result is taken first, and any change found here then sets the flag.
        /// Business fields are always copied. The four bookkeeping values are copied only when
        /// _includeMedicalProperties is true.
        /// </summary>
        protected override bool InitWith(AmcConvention _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var updated = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // With _includeMedicalProperties false, the id, stamp, user and date stay as they are
            // and cannot affect the result.
            if (_includeMedicalProperties)
            {
                // A changed id always counts as an update.
                if (AmcConventionId != _rhs.AmcConventionId)
                {
                    AmcConventionId = _rhs.AmcConventionId;
                    updated = true;
                }
                // A stamp that differs in nullness or in content is always copied, but it counts
                // as an update only when _includeTimeStampChanges is set. With that flag false and
                // nothing else changed, the new stamp is stored silently and the method returns
                // false.
                if ((AmcConventionTs == null && _rhs.AmcConventionTs != null) || (AmcConventionTs != null && _rhs.AmcConventionTs == null))
                {
                    AmcConventionTs = _rhs.AmcConventionTs;
                    updated |= _includeTimeStampChanges;
                }
                else if ((_rhs.AmcConventionTs != null) && (AmcConventionTs != null) && (!AmcConventionTs.SequenceEqual(_rhs.AmcConventionTs)))
                {
                    AmcConventionTs = _rhs.AmcConventionTs;
                    updated |= _includeTimeStampChanges;
                }
                // A user stamp that differs is taken only when the incoming one is not Guid.Empty.
                // Example: local X and incoming Empty leaves X in place and reports no change.
                if (AmcConventionUs != _rhs.AmcConventionUs)
                {
                    if (_rhs.AmcConventionUs != Guid.Empty)
                    {
                        AmcConventionUs = _rhs.AmcConventionUs;
                        updated = true;
                    }
                }
                // Both dates drop their millisecond component before the comparison, so
                // 12:00:05.120 and 12:00:05.870 both become 12:00:05. That pair counts as equal,
                // and the local .120 value is kept. Ticks finer than one millisecond are not
                // removed and still take part.
                if (AmcConventionDt.AddMilliseconds(-AmcConventionDt.Millisecond) != _rhs.AmcConventionDt.AddMilliseconds(-_rhs.AmcConventionDt.Millisecond))
                {
                    AmcConventionDt = _rhs.AmcConventionDt;
                    updated = true;
                }
            }

            // From here on every field is compared with !=. For strings that is an ordinal,
            // case-sensitive value comparison, so "ro" against "RO", or null against "", each
            // count as a change.
            if (CategoryCode != _rhs.CategoryCode)
            {
                CategoryCode = _rhs.CategoryCode;
                updated = true;
            }
            if (SpecialityCode != _rhs.SpecialityCode)
            {
                SpecialityCode = _rhs.SpecialityCode;
                updated = true;
            }
            if (SignatoryCode != _rhs.SignatoryCode)
            {
                SignatoryCode = _rhs.SignatoryCode;
                updated = true;
            }
            if (SignatoryName != _rhs.SignatoryName)
            {
                SignatoryName = _rhs.SignatoryName;
                updated = true;
            }
            // ConventionGrouped is compared as a plain number, so any value besides those in its
            // summary is still copied and counted.
            if (ConventionGrouped != _rhs.ConventionGrouped)
            {
                ConventionGrouped = _rhs.ConventionGrouped;
                updated = true;
            }
            // A change here can flip the IsSingleManagementConventionType and
            // IsSeparateManagementConventionType results, which test this value against
            // SingleManagementConventionType.
            if (ConventionType != _rhs.ConventionType)
            {
                ConventionType = _rhs.ConventionType;
                updated = true;
            }
            if (ConventionDesignation != _rhs.ConventionDesignation)
            {
                ConventionDesignation = _rhs.ConventionDesignation;
                updated = true;
            }
            // SecondaryEndPoint, AmcCode, SignatoryCode, AgreementType, ConventionType,
            // CategoryCode and SpecialityCode all feed GetCompositeKey, so a change to any of them
            // changes the key.
            if (SecondaryEndPoint != _rhs.SecondaryEndPoint)
            {
                SecondaryEndPoint = _rhs.SecondaryEndPoint;
                updated = true;
            }
            if (AgreementType != _rhs.AgreementType)
            {
                AgreementType = _rhs.AgreementType;
                updated = true;
            }
            if (AmcCode != _rhs.AmcCode)
            {
                AmcCode = _rhs.AmcCode;
                updated = true;
            }
            if (AmcDesignation != _rhs.AmcDesignation)
            {
                AmcDesignation = _rhs.AmcDesignation;
                updated = true;
            }
            // The short and bool flags below follow the same rule: any difference is copied and
            // counts as an update.
            if (PaperAttestationUse != _rhs.PaperAttestationUse)
            {
                PaperAttestationUse = _rhs.PaperAttestationUse;
                updated = true;
            }
            if (StsDeactivated != _rhs.StsDeactivated)
            {
                StsDeactivated = _rhs.StsDeactivated;
                updated = true;
            }
            if (StsSwitchCode != _rhs.StsSwitchCode)
            {
                StsSwitchCode = _rhs.StsSwitchCode;
                updated = true;
            }
            if (CancellationDreAllowed != _rhs.CancellationDreAllowed)
            {
                CancellationDreAllowed = _rhs.CancellationDreAllowed;
                updated = true;
            }
            if (CorrectionDreAllowed != _rhs.CorrectionDreAllowed)
            {
                CorrectionDreAllowed = _rhs.CorrectionDreAllowed;
                updated = true;
            }
            if (OperatorCode != _rhs.OperatorCode)
            {
                OperatorCode = _rhs.OperatorCode;
                updated = true;
            }
            if (RoutingCode != _rhs.RoutingCode)
            {
                RoutingCode = _rhs.RoutingCode;
                updated = true;
            }
            if (HostIdentifier != _rhs.HostIdentifier)
            {
                HostIdentifier = _rhs.HostIdentifier;
                updated = true;
            }
            if (DomaineName != _rhs.DomaineName)
            {
                DomaineName = _rhs.DomaineName;
                updated = true;
            }
            if (ChoiceConfirmationRequired != _rhs.ChoiceConfirmationRequired)
            {
                ChoiceConfirmationRequired = _rhs.ChoiceConfirmationRequired;
                updated = true;
            }
            if (CsvImported != _rhs.CsvImported)
            {
                CsvImported = _rhs.CsvImported;
                updated = true;
            }
            
            // When _includeNavigationProperties is set, the result is true even if no field
            // differed, although this class lists no navigation properties.
            if (_includeNavigationProperties)
            {
                updated = true;
            }
            // The result is true if the base call or any check above found a difference.
            return updated;
        }

        /// <summary>
        /// Three-way merge into this object. _historycalEntity is the shared starting copy,
        /// _updatedEntity is the incoming copy and _editedEntity is the local copy. The base merge
        /// runs first. This override then sets each business field but leaves the four bookkeeping
        /// values alone.
        /// </summary>
        protected override void Merge(AmcConvention _historycalEntity, AmcConvention _updatedEntity, AmcConvention _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // The local copy changed this field, so the incoming copy decides whether that edit
            // survives.
            if (_historycalEntity.CategoryCode != _editedEntity.CategoryCode)
            {
                // If the incoming copy did not change the field, the local edit is kept; if both
                // changed it, the incoming value wins. Example: historical 1, edited 2, updated 1
                // gives 2. Historical 1, edited 2, updated 3 gives 3.
                CategoryCode = _historycalEntity.CategoryCode == _updatedEntity.CategoryCode ? _editedEntity.CategoryCode : _updatedEntity.CategoryCode;
            }
            else
            {
                // The local copy left the field alone, so the incoming value is taken, changed or
                // not.
                CategoryCode = _updatedEntity.CategoryCode;
            }
            if (_historycalEntity.SpecialityCode != _editedEntity.SpecialityCode)
            {
                SpecialityCode = _historycalEntity.SpecialityCode == _updatedEntity.SpecialityCode ? _editedEntity.SpecialityCode : _updatedEntity.SpecialityCode;
            }
            else
            {
                SpecialityCode = _updatedEntity.SpecialityCode;
            }
            if (_historycalEntity.SignatoryCode != _editedEntity.SignatoryCode)
            {
                SignatoryCode = _historycalEntity.SignatoryCode == _updatedEntity.SignatoryCode ? _editedEntity.SignatoryCode : _updatedEntity.SignatoryCode;
            }
            else
            {
                SignatoryCode = _updatedEntity.SignatoryCode;
            }
            if (_historycalEntity.SignatoryName != _editedEntity.SignatoryName)
            {
                SignatoryName = _historycalEntity.SignatoryName == _updatedEntity.SignatoryName ? _editedEntity.SignatoryName : _updatedEntity.SignatoryName;
            }
            else
            {
                SignatoryName = _updatedEntity.SignatoryName;
            }
            if (_historycalEntity.ConventionGrouped != _editedEntity.ConventionGrouped)
            {
                ConventionGrouped = _historycalEntity.ConventionGrouped == _updatedEntity.ConventionGrouped ? _editedEntity.ConventionGrouped : _updatedEntity.ConventionGrouped;
            }
            else
            {
                ConventionGrouped = _updatedEntity.ConventionGrouped;
            }
            // ConventionType is merged with the same rule, so a local switch to or from
            // SingleManagementConventionType is lost when the incoming copy also changed it.
            if (_historycalEntity.ConventionType != _editedEntity.ConventionType)
            {
                ConventionType = _historycalEntity.ConventionType == _updatedEntity.ConventionType ? _editedEntity.ConventionType : _updatedEntity.ConventionType;
            }
            else
            {
                ConventionType = _updatedEntity.ConventionType;
            }
            if (_historycalEntity.ConventionDesignation != _editedEntity.ConventionDesignation)
            {
                ConventionDesignation = _historycalEntity.ConventionDesignation == _updatedEntity.ConventionDesignation ? _editedEntity.ConventionDesignation : _updatedEntity.ConventionDesignation;
            }
            else
            {
                ConventionDesignation = _updatedEntity.ConventionDesignation;
            }
            if (_historycalEntity.SecondaryEndPoint != _editedEntity.SecondaryEndPoint)
            {
                SecondaryEndPoint = _historycalEntity.SecondaryEndPoint == _updatedEntity.SecondaryEndPoint ? _editedEntity.SecondaryEndPoint : _updatedEntity.SecondaryEndPoint;
            }
            else
            {
                SecondaryEndPoint = _updatedEntity.SecondaryEndPoint;
            }
            if (_historycalEntity.AgreementType != _editedEntity.AgreementType)
            {
                AgreementType = _historycalEntity.AgreementType == _updatedEntity.AgreementType ? _editedEntity.AgreementType : _updatedEntity.AgreementType;
            }
            else
            {
                AgreementType = _updatedEntity.AgreementType;
            }
            // AmcCode is part of GetCompositeKey, so the merged key can mix parts from the local
            // and the incoming copy.
            if (_historycalEntity.AmcCode != _editedEntity.AmcCode)
            {
                AmcCode = _historycalEntity.AmcCode == _updatedEntity.AmcCode ? _editedEntity.AmcCode : _updatedEntity.AmcCode;
            }
            else
            {
                AmcCode = _updatedEntity.AmcCode;
            }
            if (_historycalEntity.AmcDesignation != _editedEntity.AmcDesignation)
            {
                AmcDesignation = _historycalEntity.AmcDesignation == _updatedEntity.AmcDesignation ? _editedEntity.AmcDesignation : _updatedEntity.AmcDesignation;
            }
            else
            {
                AmcDesignation = _updatedEntity.AmcDesignation;
            }
            if (_historycalEntity.PaperAttestationUse != _editedEntity.PaperAttestationUse)
            {
                PaperAttestationUse = _historycalEntity.PaperAttestationUse == _updatedEntity.PaperAttestationUse ? _editedEntity.PaperAttestationUse : _updatedEntity.PaperAttestationUse;
            }
            else
            {
                PaperAttestationUse = _updatedEntity.PaperAttestationUse;
            }
            if (_historycalEntity.StsDeactivated != _editedEntity.StsDeactivated)
            {
                StsDeactivated = _historycalEntity.StsDeactivated == _updatedEntity.StsDeactivated ? _editedEntity.StsDeactivated : _updatedEntity.StsDeactivated;
            }
            else
            {
                StsDeactivated = _updatedEntity.StsDeactivated;
            }
            if (_historycalEntity.StsSwitchCode != _editedEntity.StsSwitchCode)
            {
                StsSwitchCode = _historycalEntity.StsSwitchCode == _updatedEntity.StsSwitchCode ? _editedEntity.StsSwitchCode : _updatedEntity.StsSwitchCode;
            }
            else
            {
                StsSwitchCode = _updatedEntity.StsSwitchCode;
            }
            if (_historycalEntity.CancellationDreAllowed != _editedEntity.CancellationDreAllowed)
            {
                CancellationDreAllowed = _historycalEntity.CancellationDreAllowed == _updatedEntity.CancellationDreAllowed ? _editedEntity.CancellationDreAllowed : _updatedEntity.CancellationDreAllowed;
            }
            else
            {
                CancellationDreAllowed = _updatedEntity.CancellationDreAllowed;
            }
            if (_historycalEntity.CorrectionDreAllowed != _editedEntity.CorrectionDreAllowed)
            {
                CorrectionDreAllowed = _historycalEntity.CorrectionDreAllowed == _updatedEntity.CorrectionDreAllowed ? _editedEntity.CorrectionDreAllowed : _updatedEntity.CorrectionDreAllowed;
            }
            else
            {
                CorrectionDreAllowed = _updatedEntity.CorrectionDreAllowed;
            }
            if (_historycalEntity.OperatorCode != _editedEntity.OperatorCode)
            {
                OperatorCode = _historycalEntity.OperatorCode == _updatedEntity.OperatorCode ? _editedEntity.OperatorCode : _updatedEntity.OperatorCode;
            }
            else
            {
                OperatorCode = _updatedEntity.OperatorCode;
            }
            if (_historycalEntity.RoutingCode != _editedEntity.RoutingCode)
            {
                RoutingCode = _historycalEntity.RoutingCode == _updatedEntity.RoutingCode ? _editedEntity.RoutingCode : _updatedEntity.RoutingCode;
            }
            else
            {
                RoutingCode = _updatedEntity.RoutingCode;
            }
            if (_historycalEntity.HostIdentifier != _editedEntity.HostIdentifier)
            {
                HostIdentifier = _historycalEntity.HostIdentifier == _updatedEntity.HostIdentifier ? _editedEntity.HostIdentifier : _updatedEntity.HostIdentifier;
            }
            else
            {
                HostIdentifier = _updatedEntity.HostIdentifier;
            }
            if (_historycalEntity.DomaineName != _editedEntity.DomaineName)
            {
                DomaineName = _historycalEntity.DomaineName == _updatedEntity.DomaineName ? _editedEntity.DomaineName : _updatedEntity.DomaineName;
            }
            else
            {
                DomaineName = _updatedEntity.DomaineName;
            }
            if (_historycalEntity.ChoiceConfirmationRequired != _editedEntity.ChoiceConfirmationRequired)
            {
                ChoiceConfirmationRequired = _historycalEntity.ChoiceConfirmationRequired == _updatedEntity.ChoiceConfirmationRequired ? _editedEntity.ChoiceConfirmationRequired : _updatedEntity.ChoiceConfirmationRequired;
            }
            else
            {
                ChoiceConfirmationRequired = _updatedEntity.ChoiceConfirmationRequired;
            }
            // CsvImported is the last field merged. A field added to the class is left out of the
            // merge until it gets its own block like the others.
            if (_historycalEntity.CsvImported != _editedEntity.CsvImported)
            {
                CsvImported = _historycalEntity.CsvImported == _updatedEntity.CsvImported ? _editedEntity.CsvImported : _updatedEntity.CsvImported;
            }
            else
            {
                CsvImported = _updatedEntity.CsvImported;
            }
        }

        /// <summary>
        /// Field-by-field equality that mirrors the comparisons in InitWith. It returns at the
        /// first difference and returns false at once when the base comparison fails.
        /// </summary>
        public override bool IsSame(AmcConvention _rhs, bool _includeMedicalProperties)
        {
            // The base result is checked first; if it is false, control skips every field check
            // and reaches the final false.
            if (base.IsSame(_rhs, _includeMedicalProperties))
            {
                if (_includeMedicalProperties)
                {
                    // The four bookkeeping values take part only when _includeMedicalProperties is
                    // true, the same gate InitWith uses.
                    if (AmcConventionId != _rhs.AmcConventionId)
                    {
                        return false;
                    }
                    // Two null stamps count as equal, a null and a non-null stamp differ, and two
                    // arrays are compared byte by byte.
                    if ((AmcConventionTs == null && _rhs.AmcConventionTs != null) || (AmcConventionTs != null && _rhs.AmcConventionTs == null))
                    {
                        return false;
                    }
                    else if ((_rhs.AmcConventionTs != null) && (AmcConventionTs != null) && (!AmcConventionTs.SequenceEqual(_rhs.AmcConventionTs)))
                    {
                        return false;
                    }
                    // Unlike InitWith, an incoming Guid.Empty is not skipped here, so Empty
                    // against X counts as a difference.
                    if (AmcConventionUs != _rhs.AmcConventionUs)
                    {
                        return false;
                    }
                    // The date keeps the same rule as InitWith: the millisecond component is
                    // ignored, but finer ticks still count.
                    if (AmcConventionDt.AddMilliseconds(-AmcConventionDt.Millisecond) != _rhs.AmcConventionDt.AddMilliseconds(-_rhs.AmcConventionDt.Millisecond))
                    {
                        return false;
                    }
                }
                // Business fields use the same != tests as InitWith, so strings are compared
                // ordinally and with case.
                if (CategoryCode != _rhs.CategoryCode)
                {
                    return false;
                }
                if (SpecialityCode != _rhs.SpecialityCode)
                {
                    return false;
                }
                if (SignatoryCode != _rhs.SignatoryCode)
                {
                    return false;
                }
                if (SignatoryName != _rhs.SignatoryName)
                {
                    return false;
                }
                if (ConventionGrouped != _rhs.ConventionGrouped)
                {
                    return false;
                }
                if (ConventionType != _rhs.ConventionType)
                {
                    return false;
                }
                if (ConventionDesignation != _rhs.ConventionDesignation)
                {
                    return false;
                }
                if (SecondaryEndPoint != _rhs.SecondaryEndPoint)
                {
                    return false;
                }
                if (AgreementType != _rhs.AgreementType)
                {
                    return false;
                }
                if (AmcCode != _rhs.AmcCode)
                {
                    return false;
                }
                if (AmcDesignation != _rhs.AmcDesignation)
                {
                    return false;
                }
                if (PaperAttestationUse != _rhs.PaperAttestationUse)
                {
                    return false;
                }
                if (StsDeactivated != _rhs.StsDeactivated)
                {
                    return false;
                }
                if (StsSwitchCode != _rhs.StsSwitchCode)
                {
                    return false;
                }
                if (CancellationDreAllowed != _rhs.CancellationDreAllowed)
                {
                    return false;
                }
                if (CorrectionDreAllowed != _rhs.CorrectionDreAllowed)
                {
                    return false;
                }
                if (OperatorCode != _rhs.OperatorCode)
                {
                    return false;
                }
                if (RoutingCode != _rhs.RoutingCode)
                {
                    return false;
                }
                if (HostIdentifier != _rhs.HostIdentifier)
                {
                    return false;
                }
                if (DomaineName != _rhs.DomaineName)
                {
                    return false;
                }
                if (ChoiceConfirmationRequired != _rhs.ChoiceConfirmationRequired)
                {
                    return false;
                }
                if (CsvImported != _rhs.CsvImported)
                {
                    return false;
                }
                // Every field and the base comparison agreed.
                return true;
            }
            return false;
        }

        /// <summary>
        /// The Id of the AmcConvention
        /// </summary>
        public System.Guid AmcConventionId { get; set; }

        /// <summary>
        /// Time-stamp data of the record version
        /// </summary>
        public byte[] AmcConventionTs { get; set; }

        /// <summary>
        /// To know who make last modification
        /// </summary>
        public System.Guid AmcConventionUs { get; set; }

        /// <summary>
        /// Last modification
        /// </summary>
        public System.DateTime AmcConventionDt { get; set; }

        /// <summary>
        /// GetCompositeKey casts this value to int and passes it to PadLeft0 with width 1.
        /// </summary>
        public eCategoryCode CategoryCode { get; set; }

        /// <summary>
        /// GetCompositeKey casts this value to int and passes it to PadLeft0 with width 2.
        /// </summary>
        public eSpecialityCode SpecialityCode { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false keeps "" as "" instead of null under data-annotation
        /// binding, matching the constructor default. GetCompositeKey left-pads this value with '0'
        /// to 10 characters, so "1234" becomes "0000001234".
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SignatoryCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SignatoryName { get; set; }

        /// <summary>
        /// 1: Yes
        /// 2: No
        /// </summary>
        public short ConventionGrouped { get; set; }

        /// <summary>
        /// The IsSingle/IsSeparate helpers compare this value with SingleManagementConventionType;
        /// any other value, "" included, counts as separate. GetCompositeKey right-pads it with
        /// spaces to 2 characters.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ConventionType { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ConventionDesignation { get; set; }

        /// <summary>
        /// GetCompositeKey right-pads this value with spaces to 9 characters.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string SecondaryEndPoint { get; set; }

        /// <summary>
        /// GetCompositeKey right-pads this value to 1 character, so "" becomes a single space.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AgreementType { get; set; }

        /// <summary>
        /// GetCompositeKey left-pads this value with '0' to 10 characters. Padding never truncates,
        /// so a longer value lengthens the key and shifts the parts that follow it.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string AmcDesignation { get; set; }

        /// <summary>
        /// 1: Yes
        /// 2: No
        /// </summary>
        public short PaperAttestationUse { get; set; }

        /// <summary>
        /// A plain bool that is copied, merged and compared like the other business fields.
        /// </summary>
        public bool StsDeactivated { get; set; }

        /// <summary>
        /// Kept as "" by default and compared ordinally like the other strings.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string StsSwitchCode { get; set; }

        public bool CancellationDreAllowed { get; set; }

        public bool CorrectionDreAllowed { get; set; }

        /// <summary>
        /// Separate from SsvGroup1330_OperatorCode, a public field in the partial class that
        /// InitWith, Merge, IsSame and the copy constructor never touch.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string OperatorCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string RoutingCode { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string HostIdentifier { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string DomaineName { get; set; }

        /// <summary>
        /// Used by pharmacy to know is a conventionnal choice is required
        /// </summary>
        public bool ChoiceConfirmationRequired { get; set; }

        /// <summary>
        /// To know if amc / convention has been imported from a csv import file
        /// </summary>
        public bool CsvImported { get; set; }

        /// <summary>
        /// List of navigation properties
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get { return new IEnumerable<IStructuredEntity>[0]; } }

        /// <summary>
        /// List of navigation properties
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties { get { return new NavigationProperty[0]; } }

        /// <summary>
        /// The unique Id of the entity (note that this Id may change over application runtimes)
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            // The base Id reads and writes AmcConventionId. [Ignore] keeps SQLite from storing a
            // second column for the same value.
            get
            {
                return AmcConventionId;
            }
            set
            {
                AmcConventionId = value;
            }
        }

        /// <summary>
        /// TimeStampDatas
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            // Returns the same array instance that AmcConventionTs holds, so changes through
            // either one affect both.
            get
            {
                return AmcConventionTs;
            }
            set
            {
                AmcConventionTs = value;
            }
        }

        /// <summary>
        /// Modify time-stamp
        /// </summary>
        [Ignore]
        public override System.DateTime TimeStamp
        {
            // TimeStamp is the AmcConventionDt column, so the millisecond rule in InitWith and
            // IsSame applies to it too.
            get
            {
                return AmcConventionDt;
            }
            set
            {
                AmcConventionDt = value;
            }
        }

        /// <summary>
        /// User who made last update
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            // UserStamp is the AmcConventionUs column, so InitWith ignores an incoming Guid.Empty
            // for it.
            get
            {
                return AmcConventionUs;
            }
            set
            {
                AmcConventionUs = value;
            }
        }

        /// <summary>
        /// The type of medical data
        /// </summary>
        [Ignore]
        public override Selvolia.Medical.Objects.eMedicalType MedicalType
        {
            // A fixed value that marks every instance as an AmcConvention record.
            get
            {
                return Selvolia.Medical.Objects.eMedicalType.AmcConvention;
            }
        }

        /// <summary>
        /// Does it contain health data ?
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            // A fixed false: no instance of this class reports health data.
            get
            {
                return false;
            }
        }
    }
}
