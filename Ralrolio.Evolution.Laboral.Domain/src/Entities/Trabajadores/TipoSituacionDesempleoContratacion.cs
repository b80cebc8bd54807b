/*
 * Lists the unemployment or hiring situations of a worker as a data contract enum, in two groups.
 * Members with values 0 to 27 each carry an EnumOrder and a ValueAttribute code, while members 28
 * to 53 have explicit numbers and neither attribute. Anything that reads order or code from these
 * attributes finds none on the second group. Since every member has EnumMember,
 * DataContractSerializer writes the member name, so renaming any member changes the serialized
 * form.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System.Runtime.Serialization;

    using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

    /// <summary>
    /// Each member carries a display order and a code; the member's numeric value is its
    /// declaration position, which is not the same as either, so do not assume one from another.
    /// </summary>
    [DataContractAttribute]
    public enum TipoSituacionDesempleoContratacion
    {
        /// <summary>
        /// This member has value 0, order 1 and code "1". For every digit-coded member through
        /// NoInscritoEnLaOficinaDeEmpleo, the numeric value is one less than both order and code,
        /// for example value 8, order 9, code "9".
        /// </summary>
        [EnumOrder(Order = 1)]
        [ValueAttribute("1")]
        [EnumMember]
        DesempleadoinscritoenlaOficinadeEmpleo,

        [EnumOrder(Order = 2)]
        [ValueAttribute("2")]
        [EnumMember]
        DesempleadoinscritoenlaOficinadeEmpleodurantemasde12meses,

        [EnumOrder(Order = 3)]
        [ValueAttribute("3")]
        [EnumMember]
        DesempleadoSubsidioRegimenEspecialAgrario,

        [EnumOrder(Order = 4)]
        [ValueAttribute("4")]
        [EnumMember]
        BeneficiarioPrestacionDesempleoContributivaoAsistencialdurantemasde1anyo,

        [EnumOrder(Order = 5)]
        [ValueAttribute("5")]
        [EnumMember]
        DesempleadoinscritoenlaOficinadeEmpleomasde6meses,

        [EnumOrder(Order = 6)]
        [ValueAttribute("6")]
        [EnumMember]
        BeneficiarioPrestacionDesempleoalquefaltaunanyooomasdepercepciondeprestacion,

        [EnumOrder(Order = 7)]
        [ValueAttribute("7")]
        [EnumMember]
        BeneficiariodesubsidiopordesempleoMayorde52anyos,

        [EnumOrder(Order = 8)]
        [ValueAttribute("8")]
        [EnumMember]
        DesempleadoexcedentesectortextilFalta1anyodepercepciondeprestacion,

        [EnumOrder(Order = 9)]
        [ValueAttribute("9")]
        [EnumMember]
        NoInscritoEnLaOficinaDeEmpleo,

        /// <summary>
        /// From here on the codes are letters instead of digits, so the code is a string and must
        /// not be parsed as a number.
        /// </summary>
        [EnumOrder(Order = 10)]
        [ValueAttribute("T")]
        [EnumMember]
        Desempleadoexcedentesectortextil,

        /// <summary>
        /// This member is value 10, order 11, code "U". Through
        /// Desempleadosintitulooficialdeensenyanza (value 22, order 23) the value stays at order
        /// minus one. The letter codes follow no alphabetical sequence, since F and G come after T
        /// and U.
        /// </summary>
        [EnumOrder(Order = 11)]
        [ValueAttribute("U")]
        [EnumMember]
        Desempleadomasde6mesesexcedentesectortextil,

        [EnumOrder(Order = 12)]
        [ValueAttribute("F")]
        [EnumMember]
        DesempleadoinscritoenlaOficinadeEmpleoCargafamiliar,

        [EnumOrder(Order = 13)]
        [ValueAttribute("G")]
        [EnumMember]
        Desempleadoinscritoenlaoficinadeempleomasde6mesesCargafamiliar,

        [EnumOrder(Order = 14)]
        [ValueAttribute("A")]
        [EnumMember]
        Beneficiarioprestaciondedesempleo,

        [EnumOrder(Order = 15)]
        [ValueAttribute("M")]
        [EnumMember]
        DesempleadocontratodetrabajoCTP,

        [EnumOrder(Order = 16)]
        [ValueAttribute("B")]
        [EnumMember]
        Desempleadoconproblemasdeempleabilidad,

        [EnumOrder(Order = 17)]
        [ValueAttribute("C")]
        [EnumMember]
        Desempleado01012011,

        [EnumOrder(Order = 18)]
        [ValueAttribute("D")]
        [EnumMember]
        InscritoOficinadeEmpleoalmenos12menlosultimos18m,

        [EnumOrder(Order = 19)]
        [ValueAttribute("E")]
        [EnumMember]
        Desempleado16082011,

        [EnumOrder(Order = 20)]
        [ValueAttribute("H")]
        [EnumMember]
        Desempleadosinexperiencialaboraloinferiora3meses,

        [EnumOrder(Order = 21)]
        [ValueAttribute("I")]
        [EnumMember]
        Desempleadoprocedentedeotrosectordeactividad,

        [EnumOrder(Order = 22)]
        [ValueAttribute("J")]
        [EnumMember]
        Desempleadosinexperiencialaboraloinferiora3mesesEmpleojoven,

        [EnumOrder(Order = 23)]
        [ValueAttribute("K")]
        [EnumMember]
        Desempleadosintitulooficialdeensenyanza,

        /// <summary>
        /// Declared out of order on purpose or not, this sits before Desempleado12MesesEn18Meses in
        /// the source yet has order 25; sorting must use EnumOrder, not the numeric value.
        /// </summary>
        [EnumOrder(Order = 25)]
        [ValueAttribute("P")]
        [EnumMember]
        TarifaPlana,

        /// <summary>
        /// This member is value 24 but order 26. TarifaPlana is 23 with order 25, and
        /// Desempleado12MesesEn18Meses is 25 with order 24. For these three members, value and
        /// order do not differ by one; from ConversionAIndefinidoTrabajadoresAgrarios (26, order
        /// 27) the offset of one returns.
        /// </summary>
        [EnumOrder(Order = 26)]
        [ValueAttribute("R")]
        [EnumMember]
        TarifaReducida,

        /// <summary>
        /// Order 24 places this before TarifaPlana when sorted by EnumOrder, although it is
        /// declared after TarifaReducida.
        /// </summary>
        [EnumOrder(Order = 24)]
        [ValueAttribute("L")]
        [EnumMember]
        Desempleado12MesesEn18Meses,

        /// <summary>
        /// Appending new members at the end keeps existing numeric values stable for stored or
        /// exchanged data.
        /// </summary>
        [EnumOrder(Order = 27)]
        [ValueAttribute("V")]
        [EnumMember]
        ConversionAIndefinidoTrabajadoresAgrarios,

        /// <summary>
        /// This member takes the implicit value 27, the last in the attributed group. An implicit
        /// member added between here and the next line would take 28 and silently duplicate
        /// DerivadoContratacionIndefinidaAgenciaColocacion.
        /// </summary>
        [EnumOrder(Order = 28)]
        [ValueAttribute("W")]
        [EnumMember]
        ColectivoExcluidoInscripcion,
        /// <summary>
        /// Pinning this member to 28 continues the numbering with no gap after the implicit block.
        /// From here on every value is explicit and does not shift when members above are
        /// reordered.
        /// </summary>
        [EnumMember]
        DerivadoContratacionIndefinidaAgenciaColocacion = 28,
        [EnumMember]
        DesempleadoMasDe12MesesNoSatisfaceCapitalPrima = 29,
        [EnumMember]
        DesempleadoMasDe1AnyoSatisfaceCapitalPrima = 30,
        [EnumMember]
        DesempleadoMasDe6MesesMenosDe12 = 31,
        [EnumMember]
        DesempleadoMayorCualquierEdadLargaDuracion = 32,
        [EnumMember]
        DesempleadoMenosDeUnMesYMasDe12Meses = 33,
        [EnumMember]
        DesempleadoRelevoPosterior01012021 = 34,
        [EnumMember]
        DesempleoOrinToral = 35,
        /// <summary>
        /// The identifier contains an accented letter, and DataContractSerializer writes the name
        /// as is. Whatever reads the serialized value must match that exact character.
        /// </summary>
        [EnumMember]
        EmpleoCarácterGeneral = 36,
        [EnumMember]
        EmpleoPorCuentaAjena45Anyos = 37,
        [EnumMember]
        Extutelado = 38,
        [EnumMember]
        Inscrito = 39,
        [EnumMember]
        InscritoDesempleadoServiciosPublicosEmpleo = 40,
        [EnumMember]
        Moratoria = 41,
        [EnumMember]
        MujeresSubrepresentadasSectoresProfesionalesEmpleo = 42,
        [EnumMember]
        MujeresSubrepresentadasSectoresProfesionalesEmpleoEmpresasInclusion = 43,
        [EnumMember]
        NoDesempleadoRelevoAnterior01012021 = 44,
        [EnumMember]
        No_Desempleado = 45,
        [EnumMember]
        PerceptorSubsidio = 46,
        [EnumMember]
        PersonaPrivacionLibertadReinsercionSocial = 47,
        [EnumMember]
        PersonaPrivacionLibertadReinsercionSocialPES = 48,
        [EnumMember]
        ProgramaREAdecã = 49,
        [EnumMember]
        SituacionDeDesempleoPDE = 50,
        [EnumMember]
        TrabajadorDesempleadoParoInferior6Meses = 51,
        [EnumMember]
        TrabajadorReferenciadoAgenciaColocacion = 52,
        /// <summary>
        /// At 53 this is the highest value, so a new member needs 54 or another unused number. C#
        /// would accept a repeated value without complaint.
        /// </summary>
        [EnumMember]
        VictimasViolenciaGeneroPES = 53,

    }
}
