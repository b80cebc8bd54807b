namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
    using System.Runtime.Serialization;
    /// <summary>
    /// Enum que representa los tipos de organización posibles para las copiaas de los recibos
    /// de nomina.
    /// </summary>
    [DataContract]
    public enum TipoOrganizacionCopiasEnum
    {
        /// <summary>
        /// Sacar el listado de nominas de un trabajador separando las copiaas como diferentes recibos.  
        /// </summary>
        [EnumMember]
        TipoOrganizacionCopiasEnum_CopiasSeparadas,

        /// <summary>
        /// Sacar el listado de nominas de un trabajador intercalando las copiaas. 
        /// </summary>
        [EnumMember]
        TipoOrganizacionCopiasEnum_CopiasIntercaladas
    }
}
