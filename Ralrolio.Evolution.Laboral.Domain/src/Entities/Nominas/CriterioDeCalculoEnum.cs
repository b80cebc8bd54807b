using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Nominas
{
    /// <summary>
    /// Enumerado para el valor del criterio de cálculo
    /// </summary>
    [DataContract]
    public enum CriterioDeCalculoEnum
    {
        /// <summary>
        /// Comparación de cálculos con ficha del trabajador
        /// </summary>
        [EnumMember]
        ComparacionDeCalculosConFichaDelTrabajador =0,

        /// <summary>
        /// Comparación de cálculos por categoria del trabajador        
        /// </summary>
        [EnumMember]
        ComparacionDeCalculosPorCategoriaDelTrabajador=1,

        /// <summary>
        /// Incremento del importe del concepto por porcentaje de la ficha del trabajador
        /// </summary>
        [EnumMember]
        IncrementoDelImporteDelConceptoPorPorcentajeDeLaFichaDelTrabajador =2,

        /// <summary>
        /// Incremento del importe del concepto por porcentaje sobre importes calculados
        /// </summary>
        [EnumMember]
        IncrementoDelImporteDelConceptoPorPorcentajeSobreImportesCalculados =3,

        /// <summary>
        /// Manual arrears; every other criterion describes a calculation, this one is entered by
        /// hand.
        /// </summary>
        [EnumMember]
        AtrasoManual=4,
        [EnumMember]
        Ajuste = 5,
        [EnumMember]
        Importe = 6,
        [EnumMember]
        Precio = 7,
        [EnumMember]
        RevisionSalarial = 8,
    }
}
