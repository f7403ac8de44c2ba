namespace Selvolia.Data.Entity
{
    /// <summary>
    /// An entity that can copy another of its kind and three-way merge versions of itself.
    /// </summary>
    public interface IEntityObject
    {
        bool InitWith(IEntityObject _entity, bool _includeNavigation, bool _includeMedicalProperties, bool _includeTimeStampChanges);

        void Merge(IEntityObject _historycalEntity, IEntityObject _updatedEntity, IEntityObject _editedEntity);
    }

    /// <summary>
    /// An entity whose kind is told by an enum value.
    /// </summary>
    public interface IEntity<TEnum>
    {
        TEnum EnumType { get; }
    }
}
