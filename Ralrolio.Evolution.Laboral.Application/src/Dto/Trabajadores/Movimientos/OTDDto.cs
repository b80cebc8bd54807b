using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento OTD: otros datos del trabajador.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(OTD))]
    public class OTDDto : BaseDto
    {
        public string CabeceraSegmentoOTD
        {
            get { return "OTD"; }
        }

        public string ExpedienteCASIA { get; set; }

        public string Reservado2 { get; set; }

        public DateTime? FechaInicioExcedencia { get; set; }

        public string RegimenFechaInicioExcedencia { get; set; }

        public string CCCInicioExcedencia { get; set; }

        public DateTime? FechaNotificacion { get; set; }

        public string IndicativoReadmision { get; set; }

        public DateTime? FechaPrevistaFinContrato { get; set; }

        public string ConvenioColectivo { get; set; }

        public string TipoEmbarcacion { get; set; }

        public string IdentificadorEmbarcacion { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoOTD
                + ExpedienteCASIA.SubstringPadRightSafe(3)
                + Reservado2.SubstringPadRightSafe(9)
                + FechaInicioExcedencia.ValorSiltra()
                + RegimenFechaInicioExcedencia.Safe().PadLeft(4, '0')
                + CCCInicioExcedencia.Safe().PadLeft(11, '0')
                + FechaNotificacion.ValorSiltra()
                + IndicativoReadmision.SubstringPadRightSafe(1)
                + FechaPrevistaFinContrato.ValorSiltra()
                + ConvenioColectivo.Safe()
                + TipoEmbarcacion.SubstringPadRightSafe(1)
                + IdentificadorEmbarcacion.Safe()
                + Reservado.Safe();
        }
    }
}
