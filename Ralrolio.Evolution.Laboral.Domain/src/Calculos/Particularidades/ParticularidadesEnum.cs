/*
 * Lists the special payroll cases this domain recognises, as a data-contract enum of 54 members
 * numbered 0 to 53 with no gaps. Every value is written out, so moving a line changes no number,
 * and the next unused value is 54.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades
{
    /// <summary>
    /// DataContract together with EnumMember on every member puts all 54 members in the serialized
    /// contract by name, so renaming a member changes the serialized form even when its number
    /// stays the same.
    /// </summary>
    [DataContract]
    public enum ParticularidadesEnum
    {
        [EnumMember]
        CotizacionSeguridadSocialACargoEmpresa = 0,
        [EnumMember]
        TrabajadorEsDirectivo = 1,
        /// <summary>
        /// Exclusions come at two levels: 2 and 7 name broad exclusions, while 8, 9 and 10 each
        /// name a single contribution item, and 29 and 32 name exclusions set at centre or
        /// cooperative level.
        /// </summary>
        [EnumMember]
        TrabajadorExcluidoCotizacionSeguridadSocial = 2,
        [EnumMember]
        CotizacionAdicionalSolidaridadPorJubilacion = 3,
        [EnumMember]
        CotizacionAdicionalPorJubilacionBomberos = 4,
        [EnumMember]
        ContingenciasComunesExceptoIT = 5,
        [EnumMember]
        GarantizarBrutosLiquidosEnPeriodosITyVacaciones = 6,
        [EnumMember]
        TrabajadorExcluidoCotizacion = 7,
        [EnumMember]
        TrabajadorExcluidoCotizacionDesempleo = 8,
        [EnumMember]
        TrabajadorExcluidoCotizacionFormacionProfesional = 9,
        [EnumMember]
        TrabajadorExcluidoCotizacionFondoGarantiaSocial = 10,
        /// <summary>
        /// Values 11 to 14 name the same two day-count choices, days of the month or 30 days, once
        /// for a worker and once for a centre.
        /// </summary>
        [EnumMember]
        TrabajadorCalculoPorDiasDelMes = 11,
        [EnumMember]
        CentroCalculoPorDiasDelMes = 12,
        [EnumMember]
        TrabajadorCalculoPor30Dias = 13,
        [EnumMember]
        CentroCalculoPor30Dias = 14,
        [EnumMember]
        TrabajadorMensualAltaMes31Dias = 15,
        /// <summary>
        /// Values 16 and 17 pair full-time and part-time unemployment contribution for a worker.
        /// </summary>
        [EnumMember]
        TrabajadorCotizacionDesempleoTiempoCompleto = 16,
        [EnumMember]
        TrabajadorCotizacionDesempleoTiempoParcial = 17,
        [EnumMember]
        ReclusosConActividadLaboral = 18,
        [EnumMember]
        TrabajadorCotizacionEmpresaContingenciasComunesAdicional = 19,
        [EnumMember]
        CalculoPagasExtraPorFechaAlta = 20,
        [EnumMember]
        TrabajadorParticipanteProgramaFormacion = 21,
        [EnumMember]
        TrabajadorExcluidoCalculoGarantiasIT = 22,
        [EnumMember]
        TrabajadorExcluidoCalculosAtrasos = 23,
        [EnumMember]
        CentroExcluidoGeneracionAsientoContable = 24,
        [EnumMember]
        ImprimirFechaAlta = 25,
        [EnumMember]
        NoImprimirDesgloseConceptoSalarial = 26,
        [EnumMember]
        TrabajadorExcluidoCalculoPagasExtraPorPorcentaje = 27,
        [EnumMember]
        CalculoPagasExtraSegunImporteProrrateado = 28,
        [EnumMember]
        CentroExcluidoCotizacionMutuaAccidenteTrabajo = 29,
        [EnumMember]
        TrabajadorMensualCalculoDevengoDiasNaturalesMenosDiasIT = 30,
        /// <summary>
        /// Marked Obsolete, so any use of it raises a compiler warning, yet it keeps EnumMember and
        /// value 31, so data that already holds it still maps to a member.
        /// </summary>
        [EnumMember]
        [System.Obsolete]
        TrabajadorMensualCalculoDevengoDia31SinRemunerar = 31,
        [EnumMember]
        CooperativaExcluidaCotizacionFondoGarantiaSocial = 32,
        [EnumMember]
        TrabajadorSistemaEspecialFrutasHortalizasConservasVegetales = 33,
        [EnumMember]
        TrabajadorSistemaEspecialAgrarioCotizacionLunesAViernes = 34,
        [EnumMember]
        ExclusionPagasExtrasDistribuidasBrutoLiquido = 35,
        [EnumMember]
        VacacionesDisfrutadasNivelInformativo = 36,
        [EnumMember]
        RefundirNominas = 37,
        [EnumMember]
        FuncionariosIntegradosAyuntamientos = 38,
        [EnumMember]
        InterinosIntegradosAyuntamientos = 39,
        [EnumMember]
        FuncionariosNuevoIngresoAyuntamientos = 40,
        [EnumMember]
        CalculoImporteMensualPorDistribucionJornada = 41,
        [EnumMember]
        AbonarProporcionDiasDescansoSemanal = 42,
        [EnumMember]
        NoMostrarDomicilioFiscalEmpresaPiePaginaRecibos = 43,
        [EnumMember]
        RegularizacionPagasExtrasPorCambioDistribucion = 44,
        [EnumMember]
        TrabajadorMensualCalculoDevengoDiasActivosMensoDiasEREAjustado = 45,
        [EnumMember]
        AjusteImporteNeto = 46,
        [EnumMember]
        CalculoPagasExtrasVacacionesNoDisfrutadasPorCoeficienteParcialidad = 47,
        [EnumMember]
        PlanIgualdadNoRegistrado = 48,
        [EnumMember]
        TrabajadorPracticasRemuneradas = 49,
        [EnumMember]
        TrabajadorPracticasNoRemuneradas = 50,
        [EnumMember]
        TrabajadorNoInformarPlataformaWeb = 51,
        [EnumMember]
        CoeficienteTrabajadorJubiladoParcial = 52,
        [EnumMember]
        NoCrearVariacionDiasJornadasReales =  53
    }
}
