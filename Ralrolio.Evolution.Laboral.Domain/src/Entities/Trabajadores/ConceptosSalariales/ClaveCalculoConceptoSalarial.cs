/*
 * Lists the calculation keys for a worker's salary concepts as a data contract enum. Single
 * letters and short codes take implicit values from 0 to 36, and named keys sit at fixed values
 * from 100 to 161. Because every member carries EnumMember, DataContractSerializer writes the
 * member name, so renaming a member changes the serialized form even if its number stays the same.
 * Stored integers and casts depend only on the numeric value.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Numeric values follow declaration order up to C, which is 24; X is forced to 28, so 25 to 27
    /// are unused and every member after X continues from 29.
    /// </summary>
    [DataContract]
    public enum ClaveCalculoConceptoSalarial
    {
        [EnumMember]
        F,

        [EnumMember]
        K,

        [EnumMember]
        W,

        [EnumMember]
        D,

        [EnumMember]
        T,

        [EnumMember]
        B,

        [EnumMember]
        V,

        [EnumMember]
        G,

        [EnumMember]
        M,

        [EnumMember]
        S,

        [EnumMember]
        E,

        [EnumMember]
        H,

        [EnumMember]
        N,

        [EnumMember]
        P,

        /// <summary>
        /// Inserting or reordering members before this one changes its numeric value and those of
        /// all later members.
        /// </summary>
        [EnumMember]
        PorcentajeSMI,

        /// <summary>
        /// Counting from F at 0, O lands on 15, one past PorcentajeSMI at 14.
        /// </summary>
        [EnumMember]
        O,

        [EnumMember]
        U,

        [EnumMember]
        Z,

        [EnumMember]
        Q,

        [EnumMember]
        I,

        [EnumMember]
        R,

        [EnumMember]
        J,

        [EnumMember]
        L,

        [EnumMember]
        Y,

        [EnumMember]
        C,

        /// <summary>
        /// Changing or removing this explicit value renumbers Formula and every later member.
        /// </summary>
        [EnumMember]
        X = 28,

        /// <summary>
        /// Formula is 29 because it directly follows X at 28. The chain then runs LF 30, LFN 31, PG
        /// 32, A 33, HM 34 and EX 35, up to QW at 36.
        /// </summary>
        [EnumMember]
        Formula,

        [EnumMember]
        LF,

        [EnumMember]
        LFN,

        [EnumMember]
        PG,

        [EnumMember]
        A,

        [EnumMember]
        HM,

        [EnumMember]
        EX,

        /// <summary>
        /// QW at 36 is the last implicit value, and 37 to 99 are unused. An implicit member
        /// appended after QW would take 37. A value of 100 or more would collide with
        /// PorcentajeSumaConceptos or a later key, and C# accepts a duplicate value without error,
        /// leaving two names on one number.
        /// </summary>
        [EnumMember]
        QW,
        // Keys from 100 on are named by the agreement, worker-concept and payslip DTOs; no
        // calculation of this version sets or reads them.
        [EnumMember] PorcentajeSumaConceptos = 100,
        /// <summary>
        /// Values from here on are explicit, so members in this block can be moved without
        /// renumbering, but each number must stay unique within the enum.
        /// </summary>
        [EnumMember] SumaConceptos = 101,
        [EnumMember] Media = 102,
        [EnumMember] Suma = 103,
        [EnumMember] PorValor = 104,
        [EnumMember] ValorAdicional = 105,
        [EnumMember] PORCENTAJE_CONCEPTOS_INCLUIDOS = 106,
        [EnumMember] PORCENTAJE_CONCEPTOS_SALARIALES_INCLUIDOS = 107,
        [EnumMember] ConceptoIRPF = 108,
        [EnumMember] ConceptoQuePervive = 109,
        [EnumMember] FormulaAplicadaAUnidades = 110,
        [EnumMember] ComplementoSalarialBase1 = 111,
        [EnumMember] ComplementoPorMejoraDeSalarioBase = 112,
        [EnumMember] ComplementoPorMejoraDeSalarioConvenioEspecifico = 113,
        [EnumMember] ComplementoPorMejoraDeSalarioConvenioIntegrador = 114,
        [EnumMember] PagoSubrrogado = 115,
        [EnumMember] Pensium = 116,
        [EnumMember] PermisosRetribuidosLegales = 117,
        [EnumMember] ComplementoPorProduccionPorAntiguedadPromedioMedia = 118,
        [EnumMember] RetLabSobreIndemnizacionesPorDespido = 119,
        [EnumMember] RetLabSobreDesplazamientos = 120,
        [EnumMember] RetLabSobrePlusDesarraigo = 121,
        [EnumMember] RetLabSobrePlusTransporte = 122,
        [EnumMember] RetLabSobreReduccionPerjudiciales = 123,
        [EnumMember] RetLabSobrePrestacionesPorMaternidad = 124,
        [EnumMember] HorasExtras = 125,
        [EnumMember] HorasComplementarias = 126,
        [EnumMember] ImporteConceptoAutomatico = 127,
        [EnumMember] HorasExtrasFijas = 128,
        [EnumMember] PPE = 129,
        /// <summary>
        /// Ninguno is 130, not 0, so default(ClaveCalculoConceptoSalarial) reads as F, and a "no
        /// key" value has to be assigned explicitly.
        /// </summary>
        [EnumMember]
        Ninguno = 130,
        [EnumMember]
        ConceptoSalarial = 131,
        [EnumMember]
        FormulasVacaciones = 132,
        [EnumMember]
        Normalizar = 133,
        [EnumMember]
        ContratacionABContexto = 134,
        [EnumMember]
        MontoFijo = 135,
        [EnumMember]
        Porcentaje = 136,
        [EnumMember]
        PorcentajeBrutoMasConceptosAfectos = 137,
        [EnumMember]
        VabP = 138,
        [EnumMember]
        CantidadFija = 139,
        [EnumMember]
        PorCientoDelSalarioBase = 140,
        [EnumMember]
        PorCientoDelSalarioBaseDeCategoriaProfesional = 141,
        [EnumMember]
        PorDias = 142,
        [EnumMember]
        PorHoras = 143,
        [EnumMember]
        PorCientoPercibidoMesAnterior = 144,
        [EnumMember]
        PorCientoSobreConceptosNoSalariales = 145,
        [EnumMember]
        PorCientoSobreConceptosSalariales = 146,
        [EnumMember]
        Vacaciones = 147,
        /// <summary>
        /// Importe here is 148 and Porcentaje is 136, while BrutoNetoTrabajador has Importe at 6
        /// and Porcentaje at 8. Converting between the two enums therefore has to go by name, not
        /// by cast.
        /// </summary>
        [EnumMember]
        Importe = 148,
        [EnumMember]
        Conformidad = 149,
        [EnumMember]
        Cuantioso = 150,
        [EnumMember]
        PrecioUnitarioBasico = 151,
        [EnumMember]
        PrecioUnitarioBasicoCoeficiente = 152,
        [EnumMember]
        SumaAportacionEmpresaProrrateo = 153,
        [EnumMember]
        SumaAportacionEmpresaPrimaPrejubilacion = 154,
        [EnumMember]
        AportacionEmpresaDesempleo = 155,
        [EnumMember]
        AportacionEmpresaAccidentesTrabajo = 156,
        [EnumMember]
        AportacionEmpresaFogasa = 157,
        [EnumMember]
        AportacionEmpresaProfesionalTrabajo = 158,
        [EnumMember]
        AportacionEmpresaCoebertura = 159,
        [EnumMember]
        AportacionEmpresaBonificableAvisoPrevio = 160,
        /// <summary>
        /// At 161 this is the highest value, so a new explicit key would take 162 to stay unique.
        /// </summary>
        [EnumMember]
        AportacionEmpresaAvisoPrevio = 161,
    }
}
