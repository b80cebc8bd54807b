/*
 * Holds one row of the notice listing as preformatted strings. It carries an int Id from
 * BaseDtoWithTypeId and passes a translation-key prefix to the base constructor.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class AvisosVencimientosListadoDto : BaseDtoWithTypeId<int>
    {
        public String Centro { get; set; }
        public String Trabajador { get; set; }
        public String Ficha { get; set; }
        public String FechaAlta { get; set; }
        public String FechaBaja { get; set; }
        public String FechaAvisoVencimiento { get; set; }
        public String AvisoVencimiento { get; set; }
        public String Empresa { get; set; }

        public AvisosVencimientosListadoDto(string prefixTranslationKey) : base(prefixTranslationKey)
        {
        }
    }
}
