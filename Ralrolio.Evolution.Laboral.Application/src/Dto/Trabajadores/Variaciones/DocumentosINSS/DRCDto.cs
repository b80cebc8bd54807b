using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento DRC: datos de riesgo y de cuidado de menores con enfermedad grave.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(DRC))]
    public class DRCDto : BaseDto
    {
        public string CabeceraSegmentoDRC
        {
            get { return "DRC"; }
        }

        public AccionINSSEnum Accion { get; set; }

        public DateTime? FechaInicioSuspensionContrato { get; set; }

        public DateTime? FechaInicioReduccionJornada { get; set; }

        public int? PorcentajeReduccionJornada { get; set; }

        public bool? IndicativoFuncionarioPublico { get; set; }

        public bool? IndicativoPersonalEstatuarioLaboral { get; set; }

        public bool? IndicativoRetribucionesCompletasPorEsteConcepto { get; set; }

        public TipoContratoINSSEnum TipoContrato { get; set; }

        public decimal? CotizacionHorasExtras { get; set; }

        public decimal? CotizacionOtrosConceptos { get; set; }

        public ModalidadContratoDRCEnum? ModalidadContrato { get; set; }

        public int? NumeroJornadasRealesMesAnterior { get; set; }

        public decimal? SalarioReal { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoDRC
                + Accion.GetStringValue()
                + FechaInicioSuspensionContrato.ValorSiltra()
                + FechaInicioReduccionJornada.ValorSiltra()
                + PorcentajeReduccionJornada.SafeString()
                + IndicativoFuncionarioPublico.ValorSiltraNullable()
                + IndicativoPersonalEstatuarioLaboral.ValorSiltraNullable()
                + IndicativoRetribucionesCompletasPorEsteConcepto.ValorSiltraNullable()
                + TipoContrato.GetStringValue()
                + (CotizacionHorasExtras.HasValue ? CotizacionHorasExtras.Value.ValorSiltra(2) : string.Empty)
                + (CotizacionOtrosConceptos.HasValue ? CotizacionOtrosConceptos.Value.ValorSiltra(2) : string.Empty)
                + (ModalidadContrato.HasValue ? ModalidadContrato.Value.GetStringValue() : string.Empty)
                + NumeroJornadasRealesMesAnterior.SafeString()
                + (SalarioReal.HasValue ? SalarioReal.Value.ValorSiltra(2) : string.Empty)
                + Reservado.Safe();
        }
    }
}
