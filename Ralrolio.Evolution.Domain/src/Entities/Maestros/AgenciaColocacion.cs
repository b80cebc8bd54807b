/*
 * Stores a placement agency as a code and a description. The code is marked as the domain
 * signature, and ToString shows both values separated by a dash.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    public class AgenciaColocacion : Entity
    {
        /// <summary>
        /// This constructor is public, unlike the protected internal constructors of TipoEmpleado
        /// and TipoNivel, so any code can create an agency directly.
        /// </summary>
        public AgenciaColocacion() : base()
        {
        }

        /// <summary>
        /// Código de la agencia.
        /// </summary>
        [DomainSignature]
        public string Codigo { get; set; }

        /// <summary>
        /// Descripción de la agencia.
        /// </summary>
        public string Descripcion { get; set; }

        #region Methods

        public override string ToString()
        {
            return StringExtensions.Format("{0} - {1}", Codigo, Descripcion);
        }
        #endregion
    }
}
