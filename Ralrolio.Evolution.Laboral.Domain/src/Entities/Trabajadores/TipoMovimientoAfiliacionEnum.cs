/*
 * Lists the affiliation movement types as a data contract enum whose members are numbered by
 * position from 0. The first 65 members, MA to EDP, each carry a [Description] holding a short
 * code equal to the name. From AFD onward only CORREGIR_FECHA_ALTA has a [Description], and it
 * repeats the code of MFR. Every member carries [EnumMember], so serialized data holds names while
 * integer storage holds positions.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Tipos de movimientos de afiliación.
    /// </summary>
    [DataContractAttribute]
    public enum TipoMovimientoAfiliacionEnum
    {
        /// <summary>
        /// The Description text of each member matches its name exactly, so code that reads the
        /// Description gets the same string as the member name.
        /// </summary>
        [Description("MA")]
        [EnumMember]
        MA,

        [Description("MB")]
        [EnumMember]
        MB,

        [Description("MG")]
        [EnumMember]
        MG,

        [Description("ME")]
        [EnumMember]
        ME,

        [Description("MC")]
        [EnumMember]
        MC,

        [Description("MT")]
        [EnumMember]
        MT,

        [Description("MD")]
        [EnumMember]
        MD,

        [Description("MR")]
        [EnumMember]
        MR,

        /// <summary>
        /// Members have no explicit numbers, so each underlying value is its position; insert new
        /// members only at the end to keep the stored integers stable.
        /// </summary>
        [Description("CP")]
        [EnumMember]
        CP,

        [Description("CH")]
        [EnumMember]
        CH,

        [Description("CD")]
        [EnumMember]
        CD,

        [Description("CA")]
        [EnumMember]
        CA,

        /// <summary>
        /// MA to CB occupy positions 0 to 12, and CB is the last of the opening two-letter codes.
        /// </summary>
        [Description("CB")]
        [EnumMember]
        CB,

        /// <summary>
        /// The codes here run to three characters while the earlier ones have two, so a field that
        /// holds a code must fit at least three characters.
        /// </summary>
        [Description("CCP")]
        [EnumMember]
        CCP,

        [Description("CCJ")]
        [EnumMember]
        CCJ,

        [Description("MJR")]
        [EnumMember]
        MJR,

        /// <summary>
        /// MFR is position 16. CORREGIR_FECHA_ALTA near the end has the same Description, so a
        /// search that turns "MFR" back into a member meets two matches, and one that stops at the
        /// first hit in declaration order returns MFR.
        /// </summary>
        [Description("MFR")]
        [EnumMember]
        MFR,

        [Description("ASA")]
        [EnumMember]
        ASA,

        [Description("MSA")]
        [EnumMember]
        MSA,

        [Description("ESA")]
        [EnumMember]
        ESA,

        [Description("CJR")]
        [EnumMember]
        CJR,

        [Description("ASC")]
        [EnumMember]
        ASC,

        [Description("MSC")]
        [EnumMember]
        MSC,

        [Description("ESC")]
        [EnumMember]
        ESC,

        [Description("ACT")]
        [EnumMember]
        ACT,

        [Description("MCT")]
        [EnumMember]
        MCT,

        [Description("ECT")]
        [EnumMember]
        ECT,

        [Description("ADT")]
        [EnumMember]
        ADT,

        [Description("EDT")]
        [EnumMember]
        EDT,

        [Description("AMC")]
        [EnumMember]
        AMC,

        [Description("AIT")]
        [EnumMember]
        AIT,

        [Description("CIT")]
        [EnumMember]
        CIT,

        [Description("EIT")]
        [EnumMember]
        EIT,

        [Description("IDC")]
        [EnumMember]
        IDC,

        [Description("CTO")]
        [EnumMember]
        CTO,

        [Description("MTE")]
        [EnumMember]
        MTE,

        [Description("MIN")]
        [EnumMember]
        MIN,

        [Description("PLT")]
        [EnumMember]
        PLT,

        [Description("RLT")]
        [EnumMember]
        RLT,

        [Description("ABA")]
        [EnumMember]
        ABA,

        [Description("MBA")]
        [EnumMember]
        MBA,

        [Description("EBA")]
        [EnumMember]
        EBA,

        /// <summary>
        /// CU at 42 starts a run that mixes two-letter codes (CU, CS, CT, CL, CC) with three-letter
        /// ones, so code length cannot be inferred from a member's position.
        /// </summary>
        [Description("CU")]
        [EnumMember]
        CU,

        [Description("CS")]
        [EnumMember]
        CS,

        [Description("CT")]
        [EnumMember]
        CT,

        [Description("CTA")]
        [EnumMember]
        CTA,

        [Description("CTP")]
        [EnumMember]
        CTP,

        [Description("CL")]
        [EnumMember]
        CL,

        [Description("CC")]
        [EnumMember]
        CC,

        /// <summary>
        /// CC1, CC2 and CC3 are separate codes, not variants of CC; matching on a prefix such as
        /// "CC" would also catch CC1 to CC3.
        /// </summary>
        [Description("CC1")]
        [EnumMember]
        CC1,

        [Description("CC2")]
        [EnumMember]
        CC2,

        [Description("CC3")]
        [EnumMember]
        CC3,

        [Description("NMT")]
        [EnumMember]
        NMT,

        [Description("PMT")]
        [EnumMember]
        PMT,

        [Description("AAC")]
        [EnumMember]
        AAC,

        [Description("MAC")]
        [EnumMember]
        MAC,

        [Description("PLC")]
        [EnumMember]
        PLC,

        [Description("PLP")]
        [EnumMember]
        PLP,

        [Description("PLA")]
        [EnumMember]
        PLA,

        [Description("CRD")]
        [EnumMember]
        CRD,

        [Description("CUP")]
        [EnumMember]
        CUP,

        [Description("CUA")]
        [EnumMember]
        CUA,

        [Description("MOC")]
        [EnumMember]
        MOC,

        /// <summary>
        /// MDP (63) and EDP (64) end the run of coded members. A coded member added later without
        /// breaking existing numbers goes to the end of the enum, not next to these.
        /// </summary>
        [Description("MDP")]
        [EnumMember]
        MDP,

        /// <summary>
        /// With EnumMember and no Value, the contract name is the member name, so renaming a member
        /// changes what is serialized.
        /// </summary>
        [Description("EDP")]
        [EnumMember]
        EDP,
        // Movement types no file ties to an AFI code: they have no [Description], so the AFI
        // record (FABDto) writes their action blank.
        [EnumMember] AFD,
        /// <summary>
        /// From AFD (65) onward there is one member per line, so this one is 66 and each later line
        /// adds one. ALTA_NS ends up at 133 and BORRAR at 134.
        /// </summary>
        [EnumMember] AltaDefMasivoTrabajadoresTransformadosSR,
        [EnumMember] AltaFinalizacionDeSuspensiondeContrato,
        [EnumMember] AltaIniciodeIncapacidadTemporalporAccidenteDeTrabajoenRegimenEspecialEmpleadodelHogar,
        [EnumMember] AltaIniciodeIncapacidadTemporalporAccidenteDeTrabajoenRegimenGeneral,
        /// <summary>
        /// Identifiers such as this contain accented letters, which C# allows. Because [EnumMember]
        /// without a Value uses the member name as the contract name, the serialized text carries
        /// the same accented characters and must match them exactly.
        /// </summary>
        [EnumMember] AltaIniciodeIncapacidadTemporalporContingenciaComúnenRegimenEspecialEmpleadodelHogar,
        [EnumMember] AltaIniciodeIncapacidadTemporalporContingenciaComúnenRegimenGeneral,
        [EnumMember] AltaIniciodeIncapacidadTemporalporEnfermedadProfesionalenRegimenEspecialEmpleadodelHogar,
        [EnumMember] AltaIniciodeIncapacidadTemporalporEnfermedadProfesionalenRegimenGeneral,
        [EnumMember] AltaIniciodeincapacidadtemporalporaccidentedetrabajo,
        [EnumMember] AltaIniciodeincapacidadtemporalporenfermedadcomun,
        [EnumMember] AltaIniciodeincapacidadtemporalporenfermedadprofesional,
        [EnumMember] AltaIniciodesituacióndeRiesgodurantelaLactancia,
        [EnumMember] AltaIniciodespacportrasladoporembarazoriesgoEmbarazoRegimenGeneral,
        [EnumMember] AltaJubilacióndePluriempleadoConTrabajoPosteriorALaPensiónEnActividadesQueHanPermitidoCompatibilidad,
        [EnumMember] AltaJubilacióndePluriempleadoLíquidaYSinValoracionCompletaDeLaIncapacidadPermanentePorLaSS,
        [EnumMember] AltaJubilacióndePluriempleadoyalgunaDeLasActividadesNoPermitaELMantenimientoDelPluriempleoCumplimientoDeLaEdadOrdinariaDeJubilación,
        [EnumMember] AltaSuspensiondecontratoPorcausadefuerzaMayorTemporalFormaDefinidaEnRegimenEspecialEmpelado,
        [EnumMember] AltaSuspensiondecontratoPorcausadefuerzaMayorTemporalFormaDefinidaEnRegimenGeneral,
        [EnumMember] AltaSuspensiondecontratoPorcausadefuerzaMayorTotalFormaIndefinidaEnRegimenEspecialEmpelado,
        [EnumMember] AltaSuspensiondecontratoPorcausadefuerzaMayorTotalFormaIndefinidaEnRegimenGeneral,
        [EnumMember] AltaSuspensióndecontratoporVícioPersonaldeTrabajador,
        [EnumMember] AltaSuspensióndecontratoporcausasEconómicasTécnicasOrgnizativasOProduccionEnRegimenGeneral,
        [EnumMember] AltaSuspensióndecontratoporcausasEconómicasTécnicasOrgnizativasOProduccionEnregimenEspecialEmpleadodelHogar,
        [EnumMember] AltaTipoADerivadosAccidentesConSecuelas,
        [EnumMember] AltaTipoADerivadosAccidentesLaborales,
        [EnumMember] AltaTipoAFDerivadosAccidentesNoLaborales,
        [EnumMember] BajaAltaMédica,
        [EnumMember] BajaDefinitivaClavelYPlantasOrnamentales,
        [EnumMember] BajaDefinitivaFrutaYHortaliza,
        [EnumMember] BajaDefinitivaMaquinariaAgricola,
        [EnumMember] BajaDefinitivaPlataneroCanarias,
        [EnumMember] BajaFEC,
        [EnumMember] BajaFTC1,
        [EnumMember] BajaFTC2,
        [EnumMember] BajaFTC6,
        [EnumMember] BajaFijosCeseActivoInMenorSA,
        [EnumMember] BajaFijosCesePorFallecimiento,
        [EnumMember] BajaFijosCeseRegulacion,
        [EnumMember] BajaFijosDiscontinuos,
        [EnumMember] BajaFinalizacióndecontratotemporal,
        [EnumMember] BajaIncapacidadTranscurridoMáximoDe18MesesEnPeríodoDe24MesesConPrórrogaHastaCompletar24Meses,
        [EnumMember] BajaPasoDeTemporalAPermanenteConTrabajoPosteriorALaPensionEnActividadesQueHanPermitidoCompatibilidad,
        [EnumMember] BajaPasodeTemporalAPermanente,
        [EnumMember] BajaPasodeincapacidadtemporalapermanente,
        [EnumMember] BajaPasodeincapacidadtemporalporpensiondejubilacion,
        [EnumMember] BajaPensiondeJubilacion,
        [EnumMember] BajaPermanenciaEnTipoDe1AñoEnMismaSuspensiónDeIncapacidadTemporal,
        [EnumMember] BajaPorAccidenteTrabajoEnfermedadProfesional,
        [EnumMember] BajaPorFinalizacionContrato,
        [EnumMember] BajaPorIT,
        [EnumMember] BajaProrrogaDeExpresaDeIncapacidadTemporalConFavorable,
        [EnumMember] BajaProrrogaDeExpresaDeIncapacidadTemporalPorReconocerse,
        [EnumMember] BajaTCPobreza9,
        [EnumMember] BajaTutelaCoopIndicadorSW,
        [EnumMember] CambioCoeficienteTiempoParcial,
        /// <summary>
        /// CambioContrato is 121 here but 2 in TipoMovimientoAfiliacionDescriptivoEnum, so an
        /// integer cast between the two enums turns it into an unrelated member. For example, 2
        /// cast to this type is MG.
        /// </summary>
        [EnumMember] CambioContrato,
        [EnumMember] CambioGrupoCotizacion,
        [EnumMember] Inicio,
        [EnumMember] ModificacióndesituaciónprofesionaldelmutualistaBaja,
        [EnumMember] ModificacióndituaciónprofesionaldelmutualistaAlta,
        [EnumMember] RealesConsolidadosRDH,
        [EnumMember] RealesConsolidadosTP,
        [EnumMember] RealesTrabMenoresSA,
        [EnumMember] VariacionCambioTipoSituacionAdicionalYPorcentaje,
        [EnumMember] VariacionDatosConTipoSituacionAdicional,
        [EnumMember] VariacionPorcentaje,
        [EnumMember] ViajeroACuentaDeTerceros,
        /// <summary>
        /// ALTA_NS is 133 here but 45 in TipoMovimientoAfiliacionDescriptivoEnum. Many names below,
        /// such as DTFLD and ESTIMACION_PE, also appear there, so a name-based conversion can pair
        /// them even though their numbers differ.
        /// </summary>
        [EnumMember] ALTA_NS,
        [EnumMember] BORRAR,
        /// <summary>The correction of the real date of a hire: the modification of a real date (MFR).</summary>
        [Description("MFR")]
        [EnumMember] CORREGIR_FECHA_ALTA,
        /// <summary>
        /// CORREGIR_FECHA_ALTA took position 135, so this member is 136 and the last member is 153.
        /// </summary>
        [EnumMember] CORREGIR_Y_ACTUALIZAR_BASES_CC,
        [EnumMember] COSTE_SS_DETERMINACION_ASIGNACION_COLABORADORES,
        [EnumMember] COSTE_SS_HORAS_EXTRAS_FUERZA_MAYOR_DET,
        [EnumMember] COSTE_SS_INCLUIR_COMPLEMENTARIA_CONV_SEG_SOCIAL,
        [EnumMember] COSTE_SS_PLANES_PENSIONES_E_INDIVIDUAL,
        [EnumMember] COTIZACION_COMPLEMENTARIA_PERIODO,
        [EnumMember] DTFLD,
        [EnumMember] DTFNFD,
        /// <summary>
        /// ERE_PARCIAL_TEMPORAL, INCLUIR, INCLUIR_COMPLEMENTARIA, COTIZACION_COMPLEMENTARIA_PERIODO
        /// and INCLUIR_COTIZACION_COMPLEMENTARIA_ADICIONAL have no member of the same name in
        /// TipoMovimientoAfiliacionDescriptivoEnum, so an exact name match finds nothing for them.
        /// </summary>
        [EnumMember] ERE_PARCIAL_TEMPORAL,
        [EnumMember] ESTIMACION_PE,
        [EnumMember] INCLUIR,
        [EnumMember] INCLUIR_COMPLEMENTARIA,
        [EnumMember] INCLUIR_COTIZACION_COMPLEMENTARIA_ADICIONAL,
        [EnumMember] INCLUIR_SOLO_COTIZACION_COMPLEMENTARIA,
        [EnumMember] INCLUIR_Y_COTIZACION_COMPLEMENTARIA,
        [EnumMember] REENGANCHE_COMPLEMENTARIA_CONV_SEG_SOCIAL,
        [EnumMember] REENGANCHE_FIJO_DISCONTINUO_SIN_COMPLEMENTARIA,
        /// <summary>
        /// As the last member this holds the highest value, 153, and a member appended after it
        /// takes 154.
        /// </summary>
        [EnumMember] TEST_CALCULO_DEFINITIVO_APORTACIONES_PLANES_PENSIONES,
    }
}
