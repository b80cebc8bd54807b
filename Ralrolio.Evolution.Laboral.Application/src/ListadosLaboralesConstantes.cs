/*
 * Gathers the text names used to pick labour screens and submenus, in two forms: const fields
 * whose values come from nameof, and static methods that each return a fixed string literal. There
 * is no state and no call order, so every member can be read at any time and always yields the
 * same text. A const value changes whenever its field is renamed. A method's text changes only
 * when its literal is edited, so renaming a method or a view model class leaves its string as it
 * was.
 */
namespace Ralrolio.Evolution.Laboral.Application
{
    /// <summary>
    /// The Action values of the labour menu: a submenu's own name, or the name of the screen
    /// (view model) an entry opens, the name the screen is registered under.
    /// </summary>
    public static class ListadosLaboralesConstantes
    {
        /// <summary>
        /// nameof yields the identifier itself, here "Trabajadores". These are compile-time
        /// constants, so another assembly that reads one bakes the value in at build time and keeps
        /// the old text until it is rebuilt. Renaming a field here therefore needs every
        /// referencing assembly recompiled.
        /// </summary>
        public const string Trabajadores = nameof(Trabajadores);

        public const string FacturasConRetencion = nameof(FacturasConRetencion);

        public const string ConveniosCategorias = nameof(ConveniosCategorias);

        public const string NominasFiniquitos = nameof(NominasFiniquitos);

        public const string Atrasos = nameof(Atrasos);

        public const string Bonus = nameof(Bonus);

        public const string Deudas = nameof(Deudas);

        public const string SeguridadSocial = nameof(SeguridadSocial);

        public const string Sepe = nameof(Sepe);

        public const string GeneracionAsientoContable = nameof(GeneracionAsientoContable);

        public const string AplicacionesRalrolio = nameof(AplicacionesRalrolio);

        public const string Clausulas = nameof(Clausulas);

        public const string Remesas = nameof(Remesas);

        public const string ZucchettiHR = nameof(ZucchettiHR);

        public const string ModelosTipo = nameof(ModelosTipo);

        public const string ResumenesNominas = nameof(ResumenesNominas);

        public const string ListadoDeCalculosDefinidos = nameof(ListadoDeCalculosDefinidos);

        public const string RegistroRetributivo = nameof(RegistroRetributivo);

        /// <summary>
        /// nameof keeps the identifier's casing, so this value is "ListadosIrpf", spelled Irpf,
        /// while the method strings below write IRPF; an ordinal comparison treats those spellings
        /// as different.
        /// </summary>
        public const string ListadosIrpf = nameof(ListadosIrpf);

        public const string EmpresasVideo = nameof(EmpresasVideo);

        /// <summary>
        /// Like the other Video constants, this is its own name, "TrabajadoresVideo". Because
        /// "Trabajadores" is a prefix of it, only an exact comparison, not a StartsWith one, tells
        /// the two apart.
        /// </summary>
        public const string TrabajadoresVideo = nameof(TrabajadoresVideo);

        public const string ConveniosVideo = nameof(ConveniosVideo);

        public const string AsientosContableVideo = nameof(AsientosContableVideo);

        public const string ListadosVideo = nameof(ListadosVideo);

        public const string PortalAsesorVideo = nameof(PortalAsesorVideo);

        public const string NetContrataVideo = nameof(NetContrataVideo);

        public const string ClockinVideo = nameof(ClockinVideo);

        /// <summary>
        /// These five constants carry a view model's name as their own value, for example
        /// "BloqueoDeProcesosViewModel". They follow renames of the field, not of any class, and no
        /// Crea method returns any of these five strings, so they are reached only through the
        /// fields.
        /// </summary>
        public const string ListClientesNetContrataViewModel = nameof(ListClientesNetContrataViewModel);

        public const string DocumentacionAdicionalViewModel = nameof(DocumentacionAdicionalViewModel);

        public const string BloqueoDeProcesosViewModel = nameof(BloqueoDeProcesosViewModel);

        public const string ActualizarDatosEjercicioViewModel = nameof(ActualizarDatosEjercicioViewModel);

        public const string AsignacionCNAE2025ViewModel = nameof(AsignacionCNAE2025ViewModel);

        /// <summary>
        /// Each Crea method returns a literal, so renaming the method changes nothing it returns.
        /// For most, the text is the method name without the leading "Crea" and trailing "Name", as
        /// in "ListadoAvisosVencimientosViewModel". Being methods rather than constants, their text
        /// is read at run time, so an edited literal reaches other assemblies without rebuilding
        /// them.
        /// </summary>
        public static string CreaListadoAvisosVencimientosViewModelName() => "ListadoAvisosVencimientosViewModel";

        public static string CreaListadoVariacionesViewModelName() => "ListadoVariacionesViewModel";

        public static string CreaListadoDiasYHorasViewModelName() => "ListadoDiasYHorasViewModel";

        public static string CreaListadoHorasExtraViewModelName() => "ListadoHorasExtraViewModel";

        public static string CreaListadoMovimientoPersonalViewModelName() => "ListadoMovimientoPersonalViewModel";

        public static string CreaListadoGastoDepartamentoViewModelName() => "ListadoGastoDepartamentoViewModel";

        public static string CreaListadoPrevisionPagosViewModelName() => "ListadoPrevisionPagosViewModel";

        public static string CreaListadoDeBonusViewModelName() => "ListadoDeBonusViewModel";

        /// <summary>
        /// This is not the same text as CreaListAtrasoViewModelName further down. This one returns
        /// "ListadoAtrasosViewModel" (Listado, plural), that one "ListAtrasoViewModel" (List,
        /// singular), so a caller must pick the method rather than guess the string.
        /// </summary>
        public static string CreaListadoAtrasosViewModelName() => "ListadoAtrasosViewModel";

        public static string CreaListadoGestionDespachosViewModelName() => "ListadoGestionDespachosViewModel";

        public static string CreaListadoDeudasViewModelName() => "ListadoDeudasViewModel";

        public static string CreaListadoFormacionComplementariaViewModelName() => "ListadoFormacionComplementariaViewModel";

        public static string CreaCalculoMasivoIRPFViewModelName() => "CalculoMasivoIRPFViewModel";

        public static string CreaHistoricoCalculoIRPFViewModelName() => "HistoricoCalculoIRPFViewModel";

        public static string CreaListadoModelo145ViewModelName() => "ListadoModelo145ViewModel";

        public static string CreaCalculoDeclaracionesViewModelName() => "CalculoDeclaracionesViewModel";

        /// <summary>
        /// The Masivo variants insert Masivo before ViewModel, here and for ContratoTrabajo and
        /// CertificadoEmpresa. Each pair is two separate strings that share a stem, and neither is
        /// a prefix of the other.
        /// </summary>
        public static string CreaCalculoDeclaracionesMasivoViewModelName() => "CalculoDeclaracionesMasivoViewModel";

        public static string CreaCertificadoRetencionesViewModelName() => "CertificadoRetencionesViewModel";

        public static string CreaListCotizacionViewModelName() => "ListCotizacionViewModel";

        /// <summary>
        /// The method name has a 2 that the text lacks: it returns "ListGrupoTarifaViewModel", so
        /// deriving the string from the method name, or the other way round, fails for this one.
        /// </summary>
        public static string CreaListGrupoTarifa2ViewModelName() => "ListGrupoTarifaViewModel";

        public static string CreaListBonificacionViewModelName() => "ListBonificacionViewModel";

        /// <summary>
        /// This differs from CreaListadoPorcentajeIRPFViewModelName. It returns
        /// "ListPorcentajeIRPFViewModel", that one "ListadoPorcentajeIRPFViewModel"; the two
        /// strings differ only in List versus Listado.
        /// </summary>
        public static string CreaListPorcentajeIRPFViewModelName() => "ListPorcentajeIRPFViewModel";

        public static string CreaListCalendarioViewModelName() => "ListCalendarioViewModel";

        public static string CreaListContratoViewModelName() => "ListContratoViewModel";

        /// <summary>
        /// The Editable prefix is part of the returned text,
        /// "EditableListClausulasContratoViewModel", so it has to stay in any value compared with
        /// it.
        /// </summary>
        public static string CreaEditableListClausulasContratoViewModelName() => "EditableListClausulasContratoViewModel";

        public static string CreaEditableListConceptosSalarialesViewModelName() => "EditableListConceptosSalarialesViewModel";

        public static string CreaListOcupacionViewModelName() => "ListOcupacionViewModel";

        public static string CreaListCodigoCNAEViewModelName() => "ListCodigoCNAEViewModel";

        public static string CreaEditableListConceptosPagasGarantiasViewModelName() => "EditableListConceptosPagasGarantiasViewModel";

        public static string CreaListPlanPensionViewModelName() => "ListPlanPensionViewModel";

        public static string CreaEditableListAgenciasColocacionViewModelName() => "EditableListAgenciasColocacionViewModel";

        public static string CreaEditableListFormacionComplementariaViewModelName() => "EditableListFormacionComplementariaViewModel";

        public static string CreaAsesorDeskRelacionEmpresasViewModelName() => "AsesorDeskRelacionEmpresasViewModel";

        public static string CreaAsesorDeskParametrizacionGenericaViewModelName() => "AsesorDeskParametrizacionGenericaViewModel";

        public static string CreaAsesorDeskParametrizacionEmpresasViewModelName() => "AsesorDeskParametrizacionEmpresasViewModel";

        public static string CreaImportacionConceptosVariablesAsesorDeskViewModelName() => "ImportacionConceptosVariablesAsesorDeskViewModel";

        public static string CreaClockInImportacionIncidenciasDiasYHorasViewModelName() => "ClockInImportacionIncidenciasDiasYHorasViewModel";

        public static string CreaParametrizacionClockInViewModelName() => "ParametrizacionClockInViewModel";

        public static string CreaEditPreferenciaViewModelName() => "EditPreferenciaViewModel";

        public static string CreaListAuditViewModelName() => "ListAuditViewModel";

        public static string CreaActividadUsuariosViewModelName() => "ActividadUsuariosViewModel";

        public static string CreaListUserViewModelName() => "ListUserViewModel";

        public static string CreaListRoleViewModelName() => "ListRoleViewModel";

        public static string CreaListCertificadoViewModelName() => "ListCertificadoViewModel";

        public static string CreaListAutorizadosSistemaRedViewModelName() => "ListAutorizadosSistemaRedViewModel";

        public static string CreaEditableListNotificacionViewModelName() => "EditableListNotificacionViewModel";

        public static string CreaTraspasoResultadoViewModelName() => "TraspasoResultadoViewModel";

        public static string CreaSoporteViewModelName() => "SoporteViewModel";

        public static string CreaVideoTutorialViewModelName() => "VideoTutorialViewModel";

        public static string CreaListEmpresaLaboralViewModelName() => "ListEmpresaLaboralViewModel";

        /// <summary>
        /// "ListTrabajadorShortViewModel" and "ListTrabajadorViewModel" differ only by Short. A
        /// match on the stem "ListTrabajador" finds both, and only the full string separates them.
        /// </summary>
        public static string CreaListTrabajadorShortViewModelName() => "ListTrabajadorShortViewModel";

        public static string CreaListTrabajadorViewModelName() => "ListTrabajadorViewModel";

        public static string CreaBusquedaAvanzadaTrabajadorViewModelName() => "BusquedaAvanzadaTrabajadorViewModel";

        public static string CreaOperacionesMasivasViewModelName() => "OperacionesMasivasViewModel";

        public static string CreaProcVariacionesMasivasViewModelName() => "ProcVariacionesMasivasViewModel";

        public static string CreaListadoCotizacionTrabajadorViewModelName() => "ListadoCotizacionTrabajadorViewModel";

        public static string CreaListadoSueldoTrabajadorViewModelName() => "ListadoSueldoTrabajadorViewModel";

        /// <summary>
        /// This is one of three similar IRPF accumulation names: "ListAcumuladoIRPFViewModel" here,
        /// and "ListAcumuladoIRPFEmpresaViewModel" and "ListadoAcumuladoIRPFViewModel" later. Each
        /// is a separate string, so the method chosen decides which one a caller gets.
        /// </summary>
        public static string CreaListAcumuladoIRPFViewModelName() => "ListAcumuladoIRPFViewModel";

        public static string CreaListadoCondicionDeCalculoViewModelName() => "ListadoCondicionDeCalculoViewModel";

        public static string CreaSimulacionSalarioViewModelName() => "SimulacionSalarioViewModel";

        public static string CreaAltasMasivasTrabajadoresViewModelName() => "AltasMasivasTrabajadoresViewModel";

        public static string CreaAsignacionFormacionComplementariaViewModelName() => "AsignacionFormacionComplementariaViewModel";

        public static string CreaAsignacionPlanPensionViewModelName() => "AsignacionPlanPensionViewModel";

        public static string CreaListProfesionalViewModelName() => "ListProfesionalViewModel";

        public static string CreaEditableListFacturaProfesionalResidenteViewModelName() => "EditableListFacturaProfesionalResidenteViewModel";

        public static string CreaEditableListFacturaProfesionalNoResidenteViewModelName() => "EditableListFacturaProfesionalNoResidenteViewModel";

        public static string CreaListadoFacturasYDocumentosConRetencionViewModelName() => "ListadoFacturasYDocumentosConRetencionViewModel";

        public static string CreaListConveniosViewModelName() => "ListConveniosViewModel";

        public static string CreaAplicarConveniosCategoriasViewModelName() => "AplicarConveniosCategoriasViewModel";

        public static string CreaActualizacionConvenioEmpresaViewModelName() => "ActualizacionConvenioEmpresaViewModel";

        public static string CreaAsignacionConvenioEmpresaViewModelName() => "AsignacionConvenioEmpresaViewModel";

        public static string CreaAsignacionConvenioCategoriaViewModelName() => "AsignacionConvenioCategoriaViewModel";

        public static string CreaCalculoNominasPagasViewModelName() => "CalculoNominasPagasViewModel";

        public static string CreaListRectificacionCalculoViewModelName() => "ListRectificacionCalculoViewModel";

        /// <summary>
        /// The five receipt names share "ListadoRecibo" and differ only in the word before
        /// ViewModel: Nomina, Anticipo, Finiquito, Atraso and Bonus.
        /// </summary>
        public static string CreaListadoReciboNominaViewModelName() => "ListadoReciboNominaViewModel";

        public static string CreaListadoReciboAnticipoViewModelName() => "ListadoReciboAnticipoViewModel";

        public static string CreaListadoReciboFiniquitoViewModelName() => "ListadoReciboFiniquitoViewModel";

        public static string CreaListadoReciboAtrasoViewModelName() => "ListadoReciboAtrasoViewModel";

        public static string CreaListadoReciboBonusViewModelName() => "ListadoReciboBonusViewModel";

        public static string CreaListAtrasoViewModelName() => "ListAtrasoViewModel";

        public static string CreaCalculoAtrasosAutomaticosViewModelName() => "CalculoAtrasosAutomaticosViewModel";

        public static string CreaCalculoBonusViewModelName() => "CalculoBonusViewModel";

        public static string CreaGeneracionAnticiposViewModelName() => "GeneracionAnticiposViewModel";

        public static string CreaModelosTAViewModelName() => "ModelosTAViewModel";

        public static string CreaListDisenyoDeFormatosAsientosContablesViewModelName() => "ListDisenyoDeFormatosAsientosContablesViewModel";

        public static string CreaParametrizacionMasivaEnlaceContableViewModelName() => "ParametrizacionMasivaEnlaceContableViewModel";

        public static string CreaGeneracionAsientosContablesViewModelName() => "GeneracionAsientosContablesViewModel";

        public static string CreaEnvioNominasAsesorDeskViewModelName() => "EnvioNominasAsesorDeskViewModel";

        public static string CreaGestionDespachoViewModelName() => "GestionDespachoViewModel";

        public static string CreaAsignacionMasivaClausulasViewModelName() => "AsignacionMasivaClausulasViewModel";

        /// <summary>
        /// "ListRemesaViewModel" here is separate from "ListadoRemesasViewModel" two methods down,
        /// which uses Listado and the plural.
        /// </summary>
        public static string CreaListRemesaViewModelName() => "ListRemesaViewModel";

        public static string CreaGeneracionRemesasMasivasViewModelName() => "GeneracionRemesasMasivasViewModel";

        public static string CreaListadoRemesasViewModelName() => "ListadoRemesasViewModel";

        public static string CreaGeneracionFicherosOpenBudgetViewModelName() => "GeneracionFicherosOpenBudgetViewModel";

        public static string CreaGeneracionRecibosSalarialesViewModelName() => "GeneracionRecibosSalarialesViewModel";

        public static string CreaHRInfinityViewModelName() => "HRInfinityViewModel";

        public static string CreaTraduccionCodigosOpenBudgetViewModelName() => "TraduccionCodigosOpenBudgetViewModel";

        public static string CreaComunicacionCeseViewModelName() => "ComunicacionCeseViewModel";

        public static string CreaDemandaSMACViewModelName() => "DemandaSMACViewModel";

        public static string CreaListadoResumenNominaViewModelName() => "ListadoResumenNominaViewModel";

        public static string CreaListadoDetalleNominaViewModelName() => "ListadoDetalleNominaViewModel";

        public static string CreaListadoCuadroConceptoSalarialViewModelName() => "ListadoCuadroConceptoSalarialViewModel";

        /// <summary>
        /// The method name says Plantillas but the text says Plantilla: it returns
        /// "ListPlantillaListadoDeCalculosViewModel". The next method returns the different
        /// "ListadoPlantillaDeCalculosViewModel".
        /// </summary>
        public static string CreaListPlantillasListadoDeCalculosViewModelName() => "ListPlantillaListadoDeCalculosViewModel";

        public static string CreaListadoPlantillaDeCalculosViewModelName() => "ListadoPlantillaDeCalculosViewModel";

        public static string CreaListadoDatosRegistroRetributivoViewModelName() => "ListadoDatosRegistroRetributivoViewModel";

        public static string CreaListadoRegistroRetributivoViewModelName() => "ListadoRegistroRetributivoViewModel";

        public static string CreaListadoPorcentajeIRPFViewModelName() => "ListadoPorcentajeIRPFViewModel";

        public static string CreaListLiquidacionesCalculadasViewModelName() => "ListLiquidacionesCalculadasViewModel";

        /// <summary>
        /// Empresa sits before ViewModel in "ListAcumuladoIRPFEmpresaViewModel", so
        /// "ListAcumuladoIRPFViewModel" is not a prefix of it and the two never match each other.
        /// </summary>
        public static string CreaListAcumuladoIRPFEmpresaViewModelName() => "ListAcumuladoIRPFEmpresaViewModel";

        public static string CreaListadoAcumuladoIRPFViewModelName() => "ListadoAcumuladoIRPFViewModel";

        public static string CreaListadoAcumuladosActividadesEconomicasViewModelName() => "ListadoAcumuladosActividadesEconomicasViewModel";

        public static string CreaListadoDetalleActividadesEconomicasViewModelName() => "ListadoDetalleActividadesEconomicasViewModel";

        public static string CreaListadoDatosModelo111ViewModelName() => "ListadoDatosModelo111ViewModel";

        public static string CreaListadoDatosModelo216ViewModelName() => "ListadoDatosModelo216ViewModel";

        public static string CreaListadoObligacionesFiscalesViewModelName() => "ListadoObligacionesFiscalesViewModel";

        public static string CreaListadoEstadoLiquidacionesFiscalesViewModelName() => "ListadoEstadoLiquidacionesFiscalesViewModel";

        public static string CreaEditableListMutuasAccidenteViewModelName() => "EditableListMutuasAccidenteViewModel";

        public static string CreaEditableListAgenciasINEMViewModelName() => "EditableListAgenciasINEMViewModel";

        public static string CreaListClasificacionCNOViewModelName() => "ListClasificacionCNOViewModel";

        public static string CreaEditableListAdministracionesHaciendaViewModelName() => "EditableListAdministracionesHaciendaViewModel";

        public static string CreaEditableListEpigrafesViewModelName() => "EditableListEpigrafesViewModel";

        public static string CreaEditableListBancosViewModelName() => "EditableListBancosViewModel";

        public static string CreaListProvinciaViewModelName() => "ListProvinciaViewModel";

        /// <summary>
        /// Among the master-table names, some start with EditableList and others with List, as in
        /// "EditableListPaisesViewModel" against "ListProvinciaViewModel". The prefix belongs to
        /// each string and cannot be inferred from the table.
        /// </summary>
        public static string CreaEditableListPaisesViewModelName() => "EditableListPaisesViewModel";

        public static string CreaEditableListPuestosDeTrabajoViewModelName() => "EditableListPuestosDeTrabajoViewModel";

        public static string CreaListFormulaViewModelName() => "ListFormulaViewModel";

        public static string CreaEditableListTipoAnotacionViewModelName() => "EditableListTipoAnotacionViewModel";

        public static string CreaEditableListAnotacionViewModelName() => "EditableListAnotacionViewModel";

        public static string CreaListFormatoNombreDocumentosViewModelName() => "ListFormatoNombreDocumentosViewModel";

        public static string CreaSuscripcionConveniosViewModelName() => "SuscripcionConveniosViewModel";

        public static string CreaDescargarConvenioServidorWebViewModelName() => "DescargarConvenioServidorWebViewModel";

        public static string CreaImportacionIncidenciasViewModelName() => "ImportacionIncidenciasViewModel";

        public static string CreaListadoRegistroDeJornadasViewModelName() => "ListadoRegistroDeJornadasViewModel";

        public static string CreaListadoDeTrabajadoresEnImpuestoDeSociedadesViewModelName() => "ListadoDeTrabajadoresEnImpuestoDeSociedadesViewModel";

        public static string CreaNotificacionCesePropuestaLiquidacionViewModelName() => "NotificacionCesePropuestaLiquidacionViewModel";

        public static string CreaAmpliacionDisminucionJornadaViewModelName() => "AmpliacionDisminucionJornadaViewModel";

        public static string CreaFinContratoViewModelName() => "FinContratoViewModel";

        /// <summary>
        /// "GeneracionMovimientosDeAfiliacionViewModel" uses plural Movimientos with De, while the
        /// next method returns "GeneracionFicheroMovimientoAfiliacionViewModel" with singular
        /// Movimiento. They are two unrelated strings.
        /// </summary>
        public static string CreaGeneracionMovimientosDeAfiliacionViewModelName() => "GeneracionMovimientosDeAfiliacionViewModel";

        public static string CreaGeneracionFicheroMovimientoAfiliacionViewModelName() => "GeneracionFicheroMovimientoAfiliacionViewModel";

        public static string CreaGeneracionFicheroDocumentoINSSViewModelName() => "GeneracionFicheroDocumentoINSSViewModel";

        public static string CreaLecturaFicherosINSSEmpresaViewModelName() => "LecturaFicherosINSSEmpresaViewModel";

        public static string CreaFicheroCRAViewModelName() => "FicheroCRAViewModel";

        public static string CreaCertificadoEmpresaViewModelName() => "CertificadoEmpresaViewModel";

        public static string CreaCertificadoEmpresaMasivoViewModelName() => "CertificadoEmpresaMasivoViewModel";

        public static string CreaPeriodosaActividadXMLViewModelName() => "PeriodosaActividadXMLViewModel";

        public static string CreaListProcedimientoEREViewModelName() => "ListProcedimientoEREViewModel";

        public static string CreaListadoPlanPensionViewModelName() => "ListadoPlanPensionViewModel";

        public static string CreaListadoPlanPensionCAIXAViewModelName() => "ListadoPlanPensionCAIXAViewModel";

        public static string CreaListadoG1GeroaViewModelName() => "ListadoG1GeroaViewModel";

        public static string CreaContratoTrabajoViewModelName() => "ContratoTrabajoViewModel";

        public static string CreaContratoTrabajoMasivoViewModelName() => "ContratoTrabajoMasivoViewModel";

        public static string CreaGeneracionProrrogaContratoViewModelName() => "GeneracionProrrogaContratoViewModel";

        public static string CreaComunicacionProrrogaContratoViewModelName() => "ComunicacionProrrogaContratoViewModel";

        public static string CreaLlamamientoFijoDiscontinuoViewModelName() => "LlamamientoFijoDiscontinuoViewModel";

        /// <summary>
        /// This is the only method whose name lacks the ViewModelName ending, yet its text still
        /// ends in ViewModel: "GeneracionComplementariasBasesViewModel". A search for methods named
        /// Crea…ViewModelName will not find it.
        /// </summary>
        public static string CreaGeneracionComplementariasBases() => "GeneracionComplementariasBasesViewModel";

        public static string CreaFicheroBasesViewModelName() => "FicheroBasesViewModel";

        public static string CreaLecturaRespuestasFicheroBasesViewModelName() => "LecturaRespuestasFicheroBasesViewModel";

        /// <summary>
        /// Definitivo sits before ViewModel in the string two methods down, so
        /// "LecturaFicherosNominaTrabajadoresRNTViewModel" and
        /// "LecturaFicherosNominaTrabajadoresRNTDefinitivoViewModel" differ in the middle, and
        /// neither is a prefix of the other.
        /// </summary>
        public static string CreaLecturaFicherosNominaTrabajadoresRNTViewModelName() => "LecturaFicherosNominaTrabajadoresRNTViewModel";

        public static string CreaLecturaFicherosCalculoLiquidacionesDCLViewModelName() => "LecturaFicherosCalculoLiquidacionesDCLViewModel";

        public static string CreaLecturaFicherosNominaTrabajadoresRNTDefinitivoViewModelName() => "LecturaFicherosNominaTrabajadoresRNTDefinitivoViewModel";

        public static string CreaLecturaFicherosRLCViewModelName() => "LecturaFicherosRLCViewModel";

        public static string CreaFicheroSolicitudBorradorViewModelName() => "FicheroSolicitudBorradorViewModel";

        public static string CreaFicheroSolicitudCalculosViewModelName() => "FicheroSolicitudCalculosViewModel";

        public static string CreaFicheroSolicitudTrabTramosViewModelName() => "FicheroSolicitudTrabTramosViewModel";

        public static string CreaLecturaFicheroCalculosViewModelName() => "LecturaFicheroCalculosViewModel";

        public static string CreaLecturaFicherosTrabajadoresTramosViewModelName() => "LecturaFicherosTrabajadoresTramosViewModel";

        public static string CreaConsultaTramosPeriodoViewModelName() => "ConsultaTramosPeriodoViewModel";

        public static string CreaConsultaEnviosRealizadosFicherosBasesViewModelName() => "ConsultaEnviosRealizadosFicherosBasesViewModel";

        public static string CreaListadoModificacionTramosViewModelName() => "ListadoModificacionTramosViewModel";

        public static string CreaComunicacionDatosBancariosViewModelName() => "ComunicacionDatosBancariosViewModel";

        public static string CreaModeloFLCEstatalViewModelName() => "ModeloFLCEstatalViewModel";

        /// <summary>
        /// Nothing here derives a string from a method or class name. A newly added Crea method
        /// keeps the usual pattern only if its literal is written to match.
        /// </summary>
        public static string CreaModeloFPHIBViewModelName() => "ModeloFPHIBViewModel";
    }
}
