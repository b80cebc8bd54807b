/*
 * Holds one row of a grouped pay listing: a concept's headcounts, means, medians, gap figures and
 * workforce shares by sex, all plain settable values.
 */
using Ralrolio.Core.Infraestructure.Utils;
namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class RetribucionGroupDto
    {
        public TipoConceptoRegistroRetributivoEnum TipoConcepto { get; set; }
        /// <summary>
        /// Read-only and recomputed on every read from TipoConcepto through GetDescription, so it
        /// always follows the current TipoConcepto.
        /// </summary>
        public string TipoConceptoString => TipoConcepto.GetDescription();
        public string DescripcionAgrupacion { get; set; }
        public string DescripcionConcepto { get; set; }
        public int CodigoConcepto { get; set; }
        public decimal NumeroHombres { get; set; }
        public decimal NumeroMujeres { get; set; }
        public decimal MediaHombre { get; set; }
        public decimal MediaMujer { get; set; }
        public decimal MedianaHombre { get; set; }
        public decimal MedianaMujer { get; set; }
        public decimal MedianaBrecha { get; set; }
        public decimal MediaBrecha { get; set; }
        public decimal PorcentajePlantillaHombre { get; set; }
        public decimal PorcentajePlantillaMujer { get; set; }
    }
}
