using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
	/// <summary>
	/// Catalogue entry keyed by Codigo. Construction is limited to this assembly and derived types.
	/// </summary>
	public class TipoEmpleado : Entity
	{
        #region Constructors

        protected internal TipoEmpleado() : base()
        { }
        #endregion

        /// <summary>
        /// Código del tipo de empleado.
        /// </summary>
        [DomainSignature]
        public string Codigo { get; set; }

		/// <summary>
		/// Descripción libre para el tipoEmpleado.
		/// </summary>
		public string Descripcion { get; set; }      
    }
}
