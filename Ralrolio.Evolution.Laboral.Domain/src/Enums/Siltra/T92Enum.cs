// ReSharper disable once CheckNamespace
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

	/// <summary>
	/// Value codes are two-digit strings with gaps (26, 37, 38, 46, 54, 99), so a member's code
	/// can't be computed from its integer and must be read from the Value attribute. For example,
	/// AltaPorError is 5 but carries "99".
	/// </summary>
	[DataContract]
	public enum T92Enum
	{
		[EnumMember]
		[Value("26")]
		[Description("No estar en alta en la fecha de baja")]
		NoEstarDeAltaEnFechaBaja = 0,

		[EnumMember]
		[Value("37")]
		[Description("IT inexistente artículo 174.3 TRLGSS")]
		ITInexistenteArt1743TRLGSS = 1,

		[EnumMember]
		[Value("38")]
		[Description("Baja anulada por el INSS artículo 170 TRLGSS")]
		BajaAnuladaPorINSSArt170TRLGSS = 2,

		[EnumMember]
		[Value("46")]
		[Description("Baja improcedente por baja contingencia profesional")]
		BajaImprocedentePorBajaContingenciaProfesional = 3,

		/// <summary>
		/// This Description ends with a space, and any exact comparison against the description
		/// text includes it.
		/// </summary>
		[EnumMember]
		[Value("54")]
		[Description("Baja no reconocida por el INSS ")]
		BajaNoReconocidaPorINSS = 4,

		[EnumMember]
		[Value("99")]
		[Description("Alta por error")]
		AltaPorError = 5
	}
}
