/*
 * Three data-contract kinds with implicit values 0 to 2; FormacionDuracionDeterminada is 0 and
 * thus the default.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum TipoContratoIndicadoresCalculo
    {
        [EnumMember]
        FormacionDuracionDeterminada,

        [EnumMember]
        AprendizajeDuracionDeterminada,

        [EnumMember]
        FormacionDiscapacitados
    }
}
