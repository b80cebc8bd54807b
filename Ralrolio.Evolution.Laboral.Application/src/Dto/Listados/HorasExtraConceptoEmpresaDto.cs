using Ralrolio.Core.Application.Dto.Base;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    /// <summary>
    /// DTO con todos los conceptos de horas extras de unos grupos de conceptos
    /// </summary>
    public class HorasExtraConceptoEmpresaDto : BaseDto
    {
        /// <summary>
        /// Código del concepto (grupo general)
        /// </summary>
        [DataMember]
        public int CodigoConcepto { get; set; }

        /// <summary>
        /// Nombre del concepto (grupo general)
        /// </summary>
        [DataMember]
        public string NombreConcepto { get; set; }
    }
}
