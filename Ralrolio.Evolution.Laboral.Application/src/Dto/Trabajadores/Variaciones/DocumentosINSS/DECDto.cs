using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento DEC: datos económicos.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(DEC))]
    public class DECDto : BaseDto
    {
        public string CabeceraSegmentoDEC
        {
            get { return "DEC"; }
        }

        public decimal? BaseCotizacion { get; set; }

        public decimal? SumaBasesCotizacion { get; set; }

        public decimal? CotizacionAnyoAnteriorHorasExtras { get; set; }

        public decimal? CotizacionAnyoAnteriorOtrosConceptos { get; set; }

        public string Carencia { get; set; }

        public int? DiasCotizadosMes { get; set; }

        public int? SumaDiasCotizados { get; set; }

        public int? DiasCotizadosAnyoAnteriorHorasExtras { get; set; }

        public int? DiasCotizadosAnyoAnteriorOtrosConceptos { get; set; }

        public string Reservado { get; set; }

        /// <summary>
        /// Daily regulatory base (contribution base over the days paid in the month); only for the
        /// screen, it is not part of the record.
        /// </summary>
        public decimal? ImporteBaseReguladora { get; set; }

        /// <summary>
        /// Set once the economic data has been computed from the payslips, so it is not computed
        /// again; only for the screen and the service.
        /// </summary>
        public bool IsLoaded { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoDEC
                + (BaseCotizacion.HasValue ? BaseCotizacion.Value.ValorSiltra(2) : string.Empty)
                + (SumaBasesCotizacion.HasValue ? SumaBasesCotizacion.Value.ValorSiltra(2) : string.Empty)
                + (CotizacionAnyoAnteriorHorasExtras.HasValue ? CotizacionAnyoAnteriorHorasExtras.Value.ValorSiltra(2) : string.Empty)
                + (CotizacionAnyoAnteriorOtrosConceptos.HasValue ? CotizacionAnyoAnteriorOtrosConceptos.Value.ValorSiltra(2) : string.Empty)
                + Carencia.SubstringPadRightSafe(1)
                + DiasCotizadosMes.SafeString()
                + SumaDiasCotizados.SafeString()
                + DiasCotizadosAnyoAnteriorHorasExtras.SafeString()
                + DiasCotizadosAnyoAnteriorOtrosConceptos.SafeString()
                + Reservado.Safe();
        }
    }
}
