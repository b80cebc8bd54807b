using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento BMP: base de cotización de un mes para maternidad o paternidad.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(BMP))]
    public class BMPDto : BaseDto
    {
        public string CabeceraSegmentoBMP
        {
            get { return "BMP"; }
        }

        public int Anyo { get; set; }

        public int Mes { get; set; }

        public decimal BasesContingenciasComunes { get; set; }

        public decimal BaseAccidentesTrabajo { get; set; }

        public int NumeroDias { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoBMP
                + Anyo.ToString().PadLeft(4, '0')
                + Mes.ToString().PadLeft(2, '0')
                + BasesContingenciasComunes.ValorSiltra(2)
                + BaseAccidentesTrabajo.ValorSiltra(2)
                + NumeroDias.ToString()
                + Reservado.Safe();
        }
    }
}
