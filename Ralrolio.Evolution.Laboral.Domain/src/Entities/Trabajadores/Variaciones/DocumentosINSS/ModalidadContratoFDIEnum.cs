/*
 * Two-way contract modality code: 1 for FijoDiscontinuoTiempoParcial, 2 for Resto, each serialized
 * by member name.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum ModalidadContratoFDIEnum
    {
        [EnumMember]
        FijoDiscontinuoTiempoParcial = 1,
        [EnumMember]
        Resto = 2
    }
}
