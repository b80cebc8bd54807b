using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento AYN: apellidos y nombre del trabajador.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(AYN))]
    public class AYNDto : BaseDto
    {
        public string CabeceraSegmentoAYN
        {
            get { return "AYN"; }
        }

        public string PrimerApellido { get; set; }

        public string SegundoApellido { get; set; }

        public string Nombre { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoAYN
                + PrimerApellido.SubstringPadRightSafe(24)
                + SegundoApellido.SubstringPadRightSafe(24)
                + Nombre.SubstringPadRightSafe(20)
                + Reservado.Safe();
        }
    }
}
