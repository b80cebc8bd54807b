namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {
        
        public static string NoCalcularDiasMesXTrabajadorNoGrupoTarifa {
            get {
                return ResourceManager.GetString("NoCalcularDiasMesXTrabajadorNoGrupoTarifa", resourceCulture);
            }
        }
        
        public static string NoCalcularDiasVacacionesAnuales {
            get {
                return ResourceManager.GetString("NoCalcularDiasVacacionesAnuales", resourceCulture);
            }
        }
        
        public static string NoCalcularEmbargoXNominaNoGenerada {
            get {
                return ResourceManager.GetString("NoCalcularEmbargoXNominaNoGenerada", resourceCulture);
            }
        }
        
        public static string NoCalcularFechaInicioBonificacionXNoFechaConcesion {
            get {
                return ResourceManager.GetString("NoCalcularFechaInicioBonificacionXNoFechaConcesion", resourceCulture);
            }
        }
        
        public static string NoCalcularFechaInicioIndemnizacion {
            get {
                return ResourceManager.GetString("NoCalcularFechaInicioIndemnizacion", resourceCulture);
            }
        }
        
        public static string NoCalcularFechaInicioSiNoFechaCalculoReferencia {
            get {
                return ResourceManager.GetString("NoCalcularFechaInicioSiNoFechaCalculoReferencia", resourceCulture);
            }
        }
        
        public static string NoCalcularFiniquitoSinCalculoNominaPeriodoFiniquito {
            get {
                return ResourceManager.GetString("NoCalcularFiniquitoSinCalculoNominaPeriodoFiniquito", resourceCulture);
            }
        }
        
        public static string NoCalcularFiniquitoXNoConfigCalendarioCentro {
            get {
                return ResourceManager.GetString("NoCalcularFiniquitoXNoConfigCalendarioCentro", resourceCulture);
            }
        }
        
        public static string NoCalcularFiniquitoXNoConfigCalendarioXCentro {
            get {
                return ResourceManager.GetString("NoCalcularFiniquitoXNoConfigCalendarioXCentro", resourceCulture);
            }
        }
        
        public static string NoCalcularHorasFechasXFechaInicioMayorFin {
            get {
                return ResourceManager.GetString("NoCalcularHorasFechasXFechaInicioMayorFin", resourceCulture);
            }
        }
        
        public static string NoCalcularImporteConceptoNoHorasJornadaCentro {
            get {
                return ResourceManager.GetString("NoCalcularImporteConceptoNoHorasJornadaCentro", resourceCulture);
            }
        }
        
        public static string NoCalcularImporteDescontarPrestamosXNominaNoGenerada {
            get {
                return ResourceManager.GetString("NoCalcularImporteDescontarPrestamosXNominaNoGenerada", resourceCulture);
            }
        }
        
        public static string NoCalcularImporteEmbargarXNominaSinGenera {
            get {
                return ResourceManager.GetString("NoCalcularImporteEmbargarXNominaSinGenera", resourceCulture);
            }
        }
        
        public static string NoCalcularImporteFijoPagaExtraClaveX {
            get {
                return ResourceManager.GetString("NoCalcularImporteFijoPagaExtraClaveX", resourceCulture);
            }
        }
        
        public static string NoCalcularImporteFijoPagaExtraXNoRelacionadaPagaCentro {
            get {
                return ResourceManager.GetString("NoCalcularImporteFijoPagaExtraXNoRelacionadaPagaCentro", resourceCulture);
            }
        }
        
        public static string NoCalcularImporteFijoPagaExtraXSiNoAsignadaClaveCalculo {
            get {
                return ResourceManager.GetString("NoCalcularImporteFijoPagaExtraXSiNoAsignadaClaveCalculo", resourceCulture);
            }
        }
        
        public static string NoCalcularImporteGarantizarDiaXVariasLineasGarantia {
            get {
                return ResourceManager.GetString("NoCalcularImporteGarantizarDiaXVariasLineasGarantia", resourceCulture);
            }
        }
        
        public static string NoCalcularImporteNeto {
            get {
                return ResourceManager.GetString("NoCalcularImporteNeto", resourceCulture);
            }
        }
        
        public static string NoCalcularImportePagasExtraXNoFechaBaja {
            get {
                return ResourceManager.GetString("NoCalcularImportePagasExtraXNoFechaBaja", resourceCulture);
            }
        }
        
        public static string NoCalcularImportePendienteXNoPagaExtraNoDistribuida {
            get {
                return ResourceManager.GetString("NoCalcularImportePendienteXNoPagaExtraNoDistribuida", resourceCulture);
            }
        }
        
        public static string NoCalcularImporteXNoInfoContrato {
            get {
                return ResourceManager.GetString("NoCalcularImporteXNoInfoContrato", resourceCulture);
            }
        }
        
        public static string NoCalcularIndemnizacionXbajaTrabajador {
            get {
                return ResourceManager.GetString("NoCalcularIndemnizacionXbajaTrabajador", resourceCulture);
            }
        }
        
        public static string NoCalcularIndemnizacionXDatosBaja {
            get {
                return ResourceManager.GetString("NoCalcularIndemnizacionXDatosBaja", resourceCulture);
            }
        }
        
        public static string NoCalcularIndemnizacionXNoFechaCalculo {
            get {
                return ResourceManager.GetString("NoCalcularIndemnizacionXNoFechaCalculo", resourceCulture);
            }
        }
        
        public static string NoCalcularIndemnizacionXPorcentajeSalarioBruto {
            get {
                return ResourceManager.GetString("NoCalcularIndemnizacionXPorcentajeSalarioBruto", resourceCulture);
            }
        }
        
        public static string NoCalcularNominaOtroTipoCalculoNomina {
            get {
                return ResourceManager.GetString("NoCalcularNominaOtroTipoCalculoNomina", resourceCulture);
            }
        }
        
        public static string NoCalcularNominaSiNoExisteFichaActiva {
            get {
                return ResourceManager.GetString("NoCalcularNominaSiNoExisteFichaActiva", resourceCulture);
            }
        }
        
        public static string NoCalcularNominasXFichaNoSalariosTramitacion {
            get {
                return ResourceManager.GetString("NoCalcularNominasXFichaNoSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string NoCalcularNominaTrabajadorCentro {
            get {
                return ResourceManager.GetString("NoCalcularNominaTrabajadorCentro", resourceCulture);
            }
        }
        
        public static string NoCalcularNominaXFichaNoSalariosTramitacion {
            get {
                return ResourceManager.GetString("NoCalcularNominaXFichaNoSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string NoCalcularNominaXNoDefinidoNumDiasJornadas {
            get {
                return ResourceManager.GetString("NoCalcularNominaXNoDefinidoNumDiasJornadas", resourceCulture);
            }
        }
        
        public static string NoCalcularPorcentajeIRPFAutomatico {
            get {
                return ResourceManager.GetString("NoCalcularPorcentajeIRPFAutomatico", resourceCulture);
            }
        }
        
        public static string NoCalcularPrestacionesXFechaBajaMayorAlta {
            get {
                return ResourceManager.GetString("NoCalcularPrestacionesXFechaBajaMayorAlta", resourceCulture);
            }
        }
        
        public static string NoCalcularRendimientosEspecieXFichaSinDatosIRPF {
            get {
                return ResourceManager.GetString("NoCalcularRendimientosEspecieXFichaSinDatosIRPF", resourceCulture);
            }
        }
        
        public static string NoCalcularSiCalculoNominaNull {
            get {
                return ResourceManager.GetString("NoCalcularSiCalculoNominaNull", resourceCulture);
            }
        }
        
        public static string NoCalcularSMIXCalculoNominaSinPorcentajesCotizacion {
            get {
                return ResourceManager.GetString("NoCalcularSMIXCalculoNominaSinPorcentajesCotizacion", resourceCulture);
            }
        }
        
        public static string NoCalcularVacacionesNoDisfrutadas {
            get {
                return ResourceManager.GetString("NoCalcularVacacionesNoDisfrutadas", resourceCulture);
            }
        }
        
        public static string NoCalcularVacacionesPendientesXCentroNoAsociadoCalendarioEjercicio {
            get {
                return ResourceManager.GetString("NoCalcularVacacionesPendientesXCentroNoAsociadoCalendarioEjercicio", resourceCulture);
            }
        }
        
        public static string NoCalcularXParaTipoContrato {
            get {
                return ResourceManager.GetString("NoCalcularXParaTipoContrato", resourceCulture);
            }
        }
        
        public static string NoCalcularXTrabajadorNoCentro {
            get {
                return ResourceManager.GetString("NoCalcularXTrabajadorNoCentro", resourceCulture);
            }
        }
        
        public static string NoCalculoNominaRegimenLaboralCentro {
            get {
                return ResourceManager.GetString("NoCalculoNominaRegimenLaboralCentro", resourceCulture);
            }
        }
        
        public static string NoCalendarioAsociadoEjercicio {
            get {
                return ResourceManager.GetString("NoCalendarioAsociadoEjercicio", resourceCulture);
            }
        }
        
        public static string NoCompilarExpresionTokenDesconocido {
            get {
                return ResourceManager.GetString("NoCompilarExpresionTokenDesconocido", resourceCulture);
            }
        }
        
        public static string NoConceptoAsignadoDeuda {
            get {
                return ResourceManager.GetString("NoConceptoAsignadoDeuda", resourceCulture);
            }
        }
        
        public static string NoConceptoSalarialXObligatorioCalcularNomina {
            get {
                return ResourceManager.GetString("NoConceptoSalarialXObligatorioCalcularNomina", resourceCulture);
            }
        }
        
        public static string NoConfigFechaTopeVacaciones {
            get {
                return ResourceManager.GetString("NoConfigFechaTopeVacaciones", resourceCulture);
            }
        }
        
        public static string NoConfigPorcentajesCotizacionContratosFormacion {
            get {
                return ResourceManager.GetString("NoConfigPorcentajesCotizacionContratosFormacion", resourceCulture);
            }
        }
        
        public static string NoContratados {
            get {
                return ResourceManager.GetString("NoContratados", resourceCulture);
            }
        }
        
        public static string NoConvertirAnticipoDtoEntidadAnticipo {
            get {
                return ResourceManager.GetString("NoConvertirAnticipoDtoEntidadAnticipo", resourceCulture);
            }
        }
        
        public static string NoConvertirDtoVariacion {
            get {
                return ResourceManager.GetString("NoConvertirDtoVariacion", resourceCulture);
            }
        }
        
        public static string NoCopiaSiDtoNull {
            get {
                return ResourceManager.GetString("NoCopiaSiDtoNull", resourceCulture);
            }
        }
        
        public static string NoCopiaSiLineaNull {
            get {
                return ResourceManager.GetString("NoCopiaSiLineaNull", resourceCulture);
            }
        }
        
        public static string NoCopiaSiPorcentajeNull {
            get {
                return ResourceManager.GetString("NoCopiaSiPorcentajeNull", resourceCulture);
            }
        }
        
        public static string NoCrearEntidadesTipo {
            get {
                return ResourceManager.GetString("NoCrearEntidadesTipo", resourceCulture);
            }
        }
        
        public static string NoCrearHistoricoSiNoGeneradoNomina {
            get {
                return ResourceManager.GetString("NoCrearHistoricoSiNoGeneradoNomina", resourceCulture);
            }
        }
        
        public static string NoCrearHistoricoXImportePagaExtraPendienteNoPagaExtra {
            get {
                return ResourceManager.GetString("NoCrearHistoricoXImportePagaExtraPendienteNoPagaExtra", resourceCulture);
            }
        }
        
        public static string NoDatosConceptosSalarialesTrabajador {
            get {
                return ResourceManager.GetString("NoDatosConceptosSalarialesTrabajador", resourceCulture);
            }
        }
        
        public static string NoDeclarar {
            get {
                return ResourceManager.GetString("NoDeclarar", resourceCulture);
            }
        }
        
        public static string NoDefinidoComportamientoXTipoPresenciaDiferente {
            get {
                return ResourceManager.GetString("NoDefinidoComportamientoXTipoPresenciaDiferente", resourceCulture);
            }
        }
        
        public static string NoDefinidoURLServicio {
            get {
                return ResourceManager.GetString("NoDefinidoURLServicio", resourceCulture);
            }
        }
        
        public static string NoDescontarDiasXVariacionNoPerteneceCalculo {
            get {
                return ResourceManager.GetString("NoDescontarDiasXVariacionNoPerteneceCalculo", resourceCulture);
            }
        }
        
        public static string NoDescuenta {
            get {
                return ResourceManager.GetString("NoDescuenta", resourceCulture);
            }
        }
        
        public static string NoEliminarLayoutXOriginalLayout {
            get {
                return ResourceManager.GetString("NoEliminarLayoutXOriginalLayout", resourceCulture);
            }
        }
        
        public static string NoEncontradoCertificadoValidoNIFCIF {
            get {
                return ResourceManager.GetString("NoEncontradoCertificadoValidoNIFCIF", resourceCulture);
            }
        }
        
        public static string NoEncontradoFicherosRespuestaPeriodoIndicado {
            get {
                return ResourceManager.GetString("NoEncontradoFicherosRespuestaPeriodoIndicado", resourceCulture);
            }
        }
        
        public static string NoEncuentraCalculadorParticularidad {
            get {
                return ResourceManager.GetString("NoEncuentraCalculadorParticularidad", resourceCulture);
            }
        }
        
        public static string NoEncuentraCorreoOutlook {
            get {
                return ResourceManager.GetString("NoEncuentraCorreoOutlook", resourceCulture);
            }
        }
        
        public static string NoEncuentraHorasPresenciaDiaX {
            get {
                return ResourceManager.GetString("NoEncuentraHorasPresenciaDiaX", resourceCulture);
            }
        }
        
        public static string NoEncuentraPorcentajeDesempleo {
            get {
                return ResourceManager.GetString("NoEncuentraPorcentajeDesempleo", resourceCulture);
            }
        }
        
        public static string NoEncuentraPorcentajeEmbargoTramo {
            get {
                return ResourceManager.GetString("NoEncuentraPorcentajeEmbargoTramo", resourceCulture);
            }
        }
        
        public static string NoEncuentraTipoDiaPresenciaParaDiaX {
            get {
                return ResourceManager.GetString("NoEncuentraTipoDiaPresenciaParaDiaX", resourceCulture);
            }
        }
        
        public static string NoEspecificadoNumMaxDiasIndemnizacion {
            get {
                return ResourceManager.GetString("NoEspecificadoNumMaxDiasIndemnizacion", resourceCulture);
            }
        }
        
        public static string NoEspecificaNumDiasXAnyoCalcularIndemnizacion {
            get {
                return ResourceManager.GetString("NoEspecificaNumDiasXAnyoCalcularIndemnizacion", resourceCulture);
            }
        }
        
        public static string NoEspecificaNumMaxDiasIndemnizacion {
            get {
                return ResourceManager.GetString("NoEspecificaNumMaxDiasIndemnizacion", resourceCulture);
            }
        }
        
        public static string NoEstablecerDiasAsuntosPropiosXVariacionNoTipoCorrecto {
            get {
                return ResourceManager.GetString("NoEstablecerDiasAsuntosPropiosXVariacionNoTipoCorrecto", resourceCulture);
            }
        }
        
        public static string NoEstablecerDiasDescontadoSiNominaNoCalculada {
            get {
                return ResourceManager.GetString("NoEstablecerDiasDescontadoSiNominaNoCalculada", resourceCulture);
            }
        }
        
        public static string NoEstablecerDiasEREXVariacionTipoDiferente {
            get {
                return ResourceManager.GetString("NoEstablecerDiasEREXVariacionTipoDiferente", resourceCulture);
            }
        }
        
        public static string NoEstaConfiguradoEmailRemitentePreferencias {
            get {
                return ResourceManager.GetString("NoEstaConfiguradoEmailRemitentePreferencias", resourceCulture);
            }
        }
        
        public static string NoEstructurales {
            get {
                return ResourceManager.GetString("NoEstructurales", resourceCulture);
            }
        }
        
        public static string NoEvaluarConceptoAplicaMesFueraRango {
            get {
                return ResourceManager.GetString("NoEvaluarConceptoAplicaMesFueraRango", resourceCulture);
            }
        }
        
        public static string NoEvaluarPorcentajeSiJornadaNullContratoNoIndefinido {
            get {
                return ResourceManager.GetString("NoEvaluarPorcentajeSiJornadaNullContratoNoIndefinido", resourceCulture);
            }
        }
        
        public static string NoExisteAnticipoBD {
            get {
                return ResourceManager.GetString("NoExisteAnticipoBD", resourceCulture);
            }
        }
        
        public static string NoExisteCalculadorClave {
            get {
                return ResourceManager.GetString("NoExisteCalculadorClave", resourceCulture);
            }
        }
        
        public static string NoExisteCalendario {
            get {
                return ResourceManager.GetString("NoExisteCalendario", resourceCulture);
            }
        }
        
        public static string NoExisteCalendarioEjercicio {
            get {
                return ResourceManager.GetString("NoExisteCalendarioEjercicio", resourceCulture);
            }
        }
        
        public static string NoExisteCalendarioPeriodo {
            get {
                return ResourceManager.GetString("NoExisteCalendarioPeriodo", resourceCulture);
            }
        }
        
        public static string NoExisteConcepto213CalcularFiniquito {
            get {
                return ResourceManager.GetString("NoExisteConcepto213CalcularFiniquito", resourceCulture);
            }
        }
        
        public static string NoExisteConcepto36CalcularFiniquito {
            get {
                return ResourceManager.GetString("NoExisteConcepto36CalcularFiniquito", resourceCulture);
            }
        }
        
        public static string NoExisteConcepto53CalcularFiniquito {
            get {
                return ResourceManager.GetString("NoExisteConcepto53CalcularFiniquito", resourceCulture);
            }
        }
        
        public static string NoExisteConceptoSalarial {
            get {
                return ResourceManager.GetString("NoExisteConceptoSalarial", resourceCulture);
            }
        }
        
        public static string NoExisteConceptoSalarialCodigoX {
            get {
                return ResourceManager.GetString("NoExisteConceptoSalarialCodigoX", resourceCulture);
            }
        }
        
        public static string NoExisteEmbargoBD {
            get {
                return ResourceManager.GetString("NoExisteEmbargoBD", resourceCulture);
            }
        }
        
        public static string NoExisteFichaCalcularSalariosTramitacion {
            get {
                return ResourceManager.GetString("NoExisteFichaCalcularSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string NoExisteFicheroTelematico {
            get {
                return ResourceManager.GetString("NoExisteFicheroTelematico", resourceCulture);
            }
        }
        
        public static string NoExisteFormula {
            get {
                return ResourceManager.GetString("NoExisteFormula", resourceCulture);
            }
        }
        
        public static string NoExisteInfoDeLaboralParaEmpresa {
            get {
                return ResourceManager.GetString("NoExisteInfoDeLaboralParaEmpresa", resourceCulture);
            }
        }
        
        public static string NoExisteMes {
            get {
                return ResourceManager.GetString("NoExisteMes", resourceCulture);
            }
        }
        
        public static string NoExistenAutorizadosSistemaRed {
            get {
                return ResourceManager.GetString("NoExistenAutorizadosSistemaRed", resourceCulture);
            }
        }
        
        public static string NoExistenCalculosDeIRPFParaEstePeriodo {
            get {
                return ResourceManager.GetString("NoExistenCalculosDeIRPFParaEstePeriodo", resourceCulture);
            }
        }
        
        public static string NoExistePagaExtra {
            get {
                return ResourceManager.GetString("NoExistePagaExtra", resourceCulture);
            }
        }
        
        public static string NoExistePrestamoBD {
            get {
                return ResourceManager.GetString("NoExistePrestamoBD", resourceCulture);
            }
        }
        
        public static string NoExisteRepresentanteLegal {
            get {
                return ResourceManager.GetString("NoExisteRepresentanteLegal", resourceCulture);
            }
        }
        
        public static string NoExisteRutaDelAutorizado {
            get {
                return ResourceManager.GetString("NoExisteRutaDelAutorizado", resourceCulture);
            }
        }
        
        public static string NoExisteTrabajador {
            get {
                return ResourceManager.GetString("NoExisteTrabajador", resourceCulture);
            }
        }
        
        public static string NoExisteTrabajadorCalcularSalariosTramitacion {
            get {
                return ResourceManager.GetString("NoExisteTrabajadorCalcularSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string NoExonerado {
            get {
                return ResourceManager.GetString("NoExonerado", resourceCulture);
            }
        }
        
        public static string NoFechaAltaCalculaIndemnizacion {
            get {
                return ResourceManager.GetString("NoFechaAltaCalculaIndemnizacion", resourceCulture);
            }
        }
        
        public static string NoFechaAltaCalcularIndemnizacion {
            get {
                return ResourceManager.GetString("NoFechaAltaCalcularIndemnizacion", resourceCulture);
            }
        }
        
        public static string NoFechaAntiguedadCalcularIndemnizacion {
            get {
                return ResourceManager.GetString("NoFechaAntiguedadCalcularIndemnizacion", resourceCulture);
            }
        }
        
        public static string NoFichaActiva {
            get {
                return ResourceManager.GetString("NoFichaActiva", resourceCulture);
            }
        }
        
        public static string NoFicherosRespuestaDCL {
            get {
                return ResourceManager.GetString("NoFicherosRespuestaDCL", resourceCulture);
            }
        }
        
        public static string NoFicherosRNTBorrador {
            get {
                return ResourceManager.GetString("NoFicherosRNTBorrador", resourceCulture);
            }
        }
        
        public static string NoFicherosRNTConsolidados {
            get {
                return ResourceManager.GetString("NoFicherosRNTConsolidados", resourceCulture);
            }
        }
        
        public static string NoFormaCalcularImporteBonificacion {
            get {
                return ResourceManager.GetString("NoFormaCalcularImporteBonificacion", resourceCulture);
            }
        }
        
        public static string NoFormulaAsignadaCalculoConcepto {
            get {
                return ResourceManager.GetString("NoFormulaAsignadaCalculoConcepto", resourceCulture);
            }
        }
        
        public static string NoFormulaParaCalculoGarantia {
            get {
                return ResourceManager.GetString("NoFormulaParaCalculoGarantia", resourceCulture);
            }
        }
        
        public static string NoGenerada {
            get {
                return ResourceManager.GetString("NoGenerada", resourceCulture);
            }
        }
        
        public static string NoGeneradoFicheroCRA {
            get {
                return ResourceManager.GetString("NoGeneradoFicheroCRA", resourceCulture);
            }
        }
        
        public static string NoGeneradoMovimientosAfiliacion {
            get {
                return ResourceManager.GetString("NoGeneradoMovimientosAfiliacion", resourceCulture);
            }
        }
        
        public static string NoGenerarDescuentoXNoCalculadoTramosEmbargo {
            get {
                return ResourceManager.GetString("NoGenerarDescuentoXNoCalculadoTramosEmbargo", resourceCulture);
            }
        }
        
        public static string NoGenerarHistoricoSiNoGeneradoNomina {
            get {
                return ResourceManager.GetString("NoGenerarHistoricoSiNoGeneradoNomina", resourceCulture);
            }
        }
        
        public static string NoGenerarHistoricoXFichaNoFechaAlta {
            get {
                return ResourceManager.GetString("NoGenerarHistoricoXFichaNoFechaAlta", resourceCulture);
            }
        }
        
        public static string NoGenerarNomina {
            get {
                return ResourceManager.GetString("NoGenerarNomina", resourceCulture);
            }
        }
        
        public static string NoGenerarNominaSiNoCalculadoBases {
            get {
                return ResourceManager.GetString("NoGenerarNominaSiNoCalculadoBases", resourceCulture);
            }
        }
        
        public static string NoGenerarTramosFiniquitoXNoCalculado {
            get {
                return ResourceManager.GetString("NoGenerarTramosFiniquitoXNoCalculado", resourceCulture);
            }
        }
        
        public static string NoGenerarTramosXNoFechaBaja {
            get {
                return ResourceManager.GetString("NoGenerarTramosXNoFechaBaja", resourceCulture);
            }
        }
        
        public static string NoGrupoParaTipoVariacion {
            get {
                return ResourceManager.GetString("NoGrupoParaTipoVariacion", resourceCulture);
            }
        }
        
        public static string NoGruposTarifaRegimen {
            get {
                return ResourceManager.GetString("NoGruposTarifaRegimen", resourceCulture);
            }
        }
        
        public static string NoGruposTarifaRegimenXYFechaY {
            get {
                return ResourceManager.GetString("NoGruposTarifaRegimenXYFechaY", resourceCulture);
            }
        }
        
        public static string NogrupoTarifaAplicarFechaCalculo {
            get {
                return ResourceManager.GetString("NogrupoTarifaAplicarFechaCalculo", resourceCulture);
            }
        }
        
        public static string NoGuardarHistoricoXFichaSinContrato {
            get {
                return ResourceManager.GetString("NoGuardarHistoricoXFichaSinContrato", resourceCulture);
            }
        }
        
        public static string NoGuardarHistoricoXFichaSinGrupoTarifa {
            get {
                return ResourceManager.GetString("NoGuardarHistoricoXFichaSinGrupoTarifa", resourceCulture);
            }
        }
        
        public static string NoHayCalendariosDisponibles {
            get {
                return ResourceManager.GetString("NoHayCalendariosDisponibles", resourceCulture);
            }
        }
        
        public static string NoHayCentrosSeleccionados {
            get {
                return ResourceManager.GetString("NoHayCentrosSeleccionados", resourceCulture);
            }
        }
        
        public static string NoHayConceptosSalarialesComplemento {
            get {
                return ResourceManager.GetString("NoHayConceptosSalarialesComplemento", resourceCulture);
            }
        }
        
        public static string NoHayConceptosSalarialesUnidades {
            get {
                return ResourceManager.GetString("NoHayConceptosSalarialesUnidades", resourceCulture);
            }
        }
        
        public static string NoHayConvenioEmpresaParaActualizar {
            get {
                return ResourceManager.GetString("NoHayConvenioEmpresaParaActualizar", resourceCulture);
            }
        }
        
        public static string NoHayDiasVacacionesNoDisfrutadas {
            get {
                return ResourceManager.GetString("NoHayDiasVacacionesNoDisfrutadas", resourceCulture);
            }
        }
        
        public static string NoHayFicherosNomina {
            get {
                return ResourceManager.GetString("NoHayFicherosNomina", resourceCulture);
            }
        }
        
        public static string NoHayFicherosSeleccionados {
            get {
                return ResourceManager.GetString("NoHayFicherosSeleccionados", resourceCulture);
            }
        }
        
        public static string NoHayNadaGuardar {
            get {
                return ResourceManager.GetString("NoHayNadaGuardar", resourceCulture);
            }
        }
        
        public static string NoHayNominaCalculadaParaEstePeriodo {
            get {
                return ResourceManager.GetString("NoHayNominaCalculadaParaEstePeriodo", resourceCulture);
            }
        }
        
        public static string NoHayPeriodoDePresentacionDelIRPFConfiguradoParaLaEmpresaSeleccionada {
            get {
                return ResourceManager.GetString("NoHayPeriodoDePresentacionDelIRPFConfiguradoParaLaEmpresaSeleccionada", resourceCulture);
            }
        }
        
        public static string NoImplementacionFormaCalculoDatosBajaFiniquito {
            get {
                return ResourceManager.GetString("NoImplementacionFormaCalculoDatosBajaFiniquito", resourceCulture);
            }
        }
        
        public static string NoImplementadoCalculadorBonificacion {
            get {
                return ResourceManager.GetString("NoImplementadoCalculadorBonificacion", resourceCulture);
            }
        }
        
        public static string NoImprimible {
            get {
                return ResourceManager.GetString("NoImprimible", resourceCulture);
            }
        }
        
        public static string NoIncluirAtrasos {
            get {
                return ResourceManager.GetString("NoIncluirAtrasos", resourceCulture);
            }
        }
        
        public static string NoIncluirBonus {
            get {
                return ResourceManager.GetString("NoIncluirBonus", resourceCulture);
            }
        }
        
        public static string NoIncluirImportesNegativos {
            get {
                return ResourceManager.GetString("NoIncluirImportesNegativos", resourceCulture);
            }
        }
        
        public static string NoIncluirProyectoCreta {
            get {
                return ResourceManager.GetString("NoIncluirProyectoCreta", resourceCulture);
            }
        }
        
        public static string NoIndicadoTrabajadorCalcularNomina {
            get {
                return ResourceManager.GetString("NoIndicadoTrabajadorCalcularNomina", resourceCulture);
            }
        }
        
        public static string NoInformado {
            get {
                return ResourceManager.GetString("NoInformado", resourceCulture);
            }
        }
        
        public static string NoInscritoEnLaOficinaDeEmpleo {
            get {
                return ResourceManager.GetString("NoInscritoEnLaOficinaDeEmpleo", resourceCulture);
            }
        }
        
        public static string NoIntroducidoTipoBindingServicio {
            get {
                return ResourceManager.GetString("NoIntroducidoTipoBindingServicio", resourceCulture);
            }
        }
        
        public static string NoLocalizaInstancias {
            get {
                return ResourceManager.GetString("NoLocalizaInstancias", resourceCulture);
            }
        }
        
        public static string Nombre {
            get {
                return ResourceManager.GetString("Nombre", resourceCulture);
            }
        }
        
        public static string NombreApe1Ape2 {
            get {
                return ResourceManager.GetString("NombreApe1Ape2", resourceCulture);
            }
        }
        
        public static string NombreApellidos {
            get {
                return ResourceManager.GetString("NombreApellidos", resourceCulture);
            }
        }
        
        public static string NombreCentro {
            get {
                return ResourceManager.GetString("NombreCentro", resourceCulture);
            }
        }
        
        public static string NombreColumna {
            get {
                return ResourceManager.GetString("NombreColumna", resourceCulture);
            }
        }
        
        public static string NombreColumnaNoExiste {
            get {
                return ResourceManager.GetString("NombreColumnaNoExiste", resourceCulture);
            }
        }
        
        public static string NombreComercial {
            get {
                return ResourceManager.GetString("NombreComercial", resourceCulture);
            }
        }
        
        public static string NombreEmpresa {
            get {
                return ResourceManager.GetString("NombreEmpresa", resourceCulture);
            }
        }
        
        public static string NombreEnUso {
            get {
                return ResourceManager.GetString("NombreEnUso", resourceCulture);
            }
        }
        
        public static string NombreExplotacionAgraria {
            get {
                return ResourceManager.GetString("NombreExplotacionAgraria", resourceCulture);
            }
        }
        
        public static string NombreLocalActuacion {
            get {
                return ResourceManager.GetString("NombreLocalActuacion", resourceCulture);
            }
        }
        
        public static string NombreMadre {
            get {
                return ResourceManager.GetString("NombreMadre", resourceCulture);
            }
        }
        
        public static string NombreObligatorio {
            get {
                return ResourceManager.GetString("NombreObligatorio", resourceCulture);
            }
        }
        
        public static string NombreObra {
            get {
                return ResourceManager.GetString("NombreObra", resourceCulture);
            }
        }
        
        public static string NombreORazonSocial {
            get {
                return ResourceManager.GetString("NombreORazonSocial", resourceCulture);
            }
        }
        
        public static string NombrePadre {
            get {
                return ResourceManager.GetString("NombrePadre", resourceCulture);
            }
        }
        
        public static string NombrePersona {
            get {
                return ResourceManager.GetString("NombrePersona", resourceCulture);
            }
        }
        
        public static string NombreRepresentante {
            get {
                return ResourceManager.GetString("NombreRepresentante", resourceCulture);
            }
        }
        
        public static string NombreTC2 {
            get {
                return ResourceManager.GetString("NombreTC2", resourceCulture);
            }
        }
        
        public static string NombreTitularAutorizacion {
            get {
                return ResourceManager.GetString("NombreTitularAutorizacion", resourceCulture);
            }
        }
        
        public static string NombreTrabajador {
            get {
                return ResourceManager.GetString("NombreTrabajador", resourceCulture);
            }
        }
        
        public static string NombreTrabajadorCorto {
            get {
                return ResourceManager.GetString("NombreTrabajadorCorto", resourceCulture);
            }
        }
        
        public static string NombreTrabajadorRelevado {
            get {
                return ResourceManager.GetString("NombreTrabajadorRelevado", resourceCulture);
            }
        }
        
        public static string NombreUserOPassIncorrecto {
            get {
                return ResourceManager.GetString("NombreUserOPassIncorrecto", resourceCulture);
            }
        }
        
        public static string Nomina {
            get {
                return ResourceManager.GetString("Nomina", resourceCulture);
            }
        }
    }
}
