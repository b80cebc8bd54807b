/*
 * An entity pairing a string Codigo with a TipoEnvioAutorizadoSistemaRedEnum value. It can be
 * constructed only inside the assembly or by derived types, and both properties are freely
 * settable.
 */
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas
{
    /// <summary>
    /// <see cref="Entity"/> para TipoEnvioAutorizadoSistemaRed.
    /// </summary>
    public class TipoEnvioAutorizadoSistemaRed : Entity
    {
        #region Construcción
        protected internal TipoEnvioAutorizadoSistemaRed()
        { }
        #endregion Construcción

        #region Propiedades

        public string Codigo { get; set; }

        public TipoEnvioAutorizadoSistemaRedEnum Value { get; set; }

        #endregion Propiedades

        #region Referencias

        #endregion Referencias

    }
}
