using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Causa de baja CENDAR del trabajador, con su código de la Seguridad Social.
    /// </summary>
    [MapFrom(typeof(TipoCausaBajaCendar))]
    public class TipoCausaBajaCendarDto : BaseDto
    {
        public TipoCausaBajaCendarEnum Value { get; set; }

        public int Codigo { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Codigo, Value.GetTranslatedValue(false));
        }

        /// <summary>
        /// The translated text of the cause.
        /// </summary>
        public string Descripcion
        {
            get { return Value.GetTranslatedValue(false); }
        }
    }
}
