/*
 * Lists the export formats for accounting links, with fixed explicit values 0 to 6. The members
 * are marked for data-contract serialization.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Domain.Entities.Asientos
{
    /// <summary>
    /// Tipos de Formato para los enlaces contables
    /// </summary>
    [DataContract]    
    public enum TipoEnlaceContableEnum
	{
        [EnumMember]
        Ralrolio = 0,
        [EnumMember]
        A3 = 1,
        [EnumMember]
        SAP = 2,
        [EnumMember]
        Solmicro = 3,
        [EnumMember]
        Vector = 4,
        [EnumMember]
        Belvarex = 5,
        [EnumMember]
        Cyretro = 6,
    }
}
