using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Domain.Entities.Listados;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// Dto de conceptos de horas extras del trabajador
    /// </summary>
    public class HorasExtraConceptoTrabajadorDto : BaseDto
    {
        /// <summary>
        /// Código del concepto
        /// </summary>
        [DataMember]
        public int CodigoConcepto { get; set; }

        /// <summary>
        /// Número de unidades de horas trabajadas y devengadas en el concepto
        /// </summary>
        [DataMember]
        public decimal Unidades { get; set; }

        /// <summary>
        /// Importe devengado
        /// </summary>
        [DataMember]
        public decimal Importe { get; set; }
    }
}
