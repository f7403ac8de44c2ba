using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Newtonsoft.Json;
using SQLite;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// 'SvMessageService' table object.
    /// </summary>
    [Table("SvMessageService")]
    public class SvMessageService : EvbeTecMobileObject<SvMessageService>
    {
        #region IObject
        /// <summary>
        /// Id is an alias of SvMessageServiceId, and setting either one changes the other. Ignore
        /// keeps SQLite-net from mapping it as a second column.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get { return SvMessageServiceId; }
            set { SvMessageServiceId = value; }
        }
        #endregion
        #region IDfTimeStamp

        /// <summary>
        /// Gets or sets time stamp data.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            // TimeStampDatas, TimeStamp and UserStamp forward to the stored Ts, Dt and Us columns.
            // The base class can then read and write the stamps without knowing this table's
            // column names.
            get { return SvMessageServiceTs; }
            set { SvMessageServiceTs = value; }
        }

        /// <summary>
        /// Gets or sets time stamp DateTime.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get { return SvMessageServiceDt; }
            set { SvMessageServiceDt = value; }
        }

        /// <summary>
        /// Gets or sets user stamp.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get { return SvMessageServiceUs; }
            set { SvMessageServiceUs = value; }
        }
        #endregion
        #region IMedical

        /// <summary>
        /// Gets the concrete <see cref="SvMessageService"/> <see cref="IStructuredEntity.Type"/>.
        /// </summary>
        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.SvMessageService; }
        }

        /// <summary>
        /// Gets a value indicating whether this SvMessageService contains health data visible to the end user.
        /// </summary>
        [Ignore]
        public override bool ContainsHealthData
        {
            // This record never reports health data, whatever its field values are.
            get { return false; }
        }
        #endregion

        #region Constructor
        /// <summary>Standard ctor.</summary>
        public SvMessageService()
        {
            // The text fields start as empty strings rather than null. This matches
            // DisplayFormat(ConvertEmptyStringToNull = false) on those properties, so a fresh
            // instance compares equal to one that was loaded with empty values.
            ServiceLabel = "";
            ServiceText = "";
            ServiceType = "";
        }

        /// <summary>Copy ctor.</summary>
        /// <param name="_rhs">Source dataset.</param>
        public SvMessageService( SvMessageService _rhs ) 
            : this() 
        { 
            SvMessageServiceId = _rhs.SvMessageServiceId;
            // The new instance's timestamp is always null here. So this branch copies the source
            // timestamp whenever the source has one, and leaves it null when the source has none.
            if (((SvMessageServiceTs == null) && (_rhs.SvMessageServiceTs != null)) || ((SvMessageServiceTs!= null) && (_rhs.SvMessageServiceTs == null)))
            {
                SvMessageServiceTs = _rhs.SvMessageServiceTs;
            }
            else if (((_rhs.SvMessageServiceTs != null) && (SvMessageServiceTs!= null)) && ((!Enumerable.SequenceEqual(SvMessageServiceTs, _rhs.SvMessageServiceTs))))
            {
                SvMessageServiceTs = _rhs.SvMessageServiceTs;
            }
            SvMessageServiceUs = _rhs.SvMessageServiceUs;
            SvMessageServiceDt = _rhs.SvMessageServiceDt;
            SvFileInId = _rhs.SvFileInId;
            SvMessageOutId = _rhs.SvMessageOutId;
            ServiceCode = _rhs.ServiceCode;
            ServiceLabel = _rhs.ServiceLabel;
            ServiceText = _rhs.ServiceText;
            ServiceType = _rhs.ServiceType;

        }
        #endregion

        #region Public methods
        /// <summary>Copies all properties from the _rhs to this instance.</summary>
        /// <param name="_rhs">Source dataset.</param>
        /// <param name="_includeNavigationProperties">Whether navigation properties should be copied or not.</param>
        /// <param name="_includeMedicalProperties">Whether medical properties should be copied or not.</param>
        /// <param name="_includeTimeStampChanges">In case of time stamp discrepancy, this flag controls whether copy should still be performed or not.</param>
        /// <returns>Whether something changed as a result of the call.</returns>
        protected override bool InitWith( SvMessageService _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
        {
            // The base result is kept, so a change that the base class reports still makes this
            // call return true.
            bool rslt = base.InitWith( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges );
            // The key and the three stamps are only taken over when medical properties are
            // included. The plain data fields below are always copied.
            if (_includeMedicalProperties)
            {
                if (SvMessageServiceId != _rhs.SvMessageServiceId)
                {
                    SvMessageServiceId = _rhs.SvMessageServiceId;
                    rslt = true;
                }
                // A timestamp is replaced when exactly one side is null or when the bytes differ.
                // It is always overwritten, but it only counts as a change when
                // _includeTimeStampChanges is set. This lets a refresh coming from the server
                // update the stamp without flagging the record as modified.
                if (((SvMessageServiceTs == null) && (_rhs.SvMessageServiceTs != null)) || ((SvMessageServiceTs!= null) && (_rhs.SvMessageServiceTs == null)))
                {
                    SvMessageServiceTs = _rhs.SvMessageServiceTs;
                    rslt |= _includeTimeStampChanges;
                }
                else if (((_rhs.SvMessageServiceTs != null) && (SvMessageServiceTs!= null)) && ((!Enumerable.SequenceEqual(SvMessageServiceTs, _rhs.SvMessageServiceTs))))
                {
                    SvMessageServiceTs = _rhs.SvMessageServiceTs;
                    rslt |= _includeTimeStampChanges;
                }
                if (SvMessageServiceUs != _rhs.SvMessageServiceUs)
                {
                    // An empty user stamp from the source never overwrites a known one. So a
                    // source that carries no user loses nothing here.
                    if (_rhs.SvMessageServiceUs != Guid.Empty)
                    {
                        SvMessageServiceUs = _rhs.SvMessageServiceUs;
                        rslt = true;
                    }
                }
                // Each side has its milliseconds component removed before the comparison. For
                // example, 10:00:00.123 and 10:00:00.987 both become 10:00:00.000 and are treated
                // as equal. Ticks finer than a millisecond are still compared.
                if (!SvMessageServiceDt.AddMilliseconds(-SvMessageServiceDt.Millisecond).Equals(_rhs.SvMessageServiceDt.AddMilliseconds(-_rhs.SvMessageServiceDt.Millisecond)))
                {
                    SvMessageServiceDt = _rhs.SvMessageServiceDt;
                    rslt = true;
                }
            }
            if (SvFileInId != _rhs.SvFileInId)
            {
                SvFileInId = _rhs.SvFileInId;
                rslt = true;
            }
            if (SvMessageOutId != _rhs.SvMessageOutId)
            {
                SvMessageOutId = _rhs.SvMessageOutId;
                rslt = true;
            }
            if (ServiceCode != _rhs.ServiceCode)
            {
                ServiceCode = _rhs.ServiceCode;
                rslt = true;
            }
            if (ServiceLabel != _rhs.ServiceLabel)
            {
                ServiceLabel = _rhs.ServiceLabel;
                rslt = true;
            }
            if (ServiceText != _rhs.ServiceText)
            {
                ServiceText = _rhs.ServiceText;
                rslt = true;
            }
            if (ServiceType != _rhs.ServiceType)
            {
                ServiceType = _rhs.ServiceType;
                rslt = true;
            }

            // Requesting navigation properties always reports a change, even when the references
            // are already the same.
            if ( _includeNavigationProperties )
            {
                rslt = true;
                this.SvFileIn = _rhs.SvFileIn;
                this.SvMessageOut = _rhs.SvMessageOut;

            }

            return rslt;
        }
        #endregion
		#region IDfMergeable
        /// <summary>Merges properties from two concrete instances.</summary>
        /// <param name="_historycalEntity">Common base, based on which the changes must be resolved.</param>
        /// <param name="_updatedEntity">Origin of changes.</param>
        /// <param name="_editedEntity">Another origin of changes, this one overrides <paramref name="_updatedEntity"/> in case of conflicts.</param>
        protected override void Merge( SvMessageService _historycalEntity, SvMessageService _updatedEntity, SvMessageService _editedEntity )
        {
            // Each field below follows the same three-way rule. If the edited value equals the
            // historical one, the updated value is taken. If only the edited side changed, the
            // edited value is taken. If both sides changed, the updated value is taken. The key
            // and the stamps are not merged here.
            base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
            // Example: historical A, updated A, edited B gives B. Historical A, updated C, edited
            // B gives C.
            if( _historycalEntity.SvFileInId != _editedEntity.SvFileInId )
            {
                if( _historycalEntity.SvFileInId == _updatedEntity.SvFileInId )
                    SvFileInId = _editedEntity.SvFileInId;
                else
                    SvFileInId = _updatedEntity.SvFileInId;
            }
            else
                SvFileInId = _updatedEntity.SvFileInId;
            if( _historycalEntity.SvMessageOutId != _editedEntity.SvMessageOutId )
            {
                if( _historycalEntity.SvMessageOutId == _updatedEntity.SvMessageOutId )
                    SvMessageOutId = _editedEntity.SvMessageOutId;
                else
                    SvMessageOutId = _updatedEntity.SvMessageOutId;
            }
            else
                SvMessageOutId = _updatedEntity.SvMessageOutId;
            if( _historycalEntity.ServiceCode != _editedEntity.ServiceCode )
            {
                if( _historycalEntity.ServiceCode == _updatedEntity.ServiceCode )
                    ServiceCode = _editedEntity.ServiceCode;
                else
                    ServiceCode = _updatedEntity.ServiceCode;
            }
            else
                ServiceCode = _updatedEntity.ServiceCode;
            if( _historycalEntity.ServiceLabel != _editedEntity.ServiceLabel )
            {
                if( _historycalEntity.ServiceLabel == _updatedEntity.ServiceLabel )
                    ServiceLabel = _editedEntity.ServiceLabel;
                else
                    ServiceLabel = _updatedEntity.ServiceLabel;
            }
            else
                ServiceLabel = _updatedEntity.ServiceLabel;
            if( _historycalEntity.ServiceText != _editedEntity.ServiceText )
            {
                if( _historycalEntity.ServiceText == _updatedEntity.ServiceText )
                    ServiceText = _editedEntity.ServiceText;
                else
                    ServiceText = _updatedEntity.ServiceText;
            }
            else
                ServiceText = _updatedEntity.ServiceText;
            if( _historycalEntity.ServiceType != _editedEntity.ServiceType )
            {
                if( _historycalEntity.ServiceType == _updatedEntity.ServiceType )
                    ServiceType = _editedEntity.ServiceType;
                else
                    ServiceType = _updatedEntity.ServiceType;
            }
            else
                ServiceType = _updatedEntity.ServiceType;
        }
		#endregion
        #region IDfCompare
        /// <summary>Compares this instance with another one.</summary>
        /// <param name="_rhs">Instance to be compared with.</param>
        /// <param name="_includeMedicalProperties">Whether medical properties should be included in comparison or not.</param>
        /// <returns>True if instances match according to the method's parameters, otherwise false.</returns>
        public override bool IsSame( SvMessageService _rhs, bool _includeMedicalProperties )
        {
            // The base checks come first, and any mismatch there ends the comparison early.
            if( !base.IsSame( _rhs, _includeMedicalProperties ) )
                return false;

            if( _includeMedicalProperties )
            {
                if (SvMessageServiceId != _rhs.SvMessageServiceId)
                    return false;
                // Two timestamps match when both are null, or when both are non-null with equal
                // bytes. A null timestamp never matches an empty array.
                if ( !(((SvMessageServiceTs == null) && (_rhs.SvMessageServiceTs == null)) || ((SvMessageServiceTs!= null) && (_rhs.SvMessageServiceTs != null)) && ((Enumerable.SequenceEqual(SvMessageServiceTs, _rhs.SvMessageServiceTs)))) )
                    return false;
                // Unlike InitWith, an empty user stamp here counts as a difference.
                if (SvMessageServiceUs != _rhs.SvMessageServiceUs)
                    return false;
                // The same millisecond truncation as in InitWith is used here. This keeps IsSame
                // consistent with what InitWith treats as unchanged.
                if (!SvMessageServiceDt.AddMilliseconds(-SvMessageServiceDt.Millisecond).Equals(_rhs.SvMessageServiceDt.AddMilliseconds(-_rhs.SvMessageServiceDt.Millisecond)))
                    return false;
            }
            // The data fields are always compared, whatever the value of
            // _includeMedicalProperties.
            if (SvFileInId != _rhs.SvFileInId)
                return false;
            if (SvMessageOutId != _rhs.SvMessageOutId)
                return false;
            if (ServiceCode != _rhs.ServiceCode)
                return false;
            if (ServiceLabel != _rhs.ServiceLabel)
                return false;
            if (ServiceText != _rhs.ServiceText)
                return false;
            if (ServiceType != _rhs.ServiceType)
                return false;

            return true;
        }
        #endregion

            

        #region Public properties
		/// <summary>
        /// Gets or sets 'SvMessageServiceId' PK of the 'SvMessageService' entity.
		/// </summary>
        public Guid SvMessageServiceId { get; set; }

        /// <summary>
        /// Gets or sets 'SvMessageServiceTs' last write timestamp of the 'SvMessageService' entity as stored on the server.
        /// </summary>
        public byte[] SvMessageServiceTs { get; set; }

        /// <summary>
        /// Gets or sets 'SvMessageServiceUs' last write userstamp of the 'SvMessageService' entity as given from the client.
        /// </summary>
        public Guid SvMessageServiceUs { get; set; }

        /// <summary>
        /// Gets or sets 'SvMessageServiceDt' last write datastamp of the 'SvMessageService' entity as given from the client.
        /// </summary>
        public DateTime SvMessageServiceDt { get; set; }

        /// <summary>
        /// Gets or sets 'SvFileInId' (see <see cref="SvFileIn"/>).
		/// </summary>
        public Guid SvFileInId { get; set; }

        /// <summary>
        /// Gets or sets 'SvMessageOutId' (see <see cref="SvMessageOut"/>).
		/// </summary>
        public Guid? SvMessageOutId { get; set; }

        /// <summary>
        /// Gets or sets 'ServiceCode'.
        /// </summary>
        public eSvMessageInServiceCode ServiceCode { get; set; }

        /// <summary>
        /// Gets or sets 'ServiceLabel'.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ServiceLabel { get; set; }

        /// <summary>
        /// Gets or sets 'ServiceText'.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ServiceText { get; set; }

        /// <summary>
        /// Gets or sets 'ServiceType'.
        /// </summary>
        [DisplayFormat(ConvertEmptyStringToNull = false)]
        public string ServiceType { get; set; }
        #endregion

        #region Public navigation properties
        /// <summary>
        /// Gets or sets navigation for property <see cref="SvFileInId"/>.
        /// </summary>
        [Ignore]
        public SvFileIn SvFileIn { get; set; }

        /// <summary>
        /// Gets or sets navigation for property <see cref="SvMessageOutId"/>.
        /// </summary>
        [Ignore]
        public SvMessageOut SvMessageOut { get; set; }
        #endregion
        /// <summary>
        /// Navigation collections.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                // This entity has no child collections, so an empty set is returned.
                return new IEnumerable<IStructuredEntity>[]
                {
                    
                };    
            }
        }
        /// <summary>
        /// Navigation properties.
        /// </summary>
        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Each entry pairs a navigation setter and getter with the setter of its foreign
                // key. This lets the base class link related records and restore their ids during
                // synchronisation. The order of entries is SvFileIn first, then SvMessageOut.
                return new[]
                {
                    new NavigationProperty(
                        e => SvFileIn = (SvFileIn)e
                        , () => SvFileIn
                        , id => SvFileInId = id 
                        )
                    , new NavigationProperty(
                        e => SvMessageOut = (SvMessageOut)e
                        , () => SvMessageOut
                        , id => SvMessageOutId = id 
                        )
                };
            }
        }
    }
}
