using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento DRA: datos del régimen especial agrario.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(DRA))]
    public class DRADto : BaseDto
    {
        public string CabeceraSegmentoDRA
        {
            get { return "DRA"; }
        }

        public int Anyo { get; set; }

        public int Mes { get; set; }

        public string Dia { get; set; }

        public DateTime? FechaRealConsolidada { get; set; }

        public DateTime? NuevaFechaReal { get; set; }

        public int DiasEfectivosPracticas { get; set; }

        public int DiasPrevistosPracticasITAT { get; set; }

        public int DiasPrevistosPracticasPagoDirecto { get; set; }

        public string IndicativoPracticas { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoDRA
                + Anyo.ToString().PadLeft(4, '0')
                + Mes.ToString().PadLeft(2, '0')
                + Dia.Safe()
                + FechaRealConsolidada.ValorSiltra()
                + NuevaFechaReal.ValorSiltra()
                + DiasEfectivosPracticas.ToString()
                + DiasPrevistosPracticasITAT.ToString()
                + DiasPrevistosPracticasPagoDirecto.ToString()
                + IndicativoPracticas.SubstringPadRightSafe(1)
                + Reservado.Safe();
        }
    }
}
