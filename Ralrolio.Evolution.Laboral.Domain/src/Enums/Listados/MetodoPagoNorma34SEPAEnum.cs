/*
 * Two payment methods; the default value 0 is TRF.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
	[DataContract]
	public enum MetodoPagoNorma34SEPAEnum
	{
		[EnumMember]
		TRF = 0,

		[EnumMember]
		CHK = 1,
	}
}
