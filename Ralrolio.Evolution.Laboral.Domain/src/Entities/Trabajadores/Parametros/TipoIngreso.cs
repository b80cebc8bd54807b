/*
 * Two data-contract kinds: TipoPorcentaje is 1 and TipoImporteFijo follows as 2, so the default 0
 * matches neither.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum TipoIngreso
    {
        [EnumMember]
        TipoPorcentaje = 1,

        [EnumMember]
        TipoImporteFijo
    }
}
