// ReSharper disable once CheckNamespace
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

	/// <summary>
	/// Five members, numbered 0 to 4, carry codes "04", "55", "85", "86" and "87". The last three
	/// repeat T93Enum codes whose integers there are 38, 39 and 40, so values must move between the
	/// enums by code. The "85" member is also spelled differently in the two enums, so matching by
	/// name would miss it.
	/// </summary>
	[DataContract]
	public enum T95Enum
	{
		[EnumMember]
		[Value("04")]
		[Description("Propuesta Incapacidad")]
		PropuestaIncapacidad = 0,

		[EnumMember]
		[Value("55")]
		[Description("Alta propuesta Incapacidad Permanente INSS")]
		AltaPropuestaIncapacidadPermanenteINSS = 1,

		[EnumMember]
		[Value("85")]
		[Description("Propuesta Incapacidad Permanente agotamiento 365 días")]
		PropuestaIncapaciadPermanenteAgotamiento365Dias = 2,

		[EnumMember]
		[Value("86")]
		[Description("Propuesta Incapacidad Permanente en prórroga de IT más de 365 días")]
		PropuestaIncapacidadPermanenteProrrogaITMas365Dias = 3,

		[EnumMember]
		[Value("87")]
		[Description("Propuesta Incapacidad Permanente agotamiento 545 días")]
		PropuestaIncapacidadPermanenteAgotamiento545Dias = 4
	}
}
