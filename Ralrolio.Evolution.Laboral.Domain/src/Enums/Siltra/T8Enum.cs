// ReSharper disable once CheckNamespace
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

	/// <summary>
	/// Integer values run from 0 to 3 and the Value codes run from "1" to "4".
	/// SinPersonalidadJurídica keeps an accented letter in its name, and under EnumMember that name
	/// is the serialized text.
	/// </summary>
	[DataContract]
	public enum T8Enum
	{
		[EnumMember]
		[Value("1")]
		[Description("Individual")]
		Individual = 0,

		[EnumMember]
		[Value("2")]
		[Description("Colectivo")]
		Colectivo = 1,

		[EnumMember]
		[Value("3")]
		[Description("Sin personalidad jurídica")]
		SinPersonalidadJurídica = 2,

		[EnumMember]
		[Value("4")]
		[Description("Entidad u Organismo de las Admones.Públicas")]
		EntidadOrganismoAdmonesPublicas = 3
	}
}
