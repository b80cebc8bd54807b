using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// Enumerado que representa los diferentes tipos de impresoin de pagas extra2
    /// </summary>
    [DataContract]
    public enum TipoImpresionPagaExtraEnum
    {
        /// <summary>
        /// Imprimir paga extra dentro de la nómina ordinaria
        /// </summary>
        [EnumMember]
        ImprimirPagaExtraNomina=0,

        /// <summary>
        /// Imprimir paga extra separada que solo incluye el concepto asociado en la antigüedad
        /// </summary>
        [EnumMember]
        ImprimirPagaExtraSeparada =1,

        /// <summary>
        /// Imprimir paga extra separada que incluye tambien los conceptos asociados a la antigüedad (acumulados en la antigüedad) 
        /// </summary>
        [EnumMember]
        ImprimirPagaExtraSeparadaDesglosadaEnConceptosAsociados = 2,
        [EnumMember]
        ConceptoTodas = 3,
    }
}
