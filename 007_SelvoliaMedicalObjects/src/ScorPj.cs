/*
 * Defines the ScorPj record, a SQLite-mapped entity that ties together a LotScor, a Ged and an
 * FseDre. It also holds identifiers, a send state, diagnosis fields and a type. The generic base
 * class drives its overrides to copy values between instances (InitWith), merge historical,
 * updated and edited versions field by field (Merge), and compare two instances (IsSame). Audit
 * columns reach the base through the Id, TimeStampDatas, UserStamp and TimeStamp overrides.
 * InitWith and IsSame handle those columns only when their medical-properties flag is set. The
 * three related objects are resolved through NavigationProperties, whose entries also write the
 * matching key columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvolia.Data.Entity;
using SQLite;
using Selvolia.Medical.SCOR.Objects;
using System.ComponentModel.DataAnnotations;
using Selvolia.Medical.Contract;

namespace Selvolia.Medical.Objects
{
    /// <summary>
    /// Each instance is a row of the SQLite table "ScorPj"; [Ignore] members are kept out of the
    /// mapping.
    /// </summary>
    [Table( "ScorPj" )]
    public class ScorPj : EvbeTecMobileObject<ScorPj>
    {
        #region constructor

        /// <summary>
        /// Starts DossierId and IdentifiantScor as empty strings. DiagnosisState and
        /// DiagnosisDescription are not set here and stay null, and InitWith and IsSame treat null
        /// and "" as different values.
        /// </summary>
        public ScorPj()
        {
            DossierId = "";
            IdentifiantScor = "";
        }

        /// <summary>
        /// Runs this() first, so ScorPjTs is null and the first timestamp branch copies the source
        /// array whenever the source has one. The array reference is shared, not cloned. The
        /// FseDre, Ged and LotScor references are not copied.
        /// </summary>
        public ScorPj(ScorPj _rhs) : this()
        {
            ScorPjId                    = _rhs.ScorPjId;
            if( !((ScorPjTs == null && _rhs.ScorPjTs == null) || (ScorPjTs != null && _rhs.ScorPjTs != null)) )
            {
                ScorPjTs = _rhs.ScorPjTs;
            }
            else if( _rhs.ScorPjTs != null && ScorPjTs != null && !ScorPjTs.SequenceEqual(_rhs.ScorPjTs) )
            {
                ScorPjTs = _rhs.ScorPjTs;
            }
            ScorPjUs                    = _rhs.ScorPjUs;
            ScorPjDt                    = _rhs.ScorPjDt;
            LotScorId                   = _rhs.LotScorId;
            GedId                       = _rhs.GedId;
            FseDreId                    = _rhs.FseDreId;
            DossierId                   = _rhs.DossierId;
            IdentifiantScor             = _rhs.IdentifiantScor;
            IdentifiantScorUID          = _rhs.IdentifiantScorUID;
            SendState                   = _rhs.SendState;
            DiagnosisState              = _rhs.DiagnosisState;
            DiagnosisCause              = _rhs.DiagnosisCause;
            DiagnosisDescription        = _rhs.DiagnosisDescription;
            Type                        = _rhs.Type;
        }

        #endregion

        #region Medical properties

        /// <summary>
        /// Maps the base identity onto ScorPjId; [Ignore] avoids a duplicate column.
        /// </summary>
        [Ignore]
        public override Guid Id
        {
            get
            {
                return ScorPjId;
            }
            set
            {
                ScorPjId = value;
            }
        }

        public Guid ScorPjId { get; set; }

        /// <summary>
        /// Exposes ScorPjTs to the base as its generic timestamp bytes.
        /// </summary>
        [Ignore]
        public override byte[] TimeStampDatas
        {
            get
            {
                return ScorPjTs;
            }
            set
            {
                ScorPjTs = value;
            }
        }

        public byte[] ScorPjTs { get; set; }

        /// <summary>
        /// Exposes ScorPjUs to the base as its user stamp.
        /// </summary>
        [Ignore]
        public override Guid UserStamp
        {
            get
            {
                return ScorPjUs;
            }
            set
            {
                ScorPjUs = value;
            }
        }

        public Guid ScorPjUs { get; set; }

        /// <summary>
        /// Exposes ScorPjDt to the base as its change date.
        /// </summary>
        [Ignore]
        public override DateTime TimeStamp
        {
            get
            {
                return ScorPjDt;
            }
            set
            {
                ScorPjDt = value;
            }
        }

        public DateTime ScorPjDt { get; set; }

        /// <summary>
        /// Key of the related LotScor; its navigation entry can also set it.
        /// </summary>
        public Guid LotScorId { get; set; }

        /// <summary>
        /// Key of the related Ged; its navigation entry can also set it.
        /// </summary>
        public Guid GedId { get; set; }

        /// <summary>
        /// Key of the related FseDre; its navigation entry can also set it.
        /// </summary>
        public Guid FseDreId { get; set; }

        /// <summary>
        /// ConvertEmptyStringToNull = false tells DataAnnotations-aware binding to keep "" as ""
        /// instead of turning it into null. The same attribute appears on each string property
        /// below.
        /// </summary>
        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string DossierId { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string IdentifiantScor { get; set; }

        public int IdentifiantScorUID { get; set; }

        public eSendState SendState { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string DiagnosisState { get; set; }

        public eDocumentDiagnosisCause DiagnosisCause { get; set; }

        [DisplayFormat( ConvertEmptyStringToNull = false )]
        public string DiagnosisDescription { get; set; }

        public eScorPjType Type { get; set; }

        #endregion

        #region specific methods

        [Ignore]
        public override eMedicalType MedicalType
        {
            get { return eMedicalType.ScorPj; }
        }

        [Ignore]
        public override bool ContainsHealthData
        {
            get { return false; }
        }
        #endregion

        #region specific navigation properties

        /// <summary>
        /// Not stored. Filled through NavigationProperties, or copied by InitWith when navigation
        /// properties are included. The same holds for Ged and LotScor.
        /// </summary>
        [Ignore]
        public FseDre FseDre { get; set; }

        [Ignore]
        public Ged Ged { get; set; }

        [Ignore]
        public LotScor LotScor { get; set; }

        #endregion

        #region initialization methods

        /// <summary>
        /// Copies values from _rhs into this instance and returns whether anything counted as a
        /// change. The base runs first and its result is kept. Audit columns are synced only under
        /// _includeMedicalProperties. Every other column is compared and copied on each call.
        /// </summary>
        protected override bool InitWith(ScorPj _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            var modified = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);

            if (_includeMedicalProperties)
            {
                if (ScorPjId != _rhs.ScorPjId)
                {
                    ScorPjId = _rhs.ScorPjId;
                    modified = true;
                }
                // True when exactly one array is null. The else-if then catches two non-null
                // arrays with different bytes.
                if( !((ScorPjTs == null && _rhs.ScorPjTs == null) || (ScorPjTs != null && _rhs.ScorPjTs != null)) )
                {
                    ScorPjTs = _rhs.ScorPjTs;
                    // The timestamp is always taken, but it counts as a modification only if
                    // _includeTimeStampChanges is set.
                    modified |= _includeTimeStampChanges;
                }
                else if( _rhs.ScorPjTs != null && ScorPjTs != null && !ScorPjTs.SequenceEqual(_rhs.ScorPjTs) )
                {
                    ScorPjTs = _rhs.ScorPjTs;
                    modified |= _includeTimeStampChanges;
                }
                // A source with Guid.Empty as user stamp leaves the current stamp in place.
                if( ScorPjUs != _rhs.ScorPjUs && _rhs.ScorPjUs != Guid.Empty )
                {
                    ScorPjUs = _rhs.ScorPjUs;
                    modified = true;
                }
                // Drops whole milliseconds before comparing. For example, 08:15:30.100 and
                // 08:15:30.999 compare equal and the date is not copied.
                if( (ScorPjDt.AddMilliseconds(-ScorPjDt.Millisecond) != _rhs.ScorPjDt.AddMilliseconds(-_rhs.ScorPjDt.Millisecond)) )
                {
                    ScorPjDt = _rhs.ScorPjDt;
                    modified = true;
                }
            }
            if( LotScorId != _rhs.LotScorId ) 
            { 
                LotScorId = _rhs.LotScorId; 
                modified = true; 
            }
            if( GedId != _rhs.GedId ) 
            { 
                GedId = _rhs.GedId; 
                modified = true; 
            }
            if( FseDreId != _rhs.FseDreId ) 
            { 
                FseDreId = _rhs.FseDreId; 
                modified = true; 
            }
            // C# string != compares contents with ordinal rules, so a change in letter case counts
            // as a change and null differs from "".
            if ( DossierId != _rhs.DossierId ) 
            { 
                DossierId = _rhs.DossierId; 
                modified = true; 
            }
            if( IdentifiantScor != _rhs.IdentifiantScor ) 
            { 
                IdentifiantScor = _rhs.IdentifiantScor; 
                modified = true; 
            }
            if( IdentifiantScorUID != _rhs.IdentifiantScorUID ) 
            { 
                IdentifiantScorUID = _rhs.IdentifiantScorUID; 
                modified = true; 
            }
            if( SendState != _rhs.SendState ) 
            { 
                SendState = _rhs.SendState; 
                modified = true; 
            }
            if( DiagnosisState != _rhs.DiagnosisState ) 
            { 
                DiagnosisState = _rhs.DiagnosisState; 
                modified = true; 
            }
            if( DiagnosisCause != _rhs.DiagnosisCause ) 
            { 
                DiagnosisCause = _rhs.DiagnosisCause; 
                modified = true; 
            }
            if( DiagnosisDescription != _rhs.DiagnosisDescription ) 
            { 
                DiagnosisDescription = _rhs.DiagnosisDescription; 
                modified = true; 
            }
            if( Type != _rhs.Type ) 
            { 
                Type = _rhs.Type; 
                modified = true; 
            }
            // Always reports a modification when navigation properties are requested, even if all
            // three references are unchanged. All three are assigned together.
            if( _includeNavigationProperties )
            {
                modified = true;
                FseDre              = _rhs.FseDre;
                Ged                 = _rhs.Ged;
                LotScor             = _rhs.LotScor;
            }

            return modified;
        }

        /// <summary>
        /// After the base merge, each column follows one rule. If the edited value differs from the
        /// historical one and the updated value still equals the historical one, the edited value
        /// is kept. Otherwise the updated value is taken, so the updated side wins when both
        /// changed.
        /// </summary>
        protected override void Merge( ScorPj _historycalEntity, ScorPj _updatedEntity, ScorPj _editedEntity )
        {
            base.Merge( _historycalEntity, _updatedEntity, _editedEntity );
            
            if( _historycalEntity.LotScorId != _editedEntity.LotScorId )
            {
                if( _historycalEntity.LotScorId == _updatedEntity.LotScorId )
                    LotScorId = _editedEntity.LotScorId;
                else
                    LotScorId = _updatedEntity.LotScorId;
            }
            else
                LotScorId = _updatedEntity.LotScorId;
            if( _historycalEntity.GedId != _editedEntity.GedId )
            {
                if( _historycalEntity.GedId == _updatedEntity.GedId )
                    GedId = _editedEntity.GedId;
                else
                    GedId = _updatedEntity.GedId;
            }
            else
                GedId = _updatedEntity.GedId;
            if( _historycalEntity.FseDreId != _editedEntity.FseDreId )
            {
                if( _historycalEntity.FseDreId == _updatedEntity.FseDreId )
                    FseDreId = _editedEntity.FseDreId;
                else
                    FseDreId = _updatedEntity.FseDreId;
            }
            else
                FseDreId = _updatedEntity.FseDreId;
            // Example: historical DossierId "", updated "", edited "X" gives "X". With updated "Y"
            // instead, the result is "Y" even though the edit also changed it.
            if( _historycalEntity.DossierId != _editedEntity.DossierId )
            {
                if( _historycalEntity.DossierId == _updatedEntity.DossierId )
                    DossierId = _editedEntity.DossierId;
                else
                    DossierId = _updatedEntity.DossierId;
            }
            else
                DossierId = _updatedEntity.DossierId;
            if( _historycalEntity.IdentifiantScor != _editedEntity.IdentifiantScor )
            {
                if( _historycalEntity.IdentifiantScor == _updatedEntity.IdentifiantScor )
                    IdentifiantScor = _editedEntity.IdentifiantScor;
                else
                    IdentifiantScor = _updatedEntity.IdentifiantScor;
            }
            else
                IdentifiantScor = _updatedEntity.IdentifiantScor;
            if( _historycalEntity.IdentifiantScorUID != _editedEntity.IdentifiantScorUID )
            {
                if( _historycalEntity.IdentifiantScorUID == _updatedEntity.IdentifiantScorUID )
                    IdentifiantScorUID = _editedEntity.IdentifiantScorUID;
                else
                    IdentifiantScorUID = _updatedEntity.IdentifiantScorUID;
            }
            else
                IdentifiantScorUID = _updatedEntity.IdentifiantScorUID;
            // Enum fields use the same rule, compared by underlying value.
            if( _historycalEntity.SendState != _editedEntity.SendState )
            {
                if( _historycalEntity.SendState == _updatedEntity.SendState )
                    SendState = _editedEntity.SendState;
                else
                    SendState = _updatedEntity.SendState;
            }
            else
                SendState = _updatedEntity.SendState;
            if( _historycalEntity.DiagnosisState != _editedEntity.DiagnosisState )
            {
                if( _historycalEntity.DiagnosisState == _updatedEntity.DiagnosisState )
                    DiagnosisState = _editedEntity.DiagnosisState;
                else
                    DiagnosisState = _updatedEntity.DiagnosisState;
            }
            else
                DiagnosisState = _updatedEntity.DiagnosisState;
            if( _historycalEntity.DiagnosisCause != _editedEntity.DiagnosisCause )
            {
                if( _historycalEntity.DiagnosisCause == _updatedEntity.DiagnosisCause )
                    DiagnosisCause = _editedEntity.DiagnosisCause;
                else
                    DiagnosisCause = _updatedEntity.DiagnosisCause;
            }
            else
                DiagnosisCause = _updatedEntity.DiagnosisCause;
            if( _historycalEntity.DiagnosisDescription != _editedEntity.DiagnosisDescription )
            {
                if( _historycalEntity.DiagnosisDescription == _updatedEntity.DiagnosisDescription )
                    DiagnosisDescription = _editedEntity.DiagnosisDescription;
                else
                    DiagnosisDescription = _updatedEntity.DiagnosisDescription;
            }
            else
                DiagnosisDescription = _updatedEntity.DiagnosisDescription;
            if( _historycalEntity.Type != _editedEntity.Type )
            {
                if( _historycalEntity.Type == _updatedEntity.Type )
                    Type = _editedEntity.Type;
                else
                    Type = _updatedEntity.Type;
            }
            else
                Type = _updatedEntity.Type;
        }

        /// <summary>
        /// Returns false at the first differing field, after the base check. Audit columns are
        /// compared only under _includeMedicalProperties. The key, string and enum columns are
        /// always compared.
        /// </summary>
        public override bool IsSame(ScorPj _rhs, bool _includeMedicalProperties)
        {
            if( !base.IsSame( _rhs, _includeMedicalProperties ) ) return false;
            if( _includeMedicalProperties )
            {
                if( ScorPjId != _rhs.ScorPjId ) return false;
                if( !((ScorPjTs == null && _rhs.ScorPjTs == null) || (ScorPjTs != null && _rhs.ScorPjTs != null)) ) return false;
                if( _rhs.ScorPjTs != null && ScorPjTs != null && !ScorPjTs.SequenceEqual(_rhs.ScorPjTs) ) return false;
                // Unlike InitWith, an empty user stamp still counts as a difference.
                if( ScorPjUs != _rhs.ScorPjUs ) return false;
                // Dates compare with whole milliseconds dropped, matching InitWith.
                if( (ScorPjDt.AddMilliseconds(-ScorPjDt.Millisecond) != _rhs.ScorPjDt.AddMilliseconds(-_rhs.ScorPjDt.Millisecond)) ) return false;
            }
            if( LotScorId != _rhs.LotScorId ) return false;
            if( GedId != _rhs.GedId ) return false;
            if( FseDreId != _rhs.FseDreId ) return false;
            if( DossierId != _rhs.DossierId ) return false;
            if( IdentifiantScor != _rhs.IdentifiantScor ) return false;
            if( IdentifiantScorUID != _rhs.IdentifiantScorUID ) return false;
            if( SendState != _rhs.SendState ) return false;
            if( DiagnosisState != _rhs.DiagnosisState ) return false;
            if( DiagnosisCause != _rhs.DiagnosisCause ) return false;
            if( DiagnosisDescription != _rhs.DiagnosisDescription ) return false;
            if( Type != _rhs.Type ) return false;
            return true;
        }

        #endregion

        #region INavigationProperties methods

        /// <summary>
        /// ScorPj has no child collections, so an empty array is returned.
        /// </summary>
        protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections
        {
            get
            {
                return new IEnumerable<IStructuredEntity>[0];
            }
        }

        protected override IEnumerable<NavigationProperty> NavigationProperties
        {
            get
            {
                // Built anew on each read, with one entry per related object. Each entry pairs a
                // casting setter, a getter, and a setter for the matching key column.
                return new NavigationProperty[]
                {
                    new NavigationProperty( (e) => FseDre = (FseDre)e, () => FseDre, (id) => FseDreId = id ),
                    new NavigationProperty( (e) => Ged = (Ged)e, () => Ged, (id) => GedId = id ),
                    new NavigationProperty( (e) => LotScor = (LotScor)e, () => LotScor, (id) => LotScorId = id ),
                };
            }
        }

        #endregion
    }
}
