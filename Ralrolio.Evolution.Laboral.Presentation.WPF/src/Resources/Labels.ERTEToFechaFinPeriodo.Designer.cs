namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {
        
        public static string ERTE072 {
            get {
                return ResourceManager.GetString("ERTE072", resourceCulture);
            }
        }
        
        public static string ERTE073 {
            get {
                return ResourceManager.GetString("ERTE073", resourceCulture);
            }
        }
        
        public static string ERTE074 {
            get {
                return ResourceManager.GetString("ERTE074", resourceCulture);
            }
        }
        
        public static string ERTE075 {
            get {
                return ResourceManager.GetString("ERTE075", resourceCulture);
            }
        }
        
        public static string ERTE076 {
            get {
                return ResourceManager.GetString("ERTE076", resourceCulture);
            }
        }
        
        public static string ERTE077 {
            get {
                return ResourceManager.GetString("ERTE077", resourceCulture);
            }
        }
        
        public static string ERTE078 {
            get {
                return ResourceManager.GetString("ERTE078", resourceCulture);
            }
        }
        
        public static string ERTE079 {
            get {
                return ResourceManager.GetString("ERTE079", resourceCulture);
            }
        }
        
        public static string ERTE080 {
            get {
                return ResourceManager.GetString("ERTE080", resourceCulture);
            }
        }
        
        public static string ERTE081 {
            get {
                return ResourceManager.GetString("ERTE081", resourceCulture);
            }
        }
        
        public static string ERTE083 {
            get {
                return ResourceManager.GetString("ERTE083", resourceCulture);
            }
        }
        
        public static string ERTE084 {
            get {
                return ResourceManager.GetString("ERTE084", resourceCulture);
            }
        }
        
        public static string ERTE085 {
            get {
                return ResourceManager.GetString("ERTE085", resourceCulture);
            }
        }
        
        public static string ERTE086 {
            get {
                return ResourceManager.GetString("ERTE086", resourceCulture);
            }
        }
        
        public static string ERTE091 {
            get {
                return ResourceManager.GetString("ERTE091", resourceCulture);
            }
        }
        
        public static string ERTE092 {
            get {
                return ResourceManager.GetString("ERTE092", resourceCulture);
            }
        }
        
        public static string ERTEETOPDANARDL7_2024InactividadP1P2 {
            get {
                return ResourceManager.GetString("ERTEETOPDANARDL7_2024InactividadP1P2", resourceCulture);
            }
        }
        
        public static string ERTEFMDANARDL6_2024Inactividad0506 {
            get {
                return ResourceManager.GetString("ERTEFMDANARDL6_2024Inactividad0506", resourceCulture);
            }
        }
        
        public static string ERTEFMDANARDL7_2024Inactividad0708 {
            get {
                return ResourceManager.GetString("ERTEFMDANARDL7_2024Inactividad0708", resourceCulture);
            }
        }
        
        public static string Es {
            get {
                return ResourceManager.GetString("Es", resourceCulture);
            }
        }
        
        public static string Escalera {
            get {
                return ResourceManager.GetString("Escalera", resourceCulture);
            }
        }
        
        public static string EscogerDiasPorAnyo {
            get {
                return ResourceManager.GetString("EscogerDiasPorAnyo", resourceCulture);
            }
        }
        
        public static string EscribaRazonDuplicacionFichaOCancele {
            get {
                return ResourceManager.GetString("EscribaRazonDuplicacionFichaOCancele", resourceCulture);
            }
        }
        
        public static string Espanol {
            get {
                return ResourceManager.GetString("Espanol", resourceCulture);
            }
        }
        
        public static string Espanya {
            get {
                return ResourceManager.GetString("Espanya", resourceCulture);
            }
        }
        
        public static string ESPECIAL {
            get {
                return ResourceManager.GetString("ESPECIAL", resourceCulture);
            }
        }
        
        public static string Especie {
            get {
                return ResourceManager.GetString("Especie", resourceCulture);
            }
        }
        
        public static string EspeciesLiquidas {
            get {
                return ResourceManager.GetString("EspeciesLiquidas", resourceCulture);
            }
        }
        
        public static string EspeciesLiquidasAbreviado {
            get {
                return ResourceManager.GetString("EspeciesLiquidasAbreviado", resourceCulture);
            }
        }
        
        public static string EsPorcentaje {
            get {
                return ResourceManager.GetString("EsPorcentaje", resourceCulture);
            }
        }
        
        public static string EstaConfigLocalDb {
            get {
                return ResourceManager.GetString("EstaConfigLocalDb", resourceCulture);
            }
        }
        
        public static string Estado {
            get {
                return ResourceManager.GetString("Estado", resourceCulture);
            }
        }
        
        public static string EstadoAbreviadoIngresoYGasto {
            get {
                return ResourceManager.GetString("EstadoAbreviadoIngresoYGasto", resourceCulture);
            }
        }
        
        public static string EstadoCivil {
            get {
                return ResourceManager.GetString("EstadoCivil", resourceCulture);
            }
        }
        
        public static string EstadoDeFlujosDeEfectivo {
            get {
                return ResourceManager.GetString("EstadoDeFlujosDeEfectivo", resourceCulture);
            }
        }
        
        public static string EstadoDeIngresosYGastosReconocidos {
            get {
                return ResourceManager.GetString("EstadoDeIngresosYGastosReconocidos", resourceCulture);
            }
        }
        
        public static string EstadoFicherosRespuestaMostrarSoloPendientes {
            get {
                return ResourceManager.GetString("EstadoFicherosRespuestaMostrarSoloPendientes", resourceCulture);
            }
        }
        
        public static string EstadoFicherosRespuestaMostrarTodos {
            get {
                return ResourceManager.GetString("EstadoFicherosRespuestaMostrarTodos", resourceCulture);
            }
        }
        
        public static string EstadosArticulo {
            get {
                return ResourceManager.GetString("EstadosArticulo", resourceCulture);
            }
        }
        
        public static string EstadoTotalDeCambiosEnElPatrimonioNeto {
            get {
                return ResourceManager.GetString("EstadoTotalDeCambiosEnElPatrimonioNeto", resourceCulture);
            }
        }
        
        public static string EstaSeguroCrearSalariosTramitacion {
            get {
                return ResourceManager.GetString("EstaSeguroCrearSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string EstaSeguroMarcarCerrado {
            get {
                return ResourceManager.GetString("EstaSeguroMarcarCerrado", resourceCulture);
            }
        }
        
        public static string EstaSeguroMarcarPedido {
            get {
                return ResourceManager.GetString("EstaSeguroMarcarPedido", resourceCulture);
            }
        }
        
        public static string EstaSeguroRealizarOperacionEliminar {
            get {
                return ResourceManager.GetString("EstaSeguroRealizarOperacionEliminar", resourceCulture);
            }
        }
        
        public static string EstaSeguroRealizarOperacionGuardar {
            get {
                return ResourceManager.GetString("EstaSeguroRealizarOperacionGuardar", resourceCulture);
            }
        }
        
        public static string Estatal {
            get {
                return ResourceManager.GetString("Estatal", resourceCulture);
            }
        }
        
        public static string EstatutoBasicoDelEmpleadoPublico {
            get {
                return ResourceManager.GetString("EstatutoBasicoDelEmpleadoPublico", resourceCulture);
            }
        }
        
        public static string EstatutoBasicoEmpleadoPublico {
            get {
                return ResourceManager.GetString("EstatutoBasicoEmpleadoPublico", resourceCulture);
            }
        }
        
        public static string EstatutoDeLosTrabajadores {
            get {
                return ResourceManager.GetString("EstatutoDeLosTrabajadores", resourceCulture);
            }
        }
        
        public static string EstatutoTrabajadores {
            get {
                return ResourceManager.GetString("EstatutoTrabajadores", resourceCulture);
            }
        }
        
        public static string EstibadoresPortuarios {
            get {
                return ResourceManager.GetString("EstibadoresPortuarios", resourceCulture);
            }
        }
        
        public static string EstimacionCostes {
            get {
                return ResourceManager.GetString("EstimacionCostes", resourceCulture);
            }
        }
        
        public static string EstimacionDeCosteSalarial {
            get {
                return ResourceManager.GetString("EstimacionDeCosteSalarial", resourceCulture);
            }
        }
        
        public static string EstudioSocialTrabajadores {
            get {
                return ResourceManager.GetString("EstudioSocialTrabajadores", resourceCulture);
            }
        }
        
        public static string Estudiosoficialesdeespecializacionprofesional {
            get {
                return ResourceManager.GetString("Estudiosoficialesdeespecializacionprofesional", resourceCulture);
            }
        }
        
        public static string Estudiosprimarioscompletos {
            get {
                return ResourceManager.GetString("Estudiosprimarioscompletos", resourceCulture);
            }
        }
        
        public static string Estudiosprimariosincompletos {
            get {
                return ResourceManager.GetString("Estudiosprimariosincompletos", resourceCulture);
            }
        }
        
        public static string ETCOTE {
            get {
                return ResourceManager.GetString("ETCOTE", resourceCulture);
            }
        }
        
        public static string ETOPCadenaValorPosterior01022021ERTEFMInicioInactividad {
            get {
                return ResourceManager.GetString("ETOPCadenaValorPosterior01022021ERTEFMInicioInactividad", resourceCulture);
            }
        }
        
        public static string ETOPCadenaValorPosterior01062021ERTEFMInicioInactividad {
            get {
                return ResourceManager.GetString("ETOPCadenaValorPosterior01062021ERTEFMInicioInactividad", resourceCulture);
            }
        }
        
        public static string ETOPCadenaValorPosterior01102020ERTEFMInicioInactividad {
            get {
                return ResourceManager.GetString("ETOPCadenaValorPosterior01102020ERTEFMInicioInactividad", resourceCulture);
            }
        }
        
        public static string ETOPCadenaValorPosterior01112021ERTEFMInicioInactividad {
            get {
                return ResourceManager.GetString("ETOPCadenaValorPosterior01112021ERTEFMInicioInactividad", resourceCulture);
            }
        }
        
        public static string ETOPCNAEERTEETOPProrrogadosDesde01102020InicioInactividad {
            get {
                return ResourceManager.GetString("ETOPCNAEERTEETOPProrrogadosDesde01102020InicioInactividad", resourceCulture);
            }
        }
        
        public static string ETOPCNAEPosterior01022021ERTEFMETOPInicioInactividad {
            get {
                return ResourceManager.GetString("ETOPCNAEPosterior01022021ERTEFMETOPInicioInactividad", resourceCulture);
            }
        }
        
        public static string ETOPCNAEPosterior01062021ERTEFMETOPInicioInactividad {
            get {
                return ResourceManager.GetString("ETOPCNAEPosterior01062021ERTEFMETOPInicioInactividad", resourceCulture);
            }
        }
        
        public static string ETOPCNAEPosterior01102020ERTEFMETOPInicioInactividad {
            get {
                return ResourceManager.GetString("ETOPCNAEPosterior01102020ERTEFMETOPInicioInactividad", resourceCulture);
            }
        }
        
        public static string ETOPCNAEPosterior01112021ERTEFMETOPInicioInactividad {
            get {
                return ResourceManager.GetString("ETOPCNAEPosterior01112021ERTEFMETOPInicioInactividad", resourceCulture);
            }
        }
        
        public static string ETOPDesde01112021SinExoneracionInicioInactividad {
            get {
                return ResourceManager.GetString("ETOPDesde01112021SinExoneracionInicioInactividad", resourceCulture);
            }
        }
        
        public static string ETT {
            get {
                return ResourceManager.GetString("ETT", resourceCulture);
            }
        }
        
        public static string Eventual {
            get {
                return ResourceManager.GetString("Eventual", resourceCulture);
            }
        }
        
        public static string EventualCircunstanciasProduccion {
            get {
                return ResourceManager.GetString("EventualCircunstanciasProduccion", resourceCulture);
            }
        }
        
        public static string Examinar {
            get {
                return ResourceManager.GetString("Examinar", resourceCulture);
            }
        }
        
        public static string Excedencia {
            get {
                return ResourceManager.GetString("Excedencia", resourceCulture);
            }
        }
        
        public static string ExcedenciaDesde {
            get {
                return ResourceManager.GetString("ExcedenciaDesde", resourceCulture);
            }
        }
        
        public static string Excedencias {
            get {
                return ResourceManager.GetString("Excedencias", resourceCulture);
            }
        }
        
        public static string ExcelAcumulados {
            get {
                return ResourceManager.GetString("ExcelAcumulados", resourceCulture);
            }
        }
        
        public static string ExcelConvenios {
            get {
                return ResourceManager.GetString("ExcelConvenios", resourceCulture);
            }
        }
        
        public static string ExcelEmpresas {
            get {
                return ResourceManager.GetString("ExcelEmpresas", resourceCulture);
            }
        }
        
        public static string ExcelTrabajadores {
            get {
                return ResourceManager.GetString("ExcelTrabajadores", resourceCulture);
            }
        }
        
        public static string ExcesoIPREM {
            get {
                return ResourceManager.GetString("ExcesoIPREM", resourceCulture);
            }
        }
        
        public static string Excesos {
            get {
                return ResourceManager.GetString("Excesos", resourceCulture);
            }
        }
        
        public static string ExcluidoBBCC {
            get {
                return ResourceManager.GetString("ExcluidoBBCC", resourceCulture);
            }
        }
        
        public static string ExcluidoReduccionSalarial {
            get {
                return ResourceManager.GetString("ExcluidoReduccionSalarial", resourceCulture);
            }
        }
        
        public static string ExcluidoReduccionSalarialAbreviado {
            get {
                return ResourceManager.GetString("ExcluidoReduccionSalarialAbreviado", resourceCulture);
            }
        }
        
        public static string ExcluidoSocialEmpresaInsercion12MesesAntes {
            get {
                return ResourceManager.GetString("ExcluidoSocialEmpresaInsercion12MesesAntes", resourceCulture);
            }
        }
        
        public static string Excluir {
            get {
                return ResourceManager.GetString("Excluir", resourceCulture);
            }
        }
        
        public static string ExcluirBecarios {
            get {
                return ResourceManager.GetString("ExcluirBecarios", resourceCulture);
            }
        }
        
        public static string ExcluirTrabajadoresSinBasesCotizacion {
            get {
                return ResourceManager.GetString("ExcluirTrabajadoresSinBasesCotizacion", resourceCulture);
            }
        }
        
        public static string ExclusionIt {
            get {
                return ResourceManager.GetString("ExclusionIt", resourceCulture);
            }
        }
        
        public static string ExclusionSocial {
            get {
                return ResourceManager.GetString("ExclusionSocial", resourceCulture);
            }
        }
        
        public static string ExclusionSocial1 {
            get {
                return ResourceManager.GetString("ExclusionSocial1", resourceCulture);
            }
        }
        
        public static string ExclusionsocialItinerariodeinsercion {
            get {
                return ResourceManager.GetString("ExclusionsocialItinerariodeinsercion", resourceCulture);
            }
        }
        
        public static string ExclusionSocialRDL1_2023 {
            get {
                return ResourceManager.GetString("ExclusionSocialRDL1_2023", resourceCulture);
            }
        }
        
        public static string ExcSocialEmpIns12MAntesIndfinidoRDL1_2023 {
            get {
                return ResourceManager.GetString("ExcSocialEmpIns12MAntesIndfinidoRDL1_2023", resourceCulture);
            }
        }
        
        public static string ExisteBD {
            get {
                return ResourceManager.GetString("ExisteBD", resourceCulture);
            }
        }
        
        public static string ExisteConexionBD {
            get {
                return ResourceManager.GetString("ExisteConexionBD", resourceCulture);
            }
        }
        
        public static string ExitoEnvioInformes {
            get {
                return ResourceManager.GetString("ExitoEnvioInformes", resourceCulture);
            }
        }
        
        public static string ExitoExportacion {
            get {
                return ResourceManager.GetString("ExitoExportacion", resourceCulture);
            }
        }
        
        public static string ExoneracionERE {
            get {
                return ResourceManager.GetString("ExoneracionERE", resourceCulture);
            }
        }
        
        public static string ExpandirTodo {
            get {
                return ResourceManager.GetString("ExpandirTodo", resourceCulture);
            }
        }
        
        public static string Expediente {
            get {
                return ResourceManager.GetString("Expediente", resourceCulture);
            }
        }
        
        public static string Expediente01 {
            get {
                return ResourceManager.GetString("Expediente01", resourceCulture);
            }
        }
        
        public static string ExpedienteCASIA {
            get {
                return ResourceManager.GetString("ExpedienteCASIA", resourceCulture);
            }
        }
        
        public static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        public static string ExportarAAplicacionesRalrolio {
            get {
                return ResourceManager.GetString("ExportarAAplicacionesRalrolio", resourceCulture);
            }
        }
        
        public static string ExportarAExcel {
            get {
                return ResourceManager.GetString("ExportarAExcel", resourceCulture);
            }
        }
        
        public static string ExportarExceEmpresa {
            get {
                return ResourceManager.GetString("ExportarExceEmpresa", resourceCulture);
            }
        }
        
        public static string ExportarExcel {
            get {
                return ResourceManager.GetString("ExportarExcel", resourceCulture);
            }
        }
        
        public static string ExportarPdf {
            get {
                return ResourceManager.GetString("ExportarPdf", resourceCulture);
            }
        }
        
        public static string ExportarPdfEmpresa {
            get {
                return ResourceManager.GetString("ExportarPdfEmpresa", resourceCulture);
            }
        }
        
        public static string ExportarTodosAExcel {
            get {
                return ResourceManager.GetString("ExportarTodosAExcel", resourceCulture);
            }
        }
        
        public static string ExportPDF {
            get {
                return ResourceManager.GetString("ExportPDF", resourceCulture);
            }
        }
        
        public static string ExportToExcelNoGuardado {
            get {
                return ResourceManager.GetString("ExportToExcelNoGuardado", resourceCulture);
            }
        }
        
        public static string ExportToExcelNullEmpty {
            get {
                return ResourceManager.GetString("ExportToExcelNullEmpty", resourceCulture);
            }
        }
        
        public static string Expresion {
            get {
                return ResourceManager.GetString("Expresion", resourceCulture);
            }
        }
        
        public static string ExpresionColumnas {
            get {
                return ResourceManager.GetString("ExpresionColumnas", resourceCulture);
            }
        }
        
        public static string ExpulsionSocioCooperativa {
            get {
                return ResourceManager.GetString("ExpulsionSocioCooperativa", resourceCulture);
            }
        }
        
        public static string Extincion {
            get {
                return ResourceManager.GetString("Extincion", resourceCulture);
            }
        }
        
        public static string ExtincionContratoAutorizadaERE {
            get {
                return ResourceManager.GetString("ExtincionContratoAutorizadaERE", resourceCulture);
            }
        }
        
        public static string ExtincionDecisionEmpresaDeclaracionGranIncapacidad {
            get {
                return ResourceManager.GetString("ExtincionDecisionEmpresaDeclaracionGranIncapacidad", resourceCulture);
            }
        }
        
        public static string ExtincionMotivoInherenteConstruccion {
            get {
                return ResourceManager.GetString("ExtincionMotivoInherenteConstruccion", resourceCulture);
            }
        }
        
        public static string ExtincionServicioHogar {
            get {
                return ResourceManager.GetString("ExtincionServicioHogar", resourceCulture);
            }
        }
        
        public static string ExtincionVoluntariaRelacionLaboral {
            get {
                return ResourceManager.GetString("ExtincionVoluntariaRelacionLaboral", resourceCulture);
            }
        }
        
        public static string ExtractosMayor {
            get {
                return ResourceManager.GetString("ExtractosMayor", resourceCulture);
            }
        }
        
        public static string Extranjero {
            get {
                return ResourceManager.GetString("Extranjero", resourceCulture);
            }
        }
        
        public static string Extremadura {
            get {
                return ResourceManager.GetString("Extremadura", resourceCulture);
            }
        }
        
        public static string Facturacion {
            get {
                return ResourceManager.GetString("Facturacion", resourceCulture);
            }
        }
        
        public static string FacturaGasto {
            get {
                return ResourceManager.GetString("FacturaGasto", resourceCulture);
            }
        }
        
        public static string FacturasComerciales {
            get {
                return ResourceManager.GetString("FacturasComerciales", resourceCulture);
            }
        }
        
        public static string FacturasConRetencion {
            get {
                return ResourceManager.GetString("FacturasConRetencion", resourceCulture);
            }
        }
        
        public static string FacturasExpedidas {
            get {
                return ResourceManager.GetString("FacturasExpedidas", resourceCulture);
            }
        }
        
        public static string FacturasProfesionales {
            get {
                return ResourceManager.GetString("FacturasProfesionales", resourceCulture);
            }
        }
        
        public static string FacturasRecibidas {
            get {
                return ResourceManager.GetString("FacturasRecibidas", resourceCulture);
            }
        }
        
        public static string FacturasYOtrosDeclarados {
            get {
                return ResourceManager.GetString("FacturasYOtrosDeclarados", resourceCulture);
            }
        }
        
        public static string FacturasYOtrosDeclaradosNoResidentes {
            get {
                return ResourceManager.GetString("FacturasYOtrosDeclaradosNoResidentes", resourceCulture);
            }
        }
        
        public static string FacturasYOtrosDeclaradosResidentes {
            get {
                return ResourceManager.GetString("FacturasYOtrosDeclaradosResidentes", resourceCulture);
            }
        }
        
        public static string Fallecimiento {
            get {
                return ResourceManager.GetString("Fallecimiento", resourceCulture);
            }
        }
        
        public static string FallecimientoMadre {
            get {
                return ResourceManager.GetString("FallecimientoMadre", resourceCulture);
            }
        }
        
        public static string FallecimientoProcesosDuracionInferior365Dias {
            get {
                return ResourceManager.GetString("FallecimientoProcesosDuracionInferior365Dias", resourceCulture);
            }
        }
        
        public static string FalloCargar {
            get {
                return ResourceManager.GetString("FalloCargar", resourceCulture);
            }
        }
        
        public static string FAlta {
            get {
                return ResourceManager.GetString("FAlta", resourceCulture);
            }
        }
        
        public static string FaltaConvencionDXPara {
            get {
                return ResourceManager.GetString("FaltaConvencionDXPara", resourceCulture);
            }
        }
        
        public static string FaltaDePreavisoNoCotizable {
            get {
                return ResourceManager.GetString("FaltaDePreavisoNoCotizable", resourceCulture);
            }
        }
        
        public static string Familiarhastasegundogrado {
            get {
                return ResourceManager.GetString("Familiarhastasegundogrado", resourceCulture);
            }
        }
        
        public static string Familiarmenorde45años {
            get {
                return ResourceManager.GetString("Familiarmenorde45años", resourceCulture);
            }
        }
        
        public static string Familias {
            get {
                return ResourceManager.GetString("Familias", resourceCulture);
            }
        }
        
        public static string Familias2 {
            get {
                return ResourceManager.GetString("Familias2", resourceCulture);
            }
        }
        
        public static string FAQ {
            get {
                return ResourceManager.GetString("FAQ", resourceCulture);
            }
        }
        
        public static string Fax {
            get {
                return ResourceManager.GetString("Fax", resourceCulture);
            }
        }
        
        public static string FDeControl {
            get {
                return ResourceManager.GetString("FDeControl", resourceCulture);
            }
        }
        
        public static string FDI {
            get {
                return ResourceManager.GetString("FDI", resourceCulture);
            }
        }
        
        public static string FdoTrabajador {
            get {
                return ResourceManager.GetString("FdoTrabajador", resourceCulture);
            }
        }
        
        public static string Febrero {
            get {
                return ResourceManager.GetString("Febrero", resourceCulture);
            }
        }
        
        public static string Fecha {
            get {
                return ResourceManager.GetString("Fecha", resourceCulture);
            }
        }
        
        public static string FechaAComputar {
            get {
                return ResourceManager.GetString("FechaAComputar", resourceCulture);
            }
        }
        
        public static string FechaAlta {
            get {
                return ResourceManager.GetString("FechaAlta", resourceCulture);
            }
        }
        
        public static string FechaAltaCorto {
            get {
                return ResourceManager.GetString("FechaAltaCorto", resourceCulture);
            }
        }
        
        public static string FechaAltaCuartaSemana {
            get {
                return ResourceManager.GetString("FechaAltaCuartaSemana", resourceCulture);
            }
        }
        
        public static string FechaAltaDebeSerPosteriorAFechaBajaDeFichaAnterior {
            get {
                return ResourceManager.GetString("FechaAltaDebeSerPosteriorAFechaBajaDeFichaAnterior", resourceCulture);
            }
        }
        
        public static string FechaAltaInvalida {
            get {
                return ResourceManager.GetString("FechaAltaInvalida", resourceCulture);
            }
        }
        
        public static string FechaAltaMenorFechaNacimiento {
            get {
                return ResourceManager.GetString("FechaAltaMenorFechaNacimiento", resourceCulture);
            }
        }
        
        public static string FechaAltaNuevaFicha {
            get {
                return ResourceManager.GetString("FechaAltaNuevaFicha", resourceCulture);
            }
        }
        
        public static string FechaAntiguedad {
            get {
                return ResourceManager.GetString("FechaAntiguedad", resourceCulture);
            }
        }
        
        public static string FechaAntiguedadCorto {
            get {
                return ResourceManager.GetString("FechaAntiguedadCorto", resourceCulture);
            }
        }
        
        public static string FechaAplicacion {
            get {
                return ResourceManager.GetString("FechaAplicacion", resourceCulture);
            }
        }
        
        public static string FechaATEP {
            get {
                return ResourceManager.GetString("FechaATEP", resourceCulture);
            }
        }
        
        public static string FechaAutorizacion {
            get {
                return ResourceManager.GetString("FechaAutorizacion", resourceCulture);
            }
        }
        
        public static string FechaAviso {
            get {
                return ResourceManager.GetString("FechaAviso", resourceCulture);
            }
        }
        
        public static string FechaBaja {
            get {
                return ResourceManager.GetString("FechaBaja", resourceCulture);
            }
        }
        
        public static string FechaBaja2 {
            get {
                return ResourceManager.GetString("FechaBaja2", resourceCulture);
            }
        }
        
        public static string FechaBajaCorto {
            get {
                return ResourceManager.GetString("FechaBajaCorto", resourceCulture);
            }
        }
        
        public static string FechaBajaInicial {
            get {
                return ResourceManager.GetString("FechaBajaInicial", resourceCulture);
            }
        }
        
        public static string FechaBajaProcesoAnterior {
            get {
                return ResourceManager.GetString("FechaBajaProcesoAnterior", resourceCulture);
            }
        }
        
        public static string FechaBajaProcesoInicial {
            get {
                return ResourceManager.GetString("FechaBajaProcesoInicial", resourceCulture);
            }
        }
        
        public static string FechaBajaSinDatosBaja {
            get {
                return ResourceManager.GetString("FechaBajaSinDatosBaja", resourceCulture);
            }
        }
        
        public static string FechaBajaSuscripcion {
            get {
                return ResourceManager.GetString("FechaBajaSuscripcion", resourceCulture);
            }
        }
        
        public static string FechaCaducidad {
            get {
                return ResourceManager.GetString("FechaCaducidad", resourceCulture);
            }
        }
        
        public static string FechaCaducidadConvenio {
            get {
                return ResourceManager.GetString("FechaCaducidadConvenio", resourceCulture);
            }
        }
        
        public static string FechaCaducidadNIF {
            get {
                return ResourceManager.GetString("FechaCaducidadNIF", resourceCulture);
            }
        }
        
        public static string FechaCaducidadTarjeta {
            get {
                return ResourceManager.GetString("FechaCaducidadTarjeta", resourceCulture);
            }
        }
        
        public static string FechaCalculo {
            get {
                return ResourceManager.GetString("FechaCalculo", resourceCulture);
            }
        }
        
        public static string FechaCalculoParaIndemnizacion {
            get {
                return ResourceManager.GetString("FechaCalculoParaIndemnizacion", resourceCulture);
            }
        }
        
        public static string FechaCambioCategoria {
            get {
                return ResourceManager.GetString("FechaCambioCategoria", resourceCulture);
            }
        }
        
        public static string FechaCambioEntidadAseguradora {
            get {
                return ResourceManager.GetString("FechaCambioEntidadAseguradora", resourceCulture);
            }
        }
        
        public static string FechaCertificado {
            get {
                return ResourceManager.GetString("FechaCertificado", resourceCulture);
            }
        }
        
        public static string FechaConcesion {
            get {
                return ResourceManager.GetString("FechaConcesion", resourceCulture);
            }
        }
        
        public static string FechaContrato {
            get {
                return ResourceManager.GetString("FechaContrato", resourceCulture);
            }
        }
        
        public static string FechaControl {
            get {
                return ResourceManager.GetString("FechaControl", resourceCulture);
            }
        }
        
        public static string FechaControlLiquidacionesL03 {
            get {
                return ResourceManager.GetString("FechaControlLiquidacionesL03", resourceCulture);
            }
        }
        
        public static string FechaCumplimiento365dias {
            get {
                return ResourceManager.GetString("FechaCumplimiento365dias", resourceCulture);
            }
        }
        
        public static string FechaDecisionEmpresarial {
            get {
                return ResourceManager.GetString("FechaDecisionEmpresarial", resourceCulture);
            }
        }
        
        public static string FechaDemanda {
            get {
                return ResourceManager.GetString("FechaDemanda", resourceCulture);
            }
        }
        
        public static string FechaDesde {
            get {
                return ResourceManager.GetString("FechaDesde", resourceCulture);
            }
        }
        
        public static string FechaDesdeMenorFechaHasta {
            get {
                return ResourceManager.GetString("FechaDesdeMenorFechaHasta", resourceCulture);
            }
        }
        
        public static string FechaDesdeMovimientoASAMSAESAASCMSCESCADTEDT {
            get {
                return ResourceManager.GetString("FechaDesdeMovimientoASAMSAESAASCMSCESCADTEDT", resourceCulture);
            }
        }
        
        public static string FechaDesdeMovimientosCJRREA {
            get {
                return ResourceManager.GetString("FechaDesdeMovimientosCJRREA", resourceCulture);
            }
        }
        
        public static string FechaDesdeNuevaMovimientoMSA {
            get {
                return ResourceManager.GetString("FechaDesdeNuevaMovimientoMSA", resourceCulture);
            }
        }
        
        public static string FechaDespido {
            get {
                return ResourceManager.GetString("FechaDespido", resourceCulture);
            }
        }
        
        public static string FechaDevengo {
            get {
                return ResourceManager.GetString("FechaDevengo", resourceCulture);
            }
        }
        
        public static string FechaDistribucionHastaMenorFechaDevengo {
            get {
                return ResourceManager.GetString("FechaDistribucionHastaMenorFechaDevengo", resourceCulture);
            }
        }
        
        public static string FechaEmisionCarta {
            get {
                return ResourceManager.GetString("FechaEmisionCarta", resourceCulture);
            }
        }
        
        public static string FechaEntradaVigor {
            get {
                return ResourceManager.GetString("FechaEntradaVigor", resourceCulture);
            }
        }
        
        public static string FechaEnvio {
            get {
                return ResourceManager.GetString("FechaEnvio", resourceCulture);
            }
        }
        
        public static string FechaEuskera {
            get {
                return ResourceManager.GetString("FechaEuskera", resourceCulture);
            }
        }
        
        public static string FechaExtincion {
            get {
                return ResourceManager.GetString("FechaExtincion", resourceCulture);
            }
        }
        
        public static string FechaFactura {
            get {
                return ResourceManager.GetString("FechaFactura", resourceCulture);
            }
        }
        
        public static string FechaFin {
            get {
                return ResourceManager.GetString("FechaFin", resourceCulture);
            }
        }
        
        public static string FechaFinalFormacion {
            get {
                return ResourceManager.GetString("FechaFinalFormacion", resourceCulture);
            }
        }
        
        public static string FechaFinAplicacion {
            get {
                return ResourceManager.GetString("FechaFinAplicacion", resourceCulture);
            }
        }
        
        public static string FechaFinCampanya {
            get {
                return ResourceManager.GetString("FechaFinCampanya", resourceCulture);
            }
        }
        
        public static string FechaFinContrato {
            get {
                return ResourceManager.GetString("FechaFinContrato", resourceCulture);
            }
        }
        
        public static string FechaFinMayorAFechaInicio {
            get {
                return ResourceManager.GetString("FechaFinMayorAFechaInicio", resourceCulture);
            }
        }
        
        public static string FechaFinPeriodo1 {
            get {
                return ResourceManager.GetString("FechaFinPeriodo1", resourceCulture);
            }
        }
        
        public static string FechaFinPeriodo2 {
            get {
                return ResourceManager.GetString("FechaFinPeriodo2", resourceCulture);
            }
        }
        
        public static string FechaFinPeriodo3 {
            get {
                return ResourceManager.GetString("FechaFinPeriodo3", resourceCulture);
            }
        }
    }
}
