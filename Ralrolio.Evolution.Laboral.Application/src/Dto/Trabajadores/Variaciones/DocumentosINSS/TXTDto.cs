using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmento TXT: texto con la normativa aplicable.
    /// ToString writes the record: the header and then each field in this order, dates as
    /// yyyyMMdd, flags as S/N, amounts in cents and codes by their [Value]; a field is padded
    /// only where its width is known, the others go as they were set.
    /// </summary>
    [MapFrom(typeof(TXT))]
    public class TXTDto : BaseDto
    {
        public string CabeceraSegmentoTXT
        {
            get { return "TXT"; }
        }

        public string OtraNormaEBEP { get; set; }

        public override string ToString()
        {
            return CabeceraSegmentoTXT
                + OtraNormaEBEP.Safe();
        }
    }
}
