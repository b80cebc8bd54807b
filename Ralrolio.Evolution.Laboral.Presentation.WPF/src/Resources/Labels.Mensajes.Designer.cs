namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    
    
    public partial class Labels {

        public static string DatosFichero {
            get {
                return ResourceManager.GetString("DatosFichero", resourceCulture);
            }
        }

        public static string DebeMarcarAlgunCheck {
            get {
                return ResourceManager.GetString("DebeMarcarAlgunCheck", resourceCulture);
            }
        }

        public static string DebeSeleccionarAlMenosUnaIncidencia {
            get {
                return ResourceManager.GetString("DebeSeleccionarAlMenosUnaIncidencia", resourceCulture);
            }
        }

        public static string DebeSeleccionarAlMenosUnaOpcion {
            get {
                return ResourceManager.GetString("DebeSeleccionarAlMenosUnaOpcion", resourceCulture);
            }
        }

        public static string DebeSeleccionarAlgunnaClausulaYContratoAlMenos {
            get {
                return ResourceManager.GetString("DebeSeleccionarAlgunnaClausulaYContratoAlMenos", resourceCulture);
            }
        }

        public static string DebeSeleccionarCentro {
            get {
                return ResourceManager.GetString("DebeSeleccionarCentro", resourceCulture);
            }
        }

        public static string DebeSeleccionarConvenio {
            get {
                return ResourceManager.GetString("DebeSeleccionarConvenio", resourceCulture);
            }
        }

        public static string DebeSeleccionarFichero {
            get {
                return ResourceManager.GetString("DebeSeleccionarFichero", resourceCulture);
            }
        }

        public static string DebeSeleccionarFormacionAsignar {
            get {
                return ResourceManager.GetString("DebeSeleccionarFormacionAsignar", resourceCulture);
            }
        }

        public static string DebeSeleccionarUnaFicha {
            get {
                return ResourceManager.GetString("DebeSeleccionarUnaFicha", resourceCulture);
            }
        }

        public static string DebeSeleccionarUnaOpcion {
            get {
                return ResourceManager.GetString("DebeSeleccionarUnaOpcion", resourceCulture);
            }
        }

        public static string Declarado {
            get {
                return ResourceManager.GetString("Declarado", resourceCulture);
            }
        }

        public static string DeduccionOtrosDescuentosSeguridadSocialTrabajador {
            get {
                return ResourceManager.GetString("DeduccionOtrosDescuentosSeguridadSocialTrabajador", resourceCulture);
            }
        }

        public static string DeleteFichaSalariosTramitacion {
            get {
                return ResourceManager.GetString("DeleteFichaSalariosTramitacion", resourceCulture);
            }
        }

        public static string DepartamentoCodigoRepetido {
            get {
                return ResourceManager.GetString("DepartamentoCodigoRepetido", resourceCulture);
            }
        }

        public static string Departamentos {
            get {
                return ResourceManager.GetString("Departamentos", resourceCulture);
            }
        }

        public static string DescargarConvenioClienteWeb {
            get {
                return ResourceManager.GetString("DescargarConvenioClienteWeb", resourceCulture);
            }
        }

        public static string DeseaAbrirSiltra {
            get {
                return ResourceManager.GetString("DeseaAbrirSiltra", resourceCulture);
            }
        }

        public static string DeseaAplicarParametro05 {
            get {
                return ResourceManager.GetString("DeseaAplicarParametro05", resourceCulture);
            }
        }

        public static string DeseaEliminarElementosSeleccionados {
            get {
                return ResourceManager.GetString("DeseaEliminarElementosSeleccionados", resourceCulture);
            }
        }

        public static string DeseaEliminarEstadoPagado {
            get {
                return ResourceManager.GetString("DeseaEliminarEstadoPagado", resourceCulture);
            }
        }

        public static string DeseaGuardarAntesDeCalcularIRPF {
            get {
                return ResourceManager.GetString("DeseaGuardarAntesDeCalcularIRPF", resourceCulture);
            }
        }

        public static string DeseaGuardarAntesDeCalcularNomina {
            get {
                return ResourceManager.GetString("DeseaGuardarAntesDeCalcularNomina", resourceCulture);
            }
        }

        public static string DeseaGuardarAntesDeGenerarMovimientosAfiliacion {
            get {
                return ResourceManager.GetString("DeseaGuardarAntesDeGenerarMovimientosAfiliacion", resourceCulture);
            }
        }

        public static string DeseaGuardarFicha {
            get {
                return ResourceManager.GetString("DeseaGuardarFicha", resourceCulture);
            }
        }

        public static string DeseaListarRemesas {
            get {
                return ResourceManager.GetString("DeseaListarRemesas", resourceCulture);
            }
        }

        public static string DeseaSobreescribirLasModificacionesDeAcumuladosIRPF {
            get {
                return ResourceManager.GetString("DeseaSobreescribirLasModificacionesDeAcumuladosIRPF", resourceCulture);
            }
        }

        public static string Empresa {
            get {
                return ResourceManager.GetString("Empresa", resourceCulture);
            }
        }

        public static string Enero {
            get {
                return ResourceManager.GetString("Enero", resourceCulture);
            }
        }

        public static string Enviado {
            get {
                return ResourceManager.GetString("Enviado", resourceCulture);
            }
        }

        public static string EnvioPdfNomina {
            get {
                return ResourceManager.GetString("EnvioPdfNomina", resourceCulture);
            }
        }

        public static string EnvioPdfNominaError {
            get {
                return ResourceManager.GetString("EnvioPdfNominaError", resourceCulture);
            }
        }

        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }

        public static string ErrorAsignacion {
            get {
                return ResourceManager.GetString("ErrorAsignacion", resourceCulture);
            }
        }

        public static string ErrorDirectorioInstalacionSiltra {
            get {
                return ResourceManager.GetString("ErrorDirectorioInstalacionSiltra", resourceCulture);
            }
        }

        public static string ErrorImporteMaximoTipoPorcentaje {
            get {
                return ResourceManager.GetString("ErrorImporteMaximoTipoPorcentaje", resourceCulture);
            }
        }

        public static string ErrorRutaCertificadoEmpresa {
            get {
                return ResourceManager.GetString("ErrorRutaCertificadoEmpresa", resourceCulture);
            }
        }

        public static string ErrorRutaInformes {
            get {
                return ResourceManager.GetString("ErrorRutaInformes", resourceCulture);
            }
        }

        public static string ErrorRutaTransferenciasSEPA {
            get {
                return ResourceManager.GetString("ErrorRutaTransferenciasSEPA", resourceCulture);
            }
        }

        public static string FechasMismoEjercicio {
            get {
                return ResourceManager.GetString("FechasMismoEjercicio", resourceCulture);
            }
        }

        public static string Ficha {
            get {
                return ResourceManager.GetString("Ficha", resourceCulture);
            }
        }

        public static string FichaFiniquitoBloqueado {
            get {
                return ResourceManager.GetString("FichaFiniquitoBloqueado", resourceCulture);
            }
        }

        public static string FichaSinFechaBaja {
            get {
                return ResourceManager.GetString("FichaSinFechaBaja", resourceCulture);
            }
        }

        public static string Fichero {
            get {
                return ResourceManager.GetString("Fichero", resourceCulture);
            }
        }

        public static string FicheroGeneradoEn {
            get {
                return ResourceManager.GetString("FicheroGeneradoEn", resourceCulture);
            }
        }

        public static string FicheroNoCreado {
            get {
                return ResourceManager.GetString("FicheroNoCreado", resourceCulture);
            }
        }

        public static string FicheroSolicitudBorrador {
            get {
                return ResourceManager.GetString("FicheroSolicitudBorrador", resourceCulture);
            }
        }

        public static string FicheroSolicitudCalculos {
            get {
                return ResourceManager.GetString("FicheroSolicitudCalculos", resourceCulture);
            }
        }

        public static string FicheroSolicitudTrabajadoresTramos {
            get {
                return ResourceManager.GetString("FicheroSolicitudTrabajadoresTramos", resourceCulture);
            }
        }

        public static string FormacionAsignadaCorrectamente {
            get {
                return ResourceManager.GetString("FormacionAsignadaCorrectamente", resourceCulture);
            }
        }

        public static string GeneracionFicheroBases {
            get {
                return ResourceManager.GetString("GeneracionFicheroBases", resourceCulture);
            }
        }

        public static string GeneradoCorrectamenteMovimientoAfiliacion {
            get {
                return ResourceManager.GetString("GeneradoCorrectamenteMovimientoAfiliacion", resourceCulture);
            }
        }

        public static string GeneradoCorrectamenteMovimientosAfiliacion {
            get {
                return ResourceManager.GetString("GeneradoCorrectamenteMovimientosAfiliacion", resourceCulture);
            }
        }

        public static string GeneradoFicheroEn {
            get {
                return ResourceManager.GetString("GeneradoFicheroEn", resourceCulture);
            }
        }

        public static string GenerarFicheroMovimientoAfiliacion {
            get {
                return ResourceManager.GetString("GenerarFicheroMovimientoAfiliacion", resourceCulture);
            }
        }

        public static string GenerarMovimientosAfiliacionIncidencias {
            get {
                return ResourceManager.GetString("GenerarMovimientosAfiliacionIncidencias", resourceCulture);
            }
        }

        public static string GuardadoConExitoEn {
            get {
                return ResourceManager.GetString("GuardadoConExitoEn", resourceCulture);
            }
        }

        public static string IRPFForalAraba {
            get {
                return ResourceManager.GetString("IRPFForalAraba", resourceCulture);
            }
        }

        public static string IRPFForalBizkaia {
            get {
                return ResourceManager.GetString("IRPFForalBizkaia", resourceCulture);
            }
        }

        public static string IRPFForalGipuzkoa {
            get {
                return ResourceManager.GetString("IRPFForalGipuzkoa", resourceCulture);
            }
        }

        public static string IRPFForalNavarra {
            get {
                return ResourceManager.GetString("IRPFForalNavarra", resourceCulture);
            }
        }

        public static string InformarFechaBaja {
            get {
                return ResourceManager.GetString("InformarFechaBaja", resourceCulture);
            }
        }

        public static string InformarPlanPensionEmpleoConReduccionSS {
            get {
                return ResourceManager.GetString("InformarPlanPensionEmpleoConReduccionSS", resourceCulture);
            }
        }

        public static string InformeDatosCotizacion {
            get {
                return ResourceManager.GetString("InformeDatosCotizacion", resourceCulture);
            }
        }

        public static string InformeDatosCotizacionRelacionLaboral {
            get {
                return ResourceManager.GetString("InformeDatosCotizacionRelacionLaboral", resourceCulture);
            }
        }

        public static string InformeSinDatos {
            get {
                return ResourceManager.GetString("InformeSinDatos", resourceCulture);
            }
        }

        public static string InformeSinDatosParaPeriodo {
            get {
                return ResourceManager.GetString("InformeSinDatosParaPeriodo", resourceCulture);
            }
        }

        public static string Informes {
            get {
                return ResourceManager.GetString("Informes", resourceCulture);
            }
        }

        public static string Julio {
            get {
                return ResourceManager.GetString("Julio", resourceCulture);
            }
        }

        public static string Junio {
            get {
                return ResourceManager.GetString("Junio", resourceCulture);
            }
        }

        public static string LaFichaTieneFechaDeBajaAlAbrirVariaciones {
            get {
                return ResourceManager.GetString("LaFichaTieneFechaDeBajaAlAbrirVariaciones", resourceCulture);
            }
        }

        public static string LiquidacionError {
            get {
                return ResourceManager.GetString("LiquidacionError", resourceCulture);
            }
        }

        public static string Mayo {
            get {
                return ResourceManager.GetString("Mayo", resourceCulture);
            }
        }

        public static string MecanizacionDiasPracticas {
            get {
                return ResourceManager.GetString("MecanizacionDiasPracticas", resourceCulture);
            }
        }

        public static string MecanizacionInactividad {
            get {
                return ResourceManager.GetString("MecanizacionInactividad", resourceCulture);
            }
        }

        public static string Modificacion {
            get {
                return ResourceManager.GetString("Modificacion", resourceCulture);
            }
        }

        public static string MovimientoAfiliacionAnotacionCodigoConvenioColectivo {
            get {
                return ResourceManager.GetString("MovimientoAfiliacionAnotacionCodigoConvenioColectivo", resourceCulture);
            }
        }

        public static string MovimientoAfiliacionIncidenciaERE {
            get {
                return ResourceManager.GetString("MovimientoAfiliacionIncidenciaERE", resourceCulture);
            }
        }

        public static string MovimientoAfiliacionIncidenciaHuelga {
            get {
                return ResourceManager.GetString("MovimientoAfiliacionIncidenciaHuelga", resourceCulture);
            }
        }

        public static string MovimientoAfiliacionIncidenciaHuelgaParcial {
            get {
                return ResourceManager.GetString("MovimientoAfiliacionIncidenciaHuelgaParcial", resourceCulture);
            }
        }

        public static string MovimientoAfiliacionIncidenciaInactividadFrutasYHortalizas {
            get {
                return ResourceManager.GetString("MovimientoAfiliacionIncidenciaInactividadFrutasYHortalizas", resourceCulture);
            }
        }

        public static string MovimientoAfiliacionIncidenciaInactividadNoCotizacionPermanencias {
            get {
                return ResourceManager.GetString("MovimientoAfiliacionIncidenciaInactividadNoCotizacionPermanencias", resourceCulture);
            }
        }

        public static string MovimientoAfiliacionIncidenciaJornadasReales {
            get {
                return ResourceManager.GetString("MovimientoAfiliacionIncidenciaJornadasReales", resourceCulture);
            }
        }

        public static string MovimientoAfiliacionModificacionCNO {
            get {
                return ResourceManager.GetString("MovimientoAfiliacionModificacionCNO", resourceCulture);
            }
        }

        public static string MovimientoAfiliacionModificacionCodigoConvenioColectivo {
            get {
                return ResourceManager.GetString("MovimientoAfiliacionModificacionCodigoConvenioColectivo", resourceCulture);
            }
        }

        public static string MovimientosDeAfiliacion {
            get {
                return ResourceManager.GetString("MovimientosDeAfiliacion", resourceCulture);
            }
        }

        public static string NetContrata {
            get {
                return ResourceManager.GetString("NetContrata", resourceCulture);
            }
        }

        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }

        public static string NoBorranLineasPagasExtras {
            get {
                return ResourceManager.GetString("NoBorranLineasPagasExtras", resourceCulture);
            }
        }

        public static string NoNuevosMovimientosAfiliacionIncidencias {
            get {
                return ResourceManager.GetString("NoNuevosMovimientosAfiliacionIncidencias", resourceCulture);
            }
        }

        public static string NoSeleccionadoNingunTrabajador {
            get {
                return ResourceManager.GetString("NoSeleccionadoNingunTrabajador", resourceCulture);
            }
        }

        public static string NominaExistente {
            get {
                return ResourceManager.GetString("NominaExistente", resourceCulture);
            }
        }

        public static string NotificacionCuotasEmpresaPPE {
            get {
                return ResourceManager.GetString("NotificacionCuotasEmpresaPPE", resourceCulture);
            }
        }

        public static string Noviembre {
            get {
                return ResourceManager.GetString("Noviembre", resourceCulture);
            }
        }

        public static string NuevosMovimientosAfiliacionIncidencias {
            get {
                return ResourceManager.GetString("NuevosMovimientosAfiliacionIncidencias", resourceCulture);
            }
        }

        public static string ObligatorioHijoPorEnteroSituacionFamiliar1 {
            get {
                return ResourceManager.GetString("ObligatorioHijoPorEnteroSituacionFamiliar1", resourceCulture);
            }
        }

        public static string Trabajador {
            get {
                return ResourceManager.GetString("Trabajador", resourceCulture);
            }
        }

        public static string TrabajadorNoPuedeTenerVariasFichasActivas {
            get {
                return ResourceManager.GetString("TrabajadorNoPuedeTenerVariasFichasActivas", resourceCulture);
            }
        }

        public static string TrabajadorSinCuentaBancoCentro {
            get {
                return ResourceManager.GetString("TrabajadorSinCuentaBancoCentro", resourceCulture);
            }
        }

        public static string TrabajadoresError {
            get {
                return ResourceManager.GetString("TrabajadoresError", resourceCulture);
            }
        }

        public static string TrabajadoresImportadosCorrectamente {
            get {
                return ResourceManager.GetString("TrabajadoresImportadosCorrectamente", resourceCulture);
            }
        }

        public static string TrabajadoresSubcontratadosCedidos {
            get {
                return ResourceManager.GetString("TrabajadoresSubcontratadosCedidos", resourceCulture);
            }
        }
    }
}
