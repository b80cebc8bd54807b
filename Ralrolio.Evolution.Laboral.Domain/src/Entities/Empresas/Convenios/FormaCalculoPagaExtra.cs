using System.Runtime.Serialization;


namespace Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios
{
    /// <summary>
    /// The default, 0, bases the amount on current salaries.
    /// </summary>
    [DataContract]
    public enum FormaCalculoPagaExtra : int
    {
        /// <summary>
        /// Importe segun los salarios actuales
        /// </summary>
        [EnumMember]
        ImporteSegunSalariosActuales = 0,
        /// <summary>
        /// Importe segun los importes prorrateados
        /// </summary>
        [EnumMember]
        ImporteSegunImportesProrrateados = 1,
        /// <summary>
        /// Importe fijo, sin depender de los salarios
        /// </summary>
        [EnumMember]
        ImporteFijo = 2
    }
}
