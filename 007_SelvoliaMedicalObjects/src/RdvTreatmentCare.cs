using System;
using System.Linq;
using System.Collections.Generic;
using SQLite;
using System.Xml.Serialization;
#if __MOBILE__
using System.ComponentModel.DataAnnotations;
#endif
using Selvolia.Data.Entity;
using Selvolia.Medical.Mobile.WebApi;

namespace Selvolia.Medical.Objects
{
    [Table("RdvTreatmentCare")]
    public class RdvTreatmentCare : EvbeTecMobileObject<RdvTreatmentCare>
    {
        #region Constructeurs.

        /// <summary>
        /// Ctor.
        /// </summary>
        public RdvTreatmentCare()
        {
            this.InvoiceItems = new HashSet<Medical.Objects.InvoiceItem>();
        }

        /// <summary>
        /// Constructeur par copie.
        /// </summary>
        /// <param name="_rhs">Value to copy from.</param>
        public RdvTreatmentCare(RdvTreatmentCare _rhs) : this()
        {
            #region Propriétés simples.

            this.RdvTreatmentCareId = _rhs.RdvTreatmentCareId;
            if ((this.RdvTreatmentCareTs == null && _rhs.RdvTreatmentCareTs != null) ||
                (this.RdvTreatmentCareTs != null && _rhs.RdvTreatmentCareTs == null))
            {
                this.RdvTreatmentCareTs = _rhs.RdvTreatmentCareTs;
            }
            else if (_rhs.RdvTreatmentCareTs != null &&
                     this.RdvTreatmentCareTs != null &&
                     !this.RdvTreatmentCareTs.SequenceEqual(_rhs.RdvTreatmentCareTs))
            {
                this.RdvTreatmentCareTs = _rhs.RdvTreatmentCareTs;
            }
            this.RdvTreatmentCareUs = _rhs.RdvTreatmentCareUs;
            this.RdvTreatmentCareDt = _rhs.RdvTreatmentCareDt;
            this.RdvId = _rhs.RdvId;
            this.TreatmentCareId = _rhs.TreatmentCareId;
            this.State = _rhs.State;
            this.DoneState = _rhs.DoneState;
            #endregion
        }

        #endregion

        #region Implementers
        /// <summary>
        /// Initialisation à partir d'un autre objet.
        /// </summary>
        /// <param name="_rhs">Objet à copier.</param>
        /// <param name="_includeNavigationProperties">Pour indiquer les propriétés de navigation doivent être incluses ou non dans le processus de fusion.</param>
        /// <param name="_includeMedicalProperties">Si vrai, les propriétés "médicales" seront aussi mise à jour.</param>
        /// <param name="_includeTimeStampChanges">Si vrai, un changement d'horodatage compte comme une modification.</param>
        /// <returns>echo vrai si la copie a effectivement mis à jour l'objet.</returns>
        protected override bool InitWith(RdvTreatmentCare _rhs,
                                         bool _includeNavigationProperties,
                                         bool _includeMedicalProperties,
                                         bool _includeTimeStampChanges)
        {
            var _isChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (this.RdvTreatmentCareId != _rhs.RdvTreatmentCareId)
                {
                    this.RdvTreatmentCareId = _rhs.RdvTreatmentCareId;
                    { _isChanged = true; }
                }
                if ((this.RdvTreatmentCareTs == null && _rhs.RdvTreatmentCareTs != null) ||
                    (this.RdvTreatmentCareTs != null && _rhs.RdvTreatmentCareTs == null))
                {
                    this.RdvTreatmentCareTs = _rhs.RdvTreatmentCareTs;
                    { _isChanged |= _includeTimeStampChanges; }
                }
                else if (_rhs.RdvTreatmentCareTs != null &&
                         this.RdvTreatmentCareTs != null &&
                         !this.RdvTreatmentCareTs.SequenceEqual(_rhs.RdvTreatmentCareTs))
                {
                    this.RdvTreatmentCareTs = _rhs.RdvTreatmentCareTs;
                    { _isChanged |= _includeTimeStampChanges; }
                }
                if (this.RdvTreatmentCareUs != _rhs.RdvTreatmentCareUs && _rhs.RdvTreatmentCareUs != Guid.Empty)
                {
                    this.RdvTreatmentCareUs = _rhs.RdvTreatmentCareUs;
                    { _isChanged = true; }
                }
                if (this.RdvTreatmentCareDt.AddMilliseconds(-this.RdvTreatmentCareDt.Millisecond) != _rhs.RdvTreatmentCareDt.AddMilliseconds(-_rhs.RdvTreatmentCareDt.Millisecond))
                {
                    this.RdvTreatmentCareDt = _rhs.RdvTreatmentCareDt;
                    { _isChanged = true; }
                }
            }
            if (this.RdvId != _rhs.RdvId)
            {
                this.RdvId = _rhs.RdvId;
                { _isChanged = true; }
            }
            if (this.TreatmentCareId != _rhs.TreatmentCareId)
            {
                this.TreatmentCareId = _rhs.TreatmentCareId;
                { _isChanged = true; }
            }
            if (this.State != _rhs.State)
            {
                this.State = _rhs.State;
                { _isChanged = true; }
            }
            if (this.DoneState != _rhs.DoneState)
            {
                this.DoneState = _rhs.DoneState;
                { _isChanged = true; }
            }
            #region Propriétés de navigation.
            if (_includeNavigationProperties)
            {
                _isChanged = true;
                this.Rdv = _rhs.Rdv;
                this.TreatmentCare = _rhs.TreatmentCare;
                this.InvoiceItems = _rhs.InvoiceItems;
            }
            #endregion Propriétés de navigation.

            return _isChanged;
        }

        /// <summary>
        /// Fonction permettant de fusionner le données d'une entité locale à la fois avec les données d'une entité distante
        /// et celels d'une entité "historique".
        /// </summary>
        /// <param name="_historycalEntity">L'entité historique.</param>
        /// <param name="_updatedEntity">L'entité distante.</param>
        /// <param name="_editedEntity">L'entité locale.</param>
        protected override void Merge(RdvTreatmentCare _historycalEntity, RdvTreatmentCare _updatedEntity, RdvTreatmentCare _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);

            #region Propriétés simples
            if (_historycalEntity.RdvId != _editedEntity.RdvId)
            {
                if (_historycalEntity.RdvId == _updatedEntity.RdvId)
                    this.RdvId = _editedEntity.RdvId;
                else
                    this.RdvId = _updatedEntity.RdvId;
            }
            else
                this.RdvId = _updatedEntity.RdvId;

            if (_historycalEntity.TreatmentCareId != _editedEntity.TreatmentCareId)
            {
                if (_historycalEntity.TreatmentCareId == _updatedEntity.TreatmentCareId)
                    this.TreatmentCareId = _editedEntity.TreatmentCareId;
                else
                    this.TreatmentCareId = _updatedEntity.TreatmentCareId;
            }
            else
                this.TreatmentCareId = _updatedEntity.TreatmentCareId;

            if (_historycalEntity.State != _editedEntity.State)
            {
                if (_historycalEntity.State == _updatedEntity.State)
                    this.State = _editedEntity.State;
                else
                    this.State = _updatedEntity.State;
            }
            else
                this.State = _updatedEntity.State;

            if (_historycalEntity.DoneState != _editedEntity.DoneState)
            {
                if (_historycalEntity.DoneState == _updatedEntity.DoneState)
                    this.DoneState = _editedEntity.DoneState;
                else
                    this.DoneState = _updatedEntity.DoneState;
            }
            else
                this.DoneState = _updatedEntity.DoneState;
            #endregion
        }

        public override bool IsSame(RdvTreatmentCare _rhs, bool _includeMedicalProperties)
        {
            if (!base.IsSame(_rhs, _includeMedicalProperties))
                return false;

            if (_includeMedicalProperties)
            {
                if (this.RdvTreatmentCareId != _rhs.RdvTreatmentCareId)
                    return false;
                if (((this.RdvTreatmentCareTs != null && _rhs.RdvTreatmentCareTs == null) ||
                     (this.RdvTreatmentCareTs == null && _rhs.RdvTreatmentCareTs != null)) ||
                    (this.RdvTreatmentCareTs != null && _rhs.RdvTreatmentCareTs != null) &&
                     !this.RdvTreatmentCareTs.SequenceEqual(_rhs.RdvTreatmentCareTs))
                    return false;
                if (this.RdvTreatmentCareUs != _rhs.RdvTreatmentCareUs)
                    return false;
                if (this.RdvTreatmentCareDt.AddMilliseconds(-this.RdvTreatmentCareDt.Millisecond) != _rhs.RdvTreatmentCareDt.AddMilliseconds(-_rhs.RdvTreatmentCareDt.Millisecond))
                    return false;
            }
            if (this.RdvId != _rhs.RdvId)
                return false;
            if (this.TreatmentCareId != _rhs.TreatmentCareId)
                return false;
            if (this.State != _rhs.State)
                return false;
            if (this.DoneState != _rhs.DoneState)
                return false;
            return true;
        }

        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[] { InvoiceItems };
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                return new NavigationProperty[]
                {
                    new NavigationProperty(e => this.Rdv = (Rdv)e, () => this.Rdv, id => this.RdvId = id),
                    new NavigationProperty(e => this.TreatmentCare = (TreatmentCare)e, () => this.TreatmentCare, id => this.TreatmentCareId = id)
                };
            }
        }
        #endregion
        #region Interface de EvbeTecMobileObject

        [Ignore]
        public override Guid Id
        {
            get
            {
                return RdvTreatmentCareId;
            }
            set
            {
                RdvTreatmentCareId = value;
            }
        }

        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return RdvTreatmentCareTs;
            }
            set
            {
                RdvTreatmentCareTs = value;
            }
        }

        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return RdvTreatmentCareDt;
            }
            set
            {
                RdvTreatmentCareDt = value;
            }
        }

        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return RdvTreatmentCareUs;
            }
            set
            {
                RdvTreatmentCareUs = value;
            }
        }

        [Ignore]
        public override eMedicalType MedicalType
        {
            get
            {
                return eMedicalType.RdvTreatmentCare;
            }
        }

        [Ignore]
        public override bool ContainsHealthData
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Propriétés

        public Guid RdvTreatmentCareId { get; set; }

        public byte[] RdvTreatmentCareTs { get; set; }

        public Guid RdvTreatmentCareUs { get; set; }

        public DateTime RdvTreatmentCareDt { get; set; }

        public Guid RdvId { get; set; }

        public Guid TreatmentCareId { get; set; }

        public eRdvTreatmentCareState State { get; set; }

        public eRtcDoneState DoneState { get; set; }

        [Ignore]
        public Rdv Rdv { get; set; }

        [Ignore]
        public TreatmentCare TreatmentCare { get; set; }

        [Ignore]
        public ICollection<Medical.Objects.InvoiceItem> InvoiceItems { get; private set; }

        #endregion
    }
}
