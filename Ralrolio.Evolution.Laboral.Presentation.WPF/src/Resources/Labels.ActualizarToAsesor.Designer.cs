namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Labels {
        
        public static string ActualizarDatosPagasExtrasEmpresaToolTip {
            get {
                return ResourceManager.GetString("ActualizarDatosPagasExtrasEmpresaToolTip", resourceCulture);
            }
        }
        
        public static string ActualizarDatosPagasExtrasTrabajadorToolTip {
            get {
                return ResourceManager.GetString("ActualizarDatosPagasExtrasTrabajadorToolTip", resourceCulture);
            }
        }
        
        public static string ActualizarEnTodosCentros {
            get {
                return ResourceManager.GetString("ActualizarEnTodosCentros", resourceCulture);
            }
        }
        
        public static string ActualizarNuevoIRPFCalculado {
            get {
                return ResourceManager.GetString("ActualizarNuevoIRPFCalculado", resourceCulture);
            }
        }
        
        public static string ActualizarTodasLasCategorias {
            get {
                return ResourceManager.GetString("ActualizarTodasLasCategorias", resourceCulture);
            }
        }
        
        public static string ActualizarTrabajadoresBaja {
            get {
                return ResourceManager.GetString("ActualizarTrabajadoresBaja", resourceCulture);
            }
        }
        
        public static string ActualizarTrabajadoresBajaToolTip {
            get {
                return ResourceManager.GetString("ActualizarTrabajadoresBajaToolTip", resourceCulture);
            }
        }
        
        public static string ACuentaDia {
            get {
                return ResourceManager.GetString("ACuentaDia", resourceCulture);
            }
        }
        
        public static string AcuerdoEntreTrabajadoresEmpresa {
            get {
                return ResourceManager.GetString("AcuerdoEntreTrabajadoresEmpresa", resourceCulture);
            }
        }
        
        public static string Acumulados {
            get {
                return ResourceManager.GetString("Acumulados", resourceCulture);
            }
        }
        
        public static string AcumuladosGuardados {
            get {
                return ResourceManager.GetString("AcumuladosGuardados", resourceCulture);
            }
        }
        
        public static string AcumuladosIRPF {
            get {
                return ResourceManager.GetString("AcumuladosIRPF", resourceCulture);
            }
        }
        
        public static string AcumuladoTrabajador {
            get {
                return ResourceManager.GetString("AcumuladoTrabajador", resourceCulture);
            }
        }
        
        public static string Add {
            get {
                return ResourceManager.GetString("Add", resourceCulture);
            }
        }
        
        public static string AddPermission {
            get {
                return ResourceManager.GetString("AddPermission", resourceCulture);
            }
        }
        
        public static string ADeducirDeclaracionComplementaria {
            get {
                return ResourceManager.GetString("ADeducirDeclaracionComplementaria", resourceCulture);
            }
        }
        
        public static string ADeducirSoloDeclarComplementaria {
            get {
                return ResourceManager.GetString("ADeducirSoloDeclarComplementaria", resourceCulture);
            }
        }
        
        public static string Administracion {
            get {
                return ResourceManager.GetString("Administracion", resourceCulture);
            }
        }
        
        public static string AdministracionesHacienda {
            get {
                return ResourceManager.GetString("AdministracionesHacienda", resourceCulture);
            }
        }
        
        public static string AdministracionHacienda {
            get {
                return ResourceManager.GetString("AdministracionHacienda", resourceCulture);
            }
        }
        
        public static string Administrativo {
            get {
                return ResourceManager.GetString("Administrativo", resourceCulture);
            }
        }
        
        public static string Administratzaileen {
            get {
                return ResourceManager.GetString("Administratzaileen", resourceCulture);
            }
        }
        
        public static string AdministrazaileenJB {
            get {
                return ResourceManager.GetString("AdministrazaileenJB", resourceCulture);
            }
        }
        
        public static string AdopcionTutela {
            get {
                return ResourceManager.GetString("AdopcionTutela", resourceCulture);
            }
        }
        
        public static string AEAT {
            get {
                return ResourceManager.GetString("AEAT", resourceCulture);
            }
        }
        
        public static string AfectaAsuntosPropios {
            get {
                return ResourceManager.GetString("AfectaAsuntosPropios", resourceCulture);
            }
        }
        
        public static string AfectaDiasVacaciones {
            get {
                return ResourceManager.GetString("AfectaDiasVacaciones", resourceCulture);
            }
        }
        
        public static string AfectaIndemnizacion {
            get {
                return ResourceManager.GetString("AfectaIndemnizacion", resourceCulture);
            }
        }
        
        public static string AFI {
            get {
                return ResourceManager.GetString("AFI", resourceCulture);
            }
        }
        
        public static string AfiliacionTrabajador {
            get {
                return ResourceManager.GetString("AfiliacionTrabajador", resourceCulture);
            }
        }
        
        public static string AfiliacionTrabajadores {
            get {
                return ResourceManager.GetString("AfiliacionTrabajadores", resourceCulture);
            }
        }
        
        public static string Agencia {
            get {
                return ResourceManager.GetString("Agencia", resourceCulture);
            }
        }
        
        public static string AgenciaColocacion {
            get {
                return ResourceManager.GetString("AgenciaColocacion", resourceCulture);
            }
        }
        
        public static string AgenciaInem {
            get {
                return ResourceManager.GetString("AgenciaInem", resourceCulture);
            }
        }
        
        public static string AgenciasColocacion {
            get {
                return ResourceManager.GetString("AgenciasColocacion", resourceCulture);
            }
        }
        
        public static string AgenciasInem {
            get {
                return ResourceManager.GetString("AgenciasInem", resourceCulture);
            }
        }
        
        public static string AgenciasTransporte {
            get {
                return ResourceManager.GetString("AgenciasTransporte", resourceCulture);
            }
        }
        
        public static string AgenciaTributaria {
            get {
                return ResourceManager.GetString("AgenciaTributaria", resourceCulture);
            }
        }
        
        public static string AgenciaTributariaPresentacionIrpf {
            get {
                return ResourceManager.GetString("AgenciaTributariaPresentacionIrpf", resourceCulture);
            }
        }
        
        public static string AgenteMaterialActividadFisica {
            get {
                return ResourceManager.GetString("AgenteMaterialActividadFisica", resourceCulture);
            }
        }
        
        public static string AgenteMaterialDesviacion {
            get {
                return ResourceManager.GetString("AgenteMaterialDesviacion", resourceCulture);
            }
        }
        
        public static string AgenteMateriaLesion {
            get {
                return ResourceManager.GetString("AgenteMateriaLesion", resourceCulture);
            }
        }
        
        public static string AgentesAuxiliaresUnionEuropea {
            get {
                return ResourceManager.GetString("AgentesAuxiliaresUnionEuropea", resourceCulture);
            }
        }
        
        public static string AggregateNoNuevo {
            get {
                return ResourceManager.GetString("AggregateNoNuevo", resourceCulture);
            }
        }
        
        public static string Agosto {
            get {
                return ResourceManager.GetString("Agosto", resourceCulture);
            }
        }
        
        public static string AgotamientoPlazo {
            get {
                return ResourceManager.GetString("AgotamientoPlazo", resourceCulture);
            }
        }
        
        public static string Agrario {
            get {
                return ResourceManager.GetString("Agrario", resourceCulture);
            }
        }
        
        public static string Agrarios {
            get {
                return ResourceManager.GetString("Agrarios", resourceCulture);
            }
        }
        
        public static string Agregar {
            get {
                return ResourceManager.GetString("Agregar", resourceCulture);
            }
        }
        
        public static string AgregarDocumentosIdioma {
            get {
                return ResourceManager.GetString("AgregarDocumentosIdioma", resourceCulture);
            }
        }
        
        public static string AgregarTodos {
            get {
                return ResourceManager.GetString("AgregarTodos", resourceCulture);
            }
        }
        
        public static string AgruparEntidadGestora {
            get {
                return ResourceManager.GetString("AgruparEntidadGestora", resourceCulture);
            }
        }
        
        public static string AgruparFichas {
            get {
                return ResourceManager.GetString("AgruparFichas", resourceCulture);
            }
        }
        
        public static string Aitortua {
            get {
                return ResourceManager.GetString("Aitortua", resourceCulture);
            }
        }
        
        public static string Alava {
            get {
                return ResourceManager.GetString("Alava", resourceCulture);
            }
        }
        
        public static string AlbaranesComerciales {
            get {
                return ResourceManager.GetString("AlbaranesComerciales", resourceCulture);
            }
        }
        
        public static string AlDia {
            get {
                return ResourceManager.GetString("AlDia", resourceCulture);
            }
        }
        
        public static string Alias {
            get {
                return ResourceManager.GetString("Alias", resourceCulture);
            }
        }
        
        public static string Almacenes {
            get {
                return ResourceManager.GetString("Almacenes", resourceCulture);
            }
        }
        
        public static string AlMenosUnaKey {
            get {
                return ResourceManager.GetString("AlMenosUnaKey", resourceCulture);
            }
        }
        
        public static string AlMenosUnaSecuencia {
            get {
                return ResourceManager.GetString("AlMenosUnaSecuencia", resourceCulture);
            }
        }
        
        public static string AlPonerUnaFechaSeSimulaElListadoDeTrabajadoresSegunElDiaIndicado_Ejemplos {
            get {
                return ResourceManager.GetString("AlPonerUnaFechaSeSimulaElListadoDeTrabajadoresSegunElDiaIndicado_Ejemplos", resourceCulture);
            }
        }
        
        public static string AlServicioMediacionArbitrajeY {
            get {
                return ResourceManager.GetString("AlServicioMediacionArbitrajeY", resourceCulture);
            }
        }
        
        public static string Alta {
            get {
                return ResourceManager.GetString("Alta", resourceCulture);
            }
        }
        
        public static string AltaAsesorDesk {
            get {
                return ResourceManager.GetString("AltaAsesorDesk", resourceCulture);
            }
        }
        
        public static string AltaBajaVariacion {
            get {
                return ResourceManager.GetString("AltaBajaVariacion", resourceCulture);
            }
        }
        
        public static string AltaBajaVariacionEmpleadosHogar {
            get {
                return ResourceManager.GetString("AltaBajaVariacionEmpleadosHogar", resourceCulture);
            }
        }
        
        public static string AltaEmbargo {
            get {
                return ResourceManager.GetString("AltaEmbargo", resourceCulture);
            }
        }
        
        public static string AltaEuskera {
            get {
                return ResourceManager.GetString("AltaEuskera", resourceCulture);
            }
        }
        
        public static string RALROLIO {
            get {
                return ResourceManager.GetString("RALROLIO", resourceCulture);
            }
        }
        
        public static string AltaInspeccionINSS {
            get {
                return ResourceManager.GetString("AltaInspeccionINSS", resourceCulture);
            }
        }
        
        public static string AltaMATEPSS {
            get {
                return ResourceManager.GetString("AltaMATEPSS", resourceCulture);
            }
        }
        
        public static string Altas {
            get {
                return ResourceManager.GetString("Altas", resourceCulture);
            }
        }
        
        public static string AltasBajasMesActual {
            get {
                return ResourceManager.GetString("AltasBajasMesActual", resourceCulture);
            }
        }
        
        public static string AltasDurantePeriodo {
            get {
                return ResourceManager.GetString("AltasDurantePeriodo", resourceCulture);
            }
        }
        
        public static string AltasMasivasTrabajadores {
            get {
                return ResourceManager.GetString("AltasMasivasTrabajadores", resourceCulture);
            }
        }
        
        public static string AltasYBajasMesActual {
            get {
                return ResourceManager.GetString("AltasYBajasMesActual", resourceCulture);
            }
        }
        
        public static string AlumnoparticipanteenProyectosdeEmpleoFormacion {
            get {
                return ResourceManager.GetString("AlumnoparticipanteenProyectosdeEmpleoFormacion", resourceCulture);
            }
        }
        
        public static string AlumnosTrabajadoresenprogramasdecasasdeoficios {
            get {
                return ResourceManager.GetString("AlumnosTrabajadoresenprogramasdecasasdeoficios", resourceCulture);
            }
        }
        
        public static string AlumnosTrabajadoresenprogramasdeescuelastaller {
            get {
                return ResourceManager.GetString("AlumnosTrabajadoresenprogramasdeescuelastaller", resourceCulture);
            }
        }
        
        public static string AlumnosTrabajadoresenprogramasdetalleresdeempleo {
            get {
                return ResourceManager.GetString("AlumnosTrabajadoresenprogramasdetalleresdeempleo", resourceCulture);
            }
        }
        
        public static string Ambito {
            get {
                return ResourceManager.GetString("Ambito", resourceCulture);
            }
        }
        
        public static string AmbitoAplicacion {
            get {
                return ResourceManager.GetString("AmbitoAplicacion", resourceCulture);
            }
        }
        
        public static string AmbitoGeografico {
            get {
                return ResourceManager.GetString("AmbitoGeografico", resourceCulture);
            }
        }
        
        public static string AmbitoTerritorial {
            get {
                return ResourceManager.GetString("AmbitoTerritorial", resourceCulture);
            }
        }
        
        public static string Ambulatoria {
            get {
                return ResourceManager.GetString("Ambulatoria", resourceCulture);
            }
        }
        
        public static string AMPLIACION {
            get {
                return ResourceManager.GetString("AMPLIACION", resourceCulture);
            }
        }
        
        public static string AmpliacionDisminucionJornada {
            get {
                return ResourceManager.GetString("AmpliacionDisminucionJornada", resourceCulture);
            }
        }
        
        public static string Andalucia {
            get {
                return ResourceManager.GetString("Andalucia", resourceCulture);
            }
        }
        
        public static string años {
            get {
                return ResourceManager.GetString("años", resourceCulture);
            }
        }
        
        public static string AnosTrabajados {
            get {
                return ResourceManager.GetString("AnosTrabajados", resourceCulture);
            }
        }
        
        public static string AnosTrabajadosTotales {
            get {
                return ResourceManager.GetString("AnosTrabajadosTotales", resourceCulture);
            }
        }
        
        public static string Anotacion {
            get {
                return ResourceManager.GetString("Anotacion", resourceCulture);
            }
        }
        
        public static string AnotacionDiasTrabajados {
            get {
                return ResourceManager.GetString("AnotacionDiasTrabajados", resourceCulture);
            }
        }
        
        public static string Anotaciones {
            get {
                return ResourceManager.GetString("Anotaciones", resourceCulture);
            }
        }
        
        public static string Anterior {
            get {
                return ResourceManager.GetString("Anterior", resourceCulture);
            }
        }
        
        public static string AnteriorMesVencimiento {
            get {
                return ResourceManager.GetString("AnteriorMesVencimiento", resourceCulture);
            }
        }
        
        public static string Anticipos {
            get {
                return ResourceManager.GetString("Anticipos", resourceCulture);
            }
        }
        
        public static string AnticiposPagaExtra {
            get {
                return ResourceManager.GetString("AnticiposPagaExtra", resourceCulture);
            }
        }
        
        public static string Antiguedad {
            get {
                return ResourceManager.GetString("Antiguedad", resourceCulture);
            }
        }
        
        public static string AntiguedadDeLaDeuda {
            get {
                return ResourceManager.GetString("AntiguedadDeLaDeuda", resourceCulture);
            }
        }
        
        public static string Antiguedades {
            get {
                return ResourceManager.GetString("Antiguedades", resourceCulture);
            }
        }
        
        public static string AntiguedadEuskera {
            get {
                return ResourceManager.GetString("AntiguedadEuskera", resourceCulture);
            }
        }
        
        public static string Anual {
            get {
                return ResourceManager.GetString("Anual", resourceCulture);
            }
        }
        
        public static string Anuales {
            get {
                return ResourceManager.GetString("Anuales", resourceCulture);
            }
        }
        
        public static string AnualidadesAlim {
            get {
                return ResourceManager.GetString("AnualidadesAlim", resourceCulture);
            }
        }
        
        public static string AnualidadesAlimentosHijos {
            get {
                return ResourceManager.GetString("AnualidadesAlimentosHijos", resourceCulture);
            }
        }
        
        public static string AnualidadesPorAlimentos {
            get {
                return ResourceManager.GetString("AnualidadesPorAlimentos", resourceCulture);
            }
        }
        
        public static string ANUALIZADO {
            get {
                return ResourceManager.GetString("ANUALIZADO", resourceCulture);
            }
        }
        
        public static string AnualMesEntero {
            get {
                return ResourceManager.GetString("AnualMesEntero", resourceCulture);
            }
        }
        
        public static string Anulacion {
            get {
                return ResourceManager.GetString("Anulacion", resourceCulture);
            }
        }
        
        public static string ANumMedioPersonas {
            get {
                return ResourceManager.GetString("ANumMedioPersonas", resourceCulture);
            }
        }
        
        public static string AnyadidoCorrectamenteAnticipo {
            get {
                return ResourceManager.GetString("AnyadidoCorrectamenteAnticipo", resourceCulture);
            }
        }
        
        public static string AnyadirAnticipo {
            get {
                return ResourceManager.GetString("AnyadirAnticipo", resourceCulture);
            }
        }
        
        public static string AnyadirCodigoTrabajador {
            get {
                return ResourceManager.GetString("AnyadirCodigoTrabajador", resourceCulture);
            }
        }
        
        public static string AnyadirConcepto {
            get {
                return ResourceManager.GetString("AnyadirConcepto", resourceCulture);
            }
        }
        
        public static string AnyadirConceptosVariablesEjercicioAnterior {
            get {
                return ResourceManager.GetString("AnyadirConceptosVariablesEjercicioAnterior", resourceCulture);
            }
        }
        
        public static string AnyadirCreditoAdicionalFormacionIndividual {
            get {
                return ResourceManager.GetString("AnyadirCreditoAdicionalFormacionIndividual", resourceCulture);
            }
        }
        
        public static string AnyadirEmbargo {
            get {
                return ResourceManager.GetString("AnyadirEmbargo", resourceCulture);
            }
        }
        
        public static string AnyadirPrestamo {
            get {
                return ResourceManager.GetString("AnyadirPrestamo", resourceCulture);
            }
        }
        
        public static string Anyo {
            get {
                return ResourceManager.GetString("Anyo", resourceCulture);
            }
        }
        
        public static string AnyoAdopcion {
            get {
                return ResourceManager.GetString("AnyoAdopcion", resourceCulture);
            }
        }
        
        public static string AnyoConvenio {
            get {
                return ResourceManager.GetString("AnyoConvenio", resourceCulture);
            }
        }
        
        public static string AnyoNacimiento {
            get {
                return ResourceManager.GetString("AnyoNacimiento", resourceCulture);
            }
        }
        
        public static string AparecenSoloEmpresasTenganConfiguradoFLCDentroConfiguracionImpresos {
            get {
                return ResourceManager.GetString("AparecenSoloEmpresasTenganConfiguradoFLCDentroConfiguracionImpresos", resourceCulture);
            }
        }
        
        public static string AparecenSoloEmpresasTienenConfiguradoEPSVGeroaConfiguracionImpresos {
            get {
                return ResourceManager.GetString("AparecenSoloEmpresasTienenConfiguradoEPSVGeroaConfiguracionImpresos", resourceCulture);
            }
        }
        
        public static string Apellido {
            get {
                return ResourceManager.GetString("Apellido", resourceCulture);
            }
        }
        
        public static string Apellido1 {
            get {
                return ResourceManager.GetString("Apellido1", resourceCulture);
            }
        }
        
        public static string Apellido2 {
            get {
                return ResourceManager.GetString("Apellido2", resourceCulture);
            }
        }
        
        public static string ApellidoObligatorio {
            get {
                return ResourceManager.GetString("ApellidoObligatorio", resourceCulture);
            }
        }
        
        public static string Apellidos {
            get {
                return ResourceManager.GetString("Apellidos", resourceCulture);
            }
        }
        
        public static string Apellidos1 {
            get {
                return ResourceManager.GetString("Apellidos1", resourceCulture);
            }
        }
        
        public static string Apellidos2 {
            get {
                return ResourceManager.GetString("Apellidos2", resourceCulture);
            }
        }
        
        public static string ApellidosNombre {
            get {
                return ResourceManager.GetString("ApellidosNombre", resourceCulture);
            }
        }
        
        public static string ApellidosNombreODenominacionPerceptor {
            get {
                return ResourceManager.GetString("ApellidosNombreODenominacionPerceptor", resourceCulture);
            }
        }
        
        public static string ApellidosNombreTrabajador {
            get {
                return ResourceManager.GetString("ApellidosNombreTrabajador", resourceCulture);
            }
        }
        
        public static string ApellidosYNombre {
            get {
                return ResourceManager.GetString("ApellidosYNombre", resourceCulture);
            }
        }
        
        public static string ApellidosYNombreORazonSocial {
            get {
                return ResourceManager.GetString("ApellidosYNombreORazonSocial", resourceCulture);
            }
        }
        
        public static string ApellidosYNombrePerceptorODenominacionEntidadPerceptora {
            get {
                return ResourceManager.GetString("ApellidosYNombrePerceptorODenominacionEntidadPerceptora", resourceCulture);
            }
        }
        
        public static string Apertura {
            get {
                return ResourceManager.GetString("Apertura", resourceCulture);
            }
        }
        
        public static string AplicaCentro {
            get {
                return ResourceManager.GetString("AplicaCentro", resourceCulture);
            }
        }
        
        public static string AplicacionDesde {
            get {
                return ResourceManager.GetString("AplicacionDesde", resourceCulture);
            }
        }
        
        public static string AplicacionesRalrolio {
            get {
                return ResourceManager.GetString("AplicacionesRalrolio", resourceCulture);
            }
        }
        
        public static string AplicacionHasta {
            get {
                return ResourceManager.GetString("AplicacionHasta", resourceCulture);
            }
        }
        
        public static string Aplicar {
            get {
                return ResourceManager.GetString("Aplicar", resourceCulture);
            }
        }
        
        public static string AplicarCategoria_R {
            get {
                return ResourceManager.GetString("AplicarCategoria_R", resourceCulture);
            }
        }
        
        public static string AplicarCategoria_T {
            get {
                return ResourceManager.GetString("AplicarCategoria_T", resourceCulture);
            }
        }
        
        public static string AplicarConvenioCategoria {
            get {
                return ResourceManager.GetString("AplicarConvenioCategoria", resourceCulture);
            }
        }
        
        public static string AplicarConveniosCategoriasExitoso {
            get {
                return ResourceManager.GetString("AplicarConveniosCategoriasExitoso", resourceCulture);
            }
        }
        
        public static string AplicarDeFormaAutomatica {
            get {
                return ResourceManager.GetString("AplicarDeFormaAutomatica", resourceCulture);
            }
        }
        
        public static string AplicaTrabajador {
            get {
                return ResourceManager.GetString("AplicaTrabajador", resourceCulture);
            }
        }
        
        public static string Aport {
            get {
                return ResourceManager.GetString("Aport", resourceCulture);
            }
        }
        
        public static string Aportacion {
            get {
                return ResourceManager.GetString("Aportacion", resourceCulture);
            }
        }
        
        public static string AportacionAdicionalHorasExtra {
            get {
                return ResourceManager.GetString("AportacionAdicionalHorasExtra", resourceCulture);
            }
        }
        
        public static string AportacionAdicionalHorasExtraEstructurales {
            get {
                return ResourceManager.GetString("AportacionAdicionalHorasExtraEstructurales", resourceCulture);
            }
        }
        
        public static string AportacionAdicionalHorasExtraEstructuralesEuskera {
            get {
                return ResourceManager.GetString("AportacionAdicionalHorasExtraEstructuralesEuskera", resourceCulture);
            }
        }
        
        public static string AportacionAdicionalHorasExtraEuskera {
            get {
                return ResourceManager.GetString("AportacionAdicionalHorasExtraEuskera", resourceCulture);
            }
        }
        
        public static string AportacionDesempleo {
            get {
                return ResourceManager.GetString("AportacionDesempleo", resourceCulture);
            }
        }
        
        public static string AportacionEmpresa {
            get {
                return ResourceManager.GetString("AportacionEmpresa", resourceCulture);
            }
        }
        
        public static string AportacionEmpresaEuskera {
            get {
                return ResourceManager.GetString("AportacionEmpresaEuskera", resourceCulture);
            }
        }
        
        public static string AportacionEmpresaPlanesPensionesCorto {
            get {
                return ResourceManager.GetString("AportacionEmpresaPlanesPensionesCorto", resourceCulture);
            }
        }
        
        public static string AportacionEmpresaRD4392007Corto {
            get {
                return ResourceManager.GetString("AportacionEmpresaRD4392007Corto", resourceCulture);
            }
        }
        
        public static string Aportaciones {
            get {
                return ResourceManager.GetString("Aportaciones", resourceCulture);
            }
        }
        
        public static string AportacionesDeLaEmpresa {
            get {
                return ResourceManager.GetString("AportacionesDeLaEmpresa", resourceCulture);
            }
        }
        
        public static string AportacionesEmpresaFondosPensiones {
            get {
                return ResourceManager.GetString("AportacionesEmpresaFondosPensiones", resourceCulture);
            }
        }
        
        public static string AportacionesEmpresaFondosPensionesAbreviado {
            get {
                return ResourceManager.GetString("AportacionesEmpresaFondosPensionesAbreviado", resourceCulture);
            }
        }
        
        public static string AportacionesFundacionLaboralConstruccion {
            get {
                return ResourceManager.GetString("AportacionesFundacionLaboralConstruccion", resourceCulture);
            }
        }
        
        public static string AportacionesTrabajadorCotizacionesSSConceptos {
            get {
                return ResourceManager.GetString("AportacionesTrabajadorCotizacionesSSConceptos", resourceCulture);
            }
        }
        
        public static string AportacionFogasa {
            get {
                return ResourceManager.GetString("AportacionFogasa", resourceCulture);
            }
        }
        
        public static string AportacionFogasaEuskera {
            get {
                return ResourceManager.GetString("AportacionFogasaEuskera", resourceCulture);
            }
        }
        
        public static string AportacionFP {
            get {
                return ResourceManager.GetString("AportacionFP", resourceCulture);
            }
        }
        
        public static string AportacionFPEuskera {
            get {
                return ResourceManager.GetString("AportacionFPEuskera", resourceCulture);
            }
        }
        
        public static string AportacionIMS {
            get {
                return ResourceManager.GetString("AportacionIMS", resourceCulture);
            }
        }
        
        public static string AportacionIMSEuskera {
            get {
                return ResourceManager.GetString("AportacionIMSEuskera", resourceCulture);
            }
        }
        
        public static string AportacionITEmpresa {
            get {
                return ResourceManager.GetString("AportacionITEmpresa", resourceCulture);
            }
        }
        
        public static string AportacionITEmpresaEuskera {
            get {
                return ResourceManager.GetString("AportacionITEmpresaEuskera", resourceCulture);
            }
        }
        
        public static string AportaconEmpresaMutuaPreSocCorto {
            get {
                return ResourceManager.GetString("AportaconEmpresaMutuaPreSocCorto", resourceCulture);
            }
        }
        
        public static string AportEmpre {
            get {
                return ResourceManager.GetString("AportEmpre", resourceCulture);
            }
        }
        
        public static string AportTrab {
            get {
                return ResourceManager.GetString("AportTrab", resourceCulture);
            }
        }
        
        public static string ApoyoEmprendedores {
            get {
                return ResourceManager.GetString("ApoyoEmprendedores", resourceCulture);
            }
        }
        
        public static string ApoyoEmprendedoresCheckContratoSinDeduccion {
            get {
                return ResourceManager.GetString("ApoyoEmprendedoresCheckContratoSinDeduccion", resourceCulture);
            }
        }
        
        public static string ApoyoEmprendedoresCheckDesempleado {
            get {
                return ResourceManager.GetString("ApoyoEmprendedoresCheckDesempleado", resourceCulture);
            }
        }
        
        public static string ApoyoEmprendedoresCheckPrimerContrato {
            get {
                return ResourceManager.GetString("ApoyoEmprendedoresCheckPrimerContrato", resourceCulture);
            }
        }
        
        public static string AprendizajeDuracionDeterminada {
            get {
                return ResourceManager.GetString("AprendizajeDuracionDeterminada", resourceCulture);
            }
        }
        
        public static string Aragón {
            get {
                return ResourceManager.GetString("Aragón", resourceCulture);
            }
        }
        
        public static string ArchivarFicheros {
            get {
                return ResourceManager.GetString("ArchivarFicheros", resourceCulture);
            }
        }
        
        public static string ArchivoNoEncontrado {
            get {
                return ResourceManager.GetString("ArchivoNoEncontrado", resourceCulture);
            }
        }
        
        public static string ArchivosMayus {
            get {
                return ResourceManager.GetString("ArchivosMayus", resourceCulture);
            }
        }
        
        public static string ARE {
            get {
                return ResourceManager.GetString("ARE", resourceCulture);
            }
        }
        
        public static string ARellenarSolamenteSiPagoRealizaFueraPlazoReglamentarioSegunSeguridadSocial {
            get {
                return ResourceManager.GetString("ARellenarSolamenteSiPagoRealizaFueraPlazoReglamentarioSegunSeguridadSocial", resourceCulture);
            }
        }
        
        public static string ArgumentosDebenSerDecimal {
            get {
                return ResourceManager.GetString("ArgumentosDebenSerDecimal", resourceCulture);
            }
        }
        
        public static string ARL {
            get {
                return ResourceManager.GetString("ARL", resourceCulture);
            }
        }
        
        public static string Articulo35_5DL23Octubre {
            get {
                return ResourceManager.GetString("Articulo35.5DL23Octubre", resourceCulture);
            }
        }
        
        public static string Articulos {
            get {
                return ResourceManager.GetString("Articulos", resourceCulture);
            }
        }
        
        public static string Artistas {
            get {
                return ResourceManager.GetString("Artistas", resourceCulture);
            }
        }
        
        public static string Artistasenespectaculospublicos {
            get {
                return ResourceManager.GetString("Artistasenespectaculospublicos", resourceCulture);
            }
        }
        
        public static string ArtisticasYDeportivas {
            get {
                return ResourceManager.GetString("ArtisticasYDeportivas", resourceCulture);
            }
        }
        
        public static string Asalariados {
            get {
                return ResourceManager.GetString("Asalariados", resourceCulture);
            }
        }
        
        public static string Ascendientes {
            get {
                return ResourceManager.GetString("Ascendientes", resourceCulture);
            }
        }
        
        public static string AscendientesComunicadosPorPerceptor {
            get {
                return ResourceManager.GetString("AscendientesComunicadosPorPerceptor", resourceCulture);
            }
        }
        
        public static string AscendientesConDiscapacidad {
            get {
                return ResourceManager.GetString("AscendientesConDiscapacidad", resourceCulture);
            }
        }
        
        public static string AscendientesConDiscapacidadEntre33Y65 {
            get {
                return ResourceManager.GetString("AscendientesConDiscapacidadEntre33Y65", resourceCulture);
            }
        }
        
        public static string AscendientesConDiscapacidadEntre33Y65Error {
            get {
                return ResourceManager.GetString("AscendientesConDiscapacidadEntre33Y65Error", resourceCulture);
            }
        }
        
        public static string AscendientesConDiscapacidadMas65 {
            get {
                return ResourceManager.GetString("AscendientesConDiscapacidadMas65", resourceCulture);
            }
        }
        
        public static string AscendientesConDiscapacidadMas65Error {
            get {
                return ResourceManager.GetString("AscendientesConDiscapacidadMas65Error", resourceCulture);
            }
        }
        
        public static string AscendientesDescendientes {
            get {
                return ResourceManager.GetString("AscendientesDescendientes", resourceCulture);
            }
        }
        
        public static string AscendientesDiscapacitados {
            get {
                return ResourceManager.GetString("AscendientesDiscapacitados", resourceCulture);
            }
        }
        
        public static string AscendientesMayores75 {
            get {
                return ResourceManager.GetString("AscendientesMayores75", resourceCulture);
            }
        }
        
        public static string AscendientesMayores75Error {
            get {
                return ResourceManager.GetString("AscendientesMayores75Error", resourceCulture);
            }
        }
        
        public static string AscendientesMayores75Simulacion {
            get {
                return ResourceManager.GetString("AscendientesMayores75Simulacion", resourceCulture);
            }
        }
        
        public static string AscendientesMenores65 {
            get {
                return ResourceManager.GetString("AscendientesMenores65", resourceCulture);
            }
        }
        
        public static string AscendientesMenores65Error {
            get {
                return ResourceManager.GetString("AscendientesMenores65Error", resourceCulture);
            }
        }
        
        public static string AscendientesMinusvalia3365 {
            get {
                return ResourceManager.GetString("AscendientesMinusvalia3365", resourceCulture);
            }
        }
        
        public static string AscendientesMinusvaliaMas65 {
            get {
                return ResourceManager.GetString("AscendientesMinusvaliaMas65", resourceCulture);
            }
        }
        
        public static string AscendientesSinMinusvalia {
            get {
                return ResourceManager.GetString("AscendientesSinMinusvalia", resourceCulture);
            }
        }
        
        public static string Asesor {
            get {
                return ResourceManager.GetString("Asesor", resourceCulture);
            }
        }
    }
}
