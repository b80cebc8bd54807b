using System;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.CRA
{
    /// <summary>
    /// Segmento DDE (datos de la empresa) del fichero de conceptos retributivos abonados (CRA): el
    /// código de cuenta de cotización con su régimen, el de los no concertados y el periodo de
    /// liquidación, en un registro de 70 posiciones como los demás segmentos.
    /// </summary>
    public class DDEDto
    {
        public string CabeceraSegmento
        {
            get { return "DDE"; }
        }

        public string RegimenSeguridadSocialCCC { get; set; }

        public string CCC { get; set; }

        public string RegimenSeguridadSocialCCCNoConcertados { get; set; }

        public string CCCNoConcertados { get; set; }

        public DateTime PeriodoLiquidacion { get; set; }

        public string Reservado
        {
            get { return string.Empty.PadLeft(31); }
        }

        /// <summary>
        /// Regímenes de 4 posiciones y cuentas de 11, con ceros a la izquierda; el periodo como
        /// AAAAMM.
        /// </summary>
        public override string ToString()
        {
            return CabeceraSegmento
                + RegimenSeguridadSocialCCC.Safe().PadLeft(4, '0')
                + CCC.Safe().PadLeft(11, '0')
                + RegimenSeguridadSocialCCCNoConcertados.Safe().PadLeft(4, '0')
                + CCCNoConcertados.Safe().PadLeft(11, '0')
                + PeriodoLiquidacion.ToString("yyyyMM")
                + Reservado;
        }
    }
}
