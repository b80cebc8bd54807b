/*
 * Three kinds of measure, numbered 1 to 3; none is 0, which is the default of the type.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Interoperability
{
	[DataContract]
	public enum TipoMedidaEnum
	{
		[EnumMember]
		AltaOPrecarga = 1,
		[EnumMember]
		Baja = 2,
		[EnumMember]
		Modificacion = 3
	}
}
