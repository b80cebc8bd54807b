/*
 * Relieved-worker kinds numbered 1 to 5, serialized by member name.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    [DataContract]
    public enum TipoTrabajadorRelevadoEnum
    {
       
        [EnumMember]
        TipoTrabajadorEnum_Demandante = 1,
        [EnumMember]
        TipoTrabajadorEnum_ConContrato = 2,
       
        [EnumMember]
       
        RelevadoTrabajadorPermanente = 3,
       
        /// <summary>
        /// This Indefinido has value 4 in its own type and is unrelated to
        /// TipoContratoEnum.Indefinido, which is 1.
        /// </summary>
        [EnumMember]
       
        Indefinido = 4,
       
        [EnumMember]
       
        TrabajadorEnEmpresaFacilitandoServicioPublicoEmpleo = 5,
    }
}
