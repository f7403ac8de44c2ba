/*
 * RdvAssociation is a SQLite-mapped entity that links an Rdv to an optional Prescription and an
 * optional Ged. The base class reaches its id, timestamp bytes, user stamp and date columns
 * through the overridden properties. The copy constructor copies every stored column. InitWith
 * pulls values from another instance and reports whether anything changed. Merge resolves the
 * three foreign keys from a historical, a remote and a local copy. IsSame compares two instances
 * under the same rules as InitWith, and each of these overrides runs the base version first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.ComponentModel.DataAnnotations;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Cet object permet de normaliser les ajouts ou les retraits d'associations
    /// par une prescription sur un rdv.
    /// Les associations peut-être une image, un formulaire associé à la prescription
    /// sur laquelle l'association est faite. ou peut-être un prescription d'association
    /// directe.
    /// </summary>
    [Table("RdvAssociation")]
    public class RdvAssociation : EvbeTecMobileObject<RdvAssociation>
    {
        #region Interface de EvbeTecMobileObject
        /// <summary>
        /// Id maps onto RdvAssociationId; [Ignore] keeps SQLite from mapping the same value as a
        /// second column.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return RdvAssociationId;
            }
            set
            {
                RdvAssociationId = value;
            }
        }

        #region Gestion des clefs composées

        /// <summary>
        /// The raw timestamp bytes are stored in RdvAssociationTs.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return RdvAssociationTs;
            }
            set
            {
                RdvAssociationTs = value;
            }
        }
        #endregion

        /// <summary>
        /// The timestamp date is stored in RdvAssociationDt.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return RdvAssociationDt;
            }
            set
            {
                RdvAssociationDt = value;
            }
        }

        /// <summary>
        /// The user stamp is stored in RdvAssociationUs.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return RdvAssociationUs;
            }
            set
            {
                RdvAssociationUs = value;
            }
        }

        /// <summary>
        /// Constant type tag for this entity kind.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.RdvAssociation;
            }
        }

        /// <summary>
        /// Always reports that this entity carries no health data.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Constructeurs
        /// <summary>
        /// Ctor.
        /// </summary>
        public RdvAssociation() { }

        /// <summary>
        /// Constructeur par copie.
        /// </summary>
        /// <param name="_rhs">Objet à copier.</param>
        public RdvAssociation(RdvAssociation _rhs) : this()
        {
            #region Propriétés simples.

            this.RdvAssociationId = _rhs.RdvAssociationId;
            // The array is replaced when exactly one side is null or both hold different bytes.
            // The reference from _rhs is shared, not cloned.
            if ((this.RdvAssociationTs == null && _rhs.RdvAssociationTs != null) ||
                (this.RdvAssociationTs != null && _rhs.RdvAssociationTs == null))
            {
                this.RdvAssociationTs = _rhs.RdvAssociationTs;
            }
            else if (_rhs.RdvAssociationTs != null &&
                     this.RdvAssociationTs != null &&
                     !this.RdvAssociationTs.SequenceEqual(_rhs.RdvAssociationTs))
            {
                this.RdvAssociationTs = _rhs.RdvAssociationTs;
            }
            this.RdvAssociationUs = _rhs.RdvAssociationUs;
            this.RdvAssociationDt = _rhs.RdvAssociationDt;
            this.PrescriptionId = _rhs.PrescriptionId;
            this.GedId = _rhs.GedId;
            this.RdvId = _rhs.RdvId;
            #endregion
        }

        /// <summary>
        /// Initialisation à partir d'un autre objet.
        /// </summary>
        /// <param name="_rhs">Objet à copier.</param>
        /// <param name="_includeNavigationProperties">Pour indiquer les propriétés de navigation doivent être incluses ou non dans le processus de fusion.</param>
        /// <param name="_includeMedicalProperties">Si vrai, les propriétés "médicales" seront aussi mise à jour.</param>
        /// <param name="_includeTimeStampChanges">Si vrai, un changement d'horodatage compte comme une modification.</param>
        /// <returns>echo vrai si la copie a effectivement mis à jour l'objet.</returns>
        protected override bool InitWith(RdvAssociation _rhs,
                                         bool _includeNavigationProperties,
                                         bool _includeMedicalProperties,
                                         bool _includeTimeStampChanges)
        {
            // The base result seeds _isChanged, so a change detected in base fields is never lost
            // by the checks below.
            var _isChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            // The id, timestamp, user stamp and date are only updated when
            // _includeMedicalProperties is true; the foreign keys further down are always updated.
            if (_includeMedicalProperties)
            {
                if (this.RdvAssociationId != _rhs.RdvAssociationId)
                {
                    this.RdvAssociationId = _rhs.RdvAssociationId;
                    { _isChanged = true; }
                }
                // A timestamp change is applied either way but marks the object changed only when
                // _includeTimeStampChanges is true. The |= never clears an earlier true.
                if ((this.RdvAssociationTs == null && _rhs.RdvAssociationTs != null) ||
                    (this.RdvAssociationTs != null && _rhs.RdvAssociationTs == null))
                {
                    this.RdvAssociationTs = _rhs.RdvAssociationTs;
                    { _isChanged |= _includeTimeStampChanges; }
                }
                else if (_rhs.RdvAssociationTs != null &&
                         this.RdvAssociationTs != null &&
                         !this.RdvAssociationTs.SequenceEqual(_rhs.RdvAssociationTs))
                {
                    this.RdvAssociationTs = _rhs.RdvAssociationTs;
                    { _isChanged |= _includeTimeStampChanges; }
                }
                // An empty Guid in _rhs never overwrites the user stamp, so a source without a
                // user keeps the local one.
                if (this.RdvAssociationUs != _rhs.RdvAssociationUs && _rhs.RdvAssociationUs != Guid.Empty)
                {
                    this.RdvAssociationUs = _rhs.RdvAssociationUs;
                    { _isChanged = true; }
                }
                // Both dates are compared with their millisecond component removed. For example,
                // 10:00:05.123 and 10:00:05.900 both become 10:00:05, so they count as equal and
                // nothing is copied. 10:00:05.999 and 10:00:06.001 still differ.
                if (this.RdvAssociationDt.AddMilliseconds(-this.RdvAssociationDt.Millisecond) != _rhs.RdvAssociationDt.AddMilliseconds(-_rhs.RdvAssociationDt.Millisecond))
                {
                    this.RdvAssociationDt = _rhs.RdvAssociationDt;
                    { _isChanged = true; }
                }
            }
            // A change of a foreign key counts as a change whatever the flags are.
            if (this.PrescriptionId != _rhs.PrescriptionId)
            {
                this.PrescriptionId = _rhs.PrescriptionId;
                { _isChanged = true; }
            }
            if (this.GedId != _rhs.GedId)
            {
                this.GedId = _rhs.GedId;
                { _isChanged = true; }
            }
            if (this.RdvId != _rhs.RdvId)
            {
                this.RdvId = _rhs.RdvId;
                { _isChanged = true; }
            }
            #region Propriétés de navigation.
            // When navigation properties are included, the object is always reported as changed,
            // even if the references are already identical. The three linked objects take _rhs's
            // references.
            if (_includeNavigationProperties)
            {
                _isChanged = true;
                this.Ged = _rhs.Ged;
                this.Prescription = _rhs.Prescription;
                this.Rdv = _rhs.Rdv;
            }
            #endregion Propriétés de navigation.

            return _isChanged;
        }
        #endregion

        #region Implémenteur de AbstractEntity ou spécialiseur de IStructuredEntity

        /// <summary>
        /// Fonction permettant de fusionner le données d'une entité locale à la fois avec les données d'une entité distante
        /// et celels d'une entité "historique".
        /// </summary>
        /// <param name="_historycalEntity">L'entité historique.</param>
        /// <param name="_updatedEntity">L'entité distante.</param>
        /// <param name="_editedEntity">L'entité locale.</param>
        protected override void Merge(RdvAssociation _historycalEntity, RdvAssociation _updatedEntity, RdvAssociation _editedEntity)
        {
            // Each key is merged three ways. When only the local copy changed it from the
            // historical value, the local value is kept; otherwise the remote value wins. For
            // example, historical A, local B, remote A gives B, while historical A, local B,
            // remote C gives C.
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            #region Propriétés simples
            if (_historycalEntity.PrescriptionId != _editedEntity.PrescriptionId)
            {
                if (_historycalEntity.PrescriptionId == _updatedEntity.PrescriptionId)
                    this.PrescriptionId = _editedEntity.PrescriptionId;
                else
                    this.PrescriptionId = _updatedEntity.PrescriptionId;
            }
            else
                this.PrescriptionId = _updatedEntity.PrescriptionId;

            if (_historycalEntity.GedId != _editedEntity.GedId)
            {
                if (_historycalEntity.GedId == _updatedEntity.GedId)
                    this.GedId = _editedEntity.GedId;
                else
                    this.GedId = _updatedEntity.GedId;
            }
            else
                this.GedId = _updatedEntity.GedId;

            if (_historycalEntity.RdvId != _editedEntity.RdvId)
            {
                if (_historycalEntity.RdvId == _updatedEntity.RdvId)
                    this.RdvId = _editedEntity.RdvId;
                else
                    this.RdvId = _updatedEntity.RdvId;
            }
            else
                this.RdvId = _updatedEntity.RdvId;
            #endregion
        }

        /// <summary>
        /// Follows the same rules as InitWith, except that the user stamp is compared strictly, so
        /// an empty Guid against a set one counts as different.
        /// </summary>
        public override bool IsSame(RdvAssociation _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (this.RdvAssociationId != _rhs.RdvAssociationId)
                    return false;
                // Because && binds tighter than ||, this reads: not the same if exactly one array
                // is null, or if both are non-null with different bytes. Two null arrays count as
                // the same.
                if (((this.RdvAssociationTs != null && _rhs.RdvAssociationTs == null) ||
                     (this.RdvAssociationTs == null && _rhs.RdvAssociationTs != null)) ||
                    (this.RdvAssociationTs != null && _rhs.RdvAssociationTs != null) &&
                     !this.RdvAssociationTs.SequenceEqual(_rhs.RdvAssociationTs))
                    return false;
                if (this.RdvAssociationUs != _rhs.RdvAssociationUs)
                    return false;
                // The same millisecond stripping as in InitWith, so dates within the same whole
                // second compare equal.
                if (this.RdvAssociationDt.AddMilliseconds(-this.RdvAssociationDt.Millisecond) != _rhs.RdvAssociationDt.AddMilliseconds(-_rhs.RdvAssociationDt.Millisecond))
                    return false;
            }
            if (this.PrescriptionId != _rhs.PrescriptionId)
                return false;
            if (this.GedId != _rhs.GedId)
                return false;
            if (this.RdvId != _rhs.RdvId)
                return false;
            return true;
        }

        /// <summary>
        /// The entity has no child collections, so an empty sequence is returned.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[0];
            }
        }

        /// <summary>
        /// Each NavigationProperty pairs a setter for the linked object, a getter for it, and a
        /// setter for its foreign key. This lets the base class attach an object and keep the key
        /// in step.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(e => this.Ged = (Ged)e, () => this.Ged, id => this.GedId = id),
                    new NavigationProperty(e => this.Prescription = (Prescription)e, () => this.Prescription, id => this.PrescriptionId = id),
                    new NavigationProperty(e => this.Rdv = (Rdv)e, () => this.Rdv, id => this.RdvId = id)
                };
            }
        }
        #endregion

        #region Propriétés

        public Guid RdvAssociationId { get; set; }

        /// <summary>
        /// Compared by content with SequenceEqual in InitWith and IsSame, not by reference.
        /// </summary>
        public byte[] RdvAssociationTs { get; set; }

        public Guid RdvAssociationUs { get; set; }

        public DateTime RdvAssociationDt { get; set; }

        /// <summary>
        /// Nullable, so an association may have no prescription; RdvId below is not nullable.
        /// </summary>
        public Guid? PrescriptionId { get; set; }

        /// <summary>
        /// Nullable, so an association may have no Ged.
        /// </summary>
        public Guid? GedId { get; set; }

        public Guid RdvId { get; set; }

        /// <summary>
        /// The linked objects are not columns. They are set through NavigationProperties or by
        /// InitWith when navigation properties are included.
        /// </summary>
        [Ignore]
        public Ged Ged { get; set; }

        [Ignore]
        public Prescription Prescription { get; set; }

        [Ignore]
        public Rdv Rdv { get; set; }

        #endregion
    }
}
