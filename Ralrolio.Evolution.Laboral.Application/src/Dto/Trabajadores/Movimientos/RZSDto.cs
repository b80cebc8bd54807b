using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento RZS: razón social de la empresa.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(RZS))]
    public class RZSDto : BaseDto
    {
        public string CabeceraSegmentoRZS
        {
            get { return "RZS"; }
        }

        public string IndicadorRazonSocial { get; set; }

        public string TipoAlfabeticoEmpresario { get; set; }

        public string RazonSocial { get; set; }

        public string ClaveAutorizacion { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoRZS
                + IndicadorRazonSocial.SubstringPadRightSafe(1)
                + TipoAlfabeticoEmpresario.SubstringPadRightSafe(1)
                + RazonSocial.SubstringPadRightSafe(55)
                + ClaveAutorizacion.Safe()
                + Reservado.Safe();
        }
    }
}
