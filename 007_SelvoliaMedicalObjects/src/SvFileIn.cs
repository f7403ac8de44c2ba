// SelvoliaDriveo générée automatiquement en écoutant EvbeTecDao
// Date de génération : 26/12/2014 14:25:31
// (*AIRBEGIN BEHAVIOR*)
using System.ComponentModel.DataAnnotations ;
using System.Linq;
using Selvolia.Data.Entity;
using System.Collections.Generic;
using SQLite;
// (*AIREND BEHAVIOR*)

namespace Selvolia.Medical.Objects {
  // (*AIRBEGIN ATTRIBUTES*)
  [Table( "SvFileIn" )]
  // (*AIREND ATTRIBUTES*)
  public class SvFileIn : EvbeTecMobileObject<SvFileIn>
  {
    #region GESTION DES IDENTIFIANTS

    /// <summary>
    /// The Ignore attribute keeps SQLite from mapping Id as its own column; the value is stored
    /// only through SvFileInId.
    /// </summary>
    [Ignore]
    // (*AIRBEGIN INTERFACE_STRUCTURED_ENTITY_ID_GET_SET*)
    // Header
    public override System.Guid Id {
      // Reading or writing Id goes straight to SvFileInId, so the base class's identifier and the
      // stored key are always the same value.
      get { return SvFileInId; }
      set { SvFileInId = value; }
    }
    // (*AIREND INTERFACE_STRUCTURED_ENTITY_ID_GET_SET*)

    #endregion
    #region GESTION DES DONNEES MEDICALES
    [Ignore]
    // (*AIRBEGIN INTERFACE_STRUCTURED_ENTITY_MEDICALTIMESTAMPDATAS_GET_SET*)
    // Header
    public override byte[] TimeStampDatas  { 
      // TimeStampDatas hands out and takes the SvFileInTs array reference itself, so changing the
      // returned array's bytes changes this object's stamp too.
      get { return SvFileInTs ; }
      set { SvFileInTs = value ; }
    }
    // (*AIREND INTERFACE_STRUCTURED_ENTITY_MEDICALTIMESTAMPDATAS_GET_SET*)
    [Ignore]
    // (*AIRBEGIN INTERFACE_STRUCTURED_ENTITY_MEDICALTIMESTAMP_GET_SET*)
    // Header
    public override System.DateTime TimeStamp  { 
      // TimeStamp is an unstored alias of SvFileInDt, which holds the value.
      get { return SvFileInDt ; }
      set { SvFileInDt = value ; }
    }
    // (*AIREND INTERFACE_STRUCTURED_ENTITY_MEDICALTIMESTAMP_GET_SET*)
    [Ignore]
    // (*AIRBEGIN INTERFACE_STRUCTURED_ENTITY_MEDICALUSERSTAMP_GET_SET*)
    // Header
    public override System.Guid UserStamp  { 
      // UserStamp is an unstored alias of SvFileInUs.
      get { return SvFileInUs ; }
      set { SvFileInUs = value ; }
    }
    // (*AIREND INTERFACE_STRUCTURED_ENTITY_MEDICALUSERSTAMP_GET_SET*)

    [Ignore]
    public override eMedicalType MedicalType {
      // The type tag is fixed and has no setter, so every SvFileIn reports the same eMedicalType.
      get { return eMedicalType.SvFileIn ; }
    }
    #endregion
    #region GESTION DE LA CONFIDENTIALITE
    /// <summary>
    /// This type always reports that it holds no health data, and the flag is not stored.
    /// </summary>
    [Ignore]
    public override bool ContainsHealthData { get { return false ; } }

    #endregion
    /// <summary>
    /// FileName starts as an empty string rather than null. BinaryDatas, ContentDescription and
    /// ContentType stay null until set.
    /// </summary>
    public SvFileIn ()
    {
      // (*AIRBEGIN NEW_AND_INIT*)
    FileName = "";
    // The collections have private setters, so only this constructor and InitWith can replace
    // them. Starting them as empty sets keeps NavigationCollections from listing null entries on a
    // new object.
    SvAnrs = new System.Collections.Generic.HashSet<SvAnr>();
    SvArls = new System.Collections.Generic.HashSet<SvArl>();
    SvMessageServices = new System.Collections.Generic.HashSet<SvMessageService>();
    SvRsps = new System.Collections.Generic.HashSet<SvRsp>();
    SvStandardizedFileIns = new System.Collections.Generic.HashSet<SvStandardizedFileIn>();

      // (*AIREND NEW_AND_INIT*)
    }

    /// <summary>
    /// Chaining to this() first gives the copy fresh empty collections and a null SvMessageIn,
    /// because navigation properties are not copied here.
    /// </summary>
    public SvFileIn ( SvFileIn _rhs )
      : this ()
    {
      SvFileInId = _rhs.SvFileInId ;
      // After this() runs, SvFileInTs is still null, so the branches reduce to copying
      // _rhs.SvFileInTs when it is non-null. The array is shared by reference, not cloned.
      if ( SvFileInTs == null && _rhs.SvFileInTs != null || SvFileInTs != null && _rhs.SvFileInTs == null ) // Détection des valeurs nulles
        SvFileInTs = _rhs.SvFileInTs ;
      else if ( _rhs.SvFileInTs != null && SvFileInTs != null && (SvFileInTs??new byte[0]).SequenceEqual(_rhs.SvFileInTs??new byte[0]) == false )
        SvFileInTs = _rhs.SvFileInTs ;
      SvFileInUs = _rhs.SvFileInUs ;
      SvFileInDt = _rhs.SvFileInDt ;
      SvMessageInId = _rhs.SvMessageInId ;
      FileName = _rhs.FileName ;
      // BinaryDatas is shared by reference with _rhs, so changing its bytes affects both objects.
      BinaryDatas = _rhs.BinaryDatas ;
      ContentDescription = _rhs.ContentDescription ;
      ContentType = _rhs.ContentType ;

    }
    /// <param name="_rhs"></param>
    /// <param name="_includeNavigationProperties">true : inclus les navigationProperty dans la comparaison (déterminant pour le choix de copie d'un ancien objet)</param>
    /// <param name="_includeMedicalProperties">true : inclus les propriétés médicales (pour le choix de sauvegarde d'un objet modifié)</param>
    /// <param name="_includeTimeStampChanges">true : inclus l'effet des changements de valeurs de timestamp (pour par exemple la modification d'un objet supprimé)</param>
    protected override bool InitWith ( SvFileIn _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges )
    {
      // The base result comes first, and each field below can only add to it, never reset it to
      // false.
      bool changed = base.InitWith ( _rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges ) ;
      // The identifier and the three stamps are compared and copied only when
      // _includeMedicalProperties is true.
      if ( _includeMedicalProperties ) {
        if ( SvFileInId != _rhs.SvFileInId ) { SvFileInId = _rhs.SvFileInId ; changed = true ; }
        // A differing timestamp is always copied. It counts as a change only when
        // _includeTimeStampChanges is true. For example, two non-null arrays with different bytes
        // and the flag false give a copied stamp and leave changed as it was.
        if ( SvFileInTs == null && _rhs.SvFileInTs != null || SvFileInTs != null && _rhs.SvFileInTs == null ) { // gestion du changement de valeurs null
          SvFileInTs = _rhs.SvFileInTs ; 
          changed |= _includeTimeStampChanges ;
        } else if ( _rhs.SvFileInTs != null && SvFileInTs != null && (SvFileInTs??new byte[0]).SequenceEqual(_rhs.SvFileInTs??new byte[0]) == false ) {
          SvFileInTs = _rhs.SvFileInTs ;
          changed |= _includeTimeStampChanges ;
        }
        // An empty Guid on _rhs never overwrites the userstamp. For example, this = X and _rhs =
        // Empty keeps X and reports no change.
        if ( SvFileInUs != _rhs.SvFileInUs && _rhs.SvFileInUs != System.Guid.Empty ) { SvFileInUs = _rhs.SvFileInUs ; changed = true ; }
        // The part below one second is removed from both sides before comparing, so two stamps that differ
        // only below one second count as equal. For example, 10:00:05.120 and 10:00:05.980 both
        // reduce to 10:00:05 and do not mark a change.
        if ( SvFileInDt.AddTicks ( -( SvFileInDt.Ticks % System.TimeSpan.TicksPerSecond ) ) != _rhs.SvFileInDt.AddTicks ( -( _rhs.SvFileInDt.Ticks % System.TimeSpan.TicksPerSecond ) ) ) { SvFileInDt = _rhs.SvFileInDt; changed = true ; }
      }

      // The data fields below are compared and copied whatever flags are passed.
      if ( SvMessageInId != _rhs.SvMessageInId ) { SvMessageInId = _rhs.SvMessageInId; changed = true ; }
      if ( FileName != _rhs.FileName ) { FileName = _rhs.FileName; changed = true ; }
      // Arrays are compared by content. Two distinct arrays with equal bytes keep the current
      // reference and report no change.
      if ( BinaryDatas == null && _rhs.BinaryDatas != null || BinaryDatas != null && _rhs.BinaryDatas == null || BinaryDatas != null && _rhs.BinaryDatas != null && false == BinaryDatas.SequenceEqual(_rhs.BinaryDatas) ) { BinaryDatas = _rhs.BinaryDatas; changed = true ; }
      if ( ContentDescription != _rhs.ContentDescription ) { ContentDescription = _rhs.ContentDescription; changed = true ; }
      if ( ContentType != _rhs.ContentType ) { ContentType = _rhs.ContentType; changed = true ; }

      // Asking for navigation properties always reports a change, even if the references are
      // already equal. The collections are then shared with _rhs rather than copied.
      if ( _includeNavigationProperties ) {
        changed = true ;
        SvAnrs = _rhs.SvAnrs;
        SvArls = _rhs.SvArls;
        SvMessageIn = _rhs.SvMessageIn;
        SvMessageServices = _rhs.SvMessageServices;
        SvRsps = _rhs.SvRsps;
        SvStandardizedFileIns = _rhs.SvStandardizedFileIns;
      }

      // The result is true if the base or any field compared here reported a change.
      return changed ;
    }

    #region ============ Gestion des conflits =================
    // (*AIRBEGIN INTERFACE_IS_SAME*)
    // (*AIREND INTERFACE_IS_SAME*)

    // (*AIRBEGIN INTERFACE_DICTIONARY_DIFF*)
    // (*AIREND INTERFACE_DICTIONARY_DIFF*)

    // (*AIRBEGIN INTERFACE_MERGE*)
    protected override void Merge ( SvFileIn _historycalEntity, SvFileIn _updatedEntity, SvFileIn _editedEntity ) {
      // The base merge runs first. Only the five data fields below are merged here. For each one,
      // a local edit (edited differs from historical) is kept only if updated still equals
      // historical; otherwise updated wins. For example, historical "a.pdf", edited "b.pdf" and
      // updated "a.pdf" gives "b.pdf". If updated is "c.pdf" instead, the result is "c.pdf".
      base.Merge ( _historycalEntity, _updatedEntity, _editedEntity ) ;
      //mapping properties
      SvMessageInId = _historycalEntity.SvMessageInId != _editedEntity.SvMessageInId ?
              _historycalEntity.SvMessageInId == _updatedEntity.SvMessageInId ? _editedEntity.SvMessageInId : _updatedEntity.SvMessageInId
             : _updatedEntity.SvMessageInId;
      FileName = _historycalEntity.FileName != _editedEntity.FileName ?
              _historycalEntity.FileName == _updatedEntity.FileName ? _editedEntity.FileName : _updatedEntity.FileName
             : _updatedEntity.FileName;
      // StructuralEqualityComparer compares the arrays element by element and treats two nulls as
      // equal, so unchanged bytes in a new array do not count as an edit.
      BinaryDatas = !System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.BinaryDatas, _editedEntity.BinaryDatas) ?
              System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(_historycalEntity.BinaryDatas, _updatedEntity.BinaryDatas) ? _editedEntity.BinaryDatas : _updatedEntity.BinaryDatas
             : _updatedEntity.BinaryDatas;
      ContentDescription = _historycalEntity.ContentDescription != _editedEntity.ContentDescription ?
              _historycalEntity.ContentDescription == _updatedEntity.ContentDescription ? _editedEntity.ContentDescription : _updatedEntity.ContentDescription
             : _updatedEntity.ContentDescription;
      ContentType = _historycalEntity.ContentType != _editedEntity.ContentType ?
              _historycalEntity.ContentType == _updatedEntity.ContentType ? _editedEntity.ContentType : _updatedEntity.ContentType
             : _updatedEntity.ContentType;
    }
    // (*AIREND INTERFACE_MERGE*)

    // (*AIRBEGIN INTERFACE_GET_LAST_UPDATE*)
    // (*AIREND INTERFACE_GET_LAST_UPDATE*)
    /*
          Override function IsSame permettant de savoir si deux DATAS sont identiques
        */
    public override bool IsSame ( SvFileIn _rhs, bool _includeMedicalProperties )
    {
      // When the base says the objects differ, no field here is checked.
      if ( false == base.IsSame ( _rhs, _includeMedicalProperties ) )
        return false ;
      else {
        if ( _includeMedicalProperties ) {
          // The medical checks run in the same order and under the same flag as in InitWith.
          if ( SvFileInId != _rhs.SvFileInId ) return false ;
          if ( SvFileInTs == null && _rhs.SvFileInTs != null || SvFileInTs != null && _rhs.SvFileInTs == null || _rhs.SvFileInTs != null && SvFileInTs != null && (SvFileInTs??new byte[0]).SequenceEqual(_rhs.SvFileInTs??new byte[0]) == false ) return false;
          // Here an empty userstamp on _rhs still makes the objects differ, whereas InitWith skips
          // it.
          if ( SvFileInUs != _rhs.SvFileInUs ) return false ;
          // The stamps are compared with the part below one second dropped, as in InitWith.
          if ( SvFileInDt.AddTicks ( -( SvFileInDt.Ticks % System.TimeSpan.TicksPerSecond ) ) != _rhs.SvFileInDt.AddTicks ( -( _rhs.SvFileInDt.Ticks % System.TimeSpan.TicksPerSecond ) ) ) return false ;
        }

        // Navigation properties take no part in this comparison.
        if ( SvMessageInId != _rhs.SvMessageInId ) return false;
        if ( FileName != _rhs.FileName ) return false;
        // BinaryDatas matches when both are null or both hold the same bytes.
        if ( BinaryDatas == null && _rhs.BinaryDatas != null || BinaryDatas != null && _rhs.BinaryDatas == null || BinaryDatas != null && _rhs.BinaryDatas != null && false == BinaryDatas.SequenceEqual ( _rhs.BinaryDatas ) ) return false;
        if ( ContentDescription != _rhs.ContentDescription ) return false;
        if ( ContentType != _rhs.ContentType ) return false;

        return true;
      }
    }
    #endregion
    #region ============ CHAMPS =================
    /// <summary>
    /// Identifiant 
    /// </summary>
    public System.Guid SvFileInId { get ; set ; }
    /// <summary>
    /// Timestamp Date héritée de la table  EvbeTecMObjects
    /// </summary>
    public byte[] SvFileInTs { get ; set ; }
    /// <summary>
    /// Userstamp health hérité de la table EvbeTecMObjects
    /// </summary>
    public System.Guid SvFileInUs { get ; set ; }
    /// <summary>
    /// Timestamp Date health hérité de la table EvbeTecMObjects
    /// </summary>
    public System.DateTime SvFileInDt { get ; set ; }
    /// <summary>
    /// This foreign key is also written by the NavigationProperty built in NavigationProperties.
    /// </summary>
    public System.Guid SvMessageInId { get ; set ; }
    /// <summary>
    /// ConvertEmptyStringToNull = false keeps an empty FileName as "" rather than null under
    /// data-annotation binding, which matches the constructor's default.
    /// </summary>
    [DisplayFormat ( ConvertEmptyStringToNull = false )]
    public string FileName { get ; set ; }
    /// <summary>
    /// The file content is a stored column, since it has no Ignore attribute.
    /// </summary>
    public byte[] BinaryDatas { get ; set ; }
    [DisplayFormat ( ConvertEmptyStringToNull = false )]
    public string ContentDescription { get ; set ; }
    [DisplayFormat ( ConvertEmptyStringToNull = false )]
    public string ContentType { get ; set ; }
    #endregion
    #region ============ NAVIGATION PROPERTIES =================
    /// <summary>
    /// The Ignore attributes keep navigation properties out of the SQLite table; only the scalar
    /// fields above are columns.
    /// </summary>
    [Ignore]
    public ICollection<SvAnr> SvAnrs { get; private set ; }
    [Ignore]
    public ICollection<SvArl> SvArls { get; private set ; }
    [Ignore]
    public SvMessageIn SvMessageIn { get; set ; }
    [Ignore]
    public ICollection<SvMessageService> SvMessageServices { get; private set ; }
    [Ignore]
    public ICollection<SvRsp> SvRsps { get; private set ; }
    [Ignore]
    public ICollection<SvStandardizedFileIn> SvStandardizedFileIns { get; private set ; }
    /// <summary>
    /// Each read builds a new array listing the five collections. The single SvMessageIn reference
    /// is not included and is exposed through NavigationProperties.
    /// </summary>
    protected override IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { 
      get { 
        return new IEnumerable<IStructuredEntity>[] {
          SvAnrs,
          SvArls,
          SvMessageServices,
          SvRsps,
          SvStandardizedFileIns
        } ;
      }
    }
    protected override IEnumerable<NavigationProperty> NavigationProperties { 
      get { 
        var l = new List<NavigationProperty> () ;
        // The setter casts e to SvMessageIn, so e must be an SvMessageIn or null, or the cast
        // throws. The third delegate writes the related identifier into SvMessageInId.
        l.Add ( new NavigationProperty ( e => SvMessageIn = (SvMessageIn)e, () => SvMessageIn, id => SvMessageInId = id ) ) ;
        return l ;
      }
    }
    #endregion
  }
  // (*AIREND HEADER*)
}
