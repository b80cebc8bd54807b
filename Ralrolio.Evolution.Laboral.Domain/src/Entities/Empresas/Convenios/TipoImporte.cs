using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Enumerado que representa los diferentes tipos de importe que pueden tener unos porcentajes en la ficha del trabajador
    /// </summary>
    [DataContract]
    public enum TipoImporte
    {
        /// <summary>
        /// El porcentaje tiene asociado el tipo de importe SEGÚN SALARIOS DEL TRABAJADOR
        /// </summary>
        [EnumMember]
        SegunSalariostrabajador = 1,

        /// <summary>
        /// El porcentaje tiene asociado el tipo de importe IMPORTE FIJO MENSUAL
        /// </summary>
        [EnumMember]
        ImporteFijoMensual = 2,

        /// <summary>
        /// El porcentaje tiene asociado el tipo de importe IMPORTE FIJO DIARIO
        /// </summary>
        [EnumMember]
        ImporteFijoDiario = 3,

        /// <summary>
        /// El porcentaje tiene asociado el tipo de importe FÓRMULA
        /// </summary>
        [EnumMember]
        Formula = 4,

        /// <summary>
        /// El porcentaje tiene asociado el tipo de importe BASE REGULADORA
        /// </summary>
        [EnumMember]
        BaseReguladora = 5,

        /// <summary>
        /// El porcentaje tiene asociado el tipo de importe BRUTO NÓMINA
        /// </summary>
        [EnumMember]
        ImporteBrutoNomina = 6,
        [EnumMember] ACuentaPaga = 7,
    }
}
