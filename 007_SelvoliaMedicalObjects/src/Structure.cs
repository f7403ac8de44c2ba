/*
 * Maps one row of the SQLite table Structure onto an object that plugs into the generic
 * EvbeTecMobileObject<Structure> machinery. The base class reaches the record's key, byte
 * time-stamp, date and user stamp through the overridden Id, TimeStampDatas, TimeStamp and
 * UserStamp members, which forward to the StructureId, StructureTs, StructureDt and StructureUs
 * columns. InitWith copies values from another instance and reports whether anything changed.
 * Merge resolves each field from a historical, an updated and an edited copy, and IsSame compares
 * content. The navigation members hand the related Invoices, Patients and Locality to the base
 * class without storing them in the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Selvolia.Data.Entity;
using MedicalType = Selvolia.Medical.Objects.eMedicalType;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Structure (SQLite-mobile version).
    /// </summary>
	[SQLite.Table("Structure")]
    public class Structure : EvbeTecMobileObject<Structure>
    {
        #region EvbeTecMobileObject<Structure> overrides

        /// <summary>
        /// SQLite.Ignore keeps this alias out of the table so the key is stored once, under
        /// StructureId; reading or writing Id reads or writes StructureId.
        /// </summary>
        [SQLite.Ignore]
        public override Guid Id
        {
            get { return StructureId; }
            set { StructureId = value; }
        }

        /// <summary>
        /// Alias of StructureTs, ignored by SQLite so the byte stamp is not mapped twice; no copy
        /// is made on get or set, so the caller receives the same array.
        /// </summary>
        [SQLite.Ignore]
        public override Byte[] TimeStampDatas
        {
            get { return StructureTs; }
            set { StructureTs = value; }
        }

        /// <summary>
        /// Alias of StructureDt, not mapped as its own column.
        /// </summary>
        [SQLite.Ignore]
        public override DateTime TimeStamp
        {
            get { return StructureDt; }
            set { StructureDt = value; }
        }

        /// <summary>
        /// Alias of StructureUs, not mapped as its own column.
        /// </summary>
        [SQLite.Ignore]
        public override Guid UserStamp
        {
            get { return StructureUs; }
            set { StructureUs = value; }
        }

        /// <summary>
        /// Fixed type tag for every Structure instance; there is no setter and no backing column.
        /// </summary>
        [SQLite.Ignore]
        public override MedicalType MedicalType
        {
            get { return MedicalType.Structure; }
        }

        /// <summary>
        /// Always false for this type, so any caller checking this flag sees false for every
        /// Structure.
        /// </summary>
        [SQLite.Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Default constructor
        /// </summary>
        public Structure()
        {
            // These text columns start as empty strings rather than null, so a fresh object
            // compares equal to another fresh object in InitWith and IsSame; Address1, Address2,
            // PhoneNumber and FaxNumber are left null.
            Name = "";
            Email = "";
            Identifier = "";
            // Both collections exist from construction because NavigationCollections enumerates
            // them with no null check.
            Invoices = new HashSet<Invoice>();
            Patients = new HashSet<Patient>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public Structure(Structure _rhs)
            : this()
        {

            // Runs after the default constructor, so text fields are already empty and collections
            // fresh before the source values overwrite them.
            StructureId = _rhs.StructureId;

            // The stamp is taken from the source when exactly one side is null or the contents
            // differ; the source's array is assigned itself, not cloned, so both objects then
            // share it.
            if ((null == StructureTs && null != _rhs.StructureTs) ||
                (null != StructureTs && null == _rhs.StructureTs))
            {
                StructureTs = _rhs.StructureTs;
            }
            else if ((null != _rhs.StructureTs && null != StructureTs) &&
                !StructureTs.SequenceEqual(_rhs.StructureTs))
            {
                StructureTs = _rhs.StructureTs;
            }

            // Navigation properties are not copied: the new object keeps the empty sets from the
            // default constructor and a null Locality.
            StructureUs = _rhs.StructureUs;
            StructureDt = _rhs.StructureDt;
            Name = _rhs.Name;
            Address1 = _rhs.Address1;
            Address2 = _rhs.Address2;
            LocalityId = _rhs.LocalityId;
            PhoneNumber = _rhs.PhoneNumber;
            FaxNumber = _rhs.FaxNumber;
            Email = _rhs.Email;
            Identifier = _rhs.Identifier;
        }

        #region Methods

        /// <summary>
        /// Initialize the the current object with supplied source values.
        /// Please notice that this method doesn't copy values from
        /// TimeStampDatas and TimeStamp fields when _includeMedicalProperties equals false.
        /// </summary>
        /// <param name="_rhs">Object to copy from.</param>
        /// <param name="_includeNavigationProperties">Copy the navigation properties or not.</param>
        /// <param name="_includeMedicalProperties">Copy the medical data properties or not.</param>
        /// <param name="_includeTimeStampChanges">Consider time-stamp fields in returned value ("true" value).</param>
        /// <returns>"True" if some properties have changed, "false" otherwise.</returns>
        protected override bool InitWith(Structure _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {

            // The base result is the starting flag; every check below can only raise it to true,
            // never clear it.
            bool bRetVal = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // Key, stamp, user stamp and date are touched only when medical properties are
            // requested; otherwise they keep their current values even if the source differs.
            if (_includeMedicalProperties)
            {
                if (StructureId != _rhs.StructureId)
                {
                    StructureId = _rhs.StructureId;
                    bRetVal = true;
                }

                // Byte stamps are compared by content. A difference is always copied but raises
                // the result only when _includeTimeStampChanges is true, so a call that only
                // refreshes the stamp can still report no change.
                if ((null == StructureTs && null != _rhs.StructureTs) ||
                    (null != StructureTs && null == _rhs.StructureTs))
                {
                    StructureTs = _rhs.StructureTs;
                    // Systematically consider Time Stamp evolution?
                    bRetVal |= _includeTimeStampChanges;
                }
                else if ((null != _rhs.StructureTs && null != StructureTs) &&
                          !StructureTs.SequenceEqual(_rhs.StructureTs))
                {
                    StructureTs = _rhs.StructureTs;
                    // Systematically consider Time Stamp evolution?
                    bRetVal |= _includeTimeStampChanges;
                }

                // An empty user stamp in the source never overwrites the current one and so never
                // counts as a change.
                if ((StructureUs != _rhs.StructureUs) &&
                    (Guid.Empty != _rhs.StructureUs))
                {
                    StructureUs = _rhs.StructureUs;
                    bRetVal = true;
                }
                // Dates are compared after subtracting each value's millisecond component, so
                // 10:15:30.250 and 10:15:30.900 both reduce to 10:15:30 and count as equal; unlike
                // the byte stamp, a difference here always sets the result.
                if (StructureDt.AddMilliseconds(-StructureDt.Millisecond) !=
                    _rhs.StructureDt.AddMilliseconds(-_rhs.StructureDt.Millisecond))
                {

                    StructureDt = _rhs.StructureDt;
                    // Do not consider Time Stamp evolution?
                    bRetVal = true;
                }
            }

            // String != compares values ordinally, and for the Guid? key two nulls count as equal.
            if (Name != _rhs.Name)
            {
                Name = _rhs.Name;
                bRetVal = true;
            }
            if (Address1 != _rhs.Address1)
            {
                Address1 = _rhs.Address1;
                bRetVal = true;
            }
            if (Address2 != _rhs.Address2)
            {
                Address2 = _rhs.Address2;
                bRetVal = true;
            }
            if (LocalityId != _rhs.LocalityId)
            {
                LocalityId = _rhs.LocalityId;
                bRetVal = true;
            }
            if (PhoneNumber != _rhs.PhoneNumber)
            {
                PhoneNumber = _rhs.PhoneNumber;
                bRetVal = true;
            }
            if (FaxNumber != _rhs.FaxNumber)
            {
                FaxNumber = _rhs.FaxNumber;
                bRetVal = true;
            }
            if (Email != _rhs.Email)
            {
                Email = _rhs.Email;
                bRetVal = true;
            }
            if (Identifier != _rhs.Identifier)
            {
                Identifier = _rhs.Identifier;
                bRetVal = true;
            }

            // Navigation references are assigned, not copied, and asking for them always reports a
            // change even when the references are already identical.
            if (_includeNavigationProperties)
            {
                bRetVal = true;
                Invoices = _rhs.Invoices;
                Locality = _rhs.Locality;
                Patients = _rhs.Patients;
            }
            return bRetVal;
        }

       /// <summary>
       /// Per field, the historical copy is the common base: the edited value is taken only when
       /// the edit changed the field and the updated copy did not; in every other case, including
       /// both sides changing it, the updated value wins. Example: base Name "A", updated "A",
       /// edited "B" gives "B"; base "A", updated "C", edited "B" gives "C". Key, stamp, user and
       /// date columns and navigation references are not merged here.
       /// </summary>
       protected override void Merge(Structure _historycalEntity, Structure _updatedEntity, Structure _editedEntity)
        {
            // Base merge
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            
            // Merge mapping
            if (_historycalEntity.Name != _editedEntity.Name)
            {  
                if(_historycalEntity.Name == _updatedEntity.Name)
                {
                    Name = _editedEntity.Name;
                }
                else
                {
                    Name = _updatedEntity.Name;
                }
            }
            else
            {
                // The edit left the field as it was, so the updated value is taken even when it
                // equals the base.
                Name = _updatedEntity.Name ;
            }
            
            if (_historycalEntity.Address1 != _editedEntity.Address1)
            {  
                if(_historycalEntity.Address1 == _updatedEntity.Address1)
                {
                    Address1 = _editedEntity.Address1;
                }
                else
                {
                    Address1 = _updatedEntity.Address1;
                }
            }
            else
            {
                Address1 = _updatedEntity.Address1 ;
            }
            
            if (_historycalEntity.Address2 != _editedEntity.Address2)
            {  
                if(_historycalEntity.Address2 == _updatedEntity.Address2)
                {
                    Address2 = _editedEntity.Address2;
                }
                else
                {
                    Address2 = _updatedEntity.Address2;
                }
            }
            else
            {
                Address2 = _updatedEntity.Address2 ;
            }
            
            // LocalityId follows the same rule; the Locality reference itself is not changed here,
            // so it can disagree with the merged key.
            if (_historycalEntity.LocalityId != _editedEntity.LocalityId)
            {  
                if(_historycalEntity.LocalityId == _updatedEntity.LocalityId)
                {
                    LocalityId = _editedEntity.LocalityId;
                }
                else
                {
                    LocalityId = _updatedEntity.LocalityId;
                }
            }
            else
            {
                LocalityId = _updatedEntity.LocalityId ;
            }
            
            if (_historycalEntity.PhoneNumber != _editedEntity.PhoneNumber)
            {  
                if(_historycalEntity.PhoneNumber == _updatedEntity.PhoneNumber)
                {
                    PhoneNumber = _editedEntity.PhoneNumber;
                }
                else
                {
                    PhoneNumber = _updatedEntity.PhoneNumber;
                }
            }
            else
            {
                PhoneNumber = _updatedEntity.PhoneNumber ;
            }
            
            if (_historycalEntity.FaxNumber != _editedEntity.FaxNumber)
            {  
                if(_historycalEntity.FaxNumber == _updatedEntity.FaxNumber)
                {
                    FaxNumber = _editedEntity.FaxNumber;
                }
                else
                {
                    FaxNumber = _updatedEntity.FaxNumber;
                }
            }
            else
            {
                FaxNumber = _updatedEntity.FaxNumber ;
            }
            
            if (_historycalEntity.Email != _editedEntity.Email)
            {  
                if(_historycalEntity.Email == _updatedEntity.Email)
                {
                    Email = _editedEntity.Email;
                }
                else
                {
                    Email = _updatedEntity.Email;
                }
            }
            else
            {
                Email = _updatedEntity.Email ;
            }
            
            if (_historycalEntity.Identifier != _editedEntity.Identifier)
            {  
                if(_historycalEntity.Identifier == _updatedEntity.Identifier)
                {
                    Identifier = _editedEntity.Identifier;
                }
                else
                {
                    Identifier = _updatedEntity.Identifier;
                }
            }
            else
            {
                Identifier = _updatedEntity.Identifier ;
            }
		}

        /// <summary>
        /// Returns "True" if both object have the same content, ignoring the reference or not.
        /// </summary>
        /// <param name="_rhs">Object to compare with.</param>
        /// <param name="_includeMedicalProperties">Check medical properties or not. This parameter
        /// doesn't take into account the particular resynchonization time stamp properties.</param>
        public override bool IsSame(Structure _rhs, bool _includeMedicalProperties)
        {

            // A base-class mismatch ends the comparison before any field of this class is checked.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            // Only with medical properties requested are key, stamp, user stamp and date compared.
            if (_includeMedicalProperties)
            {
                if (StructureId != _rhs.StructureId)
                    return false;
                // Null against non-null differs, two nulls are equal, otherwise the arrays are
                // compared byte by byte.
                if ((null == StructureTs && null != _rhs.StructureTs) ||
                    (null != StructureTs && null == _rhs.StructureTs) ||
                    ((null != _rhs.StructureTs && null != StructureTs) &&
                     !StructureTs.SequenceEqual(_rhs.StructureTs)))
                    return false;
                // The user stamp is compared strictly here, so an empty Guid on one side makes the
                // objects differ, whereas InitWith does not copy an empty source stamp.
                if (StructureUs != _rhs.StructureUs)
                    return false;
                // Same millisecond-stripped comparison as InitWith, so values within the same
                // second and differing only in milliseconds match.
                if (StructureDt.AddMilliseconds(-StructureDt.Millisecond) !=
                    _rhs.StructureDt.AddMilliseconds(-_rhs.StructureDt.Millisecond))
                    return false;
            }
            // Navigation properties are not compared; two objects with different related sets can
            // still be the same.
            if (Name != _rhs.Name)
                return false;
            if (Address1 != _rhs.Address1)
                return false;
            if (Address2 != _rhs.Address2)
                return false;
            if (LocalityId != _rhs.LocalityId)
                return false;
            if (PhoneNumber != _rhs.PhoneNumber)
                return false;
            if (FaxNumber != _rhs.FaxNumber)
                return false;
            if (Email != _rhs.Email)
                return false;
            if (Identifier != _rhs.Identifier)
                return false;
            return true;
        }

        #endregion

        #region Properties

        #region Medical properties

        /// <summary>
        /// Primary key column, the value behind Id.
        /// </summary>
        public Guid StructureId { get; set; }

        /// <summary>
        /// Row stamp bytes; this class compares them by content, never by reference.
        /// </summary>
        public byte[] StructureTs { get; set; }

        public Guid StructureUs { get; set; }

        /// <summary>
        /// Row date; comparisons in this class ignore its millisecond component.
        /// </summary>
        public DateTime StructureDt { get; set; }

        /// <summary>
        /// With ConvertEmptyStringToNull false, an empty value stays an empty string when bound
        /// through data annotations.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         Name                  { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         Address1              { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         Address2              { get; set; }

        /// <summary>
        /// Nullable key of the related Locality; NavigationProperties exposes a setter for it
        /// alongside the Locality reference.
        /// </summary>
        public Guid?          LocalityId            { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         PhoneNumber           { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         FaxNumber             { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         Email                 { get; set; }

        [DisplayFormat(ConvertEmptyStringToNull = false)]
		public string         Identifier            { get; set; }

        #endregion

        #region Navigation properties

        /// <summary>
        /// Not stored in the table; the private setter means only this class replaces the set, in
        /// the constructor or in InitWith.
        /// </summary>
        [SQLite.Ignore]
        public ICollection<Invoice> Invoices { get; private set; }

        /// <summary>
        /// Not stored; only LocalityId is persisted for this relation.
        /// </summary>
        [SQLite.Ignore]
        public Locality Locality { get; set; }

        [SQLite.Ignore]
        public ICollection<Patient> Patients { get; private set; }

        #endregion

        #endregion

        #region Private methods

        /// <summary>
        /// Each related invoice and patient is wrapped in its own one-element array, so the outer
        /// list holds one entry per entity: two invoices and one patient yield three entries.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                var result = new List<IEnumerable<IStructuredEntity>>();
                foreach(var entity in Invoices) result.Add(new[] { entity });
                foreach(var entity in Patients) result.Add(new[] { entity });
                return result;
            }
        }

        /// <summary>
        /// Describes the single reference navigation as three delegates: one casts an untyped
        /// entity to Locality and stores it, one returns the current Locality, and one writes
        /// LocalityId.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                var result = new List<NavigationProperty>();
                result.Add(new NavigationProperty(e => Locality = (Locality) e, 
                                                  () => Locality, 
                                                  id => LocalityId = id));
                return result;
            }
        }

        #endregion
    }
}
