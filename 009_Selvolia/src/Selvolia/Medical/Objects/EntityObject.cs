/*
 * Routes the IEntityObject calls InitWith and Merge to protected abstract methods through explicit
 * interface implementations. Callers that hold only the interface therefore reach the subclass
 * logic, while neither method appears on the class's public surface. Concrete subclasses must
 * implement both methods, and the class also inherits SpecificSerialisation.
 */
using Selvolia.Data.Entity;
using Selvolia.Serialization;

namespace Selvolia.Medical.Objects
{
    public abstract class EntityObject : SpecificSerialisation, IEntityObject
    {
        bool IEntityObject.InitWith(IEntityObject _entity, bool _includeNavigation, bool _includeMedicalProperties,
            bool _includeTimeStampChanges)
        {
            return InitWith(_entity, _includeNavigation, _includeMedicalProperties, _includeTimeStampChanges);
        }

        void IEntityObject.Merge(IEntityObject _historycalEntity, IEntityObject _updatedEntity, IEntityObject _editedEntity)
        {
            Merge(_historycalEntity, _updatedEntity, _editedEntity);
        }

        protected abstract bool InitWith(IEntityObject _entity, bool _includeNavigation, bool _includeMedicalProperties,
            bool _includeTimeStampChanges);

        protected abstract void Merge(IEntityObject _historycalEntity, IEntityObject _updatedEntity, IEntityObject _editedEntity);
    }
}
