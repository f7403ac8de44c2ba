namespace Selvolia {
    /// <summary>
    /// Interface permettant de déclarer un objet mergeable
    /// </summary>
    public interface IMergeable {
        /// <summary>
        /// Permet d'intégrer les valeurs d'un objet de même type aux valeurs de l'objet courant
        /// </summary>
        /// <param name="_o">objet du même type que l'objet courant</param>
        void Merge(object _o);
    }

    /// <summary>
    /// Merge pour un type
    /// </summary>
    /// <typeparam name="T">type mergeable</typeparam>
    public interface IMergeable<T> {
        /// <summary>
        /// Permet d'intégrer les valeurs d'un objet du type de l'objet mergeable aux valeurs de l'objet courant
        /// </summary>
        /// <param name="_o">objet du type de l'objet courant</param>
        void Merge(T _o);
    }
}
