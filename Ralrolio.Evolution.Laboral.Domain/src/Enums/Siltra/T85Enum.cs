// ReSharper disable once CheckNamespace
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

	/// <summary>
	/// Each member's Value code is its integer value plus one, written as three zero-padded digits:
	/// CuidadoMenor = 0 carries "001" and REDJORNADATOTALCOVID19 = 9 carries "010". The integer and
	/// the code are separate values, so a lookup by code text must match the padding exactly.
	/// </summary>
	[DataContract]
	public enum T85Enum
	{
		[EnumMember]
		[Value("001")]
		[Description("Cuidado de menor")]
		CuidadoMenor = 0,

		[EnumMember]
		[Value("002")]
		[Description("Cuidado de discapacitado")]
		CuidadoDiscapacitado = 1,

		[EnumMember]
		[Value("003")]
		[Description("Cuidado de familiar")]
		CuidadoFamiliar = 2,

		[EnumMember]
		[Value("004")]
		[Description("Lactancia")]
		Lactancia = 3,

		[EnumMember]
		[Value("005")]
		[Description("Violencia de género")]
		ViolenciaGenero = 4,

		[EnumMember]
		[Value("006")]
		[Description("Nacimiento de hijo prematuro")]
		NacimientoHijoPrematuro = 5,

		[EnumMember]
		[Value("007")]
		[Description("Cuidado de menor con enfermedad grave")]
		CuidadoMenorConEnfermedadGrave = 6,

		[EnumMember]
		[Value("008")]
		[Description("Cuidado menor enfermedad grave + otra reducción de jornada")]
		CuidadoMenorEnfermedadGraveOtraReduccionJornada = 7,

		/// <summary>
		/// With EnumMember and no Value set on it, data-contract serialization writes the member
		/// name, so renaming these all-capital members changes the serialized text.
		/// </summary>
		[EnumMember]
		[Value("009")]
		[Description("Red. Jornada Parcial COVID 19")]
		REDJORNADAPARCIALCOVID19 = 8,

		[EnumMember]
		[Value("010")]
		[Description("Red. Jornada Total COVID 19")]
		REDJORNADATOTALCOVID19 = 9
	}
}
