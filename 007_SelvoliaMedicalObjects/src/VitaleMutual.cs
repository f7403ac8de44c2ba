using SQLite;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Collections.Generic;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    ///<summary>
    /// VitaleMutual
    ///</summary> 
    [Table("VitaleMutual")]
    public class VitaleMutual : EvbeTecMobileObject<VitaleMutual>
    {
        /// <summary> 
        /// see base.Id for documentation
        /// </summary> 
        [Ignore]
        override public System.Guid Id
        {
            get { return VitaleMutualId; }
            set { VitaleMutualId = value; }
        }
        /// <summary> 
        /// see base.TimeStampDatas for documentation
        /// </summary> 
        [Ignore]
        override public byte[] TimeStampDatas
        {
            get { return VitaleMutualTs; }
            set { VitaleMutualTs = value; }
        }
        /// <summary> 
        /// see base.TimeStamp for documentation
        /// </summary> 
        [Ignore]
        override public System.DateTime TimeStamp
        {
            get { return VitaleMutualDt; }
            set { VitaleMutualDt = value; }
        }
        /// <summary> 
        /// see base.UserStamp for documentation
        /// </summary> 
        [Ignore]
        override public System.Guid UserStamp
        {
            get { return VitaleMutualUs; }
            set { VitaleMutualUs = value; }
        }
        /// <summary> 
        /// see base.MedicalType for documentation
        /// </summary> 
        [Ignore]
        override public eMedicalType MedicalType
        {
            get { return eMedicalType.VitaleMutual; }
        }
        /// <summary> 
        /// see base.ContainsHealthData for documentation
        /// </summary> 
        [Ignore]
        public override bool ContainsHealthData { get { return true; } }

        /// <summary>
        /// NavigationPropertyPath.VitaleMutualId : Id
        /// </summary> 
        public System.Guid VitaleMutualId { get; set; }
        /// <summary>
        /// Timestamp (updated by database)
        /// </summary> 
        public byte[] VitaleMutualTs { get; set; }
        /// <summary>
        /// Responsible (updated by database)
        /// </summary> 
        public System.Guid VitaleMutualUs { get; set; }
        /// <summary>
        /// Timestamp (in application)
        /// </summary> 
        public System.DateTime VitaleMutualDt { get; set; }

        /// <summary>
        /// matricule individuel mutualiste : composante de l'element composite VitaleFamilyAmcGroup.AmoId 
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String Mutnum { get; set; }
        /// <summary>
        /// indicateur de garantie en cours      'E' => effective
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String EffectiveGuaranties { get; set; }
        /// <summary>
        /// indicateur de tiers payant au titre de l'amc (tpc)
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String ProcessingIndicator { get; set; }
        /// <summary>
        /// indicateur de facturation des prestations associees : 
        /// '01' -> sans 
        /// '02' -> avec 
        /// celles ci sont stockées dans une autre table : VitaleFamilyAmoService
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String AssociatedServicesType { get; set; }
        /// <summary>
        /// indication si carte contractante ou non
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String AssociatedServicesContract { get; set; }
        /// <summary>
        /// actuellement non utilise 
        /// code produit pour compatibilite avec beneficiaire possedant plusieurs carte amc : 
        /// - code produit 
        /// - caisse d'affiliation 
        /// - code gestionnaire ; 
        /// en BAM sous forme de pointeur vers champ exterieur
        /// </summary> 
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public System.String StsSwitchCode { get; set; }

        /// <summary>
        /// if AMC sous forme de table (VitaleMutualRight) [0 .. N] vers
        /// obavq
        /// </summary> 
        [Ignore]
        public System.Collections.Generic.ICollection<VitaleMutualRight> VitaleMutualRights { get; private set; }
        /// <summary> 
        /// VitaleBeneficiary parent
        /// </summary> 
        [Ignore]
        public VitaleBeneficiary VitaleBeneficiary { get; set; }

        /// <summary>
        /// Every text field starts as an empty string rather than null, which keeps the string
        /// comparisons in InitWith, Merge and IsSame free of null mismatches for new instances. The
        /// DisplayFormat attributes also keep empty strings from being turned into null.
        /// </summary>
        public VitaleMutual()
        {
            Mutnum = "";
            EffectiveGuaranties = "";
            ProcessingIndicator = "";
            AssociatedServicesType = "";
            AssociatedServicesContract = "";
            StsSwitchCode = "";

            // Starts with an empty set so the child collection is never null on a new instance.
            VitaleMutualRights = new HashSet<VitaleMutualRight>();
        }

        /// <param name="_rhs"> right hand side</param>
        /// <returns> nothing </returns>
        ///<summary>
        /// Copy constructor
        ///</summary>
        public VitaleMutual(VitaleMutual _rhs)
            : this()
        {
            // On a fresh instance the timestamp is still null, so these checks reduce to taking
            // the source array when it is non-null. The reference is shared, not cloned.
            VitaleMutualId = _rhs.VitaleMutualId;
            if ((VitaleMutualTs == null && _rhs.VitaleMutualTs != null) ||
                (VitaleMutualTs != null && _rhs.VitaleMutualTs == null))
            {
                VitaleMutualTs = _rhs.VitaleMutualTs;
            }
            else if (_rhs.VitaleMutualTs != null && VitaleMutualTs != null)
            {
                if (!VitaleMutualTs.SequenceEqual(_rhs.VitaleMutualTs))
                {
                    VitaleMutualTs = _rhs.VitaleMutualTs;
                }
            }

            // Stamps are copied exactly. The child rights collection and the VitaleBeneficiary
            // parent are not copied, so the new object keeps its own empty rights set.
            VitaleMutualUs = _rhs.VitaleMutualUs;
            VitaleMutualDt = _rhs.VitaleMutualDt;

            Mutnum = _rhs.Mutnum;
            EffectiveGuaranties = _rhs.EffectiveGuaranties;
            ProcessingIndicator = _rhs.ProcessingIndicator;
            AssociatedServicesType = _rhs.AssociatedServicesType;
            AssociatedServicesContract = _rhs.AssociatedServicesContract;
            StsSwitchCode = _rhs.StsSwitchCode;
        }
        /// <summary>
        /// Init from right VitaleMutual
        /// </summary>
        /// <param name="_rhs">right hand sid</param>
        /// <param name="_includeNavigationProperties">set if want navigation properties to be initialized</param>
        /// <param name="_includeMedicalProperties">set if want medical properties to be initialized (false is OK)</param>
        /// <param name="_includeTimeStampChanges">set if medical changes must change Timestamps of object</param>
        /// <returns name="returnValue">true if current object has been modfied</returns> 
        protected override bool InitWith(VitaleMutual _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            // The base result is kept, and later fields can only set returnValue to true, never
            // clear it.
            var returnValue = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if (_includeMedicalProperties)
            {
                if (VitaleMutualId != _rhs.VitaleMutualId)
                {
                    VitaleMutualId = _rhs.VitaleMutualId; returnValue = true;
                }
                // Any difference in the timestamp array is taken, but it counts as a change only
                // when _includeTimeStampChanges is set.
                if ((VitaleMutualTs == null && _rhs.VitaleMutualTs != null) ||
                    (VitaleMutualTs != null && _rhs.VitaleMutualTs == null))
                {
                    VitaleMutualTs = _rhs.VitaleMutualTs;
                    returnValue |= _includeTimeStampChanges;
                }
                else if (_rhs.VitaleMutualTs != null && VitaleMutualTs != null)
                {
                    if (!VitaleMutualTs.SequenceEqual(_rhs.VitaleMutualTs))
                    {
                        VitaleMutualTs = _rhs.VitaleMutualTs;
                        returnValue |= _includeTimeStampChanges;
                    }
                }
                // An empty user stamp from the source is ignored, so a known responsible user is
                // never replaced by Guid.Empty.
                if (VitaleMutualUs != _rhs.VitaleMutualUs &&
                    _rhs.VitaleMutualUs != System.Guid.Empty)
                {
                    VitaleMutualUs = _rhs.VitaleMutualUs; returnValue = true;
                }
                // Millisecond parts are dropped before comparing, so 08:15:30.250 and 08:15:30.999
                // are equal. On a mismatch the full source value is stored.
                if (VitaleMutualDt.AddMilliseconds(-VitaleMutualDt.Millisecond) != _rhs.VitaleMutualDt.AddMilliseconds(-_rhs.VitaleMutualDt.Millisecond))
                {
                    VitaleMutualDt = _rhs.VitaleMutualDt; returnValue = true;
                }
            }
            // Strings are compared by value with ordinal ==, so case and whitespace differences
            // count as changes. A null and an empty string also count as different.
            if (Mutnum != _rhs.Mutnum)
            {
                Mutnum = _rhs.Mutnum; returnValue = true;
            }
            if (EffectiveGuaranties != _rhs.EffectiveGuaranties)
            {
                EffectiveGuaranties = _rhs.EffectiveGuaranties; returnValue = true;
            }
            if (ProcessingIndicator != _rhs.ProcessingIndicator)
            {
                ProcessingIndicator = _rhs.ProcessingIndicator; returnValue = true;
            }
            if (AssociatedServicesType != _rhs.AssociatedServicesType)
            {
                AssociatedServicesType = _rhs.AssociatedServicesType; returnValue = true;
            }
            if (AssociatedServicesContract != _rhs.AssociatedServicesContract)
            {
                AssociatedServicesContract = _rhs.AssociatedServicesContract; returnValue = true;
            }
            if (StsSwitchCode != _rhs.StsSwitchCode)
            {
                StsSwitchCode = _rhs.StsSwitchCode; returnValue = true;
            }
            // Asking for navigation properties always marks the object as changed. It then adopts
            // the source's rights collection instance itself, so later changes to that set are
            // seen through both objects.
            if (_includeNavigationProperties)
            {
                returnValue = true;
                VitaleMutualRights = _rhs.VitaleMutualRights;
                VitaleBeneficiary = _rhs.VitaleBeneficiary;
            }

            return returnValue;
        }

        /// <summary>
        /// Merge for non conflicting properties
        /// </summary>
        /// <param name="_historycalEntity" >original entity before update in database</param>
        /// <param name="_updatedEntity" >entity fetched from database just before update</param>
        /// <param name="_editedEntity" >entity to update (on this) with updated and confliting items from _latestEntity</param>
        protected override void Merge(VitaleMutual _historycalEntity,
                VitaleMutual _updatedEntity,
                VitaleMutual _editedEntity)
        {
            // A field keeps the local edit only when the edit changed it and the database copy
            // still holds the original value. Otherwise, including a conflict where both sides
            // changed it, the database value is taken.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            if (_historycalEntity.Mutnum != _editedEntity.Mutnum)
            {
                if (_historycalEntity.Mutnum == _updatedEntity.Mutnum)
                    Mutnum = _editedEntity.Mutnum;
                else Mutnum = _updatedEntity.Mutnum;
            }
            else Mutnum = _updatedEntity.Mutnum; if (_historycalEntity.EffectiveGuaranties != _editedEntity.EffectiveGuaranties)
            {
                if (_historycalEntity.EffectiveGuaranties == _updatedEntity.EffectiveGuaranties)
                    EffectiveGuaranties = _editedEntity.EffectiveGuaranties;
                else EffectiveGuaranties = _updatedEntity.EffectiveGuaranties;
            }
            else EffectiveGuaranties = _updatedEntity.EffectiveGuaranties; if (_historycalEntity.ProcessingIndicator != _editedEntity.ProcessingIndicator)
            {
                if (_historycalEntity.ProcessingIndicator == _updatedEntity.ProcessingIndicator)
                    ProcessingIndicator = _editedEntity.ProcessingIndicator;
                else ProcessingIndicator = _updatedEntity.ProcessingIndicator;
            }
            else ProcessingIndicator = _updatedEntity.ProcessingIndicator; if (_historycalEntity.AssociatedServicesType != _editedEntity.AssociatedServicesType)
            {
                if (_historycalEntity.AssociatedServicesType == _updatedEntity.AssociatedServicesType)
                    AssociatedServicesType = _editedEntity.AssociatedServicesType;
                else AssociatedServicesType = _updatedEntity.AssociatedServicesType;
            }
            else AssociatedServicesType = _updatedEntity.AssociatedServicesType; if (_historycalEntity.AssociatedServicesContract != _editedEntity.AssociatedServicesContract)
            {
                if (_historycalEntity.AssociatedServicesContract == _updatedEntity.AssociatedServicesContract)
                    AssociatedServicesContract = _editedEntity.AssociatedServicesContract;
                else AssociatedServicesContract = _updatedEntity.AssociatedServicesContract;
            }
            else AssociatedServicesContract = _updatedEntity.AssociatedServicesContract; if (_historycalEntity.StsSwitchCode != _editedEntity.StsSwitchCode)
            {
                if (_historycalEntity.StsSwitchCode == _updatedEntity.StsSwitchCode)
                    StsSwitchCode = _editedEntity.StsSwitchCode;
                else StsSwitchCode = _updatedEntity.StsSwitchCode;
            }
            else StsSwitchCode = _updatedEntity.StsSwitchCode;
        }
        /// <param name="_rhs"> object to compare with</param>
        /// <param name="_includeMedicalProperties">set to compare medical properties</param>
        /// <returns name="returnValue">true if current object has same contents</returns> 
        public override bool IsSame(VitaleMutual _rhs, bool _includeMedicalProperties)
        {
            // The base check runs first, and any field difference returns false straight away. The
            // rights collection and the parent reference are not part of the comparison.
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;
            if (_includeMedicalProperties)
            {
                if (VitaleMutualId != _rhs.VitaleMutualId)
                    return false;
                if ((VitaleMutualTs == null && _rhs.VitaleMutualTs != null) ||
                    (VitaleMutualTs != null && _rhs.VitaleMutualTs == null))
                        return false;
                else if (_rhs.VitaleMutualTs != null &&  VitaleMutualTs != null &&
                            !VitaleMutualTs.SequenceEqual(_rhs.VitaleMutualTs))
                        return false;
            
                // An exact match is required here, including Guid.Empty, whereas InitWith skips an
                // empty source stamp.
                if (VitaleMutualUs != _rhs.VitaleMutualUs)
                    return false;
                // The time stamp is compared at whole-second precision, which matches the rule
                // InitWith uses for change detection.
                if (VitaleMutualDt.AddMilliseconds( -VitaleMutualDt.Millisecond ) != _rhs.VitaleMutualDt.AddMilliseconds( -_rhs.VitaleMutualDt.Millisecond) )
                    return false;
            }
            if (  Mutnum != _rhs.Mutnum)
                    return false;
            if (  EffectiveGuaranties != _rhs.EffectiveGuaranties)
                    return false;
            if (  ProcessingIndicator != _rhs.ProcessingIndicator)
                    return false;
            if (  AssociatedServicesType != _rhs.AssociatedServicesType)
                    return false;
            if (  AssociatedServicesContract != _rhs.AssociatedServicesContract)
                    return false;
            if (  StsSwitchCode != _rhs.StsSwitchCode)
                    return false;

            return true;
        }

        /// <summary>
        /// NavigationProperties for Server Side operations
        /// </summary> 
        override protected IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // The only child collection is VitaleMutualRights. This property returns the live
                // set, not a snapshot.
                return new IEnumerable<IStructuredEntity>[]
                {VitaleMutualRights,
                };
            }
        }
        /// <summary>
        /// NavigationProperties for Server Side operations
        /// </summary> 
        override protected IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // The single parent link is to VitaleBeneficiary. The id callback assigns this
                // entity's own VitaleMutualId.
                return new NavigationProperty[]{
                    new NavigationProperty( e => VitaleBeneficiary = (VitaleBeneficiary)e, () => VitaleBeneficiary, id => VitaleMutualId = id ),
                };
            }
        }
    }
}
