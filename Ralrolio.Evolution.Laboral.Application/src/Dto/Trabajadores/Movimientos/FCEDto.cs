using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento FCE: fechas de control de la empresa.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(FCE))]
    public class FCEDto : BaseDto
    {
        public string CabeceraSegmentoFCE
        {
            get { return "FCE"; }
        }

        public DateTime FechaInicio { get; set; }

        public DateTime FechaFin { get; set; }

        public DateTime? FechaIinicioNueva { get; set; }

        public DateTime? FechaFinNueva { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoFCE
                + FechaInicio.ValorSiltra()
                + FechaFin.ValorSiltra()
                + FechaIinicioNueva.ValorSiltra()
                + FechaFinNueva.ValorSiltra()
                + Reservado.Safe();
        }
    }
}
