// ReSharper disable once CheckNamespace
namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
	using System.Runtime.Serialization;
	using System.ComponentModel;
	using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

	/// <summary>
	/// Forty-two members are numbered 0 to 41 in declaration order, while the two-digit Value codes
	/// climb from "01" to "89" with gaps. Code equals integer plus one only for the first three
	/// members: InspeccionMedica = 2 carries "03", but MejoriaPermiteRealizarTrabajoHabitual = 3
	/// carries "06".
	/// </summary>
	[DataContract]
	public enum T93Enum
	{
		/// <summary>
		/// Codes keep their leading zero. "01" and "1" are different strings, so a lookup by Value
		/// text must use the two-digit form.
		/// </summary>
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
		/// AutomaticaPorOtraBaja shares code "11" with the T94Enum member of the same name, but it
		/// is 6 here and 7 there because T94Enum adds "09" before it. Casting the integer from one
		/// enum to the other would pick the wrong member, so convert by Value code or by name.
		/// </summary>
		[EnumMember]
		[Value("11")]
		[Description("Automática por otra baja")]
		AutomaticaPorOtraBaja = 6,

		[EnumMember]
		[Value("12")]
		[Description("Aprobada Incapacidad Permanente")]
		AprobadaIncapacidadPermanente = 7,

		[EnumMember]
		[Value("13")]
		[Description("Denegada Incapacidad Permanente")]
		DenegadaIncapacidadPermanente = 8,

		[EnumMember]
		[Value("14")]
		[Description("Pase a Jubilación")]
		PaseJubilacion = 9,

		[EnumMember]
		[Value("16")]
		[Description("Pase a Pago Directo del INSS/ISM")]
		PasePagoDirectoINSSISM = 10,

		/// <summary>
		/// From here through NoTenerCarencia ("25", 18), the integers coincide again with T94Enum,
		/// because this enum's extra "16" offsets T94Enum's extra "09". The member after
		/// NoTenerCarencia, PasePagoMutua = 19 with code "27", has no counterpart in T94Enum.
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
		[Value("27")]
		[Description("Pase a pago de Mutua")]
		PasePagoMutua = 19,

		[EnumMember]
		[Value("28")]
		[Description("Pase a pago de Empresa")]
		PasePagoEmpresa = 20,

		[EnumMember]
		[Value("29")]
		[Description("Incompatibilidad de prestación")]
		IncompatibilidadPrestacion = 21,

		[EnumMember]
		[Value("30")]
		[Description("Incomparecencia a reconocimiento médico")]
		IncomparecenciaReconocimientoMedico = 22,

		[EnumMember]
		[Value("31")]
		[Description("Extinción de la relación laboral")]
		ExtincionRelacionLaboral = 23,

		[EnumMember]
		[Value("33")]
		[Description("Proceso de empresa colaboradora")]
		ProcesoEmpresaColaboradora = 24,

		[EnumMember]
		[Value("34")]
		[Description("Proceso de empresa subrogada")]
		ProcesoEmpresaSubrogada = 25,

		[EnumMember]
		[Value("35")]
		[Description("Alta realizada desde unidades médicas")]
		AltaRealizadaDesdeUnidadesMedicas = 26,

		[EnumMember]
		[Value("36")]
		[Description("Alta a efectos económicos artículo 170 TRLGSS")]
		AltaEfectosEconomicosArt170TRLGSS = 27,

		[EnumMember]
		[Value("39")]
		[Description("Recuperación capacidades profesionales (U. médicas)")]
		RecuperacionCapacidadesProfesionalesUmedicas = 28,

		/// <summary>
		/// FinITInicioMaternidad shares code "44" with T94Enum, but it is 29 here and 24 there.
		/// </summary>
		[EnumMember]
		[Value("44")]
		[Description("Fin de IT por inicio de Maternidad")]
		FinITInicioMaternidad = 29,

		/// <summary>
		/// This Description ends with a space, which stays part of any exact comparison of the
		/// description text.
		/// </summary>
		[EnumMember]
		[Value("45")]
		[Description("Fin de IT por inicio de Paternidad ")]
		FinITInicioPaternidad = 30,

		[EnumMember]
		[Value("50")]
		[Description("Inicio de Maternidad (INSS + 365 días de IT)")]
		InicioMaternidadINSS365DiasIT = 31,

		[EnumMember]
		[Value("51")]
		[Description("Fallecimiento Ministerio de Justicia")]
		FallecimientoMinisterioJusticia = 32,

		[EnumMember]
		[Value("53")]
		[Description("Alta inspección INSS")]
		AltaInspecciónINSS = 33,

		[EnumMember]
		[Value("56")]
		[Description("Alta por fallecimiento INSS")]
		AltaFallecimientoINSS = 34,

		[EnumMember]
		[Value("59")]
		[Description("Incomparecencia al SPS por propuesta de alta de Mutua")]
		IncomparecenciaSPSPropuestaAltaMutua = 35,

		[EnumMember]
		[Value("64")]
		[Description("Finalizado por la Mutua vía protocolo 2")]
		FinalizadoMutuaViaProtocolo2 = 36,

		[EnumMember]
		[Value("70")]
		[Description("Suspensión cautelar incomparecencia")]
		SuspensionCautelarIncomparecencia = 37,

		/// <summary>
		/// Codes "85", "86" and "87" also appear in T95Enum, where they are 2, 3 and 4 instead of
		/// 38, 39 and 40. Mapping between these enums must therefore go by code, not by integer.
		/// </summary>
		[EnumMember]
		[Value("85")]
		[Description("Propuesta Incapacidad Permanente por agotamiento 365 días")]
		PropuestaIncapacidadPermanenteAgotamiento365Dias = 38,

		[EnumMember]
		[Value("86")]
		[Description("Propuesta Incapacidad Permanente en prórroga de IT más de 365 días")]
		PropuestaIncapacidadPermanenteProrrogaITMas365Dias = 39,

		[EnumMember]
		[Value("87")]
		[Description("Propuesta Incapacidad Permanente por agotamiento 545 días")]
		PropuestaIncapacidadPermanenteAgotamiento545Dias = 40,

		/// <summary>
		/// The member name contains the ordinal sign ª, which C# accepts as a letter in
		/// identifiers. Data-contract serialization writes it as part of the member name, so the
		/// serialized text includes that character.
		/// </summary>
		[EnumMember]
		[Value("89")]
		[Description("Alta médica emitida 1ª resolución artículo 170 TRLGSS")]
		AltaMedicaEmitida1ªResolucionArt170TRLGSS = 41
	}
}
