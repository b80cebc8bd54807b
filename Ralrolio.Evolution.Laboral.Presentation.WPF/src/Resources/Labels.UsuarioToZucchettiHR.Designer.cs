namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    
    
    public partial class Labels {

        public static string Usuario {
            get {
                return ResourceManager.GetString("Usuario", resourceCulture);
            }
        }
        
        public static string Utilidades {
            get {
                return ResourceManager.GetString("Utilidades", resourceCulture);
            }
        }
        
        public static string V {
            get {
                return ResourceManager.GetString("V", resourceCulture);
            }
        }
        
        public static string Vacaciones {
            get {
                return ResourceManager.GetString("Vacaciones", resourceCulture);
            }
        }
        
        public static string VacacionesAnualesRetribuidas {
            get {
                return ResourceManager.GetString("VacacionesAnualesRetribuidas", resourceCulture);
            }
        }
        
        public static string VacacionesDisfrutadas {
            get {
                return ResourceManager.GetString("VacacionesDisfrutadas", resourceCulture);
            }
        }
        
        public static string VacacionesNoDisfrutadas {
            get {
                return ResourceManager.GetString("VacacionesNoDisfrutadas", resourceCulture);
            }
        }
        
        public static string VacacionesPartido {
            get {
                return ResourceManager.GetString("VacacionesPartido", resourceCulture);
            }
        }
        
        public static string VacacionesPendientes {
            get {
                return ResourceManager.GetString("VacacionesPendientes", resourceCulture);
            }
        }
        
        public static string VacacionesRetribuidasNoDisfrutadas {
            get {
                return ResourceManager.GetString("VacacionesRetribuidasNoDisfrutadas", resourceCulture);
            }
        }
        
        public static string VacDisfrut {
            get {
                return ResourceManager.GetString("VacDisfrut", resourceCulture);
            }
        }
        
        public static string VacRetribu {
            get {
                return ResourceManager.GetString("VacRetribu", resourceCulture);
            }
        }
        
        public static string Validacion {
            get {
                return ResourceManager.GetString("Validacion", resourceCulture);
            }
        }
        
        public static string ValidacionAnyo {
            get {
                return ResourceManager.GetString("ValidacionAnyo", resourceCulture);
            }
        }
        
        public static string ValidacionCaptcha {
            get {
                return ResourceManager.GetString("ValidacionCaptcha", resourceCulture);
            }
        }
        
        public static string ValidacionCNO {
            get {
                return ResourceManager.GetString("ValidacionCNO", resourceCulture);
            }
        }
        
        public static string ValidacionMes {
            get {
                return ResourceManager.GetString("ValidacionMes", resourceCulture);
            }
        }
        
        public static string ValidarFechasFichas {
            get {
                return ResourceManager.GetString("ValidarFechasFichas", resourceCulture);
            }
        }
        
        public static string Valor {
            get {
                return ResourceManager.GetString("Valor", resourceCulture);
            }
        }
        
        public static string Valoracion {
            get {
                return ResourceManager.GetString("Valoracion", resourceCulture);
            }
        }
        
        public static string ValoracionPagasCorto {
            get {
                return ResourceManager.GetString("ValoracionPagasCorto", resourceCulture);
            }
        }
        
        public static string ValoracionPercepEspecieILT {
            get {
                return ResourceManager.GetString("ValoracionPercepEspecieILT", resourceCulture);
            }
        }
        
        public static string ValoracionPercepEspecieX {
            get {
                return ResourceManager.GetString("ValoracionPercepEspecieX", resourceCulture);
            }
        }
        
        public static string ValorCentro {
            get {
                return ResourceManager.GetString("ValorCentro", resourceCulture);
            }
        }
        
        public static string ValoresCalculadosPorLaAplicacion {
            get {
                return ResourceManager.GetString("ValoresCalculadosPorLaAplicacion", resourceCulture);
            }
        }
        
        public static string ValoresFijos {
            get {
                return ResourceManager.GetString("ValoresFijos", resourceCulture);
            }
        }
        
        public static string ValorImpuestoSociedadesSegunJornada {
            get {
                return ResourceManager.GetString("ValorImpuestoSociedadesSegunJornada", resourceCulture);
            }
        }
        
        public static string ValorInesperadoConverter {
            get {
                return ResourceManager.GetString("ValorInesperadoConverter", resourceCulture);
            }
        }
        
        public static string ValorIS {
            get {
                return ResourceManager.GetString("ValorIS", resourceCulture);
            }
        }
        
        public static string ValorProductosRecibidosEspecie {
            get {
                return ResourceManager.GetString("ValorProductosRecibidosEspecie", resourceCulture);
            }
        }
        
        public static string Variable {
            get {
                return ResourceManager.GetString("Variable", resourceCulture);
            }
        }
        
        public static string VariableCalculo {
            get {
                return ResourceManager.GetString("VariableCalculo", resourceCulture);
            }
        }
        
        public static string VariableIRPF {
            get {
                return ResourceManager.GetString("VariableIRPF", resourceCulture);
            }
        }
        
        public static string VariableIRPFPartido {
            get {
                return ResourceManager.GetString("VariableIRPFPartido", resourceCulture);
            }
        }
        
        public static string VariablesDeCalculo {
            get {
                return ResourceManager.GetString("VariablesDeCalculo", resourceCulture);
            }
        }
        
        public static string Variacion {
            get {
                return ResourceManager.GetString("Variacion", resourceCulture);
            }
        }
        
        public static string VariacionCondicionesContrato {
            get {
                return ResourceManager.GetString("VariacionCondicionesContrato", resourceCulture);
            }
        }
        
        public static string VariacionCondicionesContratoLlamamientoFijosDiscontinuos {
            get {
                return ResourceManager.GetString("VariacionCondicionesContratoLlamamientoFijosDiscontinuos", resourceCulture);
            }
        }
        
        public static string VariacionDebeTipoDiasPagaExtra {
            get {
                return ResourceManager.GetString("VariacionDebeTipoDiasPagaExtra", resourceCulture);
            }
        }
        
        public static string Variaciones {
            get {
                return ResourceManager.GetString("Variaciones", resourceCulture);
            }
        }
        
        public static string VariacionesConceptosSalarialesSinAsociacion {
            get {
                return ResourceManager.GetString("VariacionesConceptosSalarialesSinAsociacion", resourceCulture);
            }
        }
        
        public static string VariacionesGuardadas {
            get {
                return ResourceManager.GetString("VariacionesGuardadas", resourceCulture);
            }
        }
        
        public static string VariacionesMasivas {
            get {
                return ResourceManager.GetString("VariacionesMasivas", resourceCulture);
            }
        }
        
        public static string VariacionesSalariosTramitacionFechaFin {
            get {
                return ResourceManager.GetString("VariacionesSalariosTramitacionFechaFin", resourceCulture);
            }
        }
        
        public static string VariacionesSegSoc {
            get {
                return ResourceManager.GetString("VariacionesSegSoc", resourceCulture);
            }
        }
        
        public static string VariacionesYaTiene {
            get {
                return ResourceManager.GetString("VariacionesYaTiene", resourceCulture);
            }
        }
        
        public static string VariacionNoHorasExtra {
            get {
                return ResourceManager.GetString("VariacionNoHorasExtra", resourceCulture);
            }
        }
        
        public static string VariacionNoTipoHorasComplementarias {
            get {
                return ResourceManager.GetString("VariacionNoTipoHorasComplementarias", resourceCulture);
            }
        }
        
        public static string VariacionNoTipoHorasFestivas {
            get {
                return ResourceManager.GetString("VariacionNoTipoHorasFestivas", resourceCulture);
            }
        }
        
        public static string VariacionNoTipoHorasFormacionTutoria {
            get {
                return ResourceManager.GetString("VariacionNoTipoHorasFormacionTutoria", resourceCulture);
            }
        }
        
        public static string VariacionNoTipoPermisoNoRetribuido {
            get {
                return ResourceManager.GetString("VariacionNoTipoPermisoNoRetribuido", resourceCulture);
            }
        }
        
        public static string VariacionNoTipoPermisoRetribuido {
            get {
                return ResourceManager.GetString("VariacionNoTipoPermisoRetribuido", resourceCulture);
            }
        }
        
        public static string VariacioNoTipoHorasNocturnas {
            get {
                return ResourceManager.GetString("VariacioNoTipoHorasNocturnas", resourceCulture);
            }
        }
        
        public static string VariosCertificadosNIF {
            get {
                return ResourceManager.GetString("VariosCertificadosNIF", resourceCulture);
            }
        }
        
        public static string VariosExentos {
            get {
                return ResourceManager.GetString("VariosExentos", resourceCulture);
            }
        }
        
        public static string VContraprestacionPorLaCesionDeDerechosDeImagen {
            get {
                return ResourceManager.GetString("VContraprestacionPorLaCesionDeDerechosDeImagen", resourceCulture);
            }
        }
        
        public static string Vencimiento {
            get {
                return ResourceManager.GetString("Vencimiento", resourceCulture);
            }
        }
        
        public static string VencimientosBonificaciones {
            get {
                return ResourceManager.GetString("VencimientosBonificaciones", resourceCulture);
            }
        }
        
        public static string VencimientosContrato {
            get {
                return ResourceManager.GetString("VencimientosContrato", resourceCulture);
            }
        }
        
        public static string Ventas {
            get {
                return ResourceManager.GetString("Ventas", resourceCulture);
            }
        }
        
        public static string VerRecibo {
            get {
                return ResourceManager.GetString("VerRecibo", resourceCulture);
            }
        }
        
        public static string Via {
            get {
                return ResourceManager.GetString("Via", resourceCulture);
            }
        }
        
        public static string ViasEnvio {
            get {
                return ResourceManager.GetString("ViasEnvio", resourceCulture);
            }
        }
        
        public static string Victimadeviolenciadegenero {
            get {
                return ResourceManager.GetString("Victimadeviolenciadegenero", resourceCulture);
            }
        }
        
        public static string VictimasdeViolenciadeGenero {
            get {
                return ResourceManager.GetString("VictimasdeViolenciadeGenero", resourceCulture);
            }
        }
        
        public static string Victimasdeviolenciadegeneroacreditaciondocumental {
            get {
                return ResourceManager.GetString("Victimasdeviolenciadegeneroacreditaciondocumental", resourceCulture);
            }
        }
        
        public static string Victimasdeviolenciadomestica {
            get {
                return ResourceManager.GetString("Victimasdeviolenciadomestica", resourceCulture);
            }
        }
        
        public static string Victimasdeviolenciadomesticaacreditaciondocumental {
            get {
                return ResourceManager.GetString("Victimasdeviolenciadomesticaacreditaciondocumental", resourceCulture);
            }
        }
        
        public static string Victimasterrorismo {
            get {
                return ResourceManager.GetString("Victimasterrorismo", resourceCulture);
            }
        }
        
        public static string Victimasterrorismoacreditaciondocumental {
            get {
                return ResourceManager.GetString("Victimasterrorismoacreditaciondocumental", resourceCulture);
            }
        }
        
        public static string VictimasVidencia {
            get {
                return ResourceManager.GetString("VictimasVidencia", resourceCulture);
            }
        }
        
        public static string VictimasViolencia {
            get {
                return ResourceManager.GetString("VictimasViolencia", resourceCulture);
            }
        }
        
        public static string VictimaTrataSeresHumanos {
            get {
                return ResourceManager.GetString("VictimaTrataSeresHumanos", resourceCulture);
            }
        }
        
        public static string VictimaTrataSeresHumanosAcreditacionDocumental {
            get {
                return ResourceManager.GetString("VictimaTrataSeresHumanosAcreditacionDocumental", resourceCulture);
            }
        }
        
        public static string VictimaViolenciaSexual {
            get {
                return ResourceManager.GetString("VictimaViolenciaSexual", resourceCulture);
            }
        }
        
        public static string VidaLaboral {
            get {
                return ResourceManager.GetString("VidaLaboral", resourceCulture);
            }
        }
        
        public static string VideoClockin {
            get {
                return ResourceManager.GetString("VideoClockin", resourceCulture);
            }
        }
        
        public static string VideoNetContrata {
            get {
                return ResourceManager.GetString("VideoNetContrata", resourceCulture);
            }
        }
        
        public static string VideoPortalAsesor {
            get {
                return ResourceManager.GetString("VideoPortalAsesor", resourceCulture);
            }
        }
        
        public static string VideoTutorial {
            get {
                return ResourceManager.GetString("VideoTutorial", resourceCulture);
            }
        }
        
        public static string VideoTutorialMayus {
            get {
                return ResourceManager.GetString("VideoTutorialMayus", resourceCulture);
            }
        }
        
        public static string Viernes {
            get {
                return ResourceManager.GetString("Viernes", resourceCulture);
            }
        }
        
        public static string ViewModelNoCorrecto {
            get {
                return ResourceManager.GetString("ViewModelNoCorrecto", resourceCulture);
            }
        }
        
        public static string VigenteDesde {
            get {
                return ResourceManager.GetString("VigenteDesde", resourceCulture);
            }
        }
        
        public static string VigenteHasta {
            get {
                return ResourceManager.GetString("VigenteHasta", resourceCulture);
            }
        }
        
        public static string VigilanciaSalud {
            get {
                return ResourceManager.GetString("VigilanciaSalud", resourceCulture);
            }
        }
        
        public static string Violenciadegenero {
            get {
                return ResourceManager.GetString("Violenciadegenero", resourceCulture);
            }
        }
        
        public static string Visible {
            get {
                return ResourceManager.GetString("Visible", resourceCulture);
            }
        }
        
        public static string VisualizarContenidoDelFichero {
            get {
                return ResourceManager.GetString("VisualizarContenidoDelFichero", resourceCulture);
            }
        }
        
        public static string VisualizarDocumentoConvenio {
            get {
                return ResourceManager.GetString("VisualizarDocumentoConvenio", resourceCulture);
            }
        }
        
        public static string VisualizarDocumentosFormatoPdf {
            get {
                return ResourceManager.GetString("VisualizarDocumentosFormatoPdf", resourceCulture);
            }
        }
        
        public static string VisualizarDocumentosFormatoRtf {
            get {
                return ResourceManager.GetString("VisualizarDocumentosFormatoRtf", resourceCulture);
            }
        }
        
        public static string VisualizarDocumentosFormatoXls {
            get {
                return ResourceManager.GetString("VisualizarDocumentosFormatoXls", resourceCulture);
            }
        }
        
        public static string VisualizarEmpresasAsesorDesk {
            get {
                return ResourceManager.GetString("VisualizarEmpresasAsesorDesk", resourceCulture);
            }
        }
        
        public static string VisualizarEmpresasSinTramos {
            get {
                return ResourceManager.GetString("VisualizarEmpresasSinTramos", resourceCulture);
            }
        }
        
        public static string VisualizarFiniquito {
            get {
                return ResourceManager.GetString("VisualizarFiniquito", resourceCulture);
            }
        }
        
        public static string VisualizarGraficasRetribucionesMedias {
            get {
                return ResourceManager.GetString("VisualizarGraficasRetribucionesMedias", resourceCulture);
            }
        }
        
        public static string VisualizarNomina {
            get {
                return ResourceManager.GetString("VisualizarNomina", resourceCulture);
            }
        }
        
        public static string VisualizarPagaExtra {
            get {
                return ResourceManager.GetString("VisualizarPagaExtra", resourceCulture);
            }
        }
        
        public static string VisualizarPassword {
            get {
                return ResourceManager.GetString("VisualizarPassword", resourceCulture);
            }
        }
        
        public static string VisualizarSoloCentrosEmpresaSeleccionada {
            get {
                return ResourceManager.GetString("VisualizarSoloCentrosEmpresaSeleccionada", resourceCulture);
            }
        }
        
        public static string VisualizarTodo {
            get {
                return ResourceManager.GetString("VisualizarTodo", resourceCulture);
            }
        }
        
        public static string Viudo {
            get {
                return ResourceManager.GetString("Viudo", resourceCulture);
            }
        }
        
        public static string Vizcaya {
            get {
                return ResourceManager.GetString("Vizcaya", resourceCulture);
            }
        }
        
        public static string Volumen {
            get {
                return ResourceManager.GetString("Volumen", resourceCulture);
            }
        }
        
        public static string Volver {
            get {
                return ResourceManager.GetString("Volver", resourceCulture);
            }
        }
        
        public static string VolverABloqueoDeProcesos {
            get {
                return ResourceManager.GetString("VolverABloqueoDeProcesos", resourceCulture);
            }
        }
        
        public static string VolverCalcularNominaFiniquito {
            get {
                return ResourceManager.GetString("VolverCalcularNominaFiniquito", resourceCulture);
            }
        }
        
        public static string Web {
            get {
                return ResourceManager.GetString("Web", resourceCulture);
            }
        }
        
        public static string WinSuitNoEncontrado {
            get {
                return ResourceManager.GetString("WinSuitNoEncontrado", resourceCulture);
            }
        }
        
        public static string WinSuitVersionNoEncontrada {
            get {
                return ResourceManager.GetString("WinSuitVersionNoEncontrada", resourceCulture);
            }
        }
        
        public static string XNoConfig {
            get {
                return ResourceManager.GetString("XNoConfig", resourceCulture);
            }
        }
        
        public static string XNoExiste {
            get {
                return ResourceManager.GetString("XNoExiste", resourceCulture);
            }
        }
        
        public static string XYaExiste {
            get {
                return ResourceManager.GetString("XYaExiste", resourceCulture);
            }
        }
        
        public static string y {
            get {
                return ResourceManager.GetString("y", resourceCulture);
            }
        }
        
        public static string YaExisteCategoriaCodigoAnyo {
            get {
                return ResourceManager.GetString("YaExisteCategoriaCodigoAnyo", resourceCulture);
            }
        }
        
        public static string YaExisteCuentaEseTipo {
            get {
                return ResourceManager.GetString("YaExisteCuentaEseTipo", resourceCulture);
            }
        }
        
        public static string YaExisteImporteFijoEjercicioX {
            get {
                return ResourceManager.GetString("YaExisteImporteFijoEjercicioX", resourceCulture);
            }
        }
        
        public static string YaExisteUnaEmpresaConEsteCodigo {
            get {
                return ResourceManager.GetString("YaExisteUnaEmpresaConEsteCodigo", resourceCulture);
            }
        }
        
        public static string Year {
            get {
                return ResourceManager.GetString("Year", resourceCulture);
            }
        }
        
        public static string YMes {
            get {
                return ResourceManager.GetString("YMes", resourceCulture);
            }
        }
        
        public static string Zergadunen {
            get {
                return ResourceManager.GetString("Zergadunen", resourceCulture);
            }
        }
        
        public static string Zona {
            get {
                return ResourceManager.GetString("Zona", resourceCulture);
            }
        }
        
        public static string ZonaMaritima {
            get {
                return ResourceManager.GetString("ZonaMaritima", resourceCulture);
            }
        }
        
        public static string ZonasClientes {
            get {
                return ResourceManager.GetString("ZonasClientes", resourceCulture);
            }
        }
        
        public static string ZucchetiHR {
            get {
                return ResourceManager.GetString("ZucchetiHR", resourceCulture);
            }
        }
        
        public static string ZucchettiHR {
            get {
                return ResourceManager.GetString("ZucchettiHR", resourceCulture);
            }
        }
    }
}
