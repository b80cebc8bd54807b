using System;
using System.Globalization;
using Ralrolio.Core.Infraestructure.Utils;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.CRA
{
    /// <summary>
    /// Segmento CRE (concepto retributivo) del fichero CRA: el concepto, si está incluido o
    /// excluido, su importe y el tipo de actuación, en un registro de 70 posiciones.
    /// </summary>
    public class CREDto
    {
        public string CabeceraSegmento
        {
            get { return "CRE"; }
        }

        public string Concepto { get; set; }

        /// <summary>
        /// "I" si el concepto está incluido en la base, "E" si está excluido.
        /// </summary>
        public string IndicativoConceptoExcluidoIncluido { get; set; }

        public decimal Importe { get; set; }

        public string IndicativoTipoActuacion { get; set; }

        public string Reservado
        {
            get { return string.Empty.PadLeft(49); }
        }

        /// <summary>
        /// Concepto de 4 posiciones; el importe en céntimos, con 11 cifras y ceros a la izquierda.
        /// </summary>
        public override string ToString()
        {
            var centimos = Math.Round(Math.Abs(Importe) * 100, 0, MidpointRounding.AwayFromZero);
            return CabeceraSegmento
                + Concepto.Safe().PadLeft(4, '0')
                + IndicativoConceptoExcluidoIncluido.Safe().PadRight(1)
                + centimos.ToString("0", CultureInfo.InvariantCulture).PadLeft(11, '0')
                + IndicativoTipoActuacion.Safe().PadRight(2)
                + Reservado;
        }
    }
}
