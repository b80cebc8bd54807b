/*
 * Lists the reasons that open or annul a temporary incapacity process in the SILTRA network, tying
 * each member to a display text through Description and to a short string code through Value. The
 * enum's integer values come from declaration order, starting at 0 for AltaMedicaInspeccionINSS,
 * and have no link to those codes. A member's code must therefore be read from its Value
 * attribute, not obtained by casting. Unlike T101Enum and T10Enum, it has no DataContract or
 * EnumMember attributes.
 */
using System.ComponentModel;
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Domain.Enums.Siltra
{
    /// <summary>
    /// Codificación de los posibles motivos de apertura de la incapacidad temporal dentro RED SILTRA
    /// TC20 Motivos de apertura o de anulación del proceso de IT,
    /// </summary>
    public enum T102Enum
    {
        /// <summary>
        /// Code "05" keeps its leading zero, and as a string it differs from "5", so the two-digit
        /// form must be kept when codes are matched.
        /// </summary>
        [Description("ALTA MEDICA POR LA INSPECCION DEL INSS"), Value("05")]
        AltaMedicaInspeccionINSS,
        /// <summary>
        /// Members are not sorted by code: "06" is followed by "03" and then "18", so member order
        /// says nothing about code order.
        /// </summary>
        [Description("PROPUESTA DE IP, IT < 12 MESES"), Value("06")]
        PropuestaIP,
        [Description("ALTA MÉDICA POR INCOMPARECENCIA INJUSTIFICADA"), Value("03")]
        AltaMedicaIncomparecenciaInjustificada,
        [Description("ALTA MÉDICA ENTREGADA EN MANO AL TRABAJADOR"), Value("18")]
        AltaMedicaEntregadaEnManoTrabajador,
        /// <summary>
        /// Inserting a member above this one would change its integer from 4 to 5 and shift every
        /// later member the same way, while its code stays "11".
        /// </summary>
        [Description("ALTA MÉDICA ENVIADA POR CARTA AL TRABAJADOR"), Value("11")]
        AltaMedicaEnviadaPorCartaTrabajador,
        [Description("PRÓRROGA DE IT"), Value("12")]
        ProrrogaIT,
        [Description("PROPUESTA DE INCAPACIDAD PERMANENTE"), Value("13")]
        PropuestaIncapacidadPermanente,
        [Description("INICIO DE EXPEDIENTE DE INCAPACIDAD PERMANENTE POR AGOTAMIENTO 545 DIAS"), Value("19")]
        InicioExpedienteIncapacidadPermanentePorAgotamiento545Dias,
        /// <summary>
        /// In codes 21 to 28, names ending in BajaSPS have "(Con Baja del SPS)" in their
        /// descriptions, and those ending in SolicitadaINSS have "(Solicitada en el INSS)".
        /// </summary>
        [Description("DENEGACION DE RECAIDA (Con Baja del SPS)"), Value("21")]
        DenegacionRecaidaBajaSPS,
        [Description("DENEGACION DE RECAIDA. PATOLOGIA DIFERENTE (Con Baja del SPS)"), Value("23")]
        DenegacionRecaidaPatologiaDiferenteBajaSPS,
        [Description("DENEGACION DE RECAIDA. PATOLOGIA DIFERENTE (Solicitada en el INSS)"), Value("24")]
        DenegacionRecaidaSolicitadaINSS,
        [Description("PRORROGA DE IT POR RECAIDA (Con Baja del SPS)"), Value("25")]
        ProrrogaITRecaidaBajaSPS,
        [Description("PRORROGA DE IT POR RECAIDA (Solicitada en el INSS)"), Value("26")]
        ProrrogaITRecaidaSolicitadaINSS,
        [Description("PROPUESTA DE INCAPACIDAD PERMANENTE POR RECAIDA (Con Baja del SPS)"), Value("27")]
        PropuestaIncapacidadPemanenteRecaidaBajaSPS,
        [Description("PROPUESTA DE INCAPACIDAD PERMANENTE POR RECAIDA (Solicitada en el INSS)"), Value("28")]
        PropuestaIncapacidadPemanenteRecaidaSolicitadaINSS,
        /// <summary>
        /// For codes 40 to 46, the description states both whether a new leave proceeds and whether
        /// the case came from an INSS request or an SPS leave.
        /// </summary>
        [Description("RECAIDA MISMA PATOLOGIA. PRODECE BAJA (Solicitada en el INSS)"), Value("40")]
        RecaidaMismaPatologiaProcedeBajaSolidataINSS,
        [Description("RECAIDA DISTINTA PATOLOGIA. PROCEDE BAJA (Solicitada en el INSS)"), Value("42")]
        RecaidaDistintaPatologiaProcedeBajaSolicitadaINSS,
        [Description("RECAIDA MISMA PATOLOGIA. PRODECE BAJA (Con Baja del SPS)"), Value("44")]
        RecaidaMismaPatologiaProcedeBajaConBajaSPS,
        [Description("RECAIDA MISMA PATOLOGIA. NO PRODECE BAJA (Con Baja del SPS)"), Value("45")]
        RecaidaMismaPatologiaNoProcedeBajaConBajaSPS,
        [Description("RECAIDA DISTINTA PATOLOGIA. PROCEDE BAJA (Con Baja del SPS)"), Value("46")]
        RecaidaDistintaPatologiaProcedeBajaConBajaSPS,
        /// <summary>
        /// Codes 50 to 55 cover the review of a discharge issued by a mutual insurer, which for 51
        /// to 55 concerns professional contingencies.
        /// </summary>
        [Description("APERTURA DE LA REVISIÓN DEL ALTA DE MUTUA PARA SU TRAMITACION"), Value("50")]
        AperturaRevisionAltaMutuaPartaTramitacion,
        [Description("CONFIRMACION DEL ALTA MEDICA (De Contingencias Profesionales) EMITIDA POR LA MUTUA"), Value("51")]
        ConfirmacionAltaMedicaEmitidaMutua,
        [Description("MANTENER SITUACION DE IT (De Contingencias Profesionales), NO PROCEDE EL ALTA DE LA MUTUA"), Value("52")]
        MantenerSituacionITNOProcedeAltaMutua,
        [Description("MANTENER SITUACION DE IT (De Contingencias Profesionales), NO PROCEDE EL ALTA DE LA MUTUA. LA NUEVA BAJA EMITIDA POR EL SPS/ICAM NO PROCEDE"), Value("53")]
        MantenerSituacionITNoProcedeAltaMutuaNuevaBajaEmitidaSPSICAMNoProcede,
        [Description("CONFIRMACION DEL ALTA MEDICA (De Contingencias Profesionales) EMITIDA POR LA MUTUA. LA NUEVA BAJA EMITIDA POR EL SPS/ICAM NO PROCEDE"), Value("54")]
        ConfirmacionAltaMedicaEmitidaMutuaNuevaBajaEmitidaSPSICAMNoProcede,
        [Description("CONFIRMACION DEL ALTA MEDICA (De Contingencias Profesionales) EMITIDA POR LA MUTUA. LA NUEVA BAJA EMITIDA POR EL SPS/ICAM PROCEDE"), Value("55")]
        ConfirmacionAltaMedicaEmitidaMutuaNuevaBajaEmitidaSPSICAMProcede,
        /// <summary>
        /// Codes 5B, 5Z and 5C mix digits and letters, so the code set cannot be held or compared
        /// as integers, and 5Z is declared before 5C.
        /// </summary>
        [Description("NO PROCEDE TRAMITAR LA RECLAMACION (Archivada sin resolución)"), Value("5B")]
        NoProcedeTramitarReclamacion,
        [Description("ANULACION POR PARTE DE LA MUTUA DEL ALTA EMITIDA"), Value("5Z")]
        AnulacionParteMutuaAltaEmitida,
        [Description("PASE AUTOMATICO DE RAMU A PIT"), Value("5C")]
        PaseAutomaticoRamuPIT,
        /// <summary>
        /// The D-prefixed codes belong to the contingency-determination procedure: D0 opens it, and
        /// D1, D2, D3 and D7 are its closing resolutions.
        /// </summary>
        [Description("INICIO DE PROCEDIMIENTO DE DETERMINACIÓN DE CONTINGENCIA Y PETICIÓN DE ALEGACIONES"), Value("D0")]
        InicioProcedimientoDeterminacionContingenciaPeticionAlegaciones,
        [Description("RESOLUCIÓN FIN DEL PROCEDIMIENTO DE DETERMINACIÓN DE CONTINGENCIA. Se estima el Cambio de contingencia"), Value("D1")]
        ResolucionFinProcedimientoDeterminacionContingenciaSeEstimaCambio,
        [Description("RESOLUCIÓN FIN DEL PROCEDIMIENTO DE DETERMINACIÓN DE CONTINGENCIA. Se desestima el cambio de contingencia"), Value("D2")]
        ResolucionFinProcedimientoDeterminacionContingenciaSeDesestimaCambio,
        [Description("RESOLUCIÓN FIN DEL PROCEDIMIENTO DE DETERMINACIÓN DE CONTINGENCIA. Se estima el cambio de contingencia y de recaída"), Value("D3")]
        ResolucionFinProcedimientoDeterminacionContingenciaSeEstimaCambioYRecaida,
        /// <summary>
        /// Description and Value sit in two separate attribute lists here, and C# applies both
        /// exactly as one combined list would.
        /// </summary>
        [Description("RESOLUCIÓN FIN DEL PROCEDIMIENTO DE DETERMINACIÓN DE CONTINGENCIA. Empresa no es colaboradora")]
        [Value("D7")] ResolucionFinProcedimientoDeterminacionContingenciaEmpresaNoColaboradora
    }
}
