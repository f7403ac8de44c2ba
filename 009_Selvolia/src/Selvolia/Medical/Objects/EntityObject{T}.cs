/*
 * Narrows the untyped InitWith and Merge of EntityObject to the concrete entity type T by casting
 * the arguments and forwarding them to typed virtual overloads, which subclasses override. The
 * defaults do nothing: InitWith reports no change, Merge is empty and IsSame reports the entities
 * as the same.
 */
using Selvolia.Data.Entity;
using Selvolia.Serialization;

namespace Selvolia.Medical.Objects
{
    public abstract class EntityObject<T> : EntityObject, ISpecificSerialisation<T> where T : EntityObject<T>
    {
        protected sealed override bool InitWith(IEntityObject _entity, bool _includeNavigation, bool _includeMedicalProperties,
            bool _includeTimeStampChanges)
        {
            // The direct cast throws InvalidCastException when an entity of another type is
            // passed, while a null argument passes through as null.
            return InitWith((T)_entity, _includeNavigation, _includeMedicalProperties, _includeTimeStampChanges);
        }

        protected virtual bool InitWith(T _entity, bool _includeNavigation, bool _includeMedicalProperties,
            bool _includeTimeStampChanges)
        {
            return false;
        }

        protected override void Merge(IEntityObject _historycalEntity, IEntityObject _updatedEntity, IEntityObject _editedEntity)
        {
            Merge((T)_historycalEntity, (T)_updatedEntity, (T)_editedEntity);
        }

        protected virtual void Merge(T _historycalEntity, T _updatedEntity, T _editedEntity)
        {
        }

        public virtual bool IsSame(T _entity, bool _includeMedicalProperties)
        {
            return true;
        }
    }
}
