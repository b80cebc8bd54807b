/*
 * Five kinds of local corporation numbered 1 to 5. Each is serialized by member name, so renaming
 * a member changes what the other side receives.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
	[DataContract]
	public enum TipoCorporacionLocalEnum	
	{
		[EnumMember]
		TipoCorporacionLocalEnum_Ayuntamientos = 1,

		[EnumMember]
		TipoCorporacionLocalEnum_DiputacionesCabildos = 2,

		[EnumMember]
		TipoCorporacionLocalEnum_EntidadesDependientes = 3,

		[EnumMember]
		TipoCorporacionLocalEnum_OtrasEntidadesLocales = 4,

		[EnumMember]
		TipoCorporacionLocalEnum_MancomunidadesComarcas = 5,
	}
}
