namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Define el tipo de numero aplicado en una serie numeracion de documentos.
    /// </summary>
    public class TipoNumero : Entity
    {
        private string descripcion;

        /// <summary>
        /// This type has no code of its own, and Descripcion is its only data.
        /// </summary>
        protected internal TipoNumero() { }

        #region Properties

        /// <summary>
        /// Obtiene o establece la descripcion del <see cref="TipoNumero">tipo de numero</see>.
        /// </summary>
        public string Descripcion
        {
            get { return this.descripcion; }
            set { this.descripcion = value; }
        }

        #endregion Properties

        public override string ToString()
        {
            // A null description formats as empty text.
            return string.Format("{0}", this.Descripcion);
        }
    }
}
