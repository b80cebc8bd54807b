// ReSharper disable once CheckNamespace
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

	/// <summary>
	/// Value codes are single digits from "1" to "6", each one more than the member's integer, so
	/// NacimientoHijo = 0 is "1" and OpcionAFavorOtroProgenitor = 5 is "6". Data-contract
	/// serialization writes the member names, not these codes.
	/// </summary>
	[DataContract]
	public enum T89Enum
	{
		[EnumMember]
		[Value("1")]
		[Description("Nacimiento de hijo")]
		NacimientoHijo = 0,

		[EnumMember]
		[Value("2")]
		[Description("Parto múltiple")]
		PartoMultiple = 1,

		[EnumMember]
		[Value("3")]
		[Description("Fallecimiento de la madre")]
		FallecimientoMadre = 2,

		[EnumMember]
		[Value("4")]
		[Description("Adopción/tutela")]
		AdopcionTutela = 3,

		[EnumMember]
		[Value("5")]
		[Description("Acogimiento")]
		Acogimiento = 4,

		[EnumMember]
		[Value("6")]
		[Description("Opción a favor del otro progenitor")]
		OpcionAFavorOtroProgenitor = 5
	}
}
