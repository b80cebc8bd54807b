/*
 * Flat serializable record of one worker's withholding data, declared as mapped from the
 * RegistroRetencion entity. It holds the worker's NIF and name, the IRPF perception key and
 * subkey, a non-resident key, the child count, the retention type and decimal amounts such as the
 * percentage, withheld amounts, valuation, social security costs and applicable reductions.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Domain.Entities.Asientos;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Application.Dto.Asientos
{
    [MapFrom(typeof(RegistroRetencion))]
    public class RegistroRetencionDto : BaseDto
    {
        public RegistroRetencionDto() { }

        /// <summary>
        /// Although the class derives from BaseDto, these are plain auto-properties, so assigning
        /// them raises no change notification.
        /// </summary>
        [DataMember]
        public string NifTrabajador { get; set; }
        [DataMember]
        public string NombreTrabajador { get; set; }
        [DataMember]
        public ClavePercepcionIrpfDto ClavePercepcionIrpf { get; set; }
        [DataMember]
        public SubClavePercepcionIrpfDto SubClavePercepcionIrpf { get; set; }
        [DataMember]
        public decimal Porcentaje { get; set; }
        [DataMember]
        public decimal ERetIntegra { get; set; }
        [DataMember]
        public decimal ERetencion { get; set; }
        [DataMember]
        public decimal Valoracion { get; set; }
        [DataMember]
        public decimal ICuenta { get; set; }
        [DataMember]
        public decimal IRepercutido { get; set; }
        [DataMember]
        public decimal GastosSS { get; set; }
        [DataMember]
        public decimal Devengo { get; set; }
        [DataMember]
        public decimal CosteSSEmpresa { get; set; }
        [DataMember]
        public int NumeroHijos { get; set; }
        [DataMember]
        public string TipoRetencion { get; set; }
        [DataMember]
        public ClavePercepcionIrpfDto ClavePercepcionIrpfNoResidente { get; set; }
        [DataMember]
        public decimal ReduccionesAplicables { get; set; }
    }
}
