using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos
{
    /// <summary>
    /// Segmento EMP: identificador de empresa y régimen.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(EMP))]
    public class EMPDto : BaseDto
    {
        public string CabeceraSegmentoEMP
        {
            get { return "EMP"; }
        }

        public string RegimenSeguridadSocialCCC { get; set; }

        public string CCC { get; set; }

        public string TipoIdentificacionEmpresario { get; set; }

        public string Pais { get; set; }

        public string NumeroIdentificacionEmpresario { get; set; }

        public string CalificadorCodigoEmpresario { get; set; }

        public string RegimenSeguridadSocialCCCPrincipal { get; set; }

        public string CCCPrincipal { get; set; }

        public string ReservadoRecaudacion { get; set; }

        public string Accion { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoEMP
                + RegimenSeguridadSocialCCC.Safe().PadLeft(4, '0')
                + CCC.Safe().PadLeft(11, '0')
                + TipoIdentificacionEmpresario.SubstringPadRightSafe(1)
                + Pais.SubstringPadRightSafe(3)
                + NumeroIdentificacionEmpresario.SubstringPadRightSafe(14)
                + CalificadorCodigoEmpresario.SubstringPadRightSafe(2)
                + RegimenSeguridadSocialCCCPrincipal.Safe().PadLeft(4, '0')
                + CCCPrincipal.Safe().PadLeft(11, '0')
                + ReservadoRecaudacion.SubstringPadRightSafe(13)
                + Accion.SubstringPadRightSafe(1)
                + Reservado.Safe();
        }
    }
}
