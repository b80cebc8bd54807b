using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento DSC: datos de subcontratación o cesión.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(DSC))]
    public class DSCDto : BaseDto
    {
        public string CabeceraSegmentoDSC
        {
            get { return "DSC"; }
        }

        public string TipoSubcontratacionCesion { get; set; }

        public string RegimenCCCCesion { get; set; }

        public string CCCCesion { get; set; }

        public string NumeroNSSCesion { get; set; }

        public string TipoEmbarcacion { get; set; }

        public string IdentificadorEmbarcacion { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoDSC
                + TipoSubcontratacionCesion.SubstringPadRightSafe(1)
                + RegimenCCCCesion.Safe().PadLeft(4, '0')
                + CCCCesion.Safe().PadLeft(11, '0')
                + NumeroNSSCesion.Safe().PadLeft(12, '0')
                + TipoEmbarcacion.SubstringPadRightSafe(1)
                + IdentificadorEmbarcacion.Safe()
                + Reservado.Safe();
        }
    }
}
