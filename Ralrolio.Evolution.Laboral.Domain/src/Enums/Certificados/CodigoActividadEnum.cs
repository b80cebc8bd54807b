/*
 * Seven activity codes numbered 1 to 7 and serialized by member name, so renaming a member changes
 * the serialized form. No member is 0, the default value.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Certificados
{
    [DataContract]
    public enum CodigoActividadEnum
    {
        [EnumMember]
        DiasNoTrabajadosMesDiasPagoPrestacion = 1,
        [EnumMember]
        DiasSinActividadLaboralPorNoAcudirLLamamientoFijoDiscontinuo = 2,
        [EnumMember]
        DiasTrabajadosMes = 3,
        [EnumMember]
        DiasITEnum = 4,
        [EnumMember]
        DescansoSemanal = 5,
        [EnumMember]
        VacacionesAnualesRetribuidas = 6,
        [EnumMember]
        Regulacion = 7
    }
}
