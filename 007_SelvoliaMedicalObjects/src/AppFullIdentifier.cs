/*
 * Pairs an entity Guid with a cabinet Guid as one identifier. Equality, hashing and the ==
 * operator use both parts, while ordering sorts by cabinet first and then by entity.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Selvolia.Medical.Objects
{
    public class AppFullIdentifier : IEquatable<AppFullIdentifier>, IComparable<AppFullIdentifier>
    {
        public Guid EntityId { get; set; }
        public Guid CabinetId { get; set; }
        #region Ctors

        public AppFullIdentifier()
        {

        }

        public AppFullIdentifier(Guid _entityId, Guid _cabinetId)
        {
            EntityId = _entityId;
            CabinetId = _cabinetId;
        }

        #endregion


        #region IEquatable<> impl.

        /// <summary>
        /// XOR of both hashes keeps equal identifiers hashing equal. Swapping the two Guid values
        /// yields the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            return EntityId.GetHashCode()
                ^ CabinetId.GetHashCode();
        }

        public static bool operator ==(AppFullIdentifier _id1, AppFullIdentifier _id2)
        {
            // The reference check comes first, so two nulls compare equal and a single null
            // returns false without being dereferenced.
            if (ReferenceEquals(_id1, _id2))
                return true;
            else if (ReferenceEquals(_id1, null))
                return false;
            else if (ReferenceEquals(_id2, null))
                return false;
            else
                return _id1.EntityId == _id2.EntityId
                    && _id1.CabinetId == _id2.CabinetId;
        }

        public static bool operator !=(AppFullIdentifier _id1, AppFullIdentifier _id2)
        {
            return !(_id1 == _id2);
        }

        public override string ToString()
        {
            // Joins the two Guids in their default hyphenated format with an underscore, entity
            // first.
            return EntityId.ToString() + "_" + CabinetId.ToString();
        }

        public override bool Equals(object obj)
        {
            // A non-AppFullIdentifier argument becomes null through the cast, so the typed
            // overload returns false.
            return Equals(obj as AppFullIdentifier);
        }

        public bool Equals(AppFullIdentifier other)
        {
            if (ReferenceEquals(other, null))
                return false;
            else
                return EntityId == other.EntityId
                    && CabinetId == other.CabinetId;
        }

        /// <summary>
        /// Any instance sorts after null. Identifiers in the same cabinet group together and are
        /// then ordered by entity.
        /// </summary>
        public int CompareTo(AppFullIdentifier other)
        {
            if (ReferenceEquals(other, null))
                return 1;
            else
            {
                int c = this.CabinetId.CompareTo(other.CabinetId);
                if (c == 0)
                    c = this.EntityId.CompareTo(other.EntityId);

                return c;
            }
        }
        #endregion

        /// <summary>
        /// Succeeds only when both values are present. For example, an entity with a null cabinet
        /// returns false and outputs null.
        /// </summary>
        public static bool TryParse(Guid? _entityId, Guid? _cabinetId, out AppFullIdentifier _converted)
        {
            if (_entityId.HasValue && _cabinetId.HasValue)
            {
                _converted = new AppFullIdentifier(_entityId.Value, _cabinetId.Value);
                return true;
            }
            else
            {
                _converted = null;
                return false;
            }
        }

        /// <summary>
        /// Only both parts at Guid.Empty, as the parameterless constructor leaves them, count as
        /// empty.
        /// </summary>
        public bool IsEmpty()
        {
            return EntityId == Guid.Empty && CabinetId == Guid.Empty;
        }
    }
}
