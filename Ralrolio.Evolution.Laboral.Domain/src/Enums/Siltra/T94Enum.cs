// ReSharper disable once CheckNamespace
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

	/// <summary>
	/// Thirty-eight members are numbered 0 to 37, with two-digit Value codes rising from "01" to
	/// "92" with gaps. Many codes and names repeat those of T93Enum, but the integers differ for
	/// many of the shared members, so converting between the two enums by casting gives wrong
	/// results.
	/// </summary>
	[DataContract]
	public enum T94Enum
	{
		[EnumMember]
		[Value("01")]
		[Description("Curación")]
		Curacion = 0,

		[EnumMember]
		[Value("02")]
		[Description("Fallecimiento")]
		Fallecimiento = 1,

		[EnumMember]
		[Value("03")]
		[Description("Inspección médica")]
		InspeccionMedica = 2,

		[EnumMember]
		[Value("06")]
		[Description("Mejoría que permite realizar trabajo habitual")]
		MejoriaPermiteRealizarTrabajoHabitual = 3,

		[EnumMember]
		[Value("07")]
		[Description("Incomparecencia")]
		Incomparecencia = 4,

		[EnumMember]
		[Value("08")]
		[Description("De oficio por vencimiento")]
		DeOficioPorVencimiento = 5,

		/// <summary>
		/// DeOficioAgotamientoProrroga ("09") has no counterpart in T93Enum. Inserting it makes
		/// each following member one integer higher than its T93Enum namesake, up to
		/// RecuperacionCapacidadProfesional ("17"), where both enums use 11 again.
		/// </summary>
		[EnumMember]
		[Value("09")]
		[Description("De oficio por agotamiento de prórroga")]
		DeOficioAgotamientoProrroga = 6,

		[EnumMember]
		[Value("11")]
		[Description("Automática por otra baja")]
		AutomaticaPorOtraBaja = 7,

		[EnumMember]
		[Value("12")]
		[Description("Aprobada Incapacidad Permanente")]
		AprobadaIncapacidadPermanente = 8,

		[EnumMember]
		[Value("13")]
		[Description("Denegada Incapacidad Permanente")]
		DenegadaIncapacidadPermanente = 9,

		[EnumMember]
		[Value("14")]
		[Description("Pase a Jubilación")]
		PaseJubilacion = 10,

		/// <summary>
		/// From here through NoTenerCarencia ("25", 18), the integers match T93Enum.
		/// IncompatibilidadPrestacion is 19 here but 21 there, because this enum lacks codes "27"
		/// and "28".
		/// </summary>
		[EnumMember]
		[Value("17")]
		[Description("Recuperación de la capacidad profesional")]
		RecuperacionCapacidadProfesional = 11,

		[EnumMember]
		[Value("18")]
		[Description("Incomparecencia (contratos de formación)")]
		IncomparecenciaContratosFormacion = 12,

		[EnumMember]
		[Value("20")]
		[Description("Inicio de Maternidad comunicada por el SPS")]
		InicioMaternidadComunicadaPorSPS = 13,

		[EnumMember]
		[Value("21")]
		[Description("Cambio de contingencia")]
		CambioContingencia = 14,

		[EnumMember]
		[Value("22")]
		[Description("Expediente sancionador")]
		ExpedienteSancionador = 15,

		[EnumMember]
		[Value("23")]
		[Description("No presentar partes de confirmación")]
		NoPresentarPartesConfirmación = 16,

		[EnumMember]
		[Value("24")]
		[Description("Curación. Incorporación al trabajo")]
		CuracionIncorporacionTrabajo = 17,

		[EnumMember]
		[Value("25")]
		[Description("No tener carencia")]
		NoTenerCarencia = 18,

		[EnumMember]
		[Value("29")]
		[Description("Incompatibilidad de prestación")]
		IncompatibilidadPrestacion = 19,

		[EnumMember]
		[Value("30")]
		[Description("Incomparecencia a reconocimiento médico")]
		IncomparecenciaReconocimientoMedico = 20,

		[EnumMember]
		[Value("35")]
		[Description("Alta realizada desde unidades médicas")]
		AltaRealizadaDesdeUnidadesMedicas = 21,

		[EnumMember]
		[Value("39")]
		[Description("Recuperación capacidades profesionales (U. médicas)")]
		RecuperacionCapacidadesProfesionalesUmedicas = 22,

		/// <summary>
		/// AltaPorAplicacionLeyMedidas ("42") exists in this enum but not in T93Enum.
		/// </summary>
		[EnumMember]
		[Value("42")]
		[Description("Alta por aplicación de la Ley de Medidas")]
		AltaPorAplicacionLeyMedidas = 23,

		[EnumMember]
		[Value("44")]
		[Description("Fin de IT por inicio de Maternidad")]
		FinITInicioMaternidad = 24,

		/// <summary>
		/// This Description ends with a space, and any exact comparison of the description text
		/// includes it.
		/// </summary>
		[EnumMember]
		[Value("45")]
		[Description("Fin de IT por inicio de Paternidad ")]
		FinITInicioPaternidad = 25,

		[EnumMember]
		[Value("50")]
		[Description("Inicio de Maternidad (INSS + 365 días de IT)")]
		InicioMaternidadINSS365DiasIT = 26,

		[EnumMember]
		[Value("51")]
		[Description("Fallecimiento Ministerio de Justicia")]
		FallecimientoMinisterioJusticia = 27,

		[EnumMember]
		[Value("53")]
		[Description("Alta inspección INSS")]
		AltaInspecciónINSS = 28,

		[EnumMember]
		[Value("56")]
		[Description("Alta por fallecimiento INSS")]
		AltaFallecimientoINSS = 29,

		[EnumMember]
		[Value("59")]
		[Description("Incomparecencia al SPS por propuesta de alta de Mutua")]
		IncomparecenciaSPSPropuestaAltaMutua = 30,

		/// <summary>
		/// Codes "61", "62" and "67" appear in this enum but not in T93Enum.
		/// </summary>
		[EnumMember]
		[Value("61")]
		[Description("Agotamiento 545 días con carencia para Incapacidad Permanente")]
		Agotamiento545DiasCarenciaIncapacidadPermanente = 31,

		/// <summary>
		/// This member name contains ñ, a valid identifier letter, and it is written unchanged as
		/// the serialized member name.
		/// </summary>
		[EnumMember]
		[Value("62")]
		[Description("Agotamiento 545 días denegación Incapacidad Permanente 65 años")]
		Agotamiento545DiasDenegacionIncapacidadPermanente65Años = 32,

		[EnumMember]
		[Value("64")]
		[Description("Finalizado por la Mutua vía protocolo 2")]
		FinalizadoMutuaViaProtocolo2 = 33,

		[EnumMember]
		[Value("67")]
		[Description("Agotamiento 730 días")]
		Agotamiento730Dias = 34,

		/// <summary>
		/// Like T93Enum's code "89" member, this name carries the ordinal sign ª, but this member's
		/// code is "90". Codes "90" to "92" exist here and not in T93Enum.
		/// </summary>
		[EnumMember]
		[Value("90")]
		[Description("Alta notificada 1ª resolución artículo 170 TRLGSS")]
		AltaNotificada1ªResolucionArt170TRLGSS = 35,

		[EnumMember]
		[Value("91")]
		[Description("Formulada disconformidad con el alta sin acuse de recibo")]
		FormuladaDisconformidadAltaSinAcuseRecibo = 36,

		/// <summary>
		/// At 37, this member is the last and highest value. A new member added after it as 38
		/// leaves all earlier integers unchanged, whereas inserting one mid-list and renumbering
		/// would shift every stored value that follows it.
		/// </summary>
		[EnumMember]
		[Value("92")]
		[Description("Nueva baja emitida por el SPS sin acuse de recibo")]
		NuevaBajaEmitidaSPSSinAcuseRecibo = 37
	}
}
