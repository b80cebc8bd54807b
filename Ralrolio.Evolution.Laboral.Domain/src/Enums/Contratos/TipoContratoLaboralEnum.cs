/*
 * Three labour contract kinds numbered 1 to 3, each serialized by its member name.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
	[DataContract]
	public enum TipoContratoLaboralEnum
	{
		[EnumMember]
		General = 1,

		[EnumMember]
		DuracionInferior1anio = 2,
		[EnumMember]
		IndefinidoOrdinario = 3,
	}
}
