using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento FCT: fechas de control del trabajador.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(FCT))]
    public class FCTDto : BaseDto
    {
        public string CabeceraSegmentoFCT
        {
            get { return "FCT"; }
        }

        public string TipoSituacionAdicionalAfiliacion { get; set; }

        public string Porcentaje { get; set; }

        public DateTime? FechaFinVacaciones { get; set; }

        public DateTime? FechaDesde { get; set; }

        public DateTime? FechaHasta { get; set; }

        public DateTime? FechaDesdeNueva { get; set; }

        public DateTime? FechaHastaNueva { get; set; }

        public DateTime? FechaPresentacion { get; set; }

        public DateTime? FechaEfectoAlta { get; set; }

        public string IndicativoSAA { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoFCT
                + TipoSituacionAdicionalAfiliacion.Safe()
                + Porcentaje.Safe()
                + FechaFinVacaciones.ValorSiltra()
                + FechaDesde.ValorSiltra()
                + FechaHasta.ValorSiltra()
                + FechaDesdeNueva.ValorSiltra()
                + FechaHastaNueva.ValorSiltra()
                + FechaPresentacion.ValorSiltra()
                + FechaEfectoAlta.ValorSiltra()
                + IndicativoSAA.SubstringPadRightSafe(1)
                + Reservado.Safe();
        }
    }
}
