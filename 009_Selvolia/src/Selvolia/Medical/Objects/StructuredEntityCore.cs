/*
 * Provides a base for entities identified by a Guid and carrying timestamp data. It exposes
 * navigation collections and properties to IStructuredEntity consumers through explicit
 * implementations backed by abstract members. InitWith and Merge first run the base versions, then
 * reject null arguments and any Id mismatch, so copying and three-way merging only happen between
 * versions of the same entity. InitWith offers a subclass hook, InitWithPartial, whose result is
 * folded into the modified flag. Null string property initialisation goes through an overridable
 * method that defaults to an extension helper.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Selvolia.Data.Entity;

namespace Selvolia.Medical.Objects
{
    public abstract class StructuredEntityCore<T> : EntityObject<T>, IStructuredEntity, IItemId<Guid> where T : StructuredEntityCore<T>
    {
        public abstract Guid Id { get; set; }
        public abstract byte[] TimeStampDatas { get; set; }
        public abstract DateTime TimeStamp { get; set; }
        public abstract Guid UserStamp { get; set; }

        IEnumerable<IEnumerable<IStructuredEntity>> IStructuredEntity.NavigationCollections { get { return NavigationCollections; } }
        IEnumerable<NavigationProperty> IStructuredEntity.NavigationProperties { get { return NavigationProperties; } }

        protected override bool InitWith(T _entity, bool _includeNavigation, bool _includeMedicalProperties,
            bool _includeTimeStampChanges)
        {
            bool isModified = base.InitWith(_entity, _includeNavigation, _includeMedicalProperties, _includeTimeStampChanges);
            _entity.ThrowIfNull("_entity");
            // Example: with this.Id = A and _entity.Id = B, an InvalidOperationException is thrown
            // naming the entity type and both Ids, and with equal Ids the copy proceeds.
            if (_entity.Id != Id)
                throw new InvalidOperationException(string.Format("Les entités n'ont pas le même Id ({0} => this.{1} != _entity.{2}", _entity.GetType().Name, Id, _entity.Id));

            // isModified stays true if either the base or InitWithPartial reported a change; a
            // false from the partial step never clears it.
            if (InitWithPartial(_entity))
                isModified = true;
            return isModified;
        }

        protected abstract IEnumerable<IEnumerable<IStructuredEntity>> NavigationCollections { get; }
        protected abstract IEnumerable<NavigationProperty> NavigationProperties { get; }

        protected virtual bool InitWithPartial(T _entity)
        {
            return false;
        }

        protected override void Merge(T _historycalEntity, T _updatedEntity, T _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            _historycalEntity.ThrowIfNull("_historycalEntity");
            _updatedEntity.ThrowIfNull("_updatedEntity");
            _editedEntity.ThrowIfNull("_editedEntity");

            if (_historycalEntity.Id != _updatedEntity.Id || _historycalEntity.Id != _editedEntity.Id)
                throw new InvalidOperationException(string.Format("Les entités n'ont pas le même Id ({0}, {1}, {2})", _historycalEntity.Id, _updatedEntity.Id, _editedEntity.Id));
        }

        public override bool IsSame(T _entity, bool _includeMedicalProperties)
        {
            _entity.ThrowIfNull("_entity");
            return base.IsSame(_entity, _includeMedicalProperties);
        }

        void IStructuredEntity.InitNullStringProperty(PropertyInfo _pi)
        {
            InitNullStringProperty(_pi);
        }

        protected virtual void InitNullStringProperty(PropertyInfo pi)
        {
            this.DefaultInitNullStringProperty(pi);
        }
    }
}
