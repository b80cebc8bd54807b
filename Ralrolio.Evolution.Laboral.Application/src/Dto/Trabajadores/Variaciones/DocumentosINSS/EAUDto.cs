using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento EAU: empresario o autónomo asegurado.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(EAU))]
    public class EAUDto : BaseDto
    {
        public string CabeceraSegmentoEAU
        {
            get { return "EAU"; }
        }

        public string Naf { get; set; }

        public string TipoIdentificador { get; set; }

        public string Alfaclave { get; set; }

        public string RegimenSeguridadSocial { get; set; }

        public string Reservado { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoEAU
                + Naf.Safe()
                + TipoIdentificador.SubstringPadRightSafe(1)
                + Alfaclave.Safe()
                + RegimenSeguridadSocial.Safe().PadLeft(4, '0')
                + Reservado.Safe();
        }
    }
}
