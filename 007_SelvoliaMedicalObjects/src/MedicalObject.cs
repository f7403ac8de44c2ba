/*
 * Abstract base for medical entities that adds a medical type and a health-data flag to the
 * structured entity. It checks that the entities passed to InitWith, Merge and IsSame carry the
 * same medical type as this one. It also registers serialised members from lambda expressions.
 */
using System;
using System.ComponentModel.DataAnnotations;

using SQLite;
using System.Linq.Expressions;

namespace Selvolia.Medical.Objects
{
    public abstract class MedicalObject<T> : StructuredEntity<T>, IMedicalObject
        where T : MedicalObject<T>
    {

        #region Properties
        
        public abstract eMedicalType MedicalType { get; }

        public abstract bool ContainsHealthData { get; }

        #endregion

        #region Serialisation

        /// <summary>
        /// Accepts only a direct member access such as x =&gt; x.Goal; a body like x =&gt;
        /// x.Goal.Trim() throws NotSupportedException. The registered getter reads the member from
        /// this instance each time it runs, not once at registration.
        /// </summary>
        public void AddSerialisation<TProperty>(Expression<Func<T, TProperty>> _property)
        {
            if (_property.Body.NodeType == ExpressionType.MemberAccess && _property.Body is MemberExpression)
            {
                MemberExpression me = _property.Body as MemberExpression;
                Func<Object> getValueFct = () => { return me.Member.GetValue(this); };
                base.AddSerialisation(me.Member.Name, getValueFct);
            }
            else
                throw new NotSupportedException("L'expression lambda n'est pas valide");
        }

        #endregion

        #region Methods

        #region IStructuredEntity

        /// <summary>
        /// The base copy runs first, so on a type mismatch the exception comes after fields may
        /// already have been overwritten.
        /// </summary>
        protected override bool InitWith(T _entity, bool _includeNavigation, bool _includeMedicalProperties, bool _includeTimeStampChanges)
        {
            bool updated = base.InitWith(_entity, _includeNavigation, _includeMedicalProperties, _includeTimeStampChanges);
            CheckMedicalType(_entity);
            return updated;
        }

        /// <summary>
        /// All three versions must share this object's medical type; this is checked after the base
        /// merge.
        /// </summary>
        protected override void Merge(T _historycalEntity, T _updatedEntity, T _editedEntity)
        {
            base.Merge(_historycalEntity, _updatedEntity, _editedEntity);
            if(this.MedicalType != _historycalEntity.MedicalType || this.MedicalType != _updatedEntity.MedicalType || this.MedicalType != _editedEntity.MedicalType)
                throw new InvalidOperationException(string.Format("Les entités n'ont pas le même Type ({0}, {1}, {2}, {3})",this.MedicalType,_historycalEntity.MedicalType,_updatedEntity.MedicalType,_editedEntity.MedicalType));
        }

        public override bool IsSame(T _entity,bool _includeMedicalProperties)
        {
            bool isSame = base.IsSame(_entity,_includeMedicalProperties);
            CheckMedicalType(_entity);
            return isSame;
        }

        #endregion

        #region IMedicalObject

        eMedicalType Selvolia.Data.Entity.IEntity<eMedicalType>.EnumType
        {
            get
            {
                return this.MedicalType;
            }
        }

        #endregion


        #region Private

        /// <summary>
        /// Throws InvalidOperationException naming both types when they differ; InitWith and IsSame
        /// call it after their base calls.
        /// </summary>
        private void CheckMedicalType(T _entity)
        {
            if (this.MedicalType != _entity.MedicalType)
                throw new InvalidOperationException(string.Format("Les entités n'ont pas le même Type (this.{0} !=_entity.{1})", this.MedicalType, _entity.MedicalType));
        }

        #endregion

        #endregion

    }
}
