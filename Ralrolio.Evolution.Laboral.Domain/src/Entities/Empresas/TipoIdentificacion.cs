/*
 * Entity holding a plain Codigo and Descripcion pair, with no domain-signature marking, no
 * validation and no behaviour.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    public class TipoIdentificacion : Entity
    {
        #region Constructors

        protected internal TipoIdentificacion()
        {
        }

        #endregion

        #region Properties

        public string Codigo { get; set; }

        public string Descripcion { get; set; }

        #endregion
    }
}
