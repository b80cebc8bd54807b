/*
 * Three contract modality codes, 1 to 3; the data contract serializes each one by its member name,
 * not its number.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS
{
    [DataContract]
    public enum ModalidadContratoOMPEnum
    {
        [EnumMember]
        Indefinido = 1,
        [EnumMember]
        Temporal = 2,
        [EnumMember]
        FijoDisContinuo = 3
    }
}
