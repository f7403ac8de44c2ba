using System;
using System.Collections.Generic;
using System.Linq;

namespace Selvolia.Serialization
{
    /// <summary>
    /// Fournit une base à la sérialisation spécifique.
    /// </summary>
    public abstract class SpecificSerialisation : ISpecificSerialisation
    {
        #region Attributs

        /// <summary>
        /// Keys are property names and must be unique; AddSerialisation throws on a duplicate.
        /// </summary>
        Dictionary<String, Object> serialisations;
        /// <summary>
        /// Makes InitSerialization run only once per instance, however many times the interface
        /// method is called.
        /// </summary>
        Boolean initSerializationDone;

        #endregion

        /// <summary>
        /// Instancie un nouvel objet de type <see cref="SpecificSerialisation"/>
        /// </summary>
        public SpecificSerialisation()
        {
            serialisations = new Dictionary<String, Object>();
            initSerializationDone = false;
        }

        #region Public

        /// <summary>
        /// Retourne les informations de sérialisation.
        /// </summary>
        /// <returns>Les informations de sérialisation si elles existent, un <see cref="IEnumerable{KeyValuePair{TKey,TValue}}"/> vide sinon.</returns>
        public IEnumerable<KeyValuePair<String, Object>> GetSerialisation()
        {
            // Returns a snapshot array, so a caller can enumerate it while entries are added or
            // cleared.
            return serialisations.ToArray();
        }

        /// <summary>
        /// Ajoute une valeur à la sérialisation.
        /// </summary>
        /// <param name="_propertyName">Nom de la propriété à sérialiser.</param>
        /// <param name="_value">Valeur à sérialiser.</param>
        public void AddSerialisation(String _propertyName, Object _value)
        {
            // Checked before Add so the error names the duplicate key; with a null key,
            // ContainsKey throws ArgumentNullException instead.
            if (serialisations.ContainsKey(_propertyName)) { throw new InvalidOperationException(String.Format("La clé {0} existe déjà dans le dictionnaire de sérialisation.", _propertyName)); }
            serialisations.Add(_propertyName, _value);
        }

        #endregion

        /// <see cref="ISpecificSerialisation.InitSerialization"/>
        void ISpecificSerialisation.InitSerialization()
        {
            if (!initSerializationDone)
            {
                // The flag is set before the override runs, so a call made again from inside
                // InitSerialization does nothing.
                initSerializationDone = true;

                // When IsOnlySerialization is true, the override is never called, even on the
                // first call.
                if (!(this as ISpecificSerialisation).IsOnlySerialization)
                {
                    this.InitSerialization();
                }
            }
        }

        /// <summary>
        /// Méthode invoqué avant la sérialisation
        /// </summary>
        protected virtual void InitSerialization()
        { }

        /// <see cref="ISpecificSerialisation.IsOnlySerialization"/>
        Boolean isOnlySerialization;
        Boolean ISpecificSerialisation.IsOnlySerialization 
        {
            get
            {
                return isOnlySerialization;
            }
            set
            {
                isOnlySerialization = value;
                // Every assignment clears the collected values, including one that keeps the same
                // value, so set it before adding values.
                serialisations.Clear();
            }
        }
    }


    /// <summary>
    /// Fournit une base à la sérialisation spécifique.
    /// </summary>
    /// <typeparam name="T">Type de l'objet représenté par cet objet de sérialisation.</typeparam>
    public abstract class SpecificSerialisation<T> : SpecificSerialisation, ISpecificSerialisation<T>
    { }
}
