namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {

        public static string DiasErePar {
            get {
                return ResourceManager.GetString("DiasErePar", resourceCulture);
            }
        }
        
        public static string DiasEreParcial {
            get {
                return ResourceManager.GetString("DiasEreParcial", resourceCulture);
            }
        }
        
        public static string DiasEreT {
            get {
                return ResourceManager.GetString("DiasEreT", resourceCulture);
            }
        }
        
        public static string DiasEreTotal {
            get {
                return ResourceManager.GetString("DiasEreTotal", resourceCulture);
            }
        }
        
        public static string DiasExpedienteRegulacionEmpleo {
            get {
                return ResourceManager.GetString("DiasExpedienteRegulacionEmpleo", resourceCulture);
            }
        }
        
        public static string DiasFesti {
            get {
                return ResourceManager.GetString("DiasFesti", resourceCulture);
            }
        }
        
        public static string DiasFestivos {
            get {
                return ResourceManager.GetString("DiasFestivos", resourceCulture);
            }
        }
        
        public static string DiasGest39 {
            get {
                return ResourceManager.GetString("DiasGest39", resourceCulture);
            }
        }
        
        public static string DiasGestacionSemana39 {
            get {
                return ResourceManager.GetString("DiasGestacionSemana39", resourceCulture);
            }
        }
        
        public static string DiasHorasPeriodo {
            get {
                return ResourceManager.GetString("DiasHorasPeriodo", resourceCulture);
            }
        }
        
        public static string DiasHuelg {
            get {
                return ResourceManager.GetString("DiasHuelg", resourceCulture);
            }
        }
        
        public static string DiasHuelga {
            get {
                return ResourceManager.GetString("DiasHuelga", resourceCulture);
            }
        }
        
        public static string DiasHuelgaParcial {
            get {
                return ResourceManager.GetString("DiasHuelgaParcial", resourceCulture);
            }
        }
        
        public static string DiasHuelgaTotal {
            get {
                return ResourceManager.GetString("DiasHuelgaTotal", resourceCulture);
            }
        }
        
        public static string DiasImportesYBasesReguladoras {
            get {
                return ResourceManager.GetString("DiasImportesYBasesReguladoras", resourceCulture);
            }
        }
        
        public static string DiasInactividad {
            get {
                return ResourceManager.GetString("DiasInactividad", resourceCulture);
            }
        }
        
        public static string DiasIntEmb {
            get {
                return ResourceManager.GetString("DiasIntEmb", resourceCulture);
            }
        }
        
        public static string DiasInterrupcionEmbarazo {
            get {
                return ResourceManager.GetString("DiasInterrupcionEmbarazo", resourceCulture);
            }
        }
        
        public static string DiasIT {
            get {
                return ResourceManager.GetString("DiasIT", resourceCulture);
            }
        }
        
        public static string DiasITEnum {
            get {
                return ResourceManager.GetString("DiasITEnum", resourceCulture);
            }
        }
        
        public static string DiasJornadasReales {
            get {
                return ResourceManager.GetString("DiasJornadasReales", resourceCulture);
            }
        }
        
        public static string DiasJornadasRealesPracticas {
            get {
                return ResourceManager.GetString("DiasJornadasRealesPracticas", resourceCulture);
            }
        }
        
        public static string DiasJReales {
            get {
                return ResourceManager.GetString("DiasJReales", resourceCulture);
            }
        }
        
        public static string DiasLaborables {
            get {
                return ResourceManager.GetString("DiasLaborables", resourceCulture);
            }
        }
        
        public static string DiasLS {
            get {
                return ResourceManager.GetString("DiasLS", resourceCulture);
            }
        }
        
        public static string DiasLSCorto {
            get {
                return ResourceManager.GetString("DiasLSCorto", resourceCulture);
            }
        }
        
        public static string DiasLunesASabado {
            get {
                return ResourceManager.GetString("DiasLunesASabado", resourceCulture);
            }
        }
        
        public static string DiasLunesAViernes {
            get {
                return ResourceManager.GetString("DiasLunesAViernes", resourceCulture);
            }
        }
        
        public static string DiasLV {
            get {
                return ResourceManager.GetString("DiasLV", resourceCulture);
            }
        }
        
        public static string DiasLVCorto {
            get {
                return ResourceManager.GetString("DiasLVCorto", resourceCulture);
            }
        }
        
        public static string DiasMaternidad {
            get {
                return ResourceManager.GetString("DiasMaternidad", resourceCulture);
            }
        }
        
        public static string DiasMaternidadPaternidad {
            get {
                return ResourceManager.GetString("DiasMaternidadPaternidad", resourceCulture);
            }
        }
        
        public static string DIASMAYUS {
            get {
                return ResourceManager.GetString("DIASMAYUS", resourceCulture);
            }
        }
        
        public static string DiasMenst {
            get {
                return ResourceManager.GetString("DiasMenst", resourceCulture);
            }
        }
        
        public static string DiasMenstruacion {
            get {
                return ResourceManager.GetString("DiasMenstruacion", resourceCulture);
            }
        }
        
        public static string DiasMes {
            get {
                return ResourceManager.GetString("DiasMes", resourceCulture);
            }
        }
        
        public static string DiasMest {
            get {
                return ResourceManager.GetString("DiasMest", resourceCulture);
            }
        }
        
        public static string DiasNaturales {
            get {
                return ResourceManager.GetString("DiasNaturales", resourceCulture);
            }
        }
        
        public static string DiasNaturalesDelPeriodo {
            get {
                return ResourceManager.GetString("DiasNaturalesDelPeriodo", resourceCulture);
            }
        }
        
        public static string DiasNotificacionJornadasRealesMovimientosMJRRegimenAgrario {
            get {
                return ResourceManager.GetString("DiasNotificacionJornadasRealesMovimientosMJRRegimenAgrario", resourceCulture);
            }
        }
        
        public static string DiasNoTrabajadosMesDiasPagoPrestacion {
            get {
                return ResourceManager.GetString("DiasNoTrabajadosMesDiasPagoPrestacion", resourceCulture);
            }
        }
        
        public static string DiasPaga {
            get {
                return ResourceManager.GetString("DiasPaga", resourceCulture);
            }
        }
        
        public static string DiasPagaBeneficios {
            get {
                return ResourceManager.GetString("DiasPagaBeneficios", resourceCulture);
            }
        }
        
        public static string DiasPagaEspecial1 {
            get {
                return ResourceManager.GetString("DiasPagaEspecial1", resourceCulture);
            }
        }
        
        public static string DiasPagaEspecial2 {
            get {
                return ResourceManager.GetString("DiasPagaEspecial2", resourceCulture);
            }
        }
        
        public static string DiasPagaEspecial3 {
            get {
                return ResourceManager.GetString("DiasPagaEspecial3", resourceCulture);
            }
        }
        
        public static string DiasPagaExtra {
            get {
                return ResourceManager.GetString("DiasPagaExtra", resourceCulture);
            }
        }
        
        public static string DiasPagaExtraBeneficios {
            get {
                return ResourceManager.GetString("DiasPagaExtraBeneficios", resourceCulture);
            }
        }
        
        public static string DiasPagaNavidad {
            get {
                return ResourceManager.GetString("DiasPagaNavidad", resourceCulture);
            }
        }
        
        public static string DiasPagasExtraTarifasDiarias {
            get {
                return ResourceManager.GetString("DiasPagasExtraTarifasDiarias", resourceCulture);
            }
        }
        
        public static string DiasPagasExtraTarifasMensuales {
            get {
                return ResourceManager.GetString("DiasPagasExtraTarifasMensuales", resourceCulture);
            }
        }
        
        public static string DiasPagaVerano {
            get {
                return ResourceManager.GetString("DiasPagaVerano", resourceCulture);
            }
        }
        
        public static string DiasPBeneficio {
            get {
                return ResourceManager.GetString("DiasPBeneficio", resourceCulture);
            }
        }
        
        public static string DiasPeriodoSegunTarifa {
            get {
                return ResourceManager.GetString("DiasPeriodoSegunTarifa", resourceCulture);
            }
        }
        
        public static string DiasPermiso {
            get {
                return ResourceManager.GetString("DiasPermiso", resourceCulture);
            }
        }
        
        public static string DiasPermisoNoRetribuido {
            get {
                return ResourceManager.GetString("DiasPermisoNoRetribuido", resourceCulture);
            }
        }
        
        public static string DiasPermisoRetribuido {
            get {
                return ResourceManager.GetString("DiasPermisoRetribuido", resourceCulture);
            }
        }
        
        public static string DiasPEspecial1 {
            get {
                return ResourceManager.GetString("DiasPEspecial1", resourceCulture);
            }
        }
        
        public static string DiasPEspecial2 {
            get {
                return ResourceManager.GetString("DiasPEspecial2", resourceCulture);
            }
        }
        
        public static string DiasPEspecial3 {
            get {
                return ResourceManager.GetString("DiasPEspecial3", resourceCulture);
            }
        }
        
        public static string DiasPNavidad {
            get {
                return ResourceManager.GetString("DiasPNavidad", resourceCulture);
            }
        }
        
        public static string DiasPNoRet {
            get {
                return ResourceManager.GetString("DiasPNoRet", resourceCulture);
            }
        }
        
        public static string DiasPracticas {
            get {
                return ResourceManager.GetString("DiasPracticas", resourceCulture);
            }
        }
        
        public static string DiasPresencia {
            get {
                return ResourceManager.GetString("DiasPresencia", resourceCulture);
            }
        }
        
        public static string DiasPRet {
            get {
                return ResourceManager.GetString("DiasPRet", resourceCulture);
            }
        }
        
        public static string DiasProbablesBaja {
            get {
                return ResourceManager.GetString("DiasProbablesBaja", resourceCulture);
            }
        }
        
        public static string DiasPVerano {
            get {
                return ResourceManager.GetString("DiasPVerano", resourceCulture);
            }
        }
        
        public static string DiasRegularizacionEmpleoParcial {
            get {
                return ResourceManager.GetString("DiasRegularizacionEmpleoParcial", resourceCulture);
            }
        }
        
        public static string DiasRegularizacionEmpleoTotal {
            get {
                return ResourceManager.GetString("DiasRegularizacionEmpleoTotal", resourceCulture);
            }
        }
        
        public static string DiasRiegoEmb {
            get {
                return ResourceManager.GetString("DiasRiegoEmb", resourceCulture);
            }
        }
        
        public static string DiasRiesgoEmbarazo {
            get {
                return ResourceManager.GetString("DiasRiesgoEmbarazo", resourceCulture);
            }
        }
        
        public static string DiasSalariosTramitacion {
            get {
                return ResourceManager.GetString("DiasSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string DiasSalarioTramitacion {
            get {
                return ResourceManager.GetString("DiasSalarioTramitacion", resourceCulture);
            }
        }
        
        public static string DiasSancio {
            get {
                return ResourceManager.GetString("DiasSancio", resourceCulture);
            }
        }
        
        public static string DiasSancion {
            get {
                return ResourceManager.GetString("DiasSancion", resourceCulture);
            }
        }
        
        public static string DiasSeleccionados {
            get {
                return ResourceManager.GetString("DiasSeleccionados", resourceCulture);
            }
        }
        
        public static string DiasSinActividadLaboralPorNoAcudirLLamamientoFijoDiscontinuo {
            get {
                return ResourceManager.GetString("DiasSinActividadLaboralPorNoAcudirLLamamientoFijoDiscontinuo", resourceCulture);
            }
        }
        
        public static string DiasTotales {
            get {
                return ResourceManager.GetString("DiasTotales", resourceCulture);
            }
        }
        
        public static string DiasTotalesAIndemnizar {
            get {
                return ResourceManager.GetString("DiasTotalesAIndemnizar", resourceCulture);
            }
        }
        
        public static string DiasTotalesPeriodo {
            get {
                return ResourceManager.GetString("DiasTotalesPeriodo", resourceCulture);
            }
        }
        
        public static string DiasTrabajados {
            get {
                return ResourceManager.GetString("DiasTrabajados", resourceCulture);
            }
        }
        
        public static string DiasTrabajadosLunesASabado {
            get {
                return ResourceManager.GetString("DiasTrabajadosLunesASabado", resourceCulture);
            }
        }
        
        public static string DiasTrabajadosLunesAViernes {
            get {
                return ResourceManager.GetString("DiasTrabajadosLunesAViernes", resourceCulture);
            }
        }
        
        public static string DiasTrabajadosMes {
            get {
                return ResourceManager.GetString("DiasTrabajadosMes", resourceCulture);
            }
        }
        
        public static string DiasTrabajadosTotales {
            get {
                return ResourceManager.GetString("DiasTrabajadosTotales", resourceCulture);
            }
        }
        
        public static string DiasTrabajoAnyo {
            get {
                return ResourceManager.GetString("DiasTrabajoAnyo", resourceCulture);
            }
        }
        
        public static string DiasTrabajoEnElAnyo {
            get {
                return ResourceManager.GetString("DiasTrabajoEnElAnyo", resourceCulture);
            }
        }
        
        public static string DiasTrabajoSemanaReducido {
            get {
                return ResourceManager.GetString("DiasTrabajoSemanaReducido", resourceCulture);
            }
        }
        
        public static string DiasVacaciones {
            get {
                return ResourceManager.GetString("DiasVacaciones", resourceCulture);
            }
        }
        
        public static string DiasVacacionesConvenioCentro {
            get {
                return ResourceManager.GetString("DiasVacacionesConvenioCentro", resourceCulture);
            }
        }
        
        public static string DiasVacacionesConvenioMaestro {
            get {
                return ResourceManager.GetString("DiasVacacionesConvenioMaestro", resourceCulture);
            }
        }
        
        public static string DiasVacacionesConvenioNuevo {
            get {
                return ResourceManager.GetString("DiasVacacionesConvenioNuevo", resourceCulture);
            }
        }
        
        public static string DiasVacacionesDisfrutadasPeriodo {
            get {
                return ResourceManager.GetString("DiasVacacionesDisfrutadasPeriodo", resourceCulture);
            }
        }
        
        public static string DiasVacacionesNoDisfrutadas {
            get {
                return ResourceManager.GetString("DiasVacacionesNoDisfrutadas", resourceCulture);
            }
        }
        
        public static string DiasYHoras {
            get {
                return ResourceManager.GetString("DiasYHoras", resourceCulture);
            }
        }
        
        public static string DiasYHorasCalculadasEnElPeriodo {
            get {
                return ResourceManager.GetString("DiasYHorasCalculadasEnElPeriodo", resourceCulture);
            }
        }
        
        public static string DiasYHorasMismoPeriodoIT {
            get {
                return ResourceManager.GetString("DiasYHorasMismoPeriodoIT", resourceCulture);
            }
        }
        
        public static string DiaYHora {
            get {
                return ResourceManager.GetString("DiaYHora", resourceCulture);
            }
        }
        
        public static string Diciembre {
            get {
                return ResourceManager.GetString("Diciembre", resourceCulture);
            }
        }
        
        public static string DietaConPernoctacionEspaña {
            get {
                return ResourceManager.GetString("DietaConPernoctacionEspaña", resourceCulture);
            }
        }
        
        public static string DietaPernoctacionEspaña {
            get {
                return ResourceManager.GetString("DietaPernoctacionEspaña", resourceCulture);
            }
        }
        
        public static string DietaPernoctacionExtranjero {
            get {
                return ResourceManager.GetString("DietaPernoctacionExtranjero", resourceCulture);
            }
        }
        
        public static string DietaPernoctacionMensaje {
            get {
                return ResourceManager.GetString("DietaPernoctacionMensaje", resourceCulture);
            }
        }
        
        public static string Dietas {
            get {
                return ResourceManager.GetString("Dietas", resourceCulture);
            }
        }
        
        public static string DietasGastosViajesCorto {
            get {
                return ResourceManager.GetString("DietasGastosViajesCorto", resourceCulture);
            }
        }
        
        public static string DietaSinPernoctacionEspaña {
            get {
                return ResourceManager.GetString("DietaSinPernoctacionEspaña", resourceCulture);
            }
        }
        
        public static string DietaSinPernoctacionExtranjero {
            get {
                return ResourceManager.GetString("DietaSinPernoctacionExtranjero", resourceCulture);
            }
        }
        
        public static string DiferenciaSalarialPorcentaje {
            get {
                return ResourceManager.GetString("DiferenciaSalarialPorcentaje", resourceCulture);
            }
        }
        
        public static string DiferenteBCCAlGuardarTramos {
            get {
                return ResourceManager.GetString("DiferenteBCCAlGuardarTramos", resourceCulture);
            }
        }
        
        public static string DiferenteBCPAlGuardarTramos {
            get {
                return ResourceManager.GetString("DiferenteBCPAlGuardarTramos", resourceCulture);
            }
        }
        
        public static string DigitoControl {
            get {
                return ResourceManager.GetString("DigitoControl", resourceCulture);
            }
        }
        
        public static string DigitoControlReducido {
            get {
                return ResourceManager.GetString("DigitoControlReducido", resourceCulture);
            }
        }
        
        public static string Dineraria {
            get {
                return ResourceManager.GetString("Dineraria", resourceCulture);
            }
        }
        
        public static string DinerariaEnEspecie {
            get {
                return ResourceManager.GetString("DinerariaEnEspecie", resourceCulture);
            }
        }
        
        public static string Dinerarias {
            get {
                return ResourceManager.GetString("Dinerarias", resourceCulture);
            }
        }
        
        public static string DINERARIASMayus {
            get {
                return ResourceManager.GetString("DINERARIASMayus", resourceCulture);
            }
        }
        
        public static string DinerariasMayusc {
            get {
                return ResourceManager.GetString("DinerariasMayusc", resourceCulture);
            }
        }
        
        public static string Diputacion {
            get {
                return ResourceManager.GetString("Diputacion", resourceCulture);
            }
        }
        
        public static string DiputacionesForales {
            get {
                return ResourceManager.GetString("DiputacionesForales", resourceCulture);
            }
        }
        
        public static string Direccion {
            get {
                return ResourceManager.GetString("Direccion", resourceCulture);
            }
        }
        
        public static string DireccionDelPaisDeResidencia {
            get {
                return ResourceManager.GetString("DireccionDelPaisDeResidencia", resourceCulture);
            }
        }
        
        public static string DireccionDelPaisDeResidenciaMayusc {
            get {
                return ResourceManager.GetString("DireccionDelPaisDeResidenciaMayusc", resourceCulture);
            }
        }
        
        public static string DireccionObra {
            get {
                return ResourceManager.GetString("DireccionObra", resourceCulture);
            }
        }
        
        public static string DireccionPaisResidencia {
            get {
                return ResourceManager.GetString("DireccionPaisResidencia", resourceCulture);
            }
        }
        
        public static string Directivos {
            get {
                return ResourceManager.GetString("Directivos", resourceCulture);
            }
        }
        
        public static string DirectorioFicherosAfi {
            get {
                return ResourceManager.GetString("DirectorioFicherosAfi", resourceCulture);
            }
        }
        
        public static string DirectorioFicherosCra {
            get {
                return ResourceManager.GetString("DirectorioFicherosCra", resourceCulture);
            }
        }
        
        public static string DirectorioFicherosFan {
            get {
                return ResourceManager.GetString("DirectorioFicherosFan", resourceCulture);
            }
        }
        
        public static string DirectorioFicherosFdi {
            get {
                return ResourceManager.GetString("DirectorioFicherosFdi", resourceCulture);
            }
        }
        
        public static string DirectorioInstalacionSiltra {
            get {
                return ResourceManager.GetString("DirectorioInstalacionSiltra", resourceCulture);
            }
        }
        
        public static string DirigidoA {
            get {
                return ResourceManager.GetString("DirigidoA", resourceCulture);
            }
        }
        
        public static string Diruzkoak {
            get {
                return ResourceManager.GetString("Diruzkoak", resourceCulture);
            }
        }
        
        public static string Discapacidad {
            get {
                return ResourceManager.GetString("Discapacidad", resourceCulture);
            }
        }
        
        public static string Discapacidad33A65 {
            get {
                return ResourceManager.GetString("Discapacidad33A65", resourceCulture);
            }
        }
        
        public static string DiscapacidadDelTrabajador {
            get {
                return ResourceManager.GetString("DiscapacidadDelTrabajador", resourceCulture);
            }
        }
        
        public static string DiscapacidadMas65OMovilidadReducida {
            get {
                return ResourceManager.GetString("DiscapacidadMas65OMovilidadReducida", resourceCulture);
            }
        }
        
        public static string DiscapacidadPerceptor {
            get {
                return ResourceManager.GetString("DiscapacidadPerceptor", resourceCulture);
            }
        }
        
        public static string DiscapacitadoGrado3365 {
            get {
                return ResourceManager.GetString("DiscapacitadoGrado3365", resourceCulture);
            }
        }
        
        public static string DiscapacitadoOrganizacionNacionaldeCiegos {
            get {
                return ResourceManager.GetString("DiscapacitadoOrganizacionNacionaldeCiegos", resourceCulture);
            }
        }
        
        public static string Discapacitados {
            get {
                return ResourceManager.GetString("Discapacitados", resourceCulture);
            }
        }
        
        public static string DiscapacitadosMas65 {
            get {
                return ResourceManager.GetString("DiscapacitadosMas65", resourceCulture);
            }
        }
        
        public static string DiscapacitadosMenor33Porciento {
            get {
                return ResourceManager.GetString("DiscapacitadosMenor33Porciento", resourceCulture);
            }
        }
        
        public static string Discontinuo {
            get {
                return ResourceManager.GetString("Discontinuo", resourceCulture);
            }
        }
        
        public static string DisenyoDeFormato {
            get {
                return ResourceManager.GetString("DisenyoDeFormato", resourceCulture);
            }
        }
        
        public static string DisenyoDeFormatos {
            get {
                return ResourceManager.GetString("DisenyoDeFormatos", resourceCulture);
            }
        }
        
        public static string Distribucion {
            get {
                return ResourceManager.GetString("Distribucion", resourceCulture);
            }
        }
        
        public static string DistribucionJornada {
            get {
                return ResourceManager.GetString("DistribucionJornada", resourceCulture);
            }
        }
        
        public static string DistribucionJornadasTiempoParcial {
            get {
                return ResourceManager.GetString("DistribucionJornadasTiempoParcial", resourceCulture);
            }
        }
        
        public static string DistribucionPagaExtra {
            get {
                return ResourceManager.GetString("DistribucionPagaExtra", resourceCulture);
            }
        }
        
        public static string DistribucionPagasExtra {
            get {
                return ResourceManager.GetString("DistribucionPagasExtra", resourceCulture);
            }
        }
        
        public static string DistribucionPagasExtraCentro {
            get {
                return ResourceManager.GetString("DistribucionPagasExtraCentro", resourceCulture);
            }
        }
        
        public static string Distribuida {
            get {
                return ResourceManager.GetString("Distribuida", resourceCulture);
            }
        }
        
        public static string DistribuirHoras {
            get {
                return ResourceManager.GetString("DistribuirHoras", resourceCulture);
            }
        }
        
        public static string DividendosYOtrasRentas {
            get {
                return ResourceManager.GetString("DividendosYOtrasRentas", resourceCulture);
            }
        }
        
        public static string Divorciado {
            get {
                return ResourceManager.GetString("Divorciado", resourceCulture);
            }
        }
        
        public static string DNI {
            get {
                return ResourceManager.GetString("DNI", resourceCulture);
            }
        }
        
        public static string DNI_NIF {
            get {
                return ResourceManager.GetString("DNI/NIF", resourceCulture);
            }
        }
        
        public static string DniNif {
            get {
                return ResourceManager.GetString("DniNif", resourceCulture);
            }
        }
        
        public static string DobleClickParaAccederMantenimientoTrabajadores {
            get {
                return ResourceManager.GetString("DobleClickParaAccederMantenimientoTrabajadores", resourceCulture);
            }
        }
        
        public static string DocNoValidoSinCodifiInforma {
            get {
                return ResourceManager.GetString("DocNoValidoSinCodifiInforma", resourceCulture);
            }
        }
        
        public static string Doctoradouniversitario {
            get {
                return ResourceManager.GetString("Doctoradouniversitario", resourceCulture);
            }
        }
        
        public static string DocumentacionAdicional {
            get {
                return ResourceManager.GetString("DocumentacionAdicional", resourceCulture);
            }
        }
        
        public static string DocumentoCalculoLiquidacion {
            get {
                return ResourceManager.GetString("DocumentoCalculoLiquidacion", resourceCulture);
            }
        }
        
        public static string Documentos {
            get {
                return ResourceManager.GetString("Documentos", resourceCulture);
            }
        }
        
        public static string DocumentosBorrador {
            get {
                return ResourceManager.GetString("DocumentosBorrador", resourceCulture);
            }
        }
        
        public static string DocumentosConsolidados {
            get {
                return ResourceManager.GetString("DocumentosConsolidados", resourceCulture);
            }
        }
        
        public static string DocumentoSinContenido {
            get {
                return ResourceManager.GetString("DocumentoSinContenido", resourceCulture);
            }
        }
        
        public static string DocumentosInss {
            get {
                return ResourceManager.GetString("DocumentosInss", resourceCulture);
            }
        }
        
        public static string DocumentosINSSIT {
            get {
                return ResourceManager.GetString("DocumentosINSSIT", resourceCulture);
            }
        }
        
        public static string Domiciliacion {
            get {
                return ResourceManager.GetString("Domiciliacion", resourceCulture);
            }
        }
        
        public static string DomiciliacionBancaria {
            get {
                return ResourceManager.GetString("DomiciliacionBancaria", resourceCulture);
            }
        }
        
        public static string Domicilio {
            get {
                return ResourceManager.GetString("Domicilio", resourceCulture);
            }
        }
        
        public static string DomicilioAddress {
            get {
                return ResourceManager.GetString("DomicilioAddress", resourceCulture);
            }
        }
        
        public static string DomicilioFiscal {
            get {
                return ResourceManager.GetString("DomicilioFiscal", resourceCulture);
            }
        }
        
        public static string DomicilioMayus {
            get {
                return ResourceManager.GetString("DomicilioMayus", resourceCulture);
            }
        }
        
        public static string DomicilioSocial {
            get {
                return ResourceManager.GetString("DomicilioSocial", resourceCulture);
            }
        }
        
        public static string DomicilioSocialEmpresa {
            get {
                return ResourceManager.GetString("DomicilioSocialEmpresa", resourceCulture);
            }
        }
        
        public static string Domingo {
            get {
                return ResourceManager.GetString("Domingo", resourceCulture);
            }
        }
        
        public static string Domingos {
            get {
                return ResourceManager.GetString("Domingos", resourceCulture);
            }
        }
        
        public static string DonDonya {
            get {
                return ResourceManager.GetString("DonDonya", resourceCulture);
            }
        }
        
        public static string Dos {
            get {
                return ResourceManager.GetString("Dos", resourceCulture);
            }
        }
        
        public static string DosEnfermedades {
            get {
                return ResourceManager.GetString("DosEnfermedades", resourceCulture);
            }
        }
        
        public static string DtoNoNuevoSinRelacion {
            get {
                return ResourceManager.GetString("DtoNoNuevoSinRelacion", resourceCulture);
            }
        }
        
        public static string Dtos {
            get {
                return ResourceManager.GetString("Dtos", resourceCulture);
            }
        }
        
        public static string DuplicacionCambioNumero {
            get {
                return ResourceManager.GetString("DuplicacionCambioNumero", resourceCulture);
            }
        }
        
        public static string DuplicacionCambioNumero2 {
            get {
                return ResourceManager.GetString("DuplicacionCambioNumero2", resourceCulture);
            }
        }
        
        public static string DuplicacionCambioNumero3 {
            get {
                return ResourceManager.GetString("DuplicacionCambioNumero3", resourceCulture);
            }
        }
        
        public static string DuplicacionCambioNumero4 {
            get {
                return ResourceManager.GetString("DuplicacionCambioNumero4", resourceCulture);
            }
        }
        
        public static string DuplicadosTA2 {
            get {
                return ResourceManager.GetString("DuplicadosTA2", resourceCulture);
            }
        }
        
        public static string Duplicar {
            get {
                return ResourceManager.GetString("Duplicar", resourceCulture);
            }
        }
        
        public static string DuplicarFicha {
            get {
                return ResourceManager.GetString("DuplicarFicha", resourceCulture);
            }
        }
        
        public static string Duplicate {
            get {
                return ResourceManager.GetString("Duplicate", resourceCulture);
            }
        }
        
        public static string DuplicatedBonificacionCodigo {
            get {
                return ResourceManager.GetString("DuplicatedBonificacionCodigo", resourceCulture);
            }
        }
        
        public static string DuplicatedCodigoConceptoPagaGarantia {
            get {
                return ResourceManager.GetString("DuplicatedCodigoConceptoPagaGarantia", resourceCulture);
            }
        }
        
        public static string DuplicatedConceptoPagaGarantia {
            get {
                return ResourceManager.GetString("DuplicatedConceptoPagaGarantia", resourceCulture);
            }
        }
        
        public static string DuplicatedObject {
            get {
                return ResourceManager.GetString("DuplicatedObject", resourceCulture);
            }
        }
        
        public static string DuplicatedPorcentajeCnaeAnyo {
            get {
                return ResourceManager.GetString("DuplicatedPorcentajeCnaeAnyo", resourceCulture);
            }
        }
        
        public static string DuracionActividad {
            get {
                return ResourceManager.GetString("DuracionActividad", resourceCulture);
            }
        }
        
        public static string DuracionDeterminada {
            get {
                return ResourceManager.GetString("DuracionDeterminada", resourceCulture);
            }
        }
        
        public static string DuracionDeterminadaCcotizaTipoMinimo {
            get {
                return ResourceManager.GetString("DuracionDeterminadaCcotizaTipoMinimo", resourceCulture);
            }
        }
        
        public static string DuracionDias {
            get {
                return ResourceManager.GetString("DuracionDias", resourceCulture);
            }
        }
        
        public static string DuracionHorario {
            get {
                return ResourceManager.GetString("DuracionHorario", resourceCulture);
            }
        }
        
        public static string DuracionInferior1anio {
            get {
                return ResourceManager.GetString("DuracionInferior1anio", resourceCulture);
            }
        }
        
        public static string DuracionMeses {
            get {
                return ResourceManager.GetString("DuracionMeses", resourceCulture);
            }
        }
        
        public static string DuracionPeriodoPrueba {
            get {
                return ResourceManager.GetString("DuracionPeriodoPrueba", resourceCulture);
            }
        }
        
        public static string DuracionPeriodoPruebaConvenioCentro {
            get {
                return ResourceManager.GetString("DuracionPeriodoPruebaConvenioCentro", resourceCulture);
            }
        }
        
        public static string DuracionPeriodoPruebaConvenioMaestro {
            get {
                return ResourceManager.GetString("DuracionPeriodoPruebaConvenioMaestro", resourceCulture);
            }
        }
        
        public static string DuracionPeriodoPruebaConvenioNuevo {
            get {
                return ResourceManager.GetString("DuracionPeriodoPruebaConvenioNuevo", resourceCulture);
            }
        }

        public static string DWC0001 {
            get {
                return ResourceManager.GetString("DWC0001", resourceCulture);
            }
        }

        public static string DWC0002 {
            get {
                return ResourceManager.GetString("DWC0002", resourceCulture);
            }
        }

        public static string DWC0003 {
            get {
                return ResourceManager.GetString("DWC0003", resourceCulture);
            }
        }

        public static string DWC0004 {
            get {
                return ResourceManager.GetString("DWC0004", resourceCulture);
            }
        }

        public static string DWC0005 {
            get {
                return ResourceManager.GetString("DWC0005", resourceCulture);
            }
        }

        public static string DWG0004 {
            get {
                return ResourceManager.GetString("DWG0004", resourceCulture);
            }
        }

        public static string DWG0005 {
            get {
                return ResourceManager.GetString("DWG0005", resourceCulture);
            }
        }

        public static string DWG0013 {
            get {
                return ResourceManager.GetString("DWG0013", resourceCulture);
            }
        }

        public static string DWG0033 {
            get {
                return ResourceManager.GetString("DWG0033", resourceCulture);
            }
        }

        public static string DWG0038 {
            get {
                return ResourceManager.GetString("DWG0038", resourceCulture);
            }
        }

        public static string DWG0039 {
            get {
                return ResourceManager.GetString("DWG0039", resourceCulture);
            }
        }

        public static string DWG0044 {
            get {
                return ResourceManager.GetString("DWG0044", resourceCulture);
            }
        }

        public static string DWG0047 {
            get {
                return ResourceManager.GetString("DWG0047", resourceCulture);
            }
        }

        public static string DWG0048 {
            get {
                return ResourceManager.GetString("DWG0048", resourceCulture);
            }
        }

        public static string DWG0049 {
            get {
                return ResourceManager.GetString("DWG0049", resourceCulture);
            }
        }
    }
}
