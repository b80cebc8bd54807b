/*
 * Three debt breakdown modes numbered 0 to 2; the default is Mes.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Listados
{
	[DataContract]
	public enum TipoDesgloseDeudaEnum
	{
		[EnumMember]
		Mes = 0,

		[EnumMember]
		Historico = 1,
		[EnumMember]
		DividirAnticipos = 2,
	}
}
