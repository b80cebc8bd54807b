namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {
        
        public static string AsesorDesk {
            get {
                return ResourceManager.GetString("AsesorDesk", resourceCulture);
            }
        }
        
        public static string AsesorDeskAsignacionConceptosVariables {
            get {
                return ResourceManager.GetString("AsesorDeskAsignacionConceptosVariables", resourceCulture);
            }
        }
        
        public static string AsesorDeskMayus {
            get {
                return ResourceManager.GetString("AsesorDeskMayus", resourceCulture);
            }
        }
        
        public static string AsesorDeskOld {
            get {
                return ResourceManager.GetString("AsesorDeskOld", resourceCulture);
            }
        }
        
        public static string AsesorDeskParametrizacionEmpresas {
            get {
                return ResourceManager.GetString("AsesorDeskParametrizacionEmpresas", resourceCulture);
            }
        }
        
        public static string AsesorDeskParametrizacionGenerica {
            get {
                return ResourceManager.GetString("AsesorDeskParametrizacionGenerica", resourceCulture);
            }
        }
        
        public static string AsesorDeskPortalAsesor {
            get {
                return ResourceManager.GetString("AsesorDeskPortalAsesor", resourceCulture);
            }
        }
        
        public static string AsesorDeskRelacionEmpresas {
            get {
                return ResourceManager.GetString("AsesorDeskRelacionEmpresas", resourceCulture);
            }
        }
        
        public static string AsientoPorEmpresa {
            get {
                return ResourceManager.GetString("AsientoPorEmpresa", resourceCulture);
            }
        }
        
        public static string AsientoPorTrabajador {
            get {
                return ResourceManager.GetString("AsientoPorTrabajador", resourceCulture);
            }
        }
        
        public static string Asientos {
            get {
                return ResourceManager.GetString("Asientos", resourceCulture);
            }
        }
        
        public static string AsientosContable {
            get {
                return ResourceManager.GetString("AsientosContable", resourceCulture);
            }
        }
        
        public static string AsientosContableVideo {
            get {
                return ResourceManager.GetString("AsientosContableVideo", resourceCulture);
            }
        }
        
        public static string AsientosCuadran {
            get {
                return ResourceManager.GetString("AsientosCuadran", resourceCulture);
            }
        }
        
        public static string AsientosNoCuadran {
            get {
                return ResourceManager.GetString("AsientosNoCuadran", resourceCulture);
            }
        }
        
        public static string AsignacionConceptosVariableesDisplayName {
            get {
                return ResourceManager.GetString("AsignacionConceptosVariableesDisplayName", resourceCulture);
            }
        }
        
        public static string AsignacionconceptosVariables {
            get {
                return ResourceManager.GetString("AsignacionconceptosVariables", resourceCulture);
            }
        }
        
        public static string AsignacionConvenioCategoria {
            get {
                return ResourceManager.GetString("AsignacionConvenioCategoria", resourceCulture);
            }
        }
        
        public static string AsignacionConvenioEmpresa {
            get {
                return ResourceManager.GetString("AsignacionConvenioEmpresa", resourceCulture);
            }
        }
        
        public static string AsignacionDatos {
            get {
                return ResourceManager.GetString("AsignacionDatos", resourceCulture);
            }
        }
        
        public static string AsignacionFormacionComplementaria {
            get {
                return ResourceManager.GetString("AsignacionFormacionComplementaria", resourceCulture);
            }
        }
        
        public static string AsignacionMasivaClausulas {
            get {
                return ResourceManager.GetString("AsignacionMasivaClausulas", resourceCulture);
            }
        }
        
        public static string AsignacionMasivaClausulasViewModel {
            get {
                return ResourceManager.GetString("AsignacionMasivaClausulasViewModel", resourceCulture);
            }
        }
        
        public static string AsignacionParametrizacionGenerica {
            get {
                return ResourceManager.GetString("AsignacionParametrizacionGenerica", resourceCulture);
            }
        }
        
        public static string AsignacionPlanPension {
            get {
                return ResourceManager.GetString("AsignacionPlanPension", resourceCulture);
            }
        }
        
        public static string AsignacionRegistros {
            get {
                return ResourceManager.GetString("AsignacionRegistros", resourceCulture);
            }
        }
        
        public static string Asignar {
            get {
                return ResourceManager.GetString("Asignar", resourceCulture);
            }
        }
        
        public static string AsignarAntiguedadTodasCategorias {
            get {
                return ResourceManager.GetString("AsignarAntiguedadTodasCategorias", resourceCulture);
            }
        }
        
        public static string AsignarCategoriaATrabajadoresSeleccionados {
            get {
                return ResourceManager.GetString("AsignarCategoriaATrabajadoresSeleccionados", resourceCulture);
            }
        }
        
        public static string AsignarCNAE2025 {
            get {
                return ResourceManager.GetString("AsignarCNAE2025", resourceCulture);
            }
        }
        
        public static string AsignarConceptoLibreConceptosNoRelacionados {
            get {
                return ResourceManager.GetString("AsignarConceptoLibreConceptosNoRelacionados", resourceCulture);
            }
        }
        
        public static string AsignarCRA000 {
            get {
                return ResourceManager.GetString("AsignarCRA000", resourceCulture);
            }
        }
        
        public static string AsignarCRA000PlanPension {
            get {
                return ResourceManager.GetString("AsignarCRA000PlanPension", resourceCulture);
            }
        }
        
        public static string AsignarCRA033 {
            get {
                return ResourceManager.GetString("AsignarCRA033", resourceCulture);
            }
        }
        
        public static string AsignarCRA043 {
            get {
                return ResourceManager.GetString("AsignarCRA043", resourceCulture);
            }
        }
        
        public static string AsignarCRA043Extranjero {
            get {
                return ResourceManager.GetString("AsignarCRA043Extranjero", resourceCulture);
            }
        }
        
        public static string AsignarCRA044 {
            get {
                return ResourceManager.GetString("AsignarCRA044", resourceCulture);
            }
        }
        
        public static string AsignarCRA044Extranjero {
            get {
                return ResourceManager.GetString("AsignarCRA044Extranjero", resourceCulture);
            }
        }
        
        public static string AsignarCRA045 {
            get {
                return ResourceManager.GetString("AsignarCRA045", resourceCulture);
            }
        }
        
        public static string AsignarCRA045Extranjero {
            get {
                return ResourceManager.GetString("AsignarCRA045Extranjero", resourceCulture);
            }
        }
        
        public static string AsignarCRA046 {
            get {
                return ResourceManager.GetString("AsignarCRA046", resourceCulture);
            }
        }
        
        public static string AsignarCRA046Extranjero {
            get {
                return ResourceManager.GetString("AsignarCRA046Extranjero", resourceCulture);
            }
        }
        
        public static string AsignarCRA050 {
            get {
                return ResourceManager.GetString("AsignarCRA050", resourceCulture);
            }
        }
        
        public static string AsistenciaAscendientesDiscapacitados {
            get {
                return ResourceManager.GetString("AsistenciaAscendientesDiscapacitados", resourceCulture);
            }
        }
        
        public static string AsistenciaPerceptoresDiscapacitados {
            get {
                return ResourceManager.GetString("AsistenciaPerceptoresDiscapacitados", resourceCulture);
            }
        }
        
        public static string AsuntosPropios {
            get {
                return ResourceManager.GetString("AsuntosPropios", resourceCulture);
            }
        }
        
        public static string Atencion {
            get {
                return ResourceManager.GetString("Atencion", resourceCulture);
            }
        }
        
        public static string ATEP {
            get {
                return ResourceManager.GetString("ATEP", resourceCulture);
            }
        }
        
        public static string ATotalDevengado {
            get {
                return ResourceManager.GetString("ATotalDevengado", resourceCulture);
            }
        }
        
        public static string ATPpresentacionIRPF {
            get {
                return ResourceManager.GetString("ATPpresentacionIRPF", resourceCulture);
            }
        }
        
        public static string ATPresentacionIRPF {
            get {
                return ResourceManager.GetString("ATPresentacionIRPF", resourceCulture);
            }
        }

        public static string Atrasos {
            get {
                return ResourceManager.GetString("Atrasos", resourceCulture);
            }
        }
        
        public static string AtrasosCheckCambios {
            get {
                return ResourceManager.GetString("AtrasosCheckCambios", resourceCulture);
            }
        }
        
        public static string AtrasosCheckCambiosTitulo {
            get {
                return ResourceManager.GetString("AtrasosCheckCambiosTitulo", resourceCulture);
            }
        }
        
        public static string AtrasosConvenio {
            get {
                return ResourceManager.GetString("AtrasosConvenio", resourceCulture);
            }
        }
        
        public static string AtrasosEliminados {
            get {
                return ResourceManager.GetString("AtrasosEliminados", resourceCulture);
            }
        }
        
        public static string AtrasosError {
            get {
                return ResourceManager.GetString("AtrasosError", resourceCulture);
            }
        }
        
        public static string AtrasosGuardados {
            get {
                return ResourceManager.GetString("AtrasosGuardados", resourceCulture);
            }
        }
        
        public static string AtrasosGuardar {
            get {
                return ResourceManager.GetString("AtrasosGuardar", resourceCulture);
            }
        }
        
        public static string AtrasosPeriodoDevengo {
            get {
                return ResourceManager.GetString("AtrasosPeriodoDevengo", resourceCulture);
            }
        }
        
        public static string AtxikipenaAplicatuEZ {
            get {
                return ResourceManager.GetString("AtxikipenaAplicatuEZ", resourceCulture);
            }
        }
        
        public static string AtxikipenaAplikatu {
            get {
                return ResourceManager.GetString("AtxikipenaAplikatu", resourceCulture);
            }
        }
        
        public static string Atxikipenak {
            get {
                return ResourceManager.GetString("Atxikipenak", resourceCulture);
            }
        }
        
        public static string AtxikipenEdo {
            get {
                return ResourceManager.GetString("AtxikipenEdo", resourceCulture);
            }
        }
        
        public static string AtxikipenenZenbatekoa {
            get {
                return ResourceManager.GetString("AtxikipenenZenbatekoa", resourceCulture);
            }
        }
        
        public static string AtxikipenikEdoSarrerari {
            get {
                return ResourceManager.GetString("AtxikipenikEdoSarrerari", resourceCulture);
            }
        }
        
        public static string AtxikipenOinarria {
            get {
                return ResourceManager.GetString("AtxikipenOinarria", resourceCulture);
            }
        }
        
        public static string AunNoCreadaNomina {
            get {
                return ResourceManager.GetString("AunNoCreadaNomina", resourceCulture);
            }
        }
        
        public static string AurekoAutilikidazioetanKontzeptu {
            get {
                return ResourceManager.GetString("AurekoAutilikidazioetanKontzeptu", resourceCulture);
            }
        }
        
        public static string AurrekoAurkezpenZenbakia {
            get {
                return ResourceManager.GetString("AurrekoAurkezpenZenbakia", resourceCulture);
            }
        }
        
        public static string Automatico {
            get {
                return ResourceManager.GetString("Automatico", resourceCulture);
            }
        }
        
        public static string AutomaticoDiario {
            get {
                return ResourceManager.GetString("AutomaticoDiario", resourceCulture);
            }
        }
        
        public static string AutomaticoMensual {
            get {
                return ResourceManager.GetString("AutomaticoMensual", resourceCulture);
            }
        }
        
        public static string Autonomico {
            get {
                return ResourceManager.GetString("Autonomico", resourceCulture);
            }
        }
        
        public static string Autonomo {
            get {
                return ResourceManager.GetString("Autonomo", resourceCulture);
            }
        }
        
        public static string Autonomos {
            get {
                return ResourceManager.GetString("Autonomos", resourceCulture);
            }
        }
        
        public static string AutoridadLaboral {
            get {
                return ResourceManager.GetString("AutoridadLaboral", resourceCulture);
            }
        }
        
        public static string AutoridadLaboralProvincia {
            get {
                return ResourceManager.GetString("AutoridadLaboralProvincia", resourceCulture);
            }
        }
        
        public static string Autorizado {
            get {
                return ResourceManager.GetString("Autorizado", resourceCulture);
            }
        }
        
        public static string AutorizadoCentroError {
            get {
                return ResourceManager.GetString("AutorizadoCentroError", resourceCulture);
            }
        }
        
        public static string AutorizadoError {
            get {
                return ResourceManager.GetString("AutorizadoError", resourceCulture);
            }
        }

        public static string AutorizadoNoRutaSiltra {
            get {
                return ResourceManager.GetString("AutorizadoNoRutaSiltra", resourceCulture);
            }
        }

        public static string AutorizadoSinTipoEnvioAsociado {
            get {
                return ResourceManager.GetString("AutorizadoSinTipoEnvioAsociado", resourceCulture);
            }
        }

        public static string AutorizadoSistemaRed {
            get {
                return ResourceManager.GetString("AutorizadoSistemaRed", resourceCulture);
            }
        }
        
        public static string AutorizadosSistemaRed {
            get {
                return ResourceManager.GetString("AutorizadosSistemaRed", resourceCulture);
            }
        }
        
        public static string Aviso {
            get {
                return ResourceManager.GetString("Aviso", resourceCulture);
            }
        }
        
        public static string AvisoBorradoCalculo {
            get {
                return ResourceManager.GetString("AvisoBorradoCalculo", resourceCulture);
            }
        }
        
        public static string AvisoBorradoNominas1 {
            get {
                return ResourceManager.GetString("AvisoBorradoNominas1", resourceCulture);
            }
        }
        
        public static string AvisoBorradoNominas2 {
            get {
                return ResourceManager.GetString("AvisoBorradoNominas2", resourceCulture);
            }
        }
        
        public static string AvisoCambioAntiguedad {
            get {
                return ResourceManager.GetString("AvisoCambioAntiguedad", resourceCulture);
            }
        }
        
        public static string AvisoCambioCategoria {
            get {
                return ResourceManager.GetString("AvisoCambioCategoria", resourceCulture);
            }
        }
        
        public static string AvisoCumpleanios {
            get {
                return ResourceManager.GetString("AvisoCumpleanios", resourceCulture);
            }
        }
        
        public static string AvisoFechaFinVencimiento {
            get {
                return ResourceManager.GetString("AvisoFechaFinVencimiento", resourceCulture);
            }
        }
        
        public static string AvisoFinSuspensionBonificacion {
            get {
                return ResourceManager.GetString("AvisoFinSuspensionBonificacion", resourceCulture);
            }
        }
        
        public static string AvisoLegal {
            get {
                return ResourceManager.GetString("AvisoLegal", resourceCulture);
            }
        }
        
        public static string AvisoMayorDe {
            get {
                return ResourceManager.GetString("AvisoMayorDe", resourceCulture);
            }
        }
        
        public static string AvisoRAAlCerrarModelo111 {
            get {
                return ResourceManager.GetString("AvisoRAAlCerrarModelo111", resourceCulture);
            }
        }
        
        public static string AvisosError {
            get {
                return ResourceManager.GetString("AvisosError", resourceCulture);
            }
        }
        
        public static string AvisosYVencimientos {
            get {
                return ResourceManager.GetString("AvisosYVencimientos", resourceCulture);
            }
        }
        
        public static string AvisoVencimiento {
            get {
                return ResourceManager.GetString("AvisoVencimiento", resourceCulture);
            }
        }
        
        public static string AvisoVencimientoBonificacion {
            get {
                return ResourceManager.GetString("AvisoVencimientoBonificacion", resourceCulture);
            }
        }
        
        public static string AvisoVencimientoContrato {
            get {
                return ResourceManager.GetString("AvisoVencimientoContrato", resourceCulture);
            }
        }
        
        public static string Ayuda {
            get {
                return ResourceManager.GetString("Ayuda", resourceCulture);
            }
        }
        
        public static string Ayuntamientos {
            get {
                return ResourceManager.GetString("Ayuntamientos", resourceCulture);
            }
        }
        
        public static string AyuntamientosFuncionarios {
            get {
                return ResourceManager.GetString("AyuntamientosFuncionarios", resourceCulture);
            }
        }
        
        public static string AyuntamientosIncluidosApartadoDos {
            get {
                return ResourceManager.GetString("AyuntamientosIncluidosApartadoDos", resourceCulture);
            }
        }
        
        public static string AyuntamientosReducciones {
            get {
                return ResourceManager.GetString("AyuntamientosReducciones", resourceCulture);
            }
        }
        
        public static string Baja {
            get {
                return ResourceManager.GetString("Baja", resourceCulture);
            }
        }
        
        public static string BajaAsesorDesk {
            get {
                return ResourceManager.GetString("BajaAsesorDesk", resourceCulture);
            }
        }
        
        public static string BajaAsesorDeskConfirmacion {
            get {
                return ResourceManager.GetString("BajaAsesorDeskConfirmacion", resourceCulture);
            }
        }
        
        public static string BajaDespidoDisciplinarioIndividual {
            get {
                return ResourceManager.GetString("BajaDespidoDisciplinarioIndividual", resourceCulture);
            }
        }
        
        public static string BajaFiniquito {
            get {
                return ResourceManager.GetString("BajaFiniquito", resourceCulture);
            }
        }
        
        public static string BajaNoVoluntariaPorOtrasCausas {
            get {
                return ResourceManager.GetString("BajaNoVoluntariaPorOtrasCausas", resourceCulture);
            }
        }
        
        public static string BajaPorAgotamientoIT {
            get {
                return ResourceManager.GetString("BajaPorAgotamientoIT", resourceCulture);
            }
        }
        
        public static string BajaPorCambioDeCCCDatosPorTrabajador {
            get {
                return ResourceManager.GetString("BajaPorCambioDeCCCDatosPorTrabajador", resourceCulture);
            }
        }
        
        public static string BajaPorCuidadoDeFamiliares {
            get {
                return ResourceManager.GetString("BajaPorCuidadoDeFamiliares", resourceCulture);
            }
        }
        
        public static string BajaPorDespidoColectivo {
            get {
                return ResourceManager.GetString("BajaPorDespidoColectivo", resourceCulture);
            }
        }
        
        public static string BajaPorDespidoPorCausasObjetivasEmpresa {
            get {
                return ResourceManager.GetString("BajaPorDespidoPorCausasObjetivasEmpresa", resourceCulture);
            }
        }
        
        public static string BajaPorDespidoPorCausasObjetivasTrabajador {
            get {
                return ResourceManager.GetString("BajaPorDespidoPorCausasObjetivasTrabajador", resourceCulture);
            }
        }
        
        public static string BajaPorExcedenciaMaternal {
            get {
                return ResourceManager.GetString("BajaPorExcedenciaMaternal", resourceCulture);
            }
        }
        
        public static string BajaPorExcedenciaViolenciaDeGenero {
            get {
                return ResourceManager.GetString("BajaPorExcedenciaViolenciaDeGenero", resourceCulture);
            }
        }
        
        public static string BajaPorExcedenciaVoluntariaForzosa {
            get {
                return ResourceManager.GetString("BajaPorExcedenciaVoluntariaForzosa", resourceCulture);
            }
        }
        
        public static string BajaPorFallecimiento {
            get {
                return ResourceManager.GetString("BajaPorFallecimiento", resourceCulture);
            }
        }
        
        public static string BajaPorFinDeContratoTemporal {
            get {
                return ResourceManager.GetString("BajaPorFinDeContratoTemporal", resourceCulture);
            }
        }
        
        public static string BajaPorFusionAbsorsionEmpresa {
            get {
                return ResourceManager.GetString("BajaPorFusionAbsorsionEmpresa", resourceCulture);
            }
        }
        
        public static string BajaPorNoSuperarElPeriodoDePrueba {
            get {
                return ResourceManager.GetString("BajaPorNoSuperarElPeriodoDePrueba", resourceCulture);
            }
        }
        
        public static string BajaPorOtrasCausasDeSuspension {
            get {
                return ResourceManager.GetString("BajaPorOtrasCausasDeSuspension", resourceCulture);
            }
        }
        
        public static string BajaPorParoEstacional {
            get {
                return ResourceManager.GetString("BajaPorParoEstacional", resourceCulture);
            }
        }
        
        public static string BajaPorPasealaSituaciondePensionista {
            get {
                return ResourceManager.GetString("BajaPorPasealaSituaciondePensionista", resourceCulture);
            }
        }
        
        public static string BajaPorPaseInactividadFijosDiscontinuos {
            get {
                return ResourceManager.GetString("BajaPorPaseInactividadFijosDiscontinuos", resourceCulture);
            }
        }
        
        public static string BajaPorSuspensionTemporalERE {
            get {
                return ResourceManager.GetString("BajaPorSuspensionTemporalERE", resourceCulture);
            }
        }
        
        public static string Bajas {
            get {
                return ResourceManager.GetString("Bajas", resourceCulture);
            }
        }
        
        public static string BajasDurantePeriodo {
            get {
                return ResourceManager.GetString("BajasDurantePeriodo", resourceCulture);
            }
        }
        
        public static string BajasMasivas {
            get {
                return ResourceManager.GetString("BajasMasivas", resourceCulture);
            }
        }
        
        public static string BajaVoluntariaDimision {
            get {
                return ResourceManager.GetString("BajaVoluntariaDimision", resourceCulture);
            }
        }
        
        public static string BajaVoluntariaTrabajador {
            get {
                return ResourceManager.GetString("BajaVoluntariaTrabajador", resourceCulture);
            }
        }
        
        public static string BalanceAbreviado {
            get {
                return ResourceManager.GetString("BalanceAbreviado", resourceCulture);
            }
        }
        
        public static string BalanceDeSituacion {
            get {
                return ResourceManager.GetString("BalanceDeSituacion", resourceCulture);
            }
        }
        
        public static string Balances {
            get {
                return ResourceManager.GetString("Balances", resourceCulture);
            }
        }
        
        public static string Banco {
            get {
                return ResourceManager.GetString("Banco", resourceCulture);
            }
        }
        
        public static string Bancos {
            get {
                return ResourceManager.GetString("Bancos", resourceCulture);
            }
        }
        
        public static string Base {
            get {
                return ResourceManager.GetString("Base", resourceCulture);
            }
        }
        
        public static string BaseAccidentes {
            get {
                return ResourceManager.GetString("BaseAccidentes", resourceCulture);
            }
        }
        
        public static string BaseAccidentesTrabajo {
            get {
                return ResourceManager.GetString("BaseAccidentesTrabajo", resourceCulture);
            }
        }
        
        public static string BaseAccidenteTrabajoNormalizada {
            get {
                return ResourceManager.GetString("BaseAccidenteTrabajoNormalizada", resourceCulture);
            }
        }
        
        public static string BaseAccidenteTrabajoNormalizadaVacaciones {
            get {
                return ResourceManager.GetString("BaseAccidenteTrabajoNormalizadaVacaciones", resourceCulture);
            }
        }
        
        public static string BaseAccidenteTrabajoVacaciones {
            get {
                return ResourceManager.GetString("BaseAccidenteTrabajoVacaciones", resourceCulture);
            }
        }
        
        public static string BaseAccidenteTrabajoVacacionesNormalizada {
            get {
                return ResourceManager.GetString("BaseAccidenteTrabajoVacacionesNormalizada", resourceCulture);
            }
        }
        
        public static string BaseATEP {
            get {
                return ResourceManager.GetString("BaseATEP", resourceCulture);
            }
        }
        
        public static string BaseATNormVac {
            get {
                return ResourceManager.GetString("BaseATNormVac", resourceCulture);
            }
        }
        
        public static string BaseATyAP {
            get {
                return ResourceManager.GetString("BaseATyAP", resourceCulture);
            }
        }
        
        public static string BaseCalculoContingencias {
            get {
                return ResourceManager.GetString("BaseCalculoContingencias", resourceCulture);
            }
        }
        
        public static string BaseContC {
            get {
                return ResourceManager.GetString("BaseContC", resourceCulture);
            }
        }
        
        public static string BaseContigenciasComunes {
            get {
                return ResourceManager.GetString("BaseContigenciasComunes", resourceCulture);
            }
        }
        
        public static string BaseContigenciasComunesERE {
            get {
                return ResourceManager.GetString("BaseContigenciasComunesERE", resourceCulture);
            }
        }
        
        public static string BaseContigenciasComunesEREEuskera {
            get {
                return ResourceManager.GetString("BaseContigenciasComunesEREEuskera", resourceCulture);
            }
        }
        
        public static string BaseContingencias {
            get {
                return ResourceManager.GetString("BaseContingencias", resourceCulture);
            }
        }
        
        public static string BaseContingenciasGenerales {
            get {
                return ResourceManager.GetString("BaseContingenciasGenerales", resourceCulture);
            }
        }
        
        public static string BaseContP {
            get {
                return ResourceManager.GetString("BaseContP", resourceCulture);
            }
        }
        
        public static string BaseCotizacion {
            get {
                return ResourceManager.GetString("BaseCotizacion", resourceCulture);
            }
        }
        
        public static string BaseCotizacionAdicionalXHorasExtras {
            get {
                return ResourceManager.GetString("BaseCotizacionAdicionalXHorasExtras", resourceCulture);
            }
        }
        
        public static string BaseCotizacionPorCCExpedienteRegulacion {
            get {
                return ResourceManager.GetString("BaseCotizacionPorCCExpedienteRegulacion", resourceCulture);
            }
        }
        
        public static string BaseCotizacionPorCGExpedienteRegulacion {
            get {
                return ResourceManager.GetString("BaseCotizacionPorCGExpedienteRegulacion", resourceCulture);
            }
        }
        
        public static string BaseCotizacionTrabajador {
            get {
                return ResourceManager.GetString("BaseCotizacionTrabajador", resourceCulture);
            }
        }
        
        public static string BaseDesempleoPluriempleo {
            get {
                return ResourceManager.GetString("BaseDesempleoPluriempleo", resourceCulture);
            }
        }
        
        public static string BaseERE {
            get {
                return ResourceManager.GetString("BaseERE", resourceCulture);
            }
        }
        
        public static string BaseEuskera {
            get {
                return ResourceManager.GetString("BaseEuskera", resourceCulture);
            }
        }
        
        public static string BaseFOGASAPluriempleo {
            get {
                return ResourceManager.GetString("BaseFOGASAPluriempleo", resourceCulture);
            }
        }
        
        public static string BaseFormacionProfesionalPluriempleo {
            get {
                return ResourceManager.GetString("BaseFormacionProfesionalPluriempleo", resourceCulture);
            }
        }
        
        public static string BaseGCAccidentes {
            get {
                return ResourceManager.GetString("BaseGCAccidentes", resourceCulture);
            }
        }
        
        public static string BaseHorasComplementarias {
            get {
                return ResourceManager.GetString("BaseHorasComplementarias", resourceCulture);
            }
        }
        
        public static string BaseHorasExtra {
            get {
                return ResourceManager.GetString("BaseHorasExtra", resourceCulture);
            }
        }
        
        public static string BaseHorasExtraEstructurales {
            get {
                return ResourceManager.GetString("BaseHorasExtraEstructurales", resourceCulture);
            }
        }
        
        public static string BaseHorasExtras {
            get {
                return ResourceManager.GetString("BaseHorasExtras", resourceCulture);
            }
        }
        
        public static string BaseHorasExtrasEstructurales {
            get {
                return ResourceManager.GetString("BaseHorasExtrasEstructurales", resourceCulture);
            }
        }
        
        public static string BaseHorasExtrasEstructuralesLargo {
            get {
                return ResourceManager.GetString("BaseHorasExtrasEstructuralesLargo", resourceCulture);
            }
        }
        
        public static string BaseHorasExtrasLargo {
            get {
                return ResourceManager.GetString("BaseHorasExtrasLargo", resourceCulture);
            }
        }
        
        public static string BaseIncapacidadTemporal {
            get {
                return ResourceManager.GetString("BaseIncapacidadTemporal", resourceCulture);
            }
        }
        
        public static string BaseIncapacidadTemporalEre {
            get {
                return ResourceManager.GetString("BaseIncapacidadTemporalEre", resourceCulture);
            }
        }
        
        public static string BaseIncapacidadTemporalEuskera {
            get {
                return ResourceManager.GetString("BaseIncapacidadTemporalEuskera", resourceCulture);
            }
        }
        
        public static string BaseIRPEspecies {
            get {
                return ResourceManager.GetString("BaseIRPEspecies", resourceCulture);
            }
        }
        
        public static string BaseIRPF {
            get {
                return ResourceManager.GetString("BaseIRPF", resourceCulture);
            }
        }
        
        public static string BaseIRPFEnEspecie {
            get {
                return ResourceManager.GetString("BaseIRPFEnEspecie", resourceCulture);
            }
        }
        
        public static string BaseIRPFEspecie {
            get {
                return ResourceManager.GetString("BaseIRPFEspecie", resourceCulture);
            }
        }
        
        public static string BaseIRPFMayus {
            get {
                return ResourceManager.GetString("BaseIRPFMayus", resourceCulture);
            }
        }
        
        public static string BaseIRPFNomina {
            get {
                return ResourceManager.GetString("BaseIRPFNomina", resourceCulture);
            }
        }
        
        public static string BaseITAccidentes {
            get {
                return ResourceManager.GetString("BaseITAccidentes", resourceCulture);
            }
        }
        
        public static string BaseITAccidentesTrabajo {
            get {
                return ResourceManager.GetString("BaseITAccidentesTrabajo", resourceCulture);
            }
        }
        
        public static string BaseITSeguridadSocial {
            get {
                return ResourceManager.GetString("BaseITSeguridadSocial", resourceCulture);
            }
        }
        
        public static string BaseITSeguridadSocialLargo {
            get {
                return ResourceManager.GetString("BaseITSeguridadSocialLargo", resourceCulture);
            }
        }
        
        public static string BaseJornadaRealMaxima {
            get {
                return ResourceManager.GetString("BaseJornadaRealMaxima", resourceCulture);
            }
        }
        
        public static string BaseLiquidable {
            get {
                return ResourceManager.GetString("BaseLiquidable", resourceCulture);
            }
        }
        
        public static string BaseLiquidableAnterior {
            get {
                return ResourceManager.GetString("BaseLiquidableAnterior", resourceCulture);
            }
        }
        
        public static string BASELIQUIDABLEMAYUSC {
            get {
                return ResourceManager.GetString("BASELIQUIDABLEMAYUSC", resourceCulture);
            }
        }
        
        public static string BaseMaximaDeduccionRendimientoTrabajoActividadesEconomicas {
            get {
                return ResourceManager.GetString("BaseMaximaDeduccionRendimientoTrabajoActividadesEconomicas", resourceCulture);
            }
        }
        
        public static string BaseMensualMaxima {
            get {
                return ResourceManager.GetString("BaseMensualMaxima", resourceCulture);
            }
        }
        
        public static string BaseMinimaDeduccionRendimientoTrabajoActividadesEconomicas1 {
            get {
                return ResourceManager.GetString("BaseMinimaDeduccionRendimientoTrabajoActividadesEconomicas1", resourceCulture);
            }
        }
        
        public static string BaseRegDiariaAccTrabajo {
            get {
                return ResourceManager.GetString("BaseRegDiariaAccTrabajo", resourceCulture);
            }
        }
        
        public static string BaseRegDiariaEnfermedad {
            get {
                return ResourceManager.GetString("BaseRegDiariaEnfermedad", resourceCulture);
            }
        }
        
        public static string BaseRegDiariaHorasExtra {
            get {
                return ResourceManager.GetString("BaseRegDiariaHorasExtra", resourceCulture);
            }
        }
        
        public static string BaseRegDiariaPPE {
            get {
                return ResourceManager.GetString("BaseRegDiariaPPE", resourceCulture);
            }
        }
        
        public static string BaseRegDiariaPrestacion {
            get {
                return ResourceManager.GetString("BaseRegDiariaPrestacion", resourceCulture);
            }
        }
        
        public static string BaseReguladora {
            get {
                return ResourceManager.GetString("BaseReguladora", resourceCulture);
            }
        }
        
        public static string BaseReguladoraDiariaAccidentes {
            get {
                return ResourceManager.GetString("BaseReguladoraDiariaAccidentes", resourceCulture);
            }
        }
        
        public static string BaseReguladoraDiariaATExpedienteRegulacion {
            get {
                return ResourceManager.GetString("BaseReguladoraDiariaATExpedienteRegulacion", resourceCulture);
            }
        }
        
        public static string BaseReguladoraDiariaEnfermedad {
            get {
                return ResourceManager.GetString("BaseReguladoraDiariaEnfermedad", resourceCulture);
            }
        }

        public static string BaseReguladoraDiariaEnfermedadExpedienteRegulacion
        {
            get
            {
                return ResourceManager.GetString("BaseReguladoraDiariaEnfermedadExpedienteRegulacion", resourceCulture);
            }
        }

        public static string BaseReguladoraDiariaHorasExtra
        {
            get
            {
                return ResourceManager.GetString("BaseReguladoraDiariaHorasExtra", resourceCulture);
            }
        }
    }
}
