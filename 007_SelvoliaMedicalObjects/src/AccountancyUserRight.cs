/*
 * Stores a SQLite-mapped record that ties an accountancy to an authorized user, and gives it
 * copying, change-tracking update, three-way merge and equality logic. InitWith copies values from
 * another instance and reports whether anything changed, with flags deciding whether the key,
 * stamp and date columns and the Accountancy reference take part. Merge settles the two foreign
 * keys by comparing a historical snapshot with an updated and an edited version. IsSame repeats
 * InitWith's comparisons but stops at the first difference. The overrides of Id, TimeStamp,
 * TimeStampDatas and UserStamp map the base-class members onto this record's own columns.
 */
using System.Linq;
using SQLite;
using Selvolia.Data.Entity;
namespace Selvolia.Medical.Objects {
    [SQLite.TableAttribute("AccountancyUserRight")]
    public class AccountancyUserRight : EvbeTecMobileObject<AccountancyUserRight> {
        public AccountancyUserRight () : 
                base() {
        }
        /// <summary>
        /// Copy constructor that takes over every stored column from _rhs, but not the Accountancy
        /// reference.
        /// </summary>
        public AccountancyUserRight (AccountancyUserRight _rhs) : 
                this() {
            this.AccountancyUserRightId = _rhs.AccountancyUserRightId;
            // The test is true when exactly one array is null, or when both exist and hold
            // different bytes. When both are null or equal the assignment is skipped; otherwise
            // the reference to _rhs's array is shared, not cloned.
            if ((((AccountancyUserRightTs != null) 
                        || (_rhs.AccountancyUserRightTs != null)) 
                        && (((AccountancyUserRightTs == null) 
                        || (_rhs.AccountancyUserRightTs == null)) 
                        || AccountancyUserRightTs.SequenceEqual<byte>(_rhs.AccountancyUserRightTs) == false))) {
                this.AccountancyUserRightTs = _rhs.AccountancyUserRightTs;
            }
            this.AccountancyUserRightUs = _rhs.AccountancyUserRightUs;
            this.AccountancyUserRightDt = _rhs.AccountancyUserRightDt;
            this.AccountancyId = _rhs.AccountancyId;
            this.AuthorizedUserId = _rhs.AuthorizedUserId;
        }
        /// <summary>
        /// Returns true when at least one field was overwritten. With _includeMedicalProperties
        /// false, only the two foreign keys are compared and copied.
        /// </summary>
        protected override bool InitWith(AccountancyUserRight _rhs, bool _includeNavigationProperties, bool _includeMedicalProperties, bool _includeTimeStampChanges) {
            bool hasChanged = base.InitWith(_rhs, _includeNavigationProperties, _includeMedicalProperties, _includeTimeStampChanges);
            if ((_includeMedicalProperties == true)) {
                if ((this.AccountancyUserRightId.Equals(_rhs.AccountancyUserRightId) == false)) {
                    this.AccountancyUserRightId = _rhs.AccountancyUserRightId;
                    hasChanged = true;
                }
                if ((((AccountancyUserRightTs != null) 
                            || (_rhs.AccountancyUserRightTs != null)) 
                            && (((AccountancyUserRightTs == null) 
                            || (_rhs.AccountancyUserRightTs == null)) 
                            || AccountancyUserRightTs.SequenceEqual<byte>(_rhs.AccountancyUserRightTs) == false))) {
                    this.AccountancyUserRightTs = _rhs.AccountancyUserRightTs;
                    // A new timestamp array always replaces the old one, but it counts as a change
                    // only when _includeTimeStampChanges is set.
                    hasChanged = (hasChanged | _includeTimeStampChanges);
                }
                // An empty Guid in the source never overwrites an existing user stamp, so a source
                // without a user stamp leaves the current one in place.
                if (((this.AccountancyUserRightUs.Equals(_rhs.AccountancyUserRightUs) == false) 
                            && (_rhs.AccountancyUserRightUs.Equals(System.Guid.Empty) == false))) {
                    this.AccountancyUserRightUs = _rhs.AccountancyUserRightUs;
                    hasChanged = true;
                }
                // Both dates have their whole milliseconds removed before comparing, so
                // 10:00:00.250 and 10:00:00.900 both compare as 10:00:00.000 and count as
                // unchanged. Only the Millisecond component is removed, so finer tick differences
                // would still compare as unequal.
                if ((this.AccountancyUserRightDt.AddMilliseconds(-this.AccountancyUserRightDt.Millisecond).Equals(_rhs.AccountancyUserRightDt.AddMilliseconds(-_rhs.AccountancyUserRightDt.Millisecond)) == false)) {
                    this.AccountancyUserRightDt = _rhs.AccountancyUserRightDt;
                    hasChanged = true;
                }
            }
            // The foreign keys are compared and copied whatever the flags are.
            if ((this.AccountancyId.Equals(_rhs.AccountancyId) == false)) {
                this.AccountancyId = _rhs.AccountancyId;
                hasChanged = true;
            }
            if ((this.AuthorizedUserId.Equals(_rhs.AuthorizedUserId) == false)) {
                this.AuthorizedUserId = _rhs.AuthorizedUserId;
                hasChanged = true;
            }
            // Asking for navigation properties always reports a change, even when _rhs holds the
            // same Accountancy reference.
            if ((_includeNavigationProperties == true)) {
                hasChanged = true;
                this.Accountancy = _rhs.Accountancy;
            }
            return hasChanged;
        }
        /// <summary>
        /// Three-way merge of the foreign keys against the historical snapshot. For example, with
        /// historical A, edited B and updated A, only the edit moved, so B is kept. With historical
        /// A, edited B and updated C, both moved and the updated C wins. When the edited value
        /// equals the historical one, the updated value is taken.
        /// </summary>
        protected override void Merge(AccountancyUserRight _historycalEntity, AccountancyUserRight _updatedEntity, AccountancyUserRight _editedEntity) {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if ((_historycalEntity.AccountancyId.Equals(_editedEntity.AccountancyId) == false)) {
                if ((_historycalEntity.AccountancyId == _updatedEntity.AccountancyId)) {
                    this.AccountancyId = _editedEntity.AccountancyId;
                }
                else {
                    this.AccountancyId = _updatedEntity.AccountancyId;
                }
            }
            else {
                this.AccountancyId = _updatedEntity.AccountancyId;
            }
            if ((_historycalEntity.AuthorizedUserId.Equals(_editedEntity.AuthorizedUserId) == false)) {
                if ((_historycalEntity.AuthorizedUserId == _updatedEntity.AuthorizedUserId)) {
                    this.AuthorizedUserId = _editedEntity.AuthorizedUserId;
                }
                else {
                    this.AuthorizedUserId = _updatedEntity.AuthorizedUserId;
                }
            }
            else {
                this.AuthorizedUserId = _updatedEntity.AuthorizedUserId;
            }
        }
        /// <summary>
        /// Unlike InitWith, an empty user stamp on _rhs counts as a difference here, and any
        /// timestamp-byte mismatch fails the check when medical properties are included.
        /// </summary>
        public override bool IsSame(AccountancyUserRight _rhs, bool _includeMedicalProperties) {
            if ((base.IsSame(_rhs, _includeMedicalProperties) == false)) {
                return false;
            }
            if ((_includeMedicalProperties == true)) {
                if ((this.AccountancyUserRightId.Equals(_rhs.AccountancyUserRightId) == false)) {
                    return false;
                }
                if ((((AccountancyUserRightTs != null) 
                            || (_rhs.AccountancyUserRightTs != null)) 
                            && (((AccountancyUserRightTs == null) 
                            || (_rhs.AccountancyUserRightTs == null)) 
                            || AccountancyUserRightTs.SequenceEqual<byte>(_rhs.AccountancyUserRightTs) == false))) {
                    return false;
                }
                if ((this.AccountancyUserRightUs.Equals(_rhs.AccountancyUserRightUs) == false)) {
                    return false;
                }
                if ((this.AccountancyUserRightDt.AddMilliseconds(-this.AccountancyUserRightDt.Millisecond).Equals(_rhs.AccountancyUserRightDt.AddMilliseconds(-_rhs.AccountancyUserRightDt.Millisecond)) == false)) {
                    return false;
                }
            }
            if ((this.AccountancyId.Equals(_rhs.AccountancyId) == false)) {
                return false;
            }
            if ((this.AuthorizedUserId.Equals(_rhs.AuthorizedUserId) == false)) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Primary key; the Id override reads and writes this column.
        /// </summary>
        public System.Guid AccountancyUserRightId {
            get;
            set;
        }
        /// <summary>
        /// Raw timestamp bytes, compared by content (SequenceEqual) rather than by reference
        /// wherever this class compares them.
        /// </summary>
        public byte[] AccountancyUserRightTs {
            get;
            set;
        }
        /// <summary>
        /// User stamp; InitWith treats Guid.Empty in a source as "no value".
        /// </summary>
        public System.Guid AccountancyUserRightUs {
            get;
            set;
        }
        public System.DateTime AccountancyUserRightDt {
            get;
            set;
        }
        /// <summary>
        /// Foreign key to the accountancy; the navigation property's id delegate writes here.
        /// </summary>
        public System.Guid AccountancyId {
            get;
            set;
        }
        public System.Guid AuthorizedUserId {
            get;
            set;
        }
        /// <summary>
        /// Excluded from the SQLite table, so this reference is filled only by InitWith with the
        /// navigation flag or through the navigation delegates.
        /// </summary>
        [IgnoreAttribute()]
        public Accountancy Accountancy {
            get;
            set;
        }
        /// <summary>
        /// Returns an empty set because this record has no child collections.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<IStructuredEntity>> NavigationCollections {
            get {
                return new System.Collections.Generic.IEnumerable<IStructuredEntity>[] {
                        };
            }
        }
        /// <summary>
        /// Exposes one navigation entry for Accountancy, built from three delegates: one stores a
        /// resolved entity, one returns the current reference, and one writes its Guid into
        /// AccountancyId.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<NavigationProperty> NavigationProperties {
            get {
                return new NavigationProperty[] {
                            new NavigationProperty(
                                delegate(IStructuredEntity e) {
                                    this.Accountancy = ((Accountancy)(e));
                                }, 
                                delegate() {
                                    return this.Accountancy;
                                }, 
                                delegate(System.Guid id) {
                                    this.AccountancyId = id;
                                })};
            }
        }
        /// <summary>
        /// Ignored by SQLite so the key is stored only once, under AccountancyUserRightId.
        /// </summary>
        [IgnoreAttribute()]
        public override System.Guid Id {
            get {
                return this.AccountancyUserRightId;
            }
            set {
                this.AccountancyUserRightId = value;
            }
        }
        /// <summary>
        /// Aliases AccountancyUserRightDt, which the comparisons above match only to the whole
        /// second.
        /// </summary>
        [IgnoreAttribute()]
        public override System.DateTime TimeStamp {
            get {
                return this.AccountancyUserRightDt;
            }
            set {
                this.AccountancyUserRightDt = value;
            }
        }
        [IgnoreAttribute()]
        public override byte[] TimeStampDatas {
            get {
                return this.AccountancyUserRightTs;
            }
            set {
                this.AccountancyUserRightTs = value;
            }
        }
        [IgnoreAttribute()]
        public override System.Guid UserStamp {
            get {
                return this.AccountancyUserRightUs;
            }
            set {
                this.AccountancyUserRightUs = value;
            }
        }
        /// <summary>
        /// Marks the record as holding no health data.
        /// </summary>
        [IgnoreAttribute()]
        public override bool ContainsHealthData {
            get {
                return false;
            }
        }
        [IgnoreAttribute()]
        public override eMedicalType MedicalType {
            get {
                return Medical.Objects.eMedicalType.AccountancyUserRight;
            }
        }
    }
}
