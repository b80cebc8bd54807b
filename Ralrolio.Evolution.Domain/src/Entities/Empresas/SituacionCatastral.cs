namespace Ralrolio.Evolution.Domain.Entities.Empresas
{
    using Ralrolio.Core.Domain.Entities;

    /// <summary>
    /// Define la situación catastral de un inmueble.
    /// </summary>
    public class SituacionCatastral : Entity
    {
        private string codigo;
        private string descripcion;

        /// <summary>
        /// Code outside this assembly cannot create it directly; it is built inside the assembly,
        /// by derived types or by reflection.
        /// </summary>
        protected internal SituacionCatastral() { }

        #region Properties

        /// <summary>
        /// Obtiene o establece el código de la <see cref="SituacionCatastral">situación catastral</see>.
        /// </summary>
        [DomainSignature]
        public string Codigo
        {
            get { return this.codigo; }
            set { this.codigo = value; }
        }

        /// <summary>
        /// Obtiene o establece la descripción de la <see cref="SituacionCatastral">situación catastral</see>.
        /// </summary>
        public string Descripcion
        {
            get { return this.descripcion; }
            set { this.descripcion = value; }
        }

        #endregion Properties

        public override string ToString()
        {
            // This prints "code - description". A null part formats as empty text, so a missing
            // description gives "01 - ", and both null give " - ".
            return string.Format("{0} - {1}", this.Codigo, this.Descripcion);
        }
    }
}
