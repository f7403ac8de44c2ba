/*
 * Stores a locality as a SQLite table row with a name, zip code, optional zone link, three
 * optional kilometre counts and a main kilometre type. The generic base class reaches the row's
 * key, timestamp, user stamp and date columns through overridden properties. It then uses three
 * operations: copying another instance's values while reporting whether anything changed, merging
 * three versions field by field, and testing two instances for equality. Related collections and
 * the zone reference are kept out of the table and handed to the base class through two navigation
 * accessors.
 */
namespace Selvolia.Medical.Objects
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using Selvolia;
    using Selvolia.Data.Entity;
    using SQLite;


    //============================================================================
    [Table("Locality")]
    public class Locality
    : EvbeTecMobileObject<Locality>
    {
        //-------------------------------------------------------------------------
        [Ignore]        public override Guid Id {  get { return LocalityId;  } set { LocalityId = value; }  }
        /// <summary>
        /// The row-version bytes, user stamp and date are stored in the LocalityTs, LocalityUs and
        /// LocalityDt columns, which these ignored overrides expose to base-class code under the
        /// common names.
        /// </summary>
        [Ignore]        public override byte[] TimeStampDatas { get { return LocalityTs; } set { LocalityTs = value; } }
        [Ignore]        public override Guid UserStamp { get { return LocalityUs; } set { LocalityUs = value; } }
        [Ignore]        public override DateTime TimeStamp { get { return LocalityDt; } set { LocalityDt = value; } }
        /// <summary>
        /// A fixed value, so every locality reports the same medical type whatever its contents.
        /// </summary>
        [Ignore]        public override eMedicalType MedicalType { get { return eMedicalType.Locality; } }
        /// <summary>
        /// Always false, so a locality is never classed as holding health data.
        /// </summary>
        [Ignore]        public override Boolean ContainsHealthData { get { return false; } }
        //-------------------------------------------------------------------------
        protected override Boolean InitWith(Locality _rhs, Boolean _includeNavigationProperties, Boolean _includeMedicalProperties, Boolean _includeTimeStampChanges)
        {
            // The returned flag starts from the base result and becomes true as soon as any field
            // below is copied because it differed.
            Boolean hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // The key and stamp columns are only copied when medical properties are requested;
            // without that flag an instance keeps its own identity and version data.
            if (_includeMedicalProperties)
            {
                if (LocalityId != _rhs.LocalityId)
                {
                    LocalityId = _rhs.LocalityId;
                    hasChanged = true;
                }
                // This branch covers exactly one side being null; both null falls through and
                // nothing is copied.
                if (LocalityTs == null && _rhs.LocalityTs != null || LocalityTs != null && _rhs.LocalityTs == null)
                {
                    LocalityTs = _rhs.LocalityTs;
                    // A timestamp difference is copied either way, but it only counts as a change
                    // when timestamp changes are requested.
                    hasChanged |= _includeTimeStampChanges;
                }
                else if (_rhs.LocalityTs != null && LocalityTs != null && !LocalityTs.SequenceEqual(_rhs.LocalityTs))
                {
                    LocalityTs = _rhs.LocalityTs;
                    hasChanged |= _includeTimeStampChanges;
                }
                // An empty incoming user stamp never overwrites the current one, so a source
                // without a user stamp keeps the existing value.
                if (LocalityUs != _rhs.LocalityUs && _rhs.LocalityUs != Guid.Empty)
                {
                    LocalityUs = _rhs.LocalityUs;
                    hasChanged = true;
                }
                // The millisecond component is removed from both dates before comparing. For
                // example, 10:00:00.250 and 10:00:00.900 both become 10:00:00.000, so no copy
                // happens and no change is reported.
                if (LocalityDt.AddMilliseconds(-LocalityDt.Millisecond) != _rhs.LocalityDt.AddMilliseconds(-_rhs.LocalityDt.Millisecond))
                {
                    LocalityDt = _rhs.LocalityDt;
                    hasChanged = true;
                }
            }
            if (Name != _rhs.Name)
            {
                Name = _rhs.Name;
                hasChanged = true;
            }
            if (ZipCode != _rhs.ZipCode)
            {
                ZipCode = _rhs.ZipCode;
                hasChanged = true;
            }
            if (ZoneId != _rhs.ZoneId)
            {
                ZoneId = _rhs.ZoneId;
                hasChanged = true;
            }
            // The nullable counts compare as lifted values. Both null are equal, while null
            // against any number counts as a difference and is copied.
            if ((Int32?)KilometersNumberPlain != (Int32?)_rhs.KilometersNumberPlain)
            {
                KilometersNumberPlain = _rhs.KilometersNumberPlain;
                hasChanged = true;
            }
            if ((Int32?)KilometersNumberMontain != (Int32?)_rhs.KilometersNumberMontain)
            {
                KilometersNumberMontain = _rhs.KilometersNumberMontain;
                hasChanged = true;
            }
            if ((Int32?)KilometersNumberSpecial != (Int32?)_rhs.KilometersNumberSpecial)
            {
                KilometersNumberSpecial = _rhs.KilometersNumberSpecial;
                hasChanged = true;
            }
            if (KilometersMainType != _rhs.KilometersMainType)
            {
                KilometersMainType = _rhs.KilometersMainType;
                hasChanged = true;
            }
            // Requesting navigation properties always reports a change, even when the references
            // already match. The assignments share the source's collection objects, so later edits
            // through either instance show in both.
            if (_includeNavigationProperties)
            {
                hasChanged = true;
                Amcs = _rhs.Amcs;
                Amoes = _rhs.Amoes;
                Hps = _rhs.Hps;
                Patients = _rhs.Patients;
                Prescribers = _rhs.Prescribers;
                Structures = _rhs.Structures;
                Zone = _rhs.Zone;
            }
            return hasChanged;
        }
        //=========================================================================
        protected override void Merge(Locality _historycalEntity, Locality _updatedEntity, Locality _editedEntity)
        {
            // The base class merges its own fields first; the blocks below then apply the same
            // rule to each locality field.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            // The rule for each field: if the edited value differs from the historical one and the
            // updated value still equals the historical one, the edited value is kept. In every
            // other case the updated value wins. Example: historical "A", edited "B", updated "A"
            // gives "B"; if updated is "C", the result is "C".
            if (_historycalEntity.Name != _editedEntity.Name)
            {
                if (_historycalEntity.Name == _updatedEntity.Name)
                    Name = _editedEntity.Name;
                else
                    Name = _updatedEntity.Name;
            }
            else
                Name = _updatedEntity.Name;
            if (_historycalEntity.ZipCode != _editedEntity.ZipCode)
            {
                if (_historycalEntity.ZipCode == _updatedEntity.ZipCode)
                    ZipCode = _editedEntity.ZipCode;
                else
                    ZipCode = _updatedEntity.ZipCode;
            }
            else
                ZipCode = _updatedEntity.ZipCode;
            if (_historycalEntity.ZoneId != _editedEntity.ZoneId)
            {
                if (_historycalEntity.ZoneId == _updatedEntity.ZoneId)
                    ZoneId = _editedEntity.ZoneId;
                else
                    ZoneId = _updatedEntity.ZoneId;
            }
            else
                ZoneId = _updatedEntity.ZoneId;
            // The Int32? casts compare the nullable counts the same way as in InitWith, so null
            // only matches null.
            if ((Int32?)_historycalEntity.KilometersNumberPlain != (Int32?)_editedEntity.KilometersNumberPlain)
            {
                if ((Int32?)_historycalEntity.KilometersNumberPlain == (Int32?)_updatedEntity.KilometersNumberPlain)
                    KilometersNumberPlain = _editedEntity.KilometersNumberPlain;
                else
                    KilometersNumberPlain = _updatedEntity.KilometersNumberPlain;
            }
            else
                KilometersNumberPlain = _updatedEntity.KilometersNumberPlain;
            if ((Int32?)_historycalEntity.KilometersNumberMontain != (Int32?)_editedEntity.KilometersNumberMontain)
            {
                if ((Int32?)_historycalEntity.KilometersNumberMontain == (Int32?)_updatedEntity.KilometersNumberMontain)
                    KilometersNumberMontain = _editedEntity.KilometersNumberMontain;
                else
                    KilometersNumberMontain = _updatedEntity.KilometersNumberMontain;
            }
            else
                KilometersNumberMontain = _updatedEntity.KilometersNumberMontain;
            if ((Int32?)_historycalEntity.KilometersNumberSpecial != (Int32?)_editedEntity.KilometersNumberSpecial)
            {
                if ((Int32?)_historycalEntity.KilometersNumberSpecial == (Int32?)_updatedEntity.KilometersNumberSpecial)
                    KilometersNumberSpecial = _editedEntity.KilometersNumberSpecial;
                else
                    KilometersNumberSpecial = _updatedEntity.KilometersNumberSpecial;
            }
            else
                KilometersNumberSpecial = _updatedEntity.KilometersNumberSpecial;
            if (_historycalEntity.KilometersMainType != _editedEntity.KilometersMainType)
            {
                if (_historycalEntity.KilometersMainType == _updatedEntity.KilometersMainType)
                    KilometersMainType = _editedEntity.KilometersMainType;
                else
                    KilometersMainType = _updatedEntity.KilometersMainType;
            }
            else
                KilometersMainType = _updatedEntity.KilometersMainType;
        }
        //-------------------------------------------------------------------------
        public override Boolean IsSame(Locality _rhs, Boolean _includeMedicalProperties)
        {
            // Comparison stops at the first mismatch, and the base class's fields are checked
            // before any locality field.
            if (base.IsSame(_rhs, _includeMedicalProperties) == false)
                return false;
            if (_includeMedicalProperties)
            {
                // Unlike InitWith, the user stamp comparison here does not skip an empty value, so
                // an empty stamp against a set one makes the instances different.
                if (LocalityId != _rhs.LocalityId)
                    return false;
                // Any null mismatch, or two arrays with different bytes, counts as different,
                // while two null arrays match.
                if (LocalityTs == null && _rhs.LocalityTs != null || LocalityTs != null && _rhs.LocalityTs == null || LocalityTs != null && _rhs.LocalityTs != null && !LocalityTs.SequenceEqual(_rhs.LocalityTs))
                    return false;
                if (LocalityUs != _rhs.LocalityUs)
                    return false;
                // As in InitWith, dates that differ only in their millisecond component are
                // treated as equal.
                if (LocalityDt.AddMilliseconds(-LocalityDt.Millisecond) != _rhs.LocalityDt.AddMilliseconds(-_rhs.LocalityDt.Millisecond))
                    return false;
            }
            if (Name != _rhs.Name)
                return false;
            if (ZipCode != _rhs.ZipCode)
                return false;
            if (ZoneId != _rhs.ZoneId)
                return false;
            if ((Int32?)KilometersNumberPlain != (Int32?)_rhs.KilometersNumberPlain)
                return false;
            if ((Int32?)KilometersNumberMontain != (Int32?)_rhs.KilometersNumberMontain)
                return false;
            if ((Int32?)KilometersNumberSpecial != (Int32?)_rhs.KilometersNumberSpecial)
                return false;
            if (KilometersMainType != _rhs.KilometersMainType)
                return false;
            // 2015/01/15 : Finalement on ne compare pas les collections car cela ralentissait beaucoup la synchro,
            // et ce d'autant plus que les collections sont complétées dans les services
            return true;
        }
        //-------------------------------------------------------------------------
        public Guid LocalityId { get; set; }
        /// <summary>
        /// Row-version bytes. Null is a valid state and is handled separately from array contents
        /// in every comparison.
        /// </summary>
        public Byte[] LocalityTs { get; set; }
        public Guid LocalityUs { get; set; }
        public DateTime LocalityDt { get; set; }
        /// <summary>
        /// Empty strings are kept as empty rather than converted to null when the value passes
        /// through data-annotation-aware binding.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String Name { get; set; }
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public String ZipCode { get; set; }
        /// <summary>
        /// Null means the locality has no zone. The Zone navigation property sets this key through
        /// its id delegate.
        /// </summary>
        public Guid? ZoneId { get; set; }
        public Int16? KilometersNumberPlain { get; set; }
        public Int16? KilometersNumberMontain { get; set; }
        public Int16? KilometersNumberSpecial { get; set; }
        public Selvolia.Medical.SesamVitale.Objects.eKilometerType? KilometersMainType { get; set; }
        //-------------------------------------------------------------------------
        [Ignore]        public ICollection<Amc> Amcs { get; private set; }
        [Ignore]        public ICollection<Amo> Amoes { get; private set; }
        [Ignore]        public ICollection<Hp> Hps { get; private set; }
        [Ignore]        public ICollection<Patient> Patients { get; private set; }
        [Ignore]        public ICollection<Prescriber> Prescribers { get; private set; }
        [Ignore]        public ICollection<Structure> Structures { get; private set; }
        /// <summary>
        /// A single reference rather than a collection, so it is exposed through
        /// NavigationProperties instead of NavigationCollections.
        /// </summary>
        [Ignore]        public Zone Zone { get; set; }
        //=========================================================================
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            // A new array is built on each read, listing the six collections in a fixed order. The
            // zone reference is not part of it.
            get
            {
                // The array holds the collections themselves, not copies, so the base class sees
                // their current contents.
                return new IEnumerable<IStructuredEntity>[] 
                { 
                    Amcs,
                    Amoes,
                    Hps,
                    Patients,
                    Prescribers,
                    Structures
                };
            }
        }
        //-------------------------------------------------------------------------
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            // A single entry describes the zone link with three delegates: one assigns the entity,
            // one reads it and one sets the foreign key.
            get
            {
                // The assigning delegate casts its argument to Zone, which throws
                // InvalidCastException if it is given another entity type.
                return new NavigationProperty[]
                { 
                    new NavigationProperty(
                        e => Zone = (Zone)e,
                        () => Zone,
                        id => ZoneId = id)
               };
            }
        }
        //=========================================================================
        public Locality()
        {
            // Name and ZipCode start as empty strings rather than null, so the string comparisons
            // in InitWith, Merge and IsSame begin from a defined value.
            Name = "";
            ZipCode = "";
            // Each collection starts as an empty HashSet, so a freshly built instance never has
            // null navigation collections.
            Amcs = new HashSet<Amc>();
            Amoes = new HashSet<Amo>();
            Hps = new HashSet<Hp>();
            Patients = new HashSet<Patient>();
            Prescribers = new HashSet<Prescriber>();
            Structures = new HashSet<Structure>();
        }
        /// <summary>
        /// Copies only the column values. The new instance keeps its own empty collections from the
        /// default constructor, and Zone is left unset.
        /// </summary>
        public Locality(Locality _rhs)
            : this()
        {
            LocalityId = _rhs.LocalityId;
            // Right after the default constructor LocalityTs is null, so only the first branch can
            // apply. It copies the source array reference when the source has one, and a null
            // source leaves it null.
            if (LocalityTs == null && _rhs.LocalityTs != null || LocalityTs != null && _rhs.LocalityTs == null)
                LocalityTs = _rhs.LocalityTs;
            else if (_rhs.LocalityTs != null && LocalityTs != null && !LocalityTs.SequenceEqual(_rhs.LocalityTs))
                LocalityTs = _rhs.LocalityTs;
            LocalityUs = _rhs.LocalityUs;
            LocalityDt = _rhs.LocalityDt;
            Name = _rhs.Name;
            ZipCode = _rhs.ZipCode;
            ZoneId = _rhs.ZoneId;
            KilometersNumberPlain = _rhs.KilometersNumberPlain;
            KilometersNumberMontain = _rhs.KilometersNumberMontain;
            KilometersNumberSpecial = _rhs.KilometersNumberSpecial;
            KilometersMainType = _rhs.KilometersMainType;
        }
    }
}
