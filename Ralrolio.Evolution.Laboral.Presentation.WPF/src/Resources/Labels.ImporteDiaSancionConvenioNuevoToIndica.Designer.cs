namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {
        
        public static string ImporteDiaSancionConvenioNuevo {
            get {
                return ResourceManager.GetString("ImporteDiaSancionConvenioNuevo", resourceCulture);
            }
        }
        
        public static string ImporteEuros {
            get {
                return ResourceManager.GetString("ImporteEuros", resourceCulture);
            }
        }
        
        public static string ImporteExtraEstructuralesTipo1 {
            get {
                return ResourceManager.GetString("ImporteExtraEstructuralesTipo1", resourceCulture);
            }
        }
        
        public static string ImporteExtraEstructuralesTipo1ConvenioCentro {
            get {
                return ResourceManager.GetString("ImporteExtraEstructuralesTipo1ConvenioCentro", resourceCulture);
            }
        }
        
        public static string ImporteExtraEstructuralesTipo1ConvenioMaestro {
            get {
                return ResourceManager.GetString("ImporteExtraEstructuralesTipo1ConvenioMaestro", resourceCulture);
            }
        }
        
        public static string ImporteExtraEstructuralesTipo1ConvenioNuevo {
            get {
                return ResourceManager.GetString("ImporteExtraEstructuralesTipo1ConvenioNuevo", resourceCulture);
            }
        }
        
        public static string ImporteExtraEstructuralesTipo2 {
            get {
                return ResourceManager.GetString("ImporteExtraEstructuralesTipo2", resourceCulture);
            }
        }
        
        public static string ImporteExtraEstructuralesTipo2ConvenioCentro {
            get {
                return ResourceManager.GetString("ImporteExtraEstructuralesTipo2ConvenioCentro", resourceCulture);
            }
        }
        
        public static string ImporteExtraEstructuralesTipo2ConvenioMaestro {
            get {
                return ResourceManager.GetString("ImporteExtraEstructuralesTipo2ConvenioMaestro", resourceCulture);
            }
        }
        
        public static string ImporteExtraEstructuralesTipo2ConvenioNuevo {
            get {
                return ResourceManager.GetString("ImporteExtraEstructuralesTipo2ConvenioNuevo", resourceCulture);
            }
        }
        
        public static string ImporteExtraNormalesTipo1 {
            get {
                return ResourceManager.GetString("ImporteExtraNormalesTipo1", resourceCulture);
            }
        }
        
        public static string ImporteExtraNormalesTipo1ConvenioCentro {
            get {
                return ResourceManager.GetString("ImporteExtraNormalesTipo1ConvenioCentro", resourceCulture);
            }
        }
        
        public static string ImporteExtraNormalesTipo1ConvenioMaestro {
            get {
                return ResourceManager.GetString("ImporteExtraNormalesTipo1ConvenioMaestro", resourceCulture);
            }
        }
        
        public static string ImporteExtraNormalesTipo1ConvenioNuevo {
            get {
                return ResourceManager.GetString("ImporteExtraNormalesTipo1ConvenioNuevo", resourceCulture);
            }
        }
        
        public static string ImporteExtraNormalesTipo2 {
            get {
                return ResourceManager.GetString("ImporteExtraNormalesTipo2", resourceCulture);
            }
        }
        
        public static string ImporteExtraNormalesTipo2ConvenioCentro {
            get {
                return ResourceManager.GetString("ImporteExtraNormalesTipo2ConvenioCentro", resourceCulture);
            }
        }
        
        public static string ImporteExtraNormalesTipo2ConvenioMaestro {
            get {
                return ResourceManager.GetString("ImporteExtraNormalesTipo2ConvenioMaestro", resourceCulture);
            }
        }
        
        public static string ImporteExtraNormalesTipo2ConvenioNuevo {
            get {
                return ResourceManager.GetString("ImporteExtraNormalesTipo2ConvenioNuevo", resourceCulture);
            }
        }
        
        public static string ImporteFaltaPreaviso {
            get {
                return ResourceManager.GetString("ImporteFaltaPreaviso", resourceCulture);
            }
        }
        
        public static string ImporteFijo {
            get {
                return ResourceManager.GetString("ImporteFijo", resourceCulture);
            }
        }
        
        public static string ImporteFijoDiario {
            get {
                return ResourceManager.GetString("ImporteFijoDiario", resourceCulture);
            }
        }
        
        public static string ImporteFijoMensual {
            get {
                return ResourceManager.GetString("ImporteFijoMensual", resourceCulture);
            }
        }
        
        public static string ImporteFijoMes {
            get {
                return ResourceManager.GetString("ImporteFijoMes", resourceCulture);
            }
        }
        
        public static string ImporteFijoProrrata {
            get {
                return ResourceManager.GetString("ImporteFijoProrrata", resourceCulture);
            }
        }
        
        public static string ImporteForzado {
            get {
                return ResourceManager.GetString("ImporteForzado", resourceCulture);
            }
        }
        
        public static string ImporteGarantiaITEmpresa {
            get {
                return ResourceManager.GetString("ImporteGarantiaITEmpresa", resourceCulture);
            }
        }
        
        public static string ImporteHoraFestiva {
            get {
                return ResourceManager.GetString("ImporteHoraFestiva", resourceCulture);
            }
        }
        
        public static string ImporteHoraFestivaNocturna {
            get {
                return ResourceManager.GetString("ImporteHoraFestivaNocturna", resourceCulture);
            }
        }
        
        public static string ImporteHoraNocturna {
            get {
                return ResourceManager.GetString("ImporteHoraNocturna", resourceCulture);
            }
        }
        
        public static string ImporteHoraNocturnaConvenioCentro {
            get {
                return ResourceManager.GetString("ImporteHoraNocturnaConvenioCentro", resourceCulture);
            }
        }
        
        public static string ImporteHoraNocturnaConvenioConvenioMaestro {
            get {
                return ResourceManager.GetString("ImporteHoraNocturnaConvenioConvenioMaestro", resourceCulture);
            }
        }
        
        public static string ImporteHoraNocturnaConvenioNuevo {
            get {
                return ResourceManager.GetString("ImporteHoraNocturnaConvenioNuevo", resourceCulture);
            }
        }
        
        public static string ImporteIndemnizacionEmpresa {
            get {
                return ResourceManager.GetString("ImporteIndemnizacionEmpresa", resourceCulture);
            }
        }
        
        public static string ImporteIndemnizacionINSS {
            get {
                return ResourceManager.GetString("ImporteIndemnizacionINSS", resourceCulture);
            }
        }
        
        public static string ImporteIndemnizacionINSS60 {
            get {
                return ResourceManager.GetString("ImporteIndemnizacionINSS60", resourceCulture);
            }
        }
        
        public static string ImporteIndemnizacionINSS75 {
            get {
                return ResourceManager.GetString("ImporteIndemnizacionINSS75", resourceCulture);
            }
        }
        
        public static string ImporteIPREM {
            get {
                return ResourceManager.GetString("ImporteIPREM", resourceCulture);
            }
        }
        
        public static string ImporteIRPF {
            get {
                return ResourceManager.GetString("ImporteIRPF", resourceCulture);
            }
        }
        
        public static string ImporteKilometrajeExento {
            get {
                return ResourceManager.GetString("ImporteKilometrajeExento", resourceCulture);
            }
        }
        
        public static string ImporteLimiteMaximo {
            get {
                return ResourceManager.GetString("ImporteLimiteMaximo", resourceCulture);
            }
        }
        
        public static string ImporteLimiteMinimo {
            get {
                return ResourceManager.GetString("ImporteLimiteMinimo", resourceCulture);
            }
        }
        
        public static string ImporteLiquido {
            get {
                return ResourceManager.GetString("ImporteLiquido", resourceCulture);
            }
        }
        
        public static string ImporteLiquidoPercibir {
            get {
                return ResourceManager.GetString("ImporteLiquidoPercibir", resourceCulture);
            }
        }
        
        public static string ImporteManutencionEstancia {
            get {
                return ResourceManager.GetString("ImporteManutencionEstancia", resourceCulture);
            }
        }
        
        public static string ImporteMaximoAnticipo {
            get {
                return ResourceManager.GetString("ImporteMaximoAnticipo", resourceCulture);
            }
        }
        
        public static string ImporteMaximoBonificar {
            get {
                return ResourceManager.GetString("ImporteMaximoBonificar", resourceCulture);
            }
        }
        
        public static string ImporteMaximoIndemnizacion {
            get {
                return ResourceManager.GetString("ImporteMaximoIndemnizacion", resourceCulture);
            }
        }
        
        public static string ImporteMaximoIndemnizacionCorto {
            get {
                return ResourceManager.GetString("ImporteMaximoIndemnizacionCorto", resourceCulture);
            }
        }
        
        public static string ImporteMensualFormacionDistancia {
            get {
                return ResourceManager.GetString("ImporteMensualFormacionDistancia", resourceCulture);
            }
        }
        
        public static string ImporteMensualFormacionPresencial {
            get {
                return ResourceManager.GetString("ImporteMensualFormacionPresencial", resourceCulture);
            }
        }
        
        public static string ImporteNetoAtrasos {
            get {
                return ResourceManager.GetString("ImporteNetoAtrasos", resourceCulture);
            }
        }
        
        public static string ImporteNoPernocta {
            get {
                return ResourceManager.GetString("ImporteNoPernocta", resourceCulture);
            }
        }
        
        public static string ImporteNoTributable {
            get {
                return ResourceManager.GetString("ImporteNoTributable", resourceCulture);
            }
        }
        
        public static string ImportePagasExtraDistribuidas {
            get {
                return ResourceManager.GetString("ImportePagasExtraDistribuidas", resourceCulture);
            }
        }
        
        public static string ImportePagasExtraDistribuidasEuskera {
            get {
                return ResourceManager.GetString("ImportePagasExtraDistribuidasEuskera", resourceCulture);
            }
        }
        
        public static string ImportePendiente {
            get {
                return ResourceManager.GetString("ImportePendiente", resourceCulture);
            }
        }
        
        public static string ImportePerc {
            get {
                return ResourceManager.GetString("ImportePerc", resourceCulture);
            }
        }
        
        public static string ImportePercep {
            get {
                return ResourceManager.GetString("ImportePercep", resourceCulture);
            }
        }
        
        public static string ImportePernocta {
            get {
                return ResourceManager.GetString("ImportePernocta", resourceCulture);
            }
        }
        
        public static string ImportePorTrabajadorNuevosCentros {
            get {
                return ResourceManager.GetString("ImportePorTrabajadorNuevosCentros", resourceCulture);
            }
        }
        
        public static string ImporteProporcionalPagasExtraVacacionesNoDisfrutadas {
            get {
                return ResourceManager.GetString("ImporteProporcionalPagasExtraVacacionesNoDisfrutadas", resourceCulture);
            }
        }
        
        public static string ImporteProrrata {
            get {
                return ResourceManager.GetString("ImporteProrrata", resourceCulture);
            }
        }
        
        public static string ImporteProrrataPagasExtra {
            get {
                return ResourceManager.GetString("ImporteProrrataPagasExtra", resourceCulture);
            }
        }
        
        public static string ImporteProrrataPagasExtraEuskera {
            get {
                return ResourceManager.GetString("ImporteProrrataPagasExtraEuskera", resourceCulture);
            }
        }
        
        public static string ImporteProrrataSoloCotizacion {
            get {
                return ResourceManager.GetString("ImporteProrrataSoloCotizacion", resourceCulture);
            }
        }
        
        public static string ImporteReducido {
            get {
                return ResourceManager.GetString("ImporteReducido", resourceCulture);
            }
        }
        
        public static string ImporteRemuneracionMensual {
            get {
                return ResourceManager.GetString("ImporteRemuneracionMensual", resourceCulture);
            }
        }
        
        public static string ImporteRemuneracionMensualEuskera {
            get {
                return ResourceManager.GetString("ImporteRemuneracionMensualEuskera", resourceCulture);
            }
        }
        
        public static string ImporteRetencion {
            get {
                return ResourceManager.GetString("ImporteRetencion", resourceCulture);
            }
        }
        
        public static string ImporteRLC {
            get {
                return ResourceManager.GetString("ImporteRLC", resourceCulture);
            }
        }
        
        public static string Importes {
            get {
                return ResourceManager.GetString("Importes", resourceCulture);
            }
        }
        
        public static string ImporteSalariosMensuales {
            get {
                return ResourceManager.GetString("ImporteSalariosMensuales", resourceCulture);
            }
        }
        
        public static string ImportesCalculados {
            get {
                return ResourceManager.GetString("ImportesCalculados", resourceCulture);
            }
        }
        
        public static string ImportesCotizaciones421 {
            get {
                return ResourceManager.GetString("ImportesCotizaciones421", resourceCulture);
            }
        }
        
        public static string ImportesCotizacionPracticasNoRemuneradas {
            get {
                return ResourceManager.GetString("ImportesCotizacionPracticasNoRemuneradas", resourceCulture);
            }
        }
        
        public static string ImportesDeducidos {
            get {
                return ResourceManager.GetString("ImportesDeducidos", resourceCulture);
            }
        }
        
        public static string ImportesDeLiquidacion {
            get {
                return ResourceManager.GetString("ImportesDeLiquidacion", resourceCulture);
            }
        }
        
        public static string ImportesDeNomina {
            get {
                return ResourceManager.GetString("ImportesDeNomina", resourceCulture);
            }
        }
        
        public static string ImporteSegunImportesProrrateados {
            get {
                return ResourceManager.GetString("ImporteSegunImportesProrrateados", resourceCulture);
            }
        }
        
        public static string ImporteSegunSalariosActuales {
            get {
                return ResourceManager.GetString("ImporteSegunSalariosActuales", resourceCulture);
            }
        }
        
        public static string ImportesFijos {
            get {
                return ResourceManager.GetString("ImportesFijos", resourceCulture);
            }
        }
        
        public static string ImportesFijosCalculados {
            get {
                return ResourceManager.GetString("ImportesFijosCalculados", resourceCulture);
            }
        }
        
        public static string ImportesFiniquito {
            get {
                return ResourceManager.GetString("ImportesFiniquito", resourceCulture);
            }
        }
        
        public static string ImportesMensualesFormacion {
            get {
                return ResourceManager.GetString("ImportesMensualesFormacion", resourceCulture);
            }
        }
        
        public static string ImportesMensualesPreciosHorasFormacion {
            get {
                return ResourceManager.GetString("ImportesMensualesPreciosHorasFormacion", resourceCulture);
            }
        }
        
        public static string ImporteSMI {
            get {
                return ResourceManager.GetString("ImporteSMI", resourceCulture);
            }
        }
        
        public static string ImportesPendientesHistoricos {
            get {
                return ResourceManager.GetString("ImportesPendientesHistoricos", resourceCulture);
            }
        }
        
        public static string ImportesPendientesMes {
            get {
                return ResourceManager.GetString("ImportesPendientesMes", resourceCulture);
            }
        }
        
        public static string ImporteTotal {
            get {
                return ResourceManager.GetString("ImporteTotal", resourceCulture);
            }
        }
        
        public static string ImporteTotalFiniquito {
            get {
                return ResourceManager.GetString("ImporteTotalFiniquito", resourceCulture);
            }
        }
        
        public static string ImporteTotalPagasExtraPendientes {
            get {
                return ResourceManager.GetString("ImporteTotalPagasExtraPendientes", resourceCulture);
            }
        }
        
        public static string ImporteTotalPercepcionesRelacionadas {
            get {
                return ResourceManager.GetString("ImporteTotalPercepcionesRelacionadas", resourceCulture);
            }
        }
        
        public static string ImporteTotalRetencionesIngresosCuentaRelacionados {
            get {
                return ResourceManager.GetString("ImporteTotalRetencionesIngresosCuentaRelacionados", resourceCulture);
            }
        }
        
        public static string ImporteTotalTransferencias {
            get {
                return ResourceManager.GetString("ImporteTotalTransferencias", resourceCulture);
            }
        }
        
        public static string ImporteTotalVacacionesNoDisfrutadas {
            get {
                return ResourceManager.GetString("ImporteTotalVacacionesNoDisfrutadas", resourceCulture);
            }
        }
        
        public static string ImporteTributable {
            get {
                return ResourceManager.GetString("ImporteTributable", resourceCulture);
            }
        }
        
        public static string ImporteUnidad {
            get {
                return ResourceManager.GetString("ImporteUnidad", resourceCulture);
            }
        }
        
        public static string ImporteUnitarioMensual {
            get {
                return ResourceManager.GetString("ImporteUnitarioMensual", resourceCulture);
            }
        }
        
        public static string ImporteYPorcentajeExclusivo {
            get {
                return ResourceManager.GetString("ImporteYPorcentajeExclusivo", resourceCulture);
            }
        }
        
        public static string ImposibleConectarBD {
            get {
                return ResourceManager.GetString("ImposibleConectarBD", resourceCulture);
            }
        }
        
        public static string ImpPagasExtra {
            get {
                return ResourceManager.GetString("ImpPagasExtra", resourceCulture);
            }
        }
        
        public static string Impresa {
            get {
                return ResourceManager.GetString("Impresa", resourceCulture);
            }
        }
        
        public static string Impresion {
            get {
                return ResourceManager.GetString("Impresion", resourceCulture);
            }
        }
        
        public static string ImpresionCartasPagoModelo111 {
            get {
                return ResourceManager.GetString("ImpresionCartasPagoModelo111", resourceCulture);
            }
        }
        
        public static string ImpresionCheques {
            get {
                return ResourceManager.GetString("ImpresionCheques", resourceCulture);
            }
        }
        
        public static string ImpresionEtiquetas {
            get {
                return ResourceManager.GetString("ImpresionEtiquetas", resourceCulture);
            }
        }
        
        public static string ImpresionFiniquitos {
            get {
                return ResourceManager.GetString("ImpresionFiniquitos", resourceCulture);
            }
        }
        
        public static string ImpresionNominasPagasExtras {
            get {
                return ResourceManager.GetString("ImpresionNominasPagasExtras", resourceCulture);
            }
        }
        
        public static string ImpresionReciboPagasExtras {
            get {
                return ResourceManager.GetString("ImpresionReciboPagasExtras", resourceCulture);
            }
        }
        
        public static string ImpresionResumenIRPFModelo190 {
            get {
                return ResourceManager.GetString("ImpresionResumenIRPFModelo190", resourceCulture);
            }
        }
        
        public static string ImpresionResumenNominaHorizontal {
            get {
                return ResourceManager.GetString("ImpresionResumenNominaHorizontal", resourceCulture);
            }
        }
        
        public static string ImpresionResumenNominaVertical {
            get {
                return ResourceManager.GetString("ImpresionResumenNominaVertical", resourceCulture);
            }
        }
        
        public static string ImpresionSegurosSociales {
            get {
                return ResourceManager.GetString("ImpresionSegurosSociales", resourceCulture);
            }
        }
        
        public static string ImpresoRealizar {
            get {
                return ResourceManager.GetString("ImpresoRealizar", resourceCulture);
            }
        }
        
        public static string Impresos {
            get {
                return ResourceManager.GetString("Impresos", resourceCulture);
            }
        }
        
        public static string ImpresosMayus {
            get {
                return ResourceManager.GetString("ImpresosMayus", resourceCulture);
            }
        }
        
        public static string ImpresosTrabajadores {
            get {
                return ResourceManager.GetString("ImpresosTrabajadores", resourceCulture);
            }
        }
        
        public static string Imprimiendo {
            get {
                return ResourceManager.GetString("Imprimiendo", resourceCulture);
            }
        }
        
        public static string Imprimir {
            get {
                return ResourceManager.GetString("Imprimir", resourceCulture);
            }
        }
        
        public static string ImprimirCartaDeFiniquitos {
            get {
                return ResourceManager.GetString("ImprimirCartaDeFiniquitos", resourceCulture);
            }
        }
        
        public static string ImprimirCuentaPagosTransferencia {
            get {
                return ResourceManager.GetString("ImprimirCuentaPagosTransferencia", resourceCulture);
            }
        }
        
        public static string ImprimirFiniquitosYaImpresos {
            get {
                return ResourceManager.GetString("ImprimirFiniquitosYaImpresos", resourceCulture);
            }
        }
        
        public static string ImprimirImportesDiasHoras {
            get {
                return ResourceManager.GetString("ImprimirImportesDiasHoras", resourceCulture);
            }
        }
        
        public static string ImprimirListadoDeContenido {
            get {
                return ResourceManager.GetString("ImprimirListadoDeContenido", resourceCulture);
            }
        }
        
        public static string ImprimirModelo {
            get {
                return ResourceManager.GetString("ImprimirModelo", resourceCulture);
            }
        }
        
        public static string ImprimirModeloTC26 {
            get {
                return ResourceManager.GetString("ImprimirModeloTC26", resourceCulture);
            }
        }
        
        public static string ImprimirNIFTrabajador {
            get {
                return ResourceManager.GetString("ImprimirNIFTrabajador", resourceCulture);
            }
        }
        
        public static string ImprimirPagaExtraNomina {
            get {
                return ResourceManager.GetString("ImprimirPagaExtraNomina", resourceCulture);
            }
        }
        
        public static string ImprimirPagaExtraSeparada {
            get {
                return ResourceManager.GetString("ImprimirPagaExtraSeparada", resourceCulture);
            }
        }
        
        public static string ImprimirPagaExtraSeparadaDesglosadaEnConceptosAsociados {
            get {
                return ResourceManager.GetString("ImprimirPagaExtraSeparadaDesglosadaEnConceptosAsociados", resourceCulture);
            }
        }
        
        public static string ImprimirSoloTotales {
            get {
                return ResourceManager.GetString("ImprimirSoloTotales", resourceCulture);
            }
        }
        
        public static string ImprimirTc2Tc1 {
            get {
                return ResourceManager.GetString("ImprimirTc2Tc1", resourceCulture);
            }
        }
        
        public static string ImprimirTodosLosRecibos {
            get {
                return ResourceManager.GetString("ImprimirTodosLosRecibos", resourceCulture);
            }
        }
        
        public static string ImprimirTotalCentros {
            get {
                return ResourceManager.GetString("ImprimirTotalCentros", resourceCulture);
            }
        }
        
        public static string ImpuestoDeSociedades {
            get {
                return ResourceManager.GetString("ImpuestoDeSociedades", resourceCulture);
            }
        }
        
        public static string ImpuestoSociedadesYCuentas {
            get {
                return ResourceManager.GetString("ImpuestoSociedadesYCuentas", resourceCulture);
            }
        }
        
        public static string ImpUnitario {
            get {
                return ResourceManager.GetString("ImpUnitario", resourceCulture);
            }
        }
        
        public static string ImpUnitarioEuskera {
            get {
                return ResourceManager.GetString("ImpUnitarioEuskera", resourceCulture);
            }
        }
        
        public static string IncapacidadDelEmpresario {
            get {
                return ResourceManager.GetString("IncapacidadDelEmpresario", resourceCulture);
            }
        }
        
        public static string IncapacidadesTemporales {
            get {
                return ResourceManager.GetString("IncapacidadesTemporales", resourceCulture);
            }
        }
        
        public static string IncapacitadoReadmitido {
            get {
                return ResourceManager.GetString("IncapacitadoReadmitido", resourceCulture);
            }
        }
        
        public static string IncidenciaImportacionDiaHorasYaTiene {
            get {
                return ResourceManager.GetString("IncidenciaImportacionDiaHorasYaTiene", resourceCulture);
            }
        }
        
        public static string IncidenciaImportacionITYaTiene {
            get {
                return ResourceManager.GetString("IncidenciaImportacionITYaTiene", resourceCulture);
            }
        }
        
        public static string Incidencias {
            get {
                return ResourceManager.GetString("Incidencias", resourceCulture);
            }
        }
        
        public static string IncluidoBBCC {
            get {
                return ResourceManager.GetString("IncluidoBBCC", resourceCulture);
            }
        }
        
        public static string Incluir {
            get {
                return ResourceManager.GetString("Incluir", resourceCulture);
            }
        }
        
        public static string IncluirAnexo1 {
            get {
                return ResourceManager.GetString("IncluirAnexo1", resourceCulture);
            }
        }
        
        public static string IncluirAnexo2 {
            get {
                return ResourceManager.GetString("IncluirAnexo2", resourceCulture);
            }
        }
        
        public static string IncluirAportacionesCalculadasAtrasosDevengadosPeriodo {
            get {
                return ResourceManager.GetString("IncluirAportacionesCalculadasAtrasosDevengadosPeriodo", resourceCulture);
            }
        }
        
        public static string IncluirAtrasos {
            get {
                return ResourceManager.GetString("IncluirAtrasos", resourceCulture);
            }
        }
        
        public static string IncluirBonus {
            get {
                return ResourceManager.GetString("IncluirBonus", resourceCulture);
            }
        }
        
        public static string IncluirCodigoTrabajador {
            get {
                return ResourceManager.GetString("IncluirCodigoTrabajador", resourceCulture);
            }
        }
        
        public static string IncluirComplementariasBases {
            get {
                return ResourceManager.GetString("IncluirComplementariasBases", resourceCulture);
            }
        }
        
        public static string IncluirDetalleTrabajadores {
            get {
                return ResourceManager.GetString("IncluirDetalleTrabajadores", resourceCulture);
            }
        }
        
        public static string IncluirDiasPerido {
            get {
                return ResourceManager.GetString("IncluirDiasPerido", resourceCulture);
            }
        }
        
        public static string IncluirEmpresasDeBaja {
            get {
                return ResourceManager.GetString("IncluirEmpresasDeBaja", resourceCulture);
            }
        }
        
        public static string IncluirEnReciboNomina {
            get {
                return ResourceManager.GetString("IncluirEnReciboNomina", resourceCulture);
            }
        }
        
        public static string IncluirEnReciboSeparado {
            get {
                return ResourceManager.GetString("IncluirEnReciboSeparado", resourceCulture);
            }
        }
        
        public static string IncluirNomina {
            get {
                return ResourceManager.GetString("IncluirNomina", resourceCulture);
            }
        }
        
        public static string IncluirNominas {
            get {
                return ResourceManager.GetString("IncluirNominas", resourceCulture);
            }
        }
        
        public static string IncluirPlanRed {
            get {
                return ResourceManager.GetString("IncluirPlanRed", resourceCulture);
            }
        }
        
        public static string IncluirProfesionales {
            get {
                return ResourceManager.GetString("IncluirProfesionales", resourceCulture);
            }
        }
        
        public static string IncluirRegistroJornadas {
            get {
                return ResourceManager.GetString("IncluirRegistroJornadas", resourceCulture);
            }
        }
        
        public static string IncluirRegistroJornadasMesSiguiente {
            get {
                return ResourceManager.GetString("IncluirRegistroJornadasMesSiguiente", resourceCulture);
            }
        }
        
        public static string IncluirTrabajadores {
            get {
                return ResourceManager.GetString("IncluirTrabajadores", resourceCulture);
            }
        }
        
        public static string IncluirTrabajadoresDeBaja {
            get {
                return ResourceManager.GetString("IncluirTrabajadoresDeBaja", resourceCulture);
            }
        }
        
        public static string IncluirTrabajadoresPracticas {
            get {
                return ResourceManager.GetString("IncluirTrabajadoresPracticas", resourceCulture);
            }
        }
        
        public static string IncluirTramos {
            get {
                return ResourceManager.GetString("IncluirTramos", resourceCulture);
            }
        }
        
        public static string IncluirUnaOpcionTrabProf {
            get {
                return ResourceManager.GetString("IncluirUnaOpcionTrabProf", resourceCulture);
            }
        }
        
        public static string Incomparecencia {
            get {
                return ResourceManager.GetString("Incomparecencia", resourceCulture);
            }
        }
        
        public static string IncomparecenciaContratosFormacion {
            get {
                return ResourceManager.GetString("IncomparecenciaContratosFormacion", resourceCulture);
            }
        }
        
        public static string IncrementarPorcentajeImportesMayorValorConvenioCentro {
            get {
                return ResourceManager.GetString("IncrementarPorcentajeImportesMayorValorConvenioCentro", resourceCulture);
            }
        }
        
        public static string IncrementarPorcentajeValoresFijosMayorValorConvenioCentro {
            get {
                return ResourceManager.GetString("IncrementarPorcentajeValoresFijosMayorValorConvenioCentro", resourceCulture);
            }
        }
        
        public static string IncrementoCotizacion {
            get {
                return ResourceManager.GetString("IncrementoCotizacion", resourceCulture);
            }
        }
        
        public static string IncrementoDelImporteDelConceptoPorCategoriaDelTrabajador {
            get {
                return ResourceManager.GetString("IncrementoDelImporteDelConceptoPorCategoriaDelTrabajador", resourceCulture);
            }
        }
        
        public static string IncrementoDelImporteDelConceptoPorPorcentajeDeLaFichaDelTrabajador {
            get {
                return ResourceManager.GetString("IncrementoDelImporteDelConceptoPorPorcentajeDeLaFichaDelTrabajador", resourceCulture);
            }
        }
        
        public static string IncrementoDelImporteDelConceptoPorPorcentajeSobreImportesCalculados {
            get {
                return ResourceManager.GetString("IncrementoDelImporteDelConceptoPorPorcentajeSobreImportesCalculados", resourceCulture);
            }
        }
        
        public static string Indefinido {
            get {
                return ResourceManager.GetString("Indefinido", resourceCulture);
            }
        }
        
        public static string IndefinidoCotizaTipoMinimo {
            get {
                return ResourceManager.GetString("IndefinidoCotizaTipoMinimo", resourceCulture);
            }
        }
        
        public static string Indeminizacion {
            get {
                return ResourceManager.GetString("Indeminizacion", resourceCulture);
            }
        }
        
        public static string Indemn {
            get {
                return ResourceManager.GetString("Indemn", resourceCulture);
            }
        }
        
        public static string IndemnizacionCorto {
            get {
                return ResourceManager.GetString("IndemnizacionCorto", resourceCulture);
            }
        }
        
        public static string IndemnizacionDespidoCorto {
            get {
                return ResourceManager.GetString("IndemnizacionDespidoCorto", resourceCulture);
            }
        }
        
        public static string IndemnizacionesIT {
            get {
                return ResourceManager.GetString("IndemnizacionesIT", resourceCulture);
            }
        }
        
        public static string IndemnizacionesSuplidos {
            get {
                return ResourceManager.GetString("IndemnizacionesSuplidos", resourceCulture);
            }
        }
        
        public static string IndemnizacionesXTrasladosSusDes {
            get {
                return ResourceManager.GetString("IndemnizacionesXTrasladosSusDes", resourceCulture);
            }
        }
        
        public static string IndemnizacionLegalDespido {
            get {
                return ResourceManager.GetString("IndemnizacionLegalDespido", resourceCulture);
            }
        }
        
        public static string IndemnizacionPartido {
            get {
                return ResourceManager.GetString("IndemnizacionPartido", resourceCulture);
            }
        }
        
        public static string IndicadorContratoAltaDireccion {
            get {
                return ResourceManager.GetString("IndicadorContratoAltaDireccion", resourceCulture);
            }
        }
        
        public static string IndicadorContratoEscrito {
            get {
                return ResourceManager.GetString("IndicadorContratoEscrito", resourceCulture);
            }
        }
        
        public static string IndicadorContratoPlantilla {
            get {
                return ResourceManager.GetString("IndicadorContratoPlantilla", resourceCulture);
            }
        }
        
        public static string IndicadorDeCalculo {
            get {
                return ResourceManager.GetString("IndicadorDeCalculo", resourceCulture);
            }
        }
        
        public static string IndicadorDiscapacidad {
            get {
                return ResourceManager.GetString("IndicadorDiscapacidad", resourceCulture);
            }
        }
        
        public static string IndicadorDiscontinuidad {
            get {
                return ResourceManager.GetString("IndicadorDiscontinuidad", resourceCulture);
            }
        }
        
        public static string IndicadorEmpleadoPublico {
            get {
                return ResourceManager.GetString("IndicadorEmpleadoPublico", resourceCulture);
            }
        }
        
        public static string IndicadorEmpresarioAutonomo {
            get {
                return ResourceManager.GetString("IndicadorEmpresarioAutonomo", resourceCulture);
            }
        }
        
        public static string Indicadores {
            get {
                return ResourceManager.GetString("Indicadores", resourceCulture);
            }
        }
        
        public static string IndicadoresDeCalculo {
            get {
                return ResourceManager.GetString("IndicadoresDeCalculo", resourceCulture);
            }
        }
        
        public static string IndicadorRectificacion {
            get {
                return ResourceManager.GetString("IndicadorRectificacion", resourceCulture);
            }
        }
        
        public static string IndicativoPlanTransformacionRecuperacionResiliencia {
            get {
                return ResourceManager.GetString("IndicativoPlanTransformacionRecuperacionResiliencia", resourceCulture);
            }
        }
        
        public static string IndicaUsuarioResponsableEmpresa {
            get {
                return ResourceManager.GetString("IndicaUsuarioResponsableEmpresa", resourceCulture);
            }
        }
    }
}
