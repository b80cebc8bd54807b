namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    /// <summary>
    ///   Clase de recurso fuertemente tipado, para buscar cadenas traducidas, etc.
    /// </summary>
    // StronglyTypedResourceBuilder generó automáticamente esta clase
    // a través de una herramienta como ResGen o Visual Studio.
    // Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
    // con la opción /str, o recompile su proyecto de VS.
    public partial class Labels {
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListaDisenyoDeFormatos {
            get {
                return ResourceManager.GetString("ListaDisenyoDeFormatos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Listado {
            get {
                return ResourceManager.GetString("Listado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoActividadesEconomicas {
            get {
                return ResourceManager.GetString("ListadoActividadesEconomicas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoAcumuladoIRPF {
            get {
                return ResourceManager.GetString("ListadoAcumuladoIRPF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoAcumuladosActividadesEconomicas {
            get {
                return ResourceManager.GetString("ListadoAcumuladosActividadesEconomicas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoAcumuladosEmpresa {
            get {
                return ResourceManager.GetString("ListadoAcumuladosEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoAcumuladosIrpf {
            get {
                return ResourceManager.GetString("ListadoAcumuladosIrpf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoAcumuladosTrabajadores {
            get {
                return ResourceManager.GetString("ListadoAcumuladosTrabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoAnotacionesTrabajadores {
            get {
                return ResourceManager.GetString("ListadoAnotacionesTrabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoAnticipos {
            get {
                return ResourceManager.GetString("ListadoAnticipos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoAportacionesCAIXAPlanPension {
            get {
                return ResourceManager.GetString("ListadoAportacionesCAIXAPlanPension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoAportacionesPlanPension {
            get {
                return ResourceManager.GetString("ListadoAportacionesPlanPension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoAvisosVencimientos {
            get {
                return ResourceManager.GetString("ListadoAvisosVencimientos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoCalculoAtrasos {
            get {
                return ResourceManager.GetString("ListadoCalculoAtrasos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoCalculoBonus {
            get {
                return ResourceManager.GetString("ListadoCalculoBonus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoCartasPago {
            get {
                return ResourceManager.GetString("ListadoCartasPago", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoCategoriasConvenio {
            get {
                return ResourceManager.GetString("ListadoCategoriasConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoComplementariasBases {
            get {
                return ResourceManager.GetString("ListadoComplementariasBases", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoConsultaTramosCotizacion {
            get {
                return ResourceManager.GetString("ListadoConsultaTramosCotizacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoConveniosColectivos {
            get {
                return ResourceManager.GetString("ListadoConveniosColectivos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoCotizacionTrabajador {
            get {
                return ResourceManager.GetString("ListadoCotizacionTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoCuadroConceptoSalarialInforme {
            get {
                return ResourceManager.GetString("ListadoCuadroConceptoSalarialInforme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoCuadroConceptosSalariales {
            get {
                return ResourceManager.GetString("ListadoCuadroConceptosSalariales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDatosModelo111 {
            get {
                return ResourceManager.GetString("ListadoDatosModelo111", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDatosModelo190 {
            get {
                return ResourceManager.GetString("ListadoDatosModelo190", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDatosModelo216 {
            get {
                return ResourceManager.GetString("ListadoDatosModelo216", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDatosRegistroRetributivo {
            get {
                return ResourceManager.GetString("ListadoDatosRegistroRetributivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDeAtrasos {
            get {
                return ResourceManager.GetString("ListadoDeAtrasos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDeBonus {
            get {
                return ResourceManager.GetString("ListadoDeBonus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDeCalculos {
            get {
                return ResourceManager.GetString("ListadoDeCalculos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDeCalculosDefinidos {
            get {
                return ResourceManager.GetString("ListadoDeCalculosDefinidos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDeComprasYGastos {
            get {
                return ResourceManager.GetString("ListadoDeComprasYGastos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDetalleActividadesEconomicas {
            get {
                return ResourceManager.GetString("ListadoDetalleActividadesEconomicas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDetalleAcumuladosTrabajadores {
            get {
                return ResourceManager.GetString("ListadoDetalleAcumuladosTrabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDetalleNominaInforme {
            get {
                return ResourceManager.GetString("ListadoDetalleNominaInforme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDetalleNoResidentes216 {
            get {
                return ResourceManager.GetString("ListadoDetalleNoResidentes216", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDetalleResidentes111 {
            get {
                return ResourceManager.GetString("ListadoDetalleResidentes111", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDeudas {
            get {
                return ResourceManager.GetString("ListadoDeudas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDeVentasEIngresos {
            get {
                return ResourceManager.GetString("ListadoDeVentasEIngresos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDiasHoras {
            get {
                return ResourceManager.GetString("ListadoDiasHoras", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDiasHorasXPeriodos {
            get {
                return ResourceManager.GetString("ListadoDiasHorasXPeriodos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoDos {
            get {
                return ResourceManager.GetString("ListadoDos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoEmbargos {
            get {
                return ResourceManager.GetString("ListadoEmbargos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoEmbargosAnticipos {
            get {
                return ResourceManager.GetString("ListadoEmbargosAnticipos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoEmbargosPrestamos {
            get {
                return ResourceManager.GetString("ListadoEmbargosPrestamos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoEmpresas {
            get {
                return ResourceManager.GetString("ListadoEmpresas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoEstadisticas {
            get {
                return ResourceManager.GetString("ListadoEstadisticas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoEstadoLiquidacionesFiscales {
            get {
                return ResourceManager.GetString("ListadoEstadoLiquidacionesFiscales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoEvolucionCostes {
            get {
                return ResourceManager.GetString("ListadoEvolucionCostes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoFacturacion {
            get {
                return ResourceManager.GetString("ListadoFacturacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoFacturasYDocumentosConRetencion {
            get {
                return ResourceManager.GetString("ListadoFacturasYDocumentosConRetencion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoFicheroCraCorrectos {
            get {
                return ResourceManager.GetString("ListadoFicheroCraCorrectos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoFicheroCraErrores {
            get {
                return ResourceManager.GetString("ListadoFicheroCraErrores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoFicheros {
            get {
                return ResourceManager.GetString("ListadoFicheros", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoFilterLineasAlbaran {
            get {
                return ResourceManager.GetString("ListadoFilterLineasAlbaran", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoFormacion {
            get {
                return ResourceManager.GetString("ListadoFormacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoG1Geroa {
            get {
                return ResourceManager.GetString("ListadoG1Geroa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoGastosDepartamentos {
            get {
                return ResourceManager.GetString("ListadoGastosDepartamentos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoGastosTotalizadoX {
            get {
                return ResourceManager.GetString("ListadoGastosTotalizadoX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoGastosTotalizadoXEstablecimiento {
            get {
                return ResourceManager.GetString("ListadoGastosTotalizadoXEstablecimiento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoGastosX {
            get {
                return ResourceManager.GetString("ListadoGastosX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoGeneracionFicheroXMLBases {
            get {
                return ResourceManager.GetString("ListadoGeneracionFicheroXMLBases", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoGestionDespachos {
            get {
                return ResourceManager.GetString("ListadoGestionDespachos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoGestionPersonal {
            get {
                return ResourceManager.GetString("ListadoGestionPersonal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoHorasExtra {
            get {
                return ResourceManager.GetString("ListadoHorasExtra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoImportesMutuasAT {
            get {
                return ResourceManager.GetString("ListadoImportesMutuasAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoIrpf {
            get {
                return ResourceManager.GetString("ListadoIrpf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoIRPF2 {
            get {
                return ResourceManager.GetString("ListadoIRPF2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoModelo111 {
            get {
                return ResourceManager.GetString("ListadoModelo111", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoModificacionesTrabajadores {
            get {
                return ResourceManager.GetString("ListadoModificacionesTrabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoModulos {
            get {
                return ResourceManager.GetString("ListadoModulos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoMovimientoPersonalError {
            get {
                return ResourceManager.GetString("ListadoMovimientoPersonalError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoMovimientosPersonal {
            get {
                return ResourceManager.GetString("ListadoMovimientosPersonal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoObligacionesFiscales {
            get {
                return ResourceManager.GetString("ListadoObligacionesFiscales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoPara {
            get {
                return ResourceManager.GetString("ListadoPara", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoPlanPension {
            get {
                return ResourceManager.GetString("ListadoPlanPension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoPlantillaListadoDeCalculos {
            get {
                return ResourceManager.GetString("ListadoPlantillaListadoDeCalculos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoPorcentajeIRPF {
            get {
                return ResourceManager.GetString("ListadoPorcentajeIRPF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoPorCentro {
            get {
                return ResourceManager.GetString("ListadoPorCentro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoPrestamos {
            get {
                return ResourceManager.GetString("ListadoPrestamos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoPrestamosAnticipos {
            get {
                return ResourceManager.GetString("ListadoPrestamosAnticipos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoPrevisionPagas {
            get {
                return ResourceManager.GetString("ListadoPrevisionPagas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoPrevisionPagos {
            get {
                return ResourceManager.GetString("ListadoPrevisionPagos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoRegistroRetributivo {
            get {
                return ResourceManager.GetString("ListadoRegistroRetributivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoRemesas {
            get {
                return ResourceManager.GetString("ListadoRemesas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoResumenMensualRegistroJornada {
            get {
                return ResourceManager.GetString("ListadoResumenMensualRegistroJornada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoResumenMensualRegistroJornadaHoras {
            get {
                return ResourceManager.GetString("ListadoResumenMensualRegistroJornadaHoras", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoResumenNomina {
            get {
                return ResourceManager.GetString("ListadoResumenNomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoResumenNominaInforme {
            get {
                return ResourceManager.GetString("ListadoResumenNominaInforme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Listados {
            get {
                return ResourceManager.GetString("Listados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadosAtrasos {
            get {
                return ResourceManager.GetString("ListadosAtrasos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadosDeFacturasYOtrosDeclarados {
            get {
                return ResourceManager.GetString("ListadosDeFacturasYOtrosDeclarados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoSinDetalleNoResidentes216 {
            get {
                return ResourceManager.GetString("ListadoSinDetalleNoResidentes216", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoSinDetalleResidentes111 {
            get {
                return ResourceManager.GetString("ListadoSinDetalleResidentes111", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadosIrpf {
            get {
                return ResourceManager.GetString("ListadosIrpf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadosMayus {
            get {
                return ResourceManager.GetString("ListadosMayus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoSociedades {
            get {
                return ResourceManager.GetString("ListadoSociedades", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadosVideo {
            get {
                return ResourceManager.GetString("ListadosVideo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoTrabajadores {
            get {
                return ResourceManager.GetString("ListadoTrabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoTrabajadoresImpuestoModulos {
            get {
                return ResourceManager.GetString("ListadoTrabajadoresImpuestoModulos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoTrabajadoresImpuestoSociedades {
            get {
                return ResourceManager.GetString("ListadoTrabajadoresImpuestoSociedades", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoTransferencias {
            get {
                return ResourceManager.GetString("ListadoTransferencias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoTres {
            get {
                return ResourceManager.GetString("ListadoTres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoUno {
            get {
                return ResourceManager.GetString("ListadoUno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListadoVariaciones {
            get {
                return ResourceManager.GetString("ListadoVariaciones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Listar {
            get {
                return ResourceManager.GetString("Listar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListarBloqueos {
            get {
                return ResourceManager.GetString("ListarBloqueos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListAtraso {
            get {
                return ResourceManager.GetString("ListAtraso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListConveniosViewModel {
            get {
                return ResourceManager.GetString("ListConveniosViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListDisenyoRemesasView {
            get {
                return ResourceManager.GetString("ListDisenyoRemesasView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListProcedimiento {
            get {
                return ResourceManager.GetString("ListProcedimiento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListProcedimientoERE {
            get {
                return ResourceManager.GetString("ListProcedimientoERE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListProcedimientoEREViewModel {
            get {
                return ResourceManager.GetString("ListProcedimientoEREViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string ListTrabajadorViewModel {
            get {
                return ResourceManager.GetString("ListTrabajadorViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Literal {
            get {
                return ResourceManager.GetString("Literal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string LlamamientoActividadIntermitente {
            get {
                return ResourceManager.GetString("LlamamientoActividadIntermitente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string LlamamientoFijoDiscontinuo {
            get {
                return ResourceManager.GetString("LlamamientoFijoDiscontinuo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Load {
            get {
                return ResourceManager.GetString("Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Local {
            get {
                return ResourceManager.GetString("Local", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Locales {
            get {
                return ResourceManager.GetString("Locales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Localidad {
            get {
                return ResourceManager.GetString("Localidad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string LoginNecesario {
            get {
                return ResourceManager.GetString("LoginNecesario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string LongitudSubcuentas {
            get {
                return ResourceManager.GetString("LongitudSubcuentas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string LosTramosNoPuedesCoincidirEnElTiempo {
            get {
                return ResourceManager.GetString("LosTramosNoPuedesCoincidirEnElTiempo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string LugarAccidente {
            get {
                return ResourceManager.GetString("LugarAccidente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string LugarNacimiento {
            get {
                return ResourceManager.GetString("LugarNacimiento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string LugarNacimientoCiudad {
            get {
                return ResourceManager.GetString("LugarNacimientoCiudad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Lunes {
            get {
                return ResourceManager.GetString("Lunes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string LunesASabado {
            get {
                return ResourceManager.GetString("LunesASabado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string LunesAViernes {
            get {
                return ResourceManager.GetString("LunesAViernes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string M {
            get {
                return ResourceManager.GetString("M", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Maestros {
            get {
                return ResourceManager.GetString("Maestros", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Mail {
            get {
                return ResourceManager.GetString("Mail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Malo {
            get {
                return ResourceManager.GetString("Malo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerClausulasExistentes {
            get {
                return ResourceManager.GetString("MantenerClausulasExistentes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerDatosAnterioresConvenioCentroNoInformadosConvenioMaestro {
            get {
                return ResourceManager.GetString("MantenerDatosAnterioresConvenioCentroNoInformadosConvenioMaestro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerDatosConvenioCentroNoInformadosConvenioMaestro {
            get {
                return ResourceManager.GetString("MantenerDatosConvenioCentroNoInformadosConvenioMaestro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerDatosJornadaHabitualCategoria {
            get {
                return ResourceManager.GetString("MantenerDatosJornadaHabitualCategoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerDatosJornadaHabitualCategoriaTooltip {
            get {
                return ResourceManager.GetString("MantenerDatosJornadaHabitualCategoriaTooltip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerDatosNoInformadosCategoria {
            get {
                return ResourceManager.GetString("MantenerDatosNoInformadosCategoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerDatosNoInformadosCategoriaTrabajadorToolTip {
            get {
                return ResourceManager.GetString("MantenerDatosNoInformadosCategoriaTrabajadorToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerDatosNoInformadosConvenio {
            get {
                return ResourceManager.GetString("MantenerDatosNoInformadosConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerDatosNoInformadosConvenioEmpresaToolTip {
            get {
                return ResourceManager.GetString("MantenerDatosNoInformadosConvenioEmpresaToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerDatosTrabajadoresNoInformadosCategoria {
            get {
                return ResourceManager.GetString("MantenerDatosTrabajadoresNoInformadosCategoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerImportesMayorCuantia {
            get {
                return ResourceManager.GetString("MantenerImportesMayorCuantia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerImportesMayorCuantiaCategoria {
            get {
                return ResourceManager.GetString("MantenerImportesMayorCuantiaCategoria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerImportesMayorCuantiaCategoriaEmpresa {
            get {
                return ResourceManager.GetString("MantenerImportesMayorCuantiaCategoriaEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerImportesMayorCuantiaCategoriaEmpresaToolTip {
            get {
                return ResourceManager.GetString("MantenerImportesMayorCuantiaCategoriaEmpresaToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerImportesMayorCuantiaCategoriaTrabajadorToolTip {
            get {
                return ResourceManager.GetString("MantenerImportesMayorCuantiaCategoriaTrabajadorToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerImportesMayorValorConvenioCentro {
            get {
                return ResourceManager.GetString("MantenerImportesMayorValorConvenioCentro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerPorcentajeIRPFCalculado {
            get {
                return ResourceManager.GetString("MantenerPorcentajeIRPFCalculado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenerValoresFijosMayorValorConvenioCentro {
            get {
                return ResourceManager.GetString("MantenerValoresFijosMayorValorConvenioCentro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoCategorias {
            get {
                return ResourceManager.GetString("MantenimientoCategorias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoClientesNetContrata {
            get {
                return ResourceManager.GetString("MantenimientoClientesNetContrata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoConceptosSalariales {
            get {
                return ResourceManager.GetString("MantenimientoConceptosSalariales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoContratacion {
            get {
                return ResourceManager.GetString("MantenimientoContratacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoConvenios {
            get {
                return ResourceManager.GetString("MantenimientoConvenios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoEmpresas {
            get {
                return ResourceManager.GetString("MantenimientoEmpresas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoPeriodosIT {
            get {
                return ResourceManager.GetString("MantenimientoPeriodosIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoProfesionales {
            get {
                return ResourceManager.GetString("MantenimientoProfesionales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoRemesas {
            get {
                return ResourceManager.GetString("MantenimientoRemesas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoTrabajadores {
            get {
                return ResourceManager.GetString("MantenimientoTrabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MantenimientoTrabajadoresShort {
            get {
                return ResourceManager.GetString("MantenimientoTrabajadoresShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Manual {
            get {
                return ResourceManager.GetString("Manual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MANUALES {
            get {
                return ResourceManager.GetString("MANUALES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Manyana {
            get {
                return ResourceManager.GetString("Manyana", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Mar {
            get {
                return ResourceManager.GetString("Mar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MarcarRevisadaYArchivada {
            get {
                return ResourceManager.GetString("MarcarRevisadaYArchivada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MarcarTodosLosDias {
            get {
                return ResourceManager.GetString("MarcarTodosLosDias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Martes {
            get {
                return ResourceManager.GetString("Martes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Marzo {
            get {
                return ResourceManager.GetString("Marzo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Mas66Porciento {
            get {
                return ResourceManager.GetString("Mas66Porciento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Mas75 {
            get {
                return ResourceManager.GetString("Mas75", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasClaveLlave {
            get {
                return ResourceManager.GetString("MasClaveLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasCodigoProvinciaLlave {
            get {
                return ResourceManager.GetString("MasCodigoProvinciaLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasDel33Porciento {
            get {
                return ResourceManager.GetString("MasDel33Porciento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasDel65Porciento {
            get {
                return ResourceManager.GetString("MasDel65Porciento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasDescuentoSeguridadSocialLlave {
            get {
                return ResourceManager.GetString("MasDescuentoSeguridadSocialLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasDevengoLlave {
            get {
                return ResourceManager.GetString("MasDevengoLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasDosDescendientes {
            get {
                return ResourceManager.GetString("MasDosDescendientes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasDosDescendientesDchoMin {
            get {
                return ResourceManager.GetString("MasDosDescendientesDchoMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasIngresosACuentaEfectuadosLlave {
            get {
                return ResourceManager.GetString("MasIngresosACuentaEfectuadosLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasIngresosACuentaRepercutidosLlave {
            get {
                return ResourceManager.GetString("MasIngresosACuentaRepercutidosLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasNifPerceptorLlave {
            get {
                return ResourceManager.GetString("MasNifPerceptorLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasNoDeclararLlave {
            get {
                return ResourceManager.GetString("MasNoDeclararLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasNombreLlave {
            get {
                return ResourceManager.GetString("MasNombreLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasPercepcionIntegraLlave {
            get {
                return ResourceManager.GetString("MasPercepcionIntegraLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasPeriodoLlave {
            get {
                return ResourceManager.GetString("MasPeriodoLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasRetencionesPracticadasLlave {
            get {
                return ResourceManager.GetString("MasRetencionesPracticadasLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasSubclaveLlave {
            get {
                return ResourceManager.GetString("MasSubclaveLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MasValoracionLlave {
            get {
                return ResourceManager.GetString("MasValoracionLlave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Maternidad {
            get {
                return ResourceManager.GetString("Maternidad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaternidadParcial {
            get {
                return ResourceManager.GetString("MaternidadParcial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaternidadParcial_Trabajado {
            get {
                return ResourceManager.GetString("MaternidadParcial_Trabajado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaternidadParcialTrabajada {
            get {
                return ResourceManager.GetString("MaternidadParcialTrabajada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaternidadPaternidad {
            get {
                return ResourceManager.GetString("MaternidadPaternidad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Matricula {
            get {
                return ResourceManager.GetString("Matricula", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Matricula_ {
            get {
                return ResourceManager.GetString("Matricula_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MatriculaEuskera {
            get {
                return ResourceManager.GetString("MatriculaEuskera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Matrimonio {
            get {
                return ResourceManager.GetString("Matrimonio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaxAnyoNacimiento {
            get {
                return ResourceManager.GetString("MaxAnyoNacimiento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaxCCDosPuntos {
            get {
                return ResourceManager.GetString("MaxCCDosPuntos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaxContingenciasComunes {
            get {
                return ResourceManager.GetString("MaxContingenciasComunes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaxContingenciasProfesionales {
            get {
                return ResourceManager.GetString("MaxContingenciasProfesionales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaxCPDosPuntos {
            get {
                return ResourceManager.GetString("MaxCPDosPuntos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string Maximo {
            get {
                return ResourceManager.GetString("Maximo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaximoAnual {
            get {
                return ResourceManager.GetString("MaximoAnual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaximoDia {
            get {
                return ResourceManager.GetString("MaximoDia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaximoDiaAgrario {
            get {
                return ResourceManager.GetString("MaximoDiaAgrario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaximoHora {
            get {
                return ResourceManager.GetString("MaximoHora", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaximoMes {
            get {
                return ResourceManager.GetString("MaximoMes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Agregada por la clase StronglyTypedResourceBuilder.
        /// </summary>
        public static string MaximoMesAgrario {
            get {
                return ResourceManager.GetString("MaximoMesAgrario", resourceCulture);
            }
        }
    }
}
