using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento EXC: explotación o claves de la empresa.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(EXC))]
    public class EXCDto : BaseDto
    {
        public string CabeceraSegmentoEXC
        {
            get { return "EXC"; }
        }

        public string TipoExplotacion { get; set; }

        public string DenominacionExplotacion { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoEXC
                + TipoExplotacion.SubstringPadRightSafe(1)
                + DenominacionExplotacion.Safe()
                + Reservado.Safe();
        }
    }
}
