/*
 * Two enums list programme orders and regulation references. Most members pair a Description text
 * and a short Value code with their integer. The integer and the code differ: PrimeraExperiencia
 * is 0 but carries Value "1". Code that needs the code string must read the Value attribute rather
 * than cast the member to int. Serialization through EnumMember goes by member name, so renaming a
 * member changes the wire form even when the integer stays.
 */
using System.ComponentModel;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
	/// <summary>
	/// Members are numbered 0 to 7 in order, so the default value is PrimeraExperiencia.
	/// </summary>
	[DataContract]
	public enum TxOrdMinEnum
	{
		/// <summary>
		/// Value codes run "1" to "4" for members 0 to 3, then switch to the letters "A" to "D" for
		/// members 4 to 7.
		/// </summary>
		[Description("Primera Experiencia - Orden TES/1152/2021. 27/10/2021-Cto.420")]
		[Value("1")]
		[EnumMember]
		PrimeraExperiencia = 0,

		[Description("Programa Investigo MRR - Orden TES/1267/2021. 20/11/2021-Cto.100,406,412,420")]
		[Value("2")]
		[EnumMember]
		ProgramaInvestigo = 1,

		[Description("Programa Mujeres Rural y Urbana MRR - Orden TES/1121/2021. 31/12/2021-Todos los ctos excepto cto.405/505, 409/509, 412, 413/513")]
		[Value("3")]
		[EnumMember]
		ProgramaMujeresRural = 2,

		[Description("Programa TándEM MRR - Orden TES/1153/2021. 10/10/2021- Cto. 421, 521")]
		[Value("4")]
		[EnumMember]
		ProgramaTandEM421 = 3,

		/// <summary>
		/// From this member on the code is a letter, so the Value strings cannot be parsed as
		/// numbers across the whole enum.
		/// </summary>
		[Description("Programa TándEM (Personal docente, directivo y de apoyo). 31/12/2021-Cto.406/506")]
		[Value("A")]
		[EnumMember]
		ProgramaTandEM = 4,

		[Description("Personal para la ejecución de los fondos del PRTR. 31/12/2021-Cto.406/506")]
		[Value("B")]
		[EnumMember]
		PersonaltPRTR = 5,

		[Description("Otros Programas. 31/12/2021-Cto.406/506")]
		[Value("C")]
		[EnumMember]
		OtrosProgramas = 6,

		[Description("Programas de carácter temporal financiados con fondos europeos. 31/12/2021-Cto.406/506")]
		[Value("D")]
		[EnumMember]
		ProgramasCaracterTemporal = 7
	}

	/// <summary>
	/// TxReaDec uses letter codes ("S", then "A" to "D") for members 0 to 4 and digit codes "1" to
	/// "6" for members 5 to 10. The same code string, such as "A", therefore means different
	/// entries here and in TxOrdMinEnum, and each code must be read against its own type.
	/// </summary>
	[DataContract]
	public enum TxReaDec
	{
		/// <summary>
		/// The default value 0 is RD_368_2021, whose Value code is "S".
		/// </summary>
		[Description("RD 368/2021. Cto: 421")]
		[Value("S")]
		[EnumMember]
		RD_368_2021 = 0,

		[Description("RD 1435/1985 (Artistas). 31/03/2022 - Cto: 407/507")]
		[Value("A")]
		[EnumMember]
		RD_1435_1985_Artistas = 1,

		[Description("RD 1435/1985 (Personal Técnico o Auxiliar). 31/03/2022 - Cto: 407/507")]
		[Value("B")]
		[EnumMember]
		RD_1435_1985_Personal_Tecnico = 2,

		[Description("RD 1006/1985. 31/03/2022 - Cto: 413/513")]
		[Value("C")]
		[EnumMember]
		RD_1006_1985 = 3,

		[Description("RDL 7/2024 (Afectados DANA). 19/12/2024-31/12/2025 - Cto: 405/505")]
		[Value("D")]
		[EnumMember]
		RDL_7_2024_AfectadosDANA = 4,

		[Description("Ley Orgánica de Universidades 6/2001 (PROFESOR/A AYUDANTE DOCTOR/A). 31/03/2022 - Cto: 409")]
		[Value("1")]
		[EnumMember]
		LeyOrganicaUniversidadesPROFESORAYUDANTEDOCTOR = 5,

		[Description("Ley Orgánica de Universidades 6/2001 (PROFESOR/A VISITANTE). 31/03/2022-11/04/2023 - Cto: 409/509")]
		[Value("2")]
		[EnumMember]
		LeyOrganicaUniversidadesPROFESORVISITANTE = 6,

		[Description("Ley Orgánica de Universidades 6/2001 (AYUDANTES). 11/04/2023 - Cto: 409")]
		[Value("3")]
		[EnumMember]
		LeyOrganicaUniversidadesAYUDANTES = 7,

		[Description("Ley Orgánica de Universidades 6/2001 (PROFESOR/A ASOCIADO/A). 11/04/2023 - Cto: 509")]
		[Value("4")]
		[EnumMember]
		LeyOrganicaUniversidadesPROFESORASOCIADO = 8,

		[Description("Ley Orgánica del Sistema Universitario 2/2023 (PROFESOR/A AYUDANTE DOCTOR/A). 12/04/2023 - Cto: 409")]
		[Value("5")]
		[EnumMember]
		LeyOrganicaUniversidadesPROFESORAYUDANTEDOCTOR2_2023 = 9,

		[Description("Ley Orgánica del Sistema Universitario 2/2023 (PROFESOR/A VISITANTE). 12/04/2023 - Cto: 409/509")]
		[Value("6")]
		[EnumMember]
		LeyOrganicaUniversidadesPROFESORVISITANTE2_2023
 = 10,
		/// <summary>
		/// Members 11 to 18 carry only EnumMember, with no Description or Value attribute.
		/// </summary>
		[EnumMember]
		Ley_6_2001_Universidades_contratos_excepcionales_art_50_2 = 11,
		[EnumMember]
		Ley_Org_Sis_Universitario_2_2023_Art_54_SUBPARRAFO_D_2 = 12,
		[EnumMember]
		Ley_Org_Sis_Universitario_2_2023_Art_54_SUBPARRAFO_F_POSDOCTORALES = 13,
		[EnumMember]
		Ley_Org_Universidades_6_2001_APART_A = 14,
		[EnumMember]
		Ley_Org_Universidades_6_2001_art_114_1_y_115_APART_A = 15,
		[EnumMember]
		Ley_Org_Universidades_6_2001_art_115_APART_A_1_a_POSDOCTORALES_4_Y_5 = 16,
		[EnumMember]
		Real_Decreto_1435_1985_Apartado_1 = 17,
		[EnumMember]
		Real_Decreto_1435_1985_Apartado_2 = 18,
	}
}
