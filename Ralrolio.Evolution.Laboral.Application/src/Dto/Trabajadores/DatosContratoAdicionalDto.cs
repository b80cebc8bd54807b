/*
 * Holds additional contract data mapped from its domain entity, and its display text is always
 * empty.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    using Ralrolio.Core.Application.Dto.Base;

    [MapFrom(typeof(DatosContratoAdicional))]
    public class DatosContratoAdicionalDto  : BaseDto
    {

        #region Private members

        private string nAFTrabajadorSustituido;
        #endregion

        #region Constructors
        public DatosContratoAdicionalDto()
        {

        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Lists and bindings that call ToString on this object show empty text rather than a type
        /// name or field value.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }

        #endregion

    }
}
