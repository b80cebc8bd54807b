/*
 * Three output choices numbered 0 to 2. The combined member 2 is its own value, not the bitwise
 * union of 0 and 1.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
	[DataContract]
	public enum TipoImportesDiasEnum
	{
		[EnumMember]
		TipoImportesDiasEnum_Importes = 0,

		[EnumMember]
		TipoImportesDiasEnum_DiasHoras = 1,
		
		[EnumMember]
		TipoImportesDiasEnum_Importes_DiasHoras = 2,
	}
}
