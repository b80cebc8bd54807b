/*
 * Lists the causes of an interim contract as explicit numbers from 1 to 46, each marked
 * EnumMember. The first 25 also carry a one-letter Value, which is 'A' plus the number minus one;
 * for example, 13 gives 'A' + 12 = 'M'. Members from 26 onward have only the number.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Contratos
{
    /// <summary>
    /// Each cause maps to one letter code, A for 1 through Y for 25, in step with the number. Value
    /// 0 has no letter. A new cause needs both the next number and the next unused letter.
    /// </summary>
    [DataContract]
    public enum CausaInterinidadEnum
    {
        /// <summary>
        /// No member is 0, so default(CausaInterinidadEnum) names no cause and carries no letter.
        /// </summary>
        [Value("A")]
        [EnumMember]
        CausaInterinidadEnum_DerechoReservaPuesto = 1,

        [Value("B")]
        [EnumMember]
        CausaInterinidadEnum_MaternidadSinBonificacion = 2,

        [Value("C")]
        [EnumMember]
        CausaInterinidadEnum_ExcedenciaCuidadoHijosPrestacion = 3,

        [Value("D")]
        [EnumMember]
        CausaInterinidadEnum_ExcedenciaCuidadoHijosNoPrestacion = 4,

        [Value("E")]
        [EnumMember]
        CausaInterinidadEnum_ProcesoSeleccion = 5,

        /// <summary>
        /// MaternidadConBonificacion (6, F) is a different cause from MaternidadSinBonificacion (2,
        /// B). The letter, not the name stem, tells them apart in the Value.
        /// </summary>
        [Value("F")]
        [EnumMember]
        CausaInterinidadEnum_MaternidadConBonificacion = 6,

        [Value("G")]
        [EnumMember]
        CausaInterinidadEnum_Adopcion = 7,

        [Value("H")]
        [EnumMember]
        CausaInterinidadEnum_Acogimiento = 8,

        [Value("I")]
        [EnumMember]
        CausaInterinidadEnum_RiesgoEmbarazo = 9,

        [Value("J")]
        [EnumMember]
        CausaInterinidadEnum_TrabajadorFormacion = 10,

        [Value("K")]
        [EnumMember]
        CausaInterinidadEnum_MinusvalidosDesempleados = 11,

        [Value("L")]
        [EnumMember]
        CausaInterinidadEnum_ExcedenciaCuidadoFamiliar = 12,

        [Value("M")]
        [EnumMember]
        CausaInterinidadEnum_VictimasViolenciaGenero = 13,

        [Value("N")]
        [EnumMember]
        CausaInterinidadEnum_Paternidad = 14,

        [Value("O")]
        [EnumMember]
        CausaInterinidadEnum_RiesgoLactancia = 15,

        [Value("P")]
        [EnumMember]
        CausaInterinidadEnum_ContratadosPorAutonomos = 16,

        [Value("Q")]
        [EnumMember]
        CausaInterinidadEnum_VictimasViolenciaSexual = 17,

        [Value("R")]
        [EnumMember]
        CausaInterinidadEnum_EjecicioCorresponsableCuidadoMenor = 18,

        /// <summary>
        /// From 19 (S) to 25 (Y), the names carry an Autonomos or Autonomas suffix and repeat the
        /// stems of earlier causes. For example, Adopcion appears at both 7 (G) and 21 (U), and
        /// each has its own number and letter.
        /// </summary>
        [Value("S")]
        [EnumMember]
        CausaInterinidadEnum_MaternidadConBonificacionAutonomas = 19,

        [Value("T")]
        [EnumMember]
        CausaInterinidadEnum_PaternidadConBonificacionAutonomos = 20,

        [Value("U")]
        [EnumMember]
        CausaInterinidadEnum_AdopcionAutonomos = 21,

        [Value("V")]
        [EnumMember]
        CausaInterinidadEnum_AcogimientoAutonomos = 22,

        [Value("W")]
        [EnumMember]
        CausaInterinidadEnum_RiesgoLactanciaAutonomos = 23,

        [Value("X")]
        [EnumMember]
        CausaInterinidadEnum_RiesgoEmbarazoAutonomos = 24,

        /// <summary>
        /// Y is the last letter used, so Z is free.
        /// </summary>
        [Value("Y")]
        [EnumMember]
        CausaInterinidadEnum_EjercicioCorresponsableAutonomos = 25,
        /// <summary>
        /// From 26 onward, no member has a Value attribute, so these causes carry no letter for any
        /// code that reads it.
        /// </summary>
        [EnumMember]
        AccidenteTrabajoEnfermedadProfesional = 26,
        [EnumMember]
        Ampliacion = 27,
        [EnumMember]
        AusenciaDerechoReservaPuesto = 28,
        [EnumMember]
        CambioPuestolaboral = 29,
        [EnumMember]
        ContratacionIndefinidaDireccion = 30,
        [EnumMember]
        Desempleado = 31,
        [EnumMember]
        EmpleadoFijoProgramacionPeriodica = 32,
        [EnumMember]
        IncorporacionTrabajadorReservaPuestoNoDerechoConservacion = 33,
        [EnumMember]
        InicioProcesoSeleccionPromocion = 34,
        /// <summary>
        /// PersonaConExcedencia (35) and PersonaEnExcedencia (37) are separate values even though
        /// their names are nearly identical.
        /// </summary>
        [EnumMember]
        PersonaConExcedencia = 35,
        [EnumMember]
        PersonaConSuspensionContrato = 36,
        [EnumMember]
        PersonaEnExcedencia = 37,
        [EnumMember]
        PersonaFallecidaJubiladaIncapacidad = 38,
        [EnumMember]
        PersonaJubiladaParcialmente = 39,
        [EnumMember]
        PersonaPapelCaractereTemporal = 40,
        [EnumMember]
        PruebaSelectivaProcesoSeleccion = 41,
        [EnumMember]
        Sustitucion = 42,
        [EnumMember]
        SustitucionTrabajadorPermisoEvasa = 43,
        [EnumMember]
        SustitucionTrabajadorRealizaFormacionPractica = 44,
        [EnumMember]
        TrabajadorRealizaPeriodoPruebaPuestoTrabajo = 45,
        /// <summary>
        /// 46 is the highest value, and the numbers from 26 up run without gaps, so the next cause
        /// takes 47.
        /// </summary>
        [EnumMember]
        VacantePuestoTrabajoProcesoSeleccionPromocion = 46,
    }
}
