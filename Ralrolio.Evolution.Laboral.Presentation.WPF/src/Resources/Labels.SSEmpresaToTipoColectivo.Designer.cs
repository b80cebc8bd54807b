namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    
    
    public partial class Labels {
        
        public static string SSEmpresa {
            get {
                return ResourceManager.GetString("SSEmpresa", resourceCulture);
            }
        }
        
        public static string SSEmpresaEuskera {
            get {
                return ResourceManager.GetString("SSEmpresaEuskera", resourceCulture);
            }
        }
        
        public static string SSTrabajador {
            get {
                return ResourceManager.GetString("SSTrabajador", resourceCulture);
            }
        }
        
        public static string SSTrabajadorEuskera {
            get {
                return ResourceManager.GetString("SSTrabajadorEuskera", resourceCulture);
            }
        }
        
        public static string Stock {
            get {
                return ResourceManager.GetString("Stock", resourceCulture);
            }
        }
        
        public static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        public static string String {
            get {
                return ResourceManager.GetString("String", resourceCulture);
            }
        }
        
        public static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        public static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }
        
        public static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }
        
        public static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }
        
        public static string Subcl {
            get {
                return ResourceManager.GetString("Subcl", resourceCulture);
            }
        }
        
        public static string Subclave {
            get {
                return ResourceManager.GetString("Subclave", resourceCulture);
            }
        }
        
        public static string SubclaveFactura {
            get {
                return ResourceManager.GetString("SubclaveFactura", resourceCulture);
            }
        }
        
        public static string SubClavePercepcionIrnr {
            get {
                return ResourceManager.GetString("SubClavePercepcionIrnr", resourceCulture);
            }
        }
        
        public static string SubClavePercepcionIrpf {
            get {
                return ResourceManager.GetString("SubClavePercepcionIrpf", resourceCulture);
            }
        }
        
        public static string SubClaveVaciaEmpresa {
            get {
                return ResourceManager.GetString("SubClaveVaciaEmpresa", resourceCulture);
            }
        }
        
        public static string SubclaveWrap {
            get {
                return ResourceManager.GetString("SubclaveWrap", resourceCulture);
            }
        }
        
        public static string SubcontratacionCesionNSS {
            get {
                return ResourceManager.GetString("SubcontratacionCesionNSS", resourceCulture);
            }
        }
        
        public static string SubcontratacionObrasyServicios {
            get {
                return ResourceManager.GetString("SubcontratacionObrasyServicios", resourceCulture);
            }
        }
        
        public static string SubCuenta {
            get {
                return ResourceManager.GetString("SubCuenta", resourceCulture);
            }
        }
        
        public static string SubgruposClientes {
            get {
                return ResourceManager.GetString("SubgruposClientes", resourceCulture);
            }
        }
        
        public static string SubirDocumentos {
            get {
                return ResourceManager.GetString("SubirDocumentos", resourceCulture);
            }
        }
        
        public static string SubirDocumentosPortal {
            get {
                return ResourceManager.GetString("SubirDocumentosPortal", resourceCulture);
            }
        }
        
        public static string SubrogacionParcial {
            get {
                return ResourceManager.GetString("SubrogacionParcial", resourceCulture);
            }
        }
        
        public static string SubTipoMedida {
            get {
                return ResourceManager.GetString("SubTipoMedida", resourceCulture);
            }
        }
        
        public static string SueldoBrutoAnual {
            get {
                return ResourceManager.GetString("SueldoBrutoAnual", resourceCulture);
            }
        }
        
        public static string SueldoBrutoAnualError {
            get {
                return ResourceManager.GetString("SueldoBrutoAnualError", resourceCulture);
            }
        }
        
        public static string Sueldos {
            get {
                return ResourceManager.GetString("Sueldos", resourceCulture);
            }
        }
        
        public static string SueldosDelTrabajador {
            get {
                return ResourceManager.GetString("SueldosDelTrabajador", resourceCulture);
            }
        }
        
        public static string Sufijo {
            get {
                return ResourceManager.GetString("Sufijo", resourceCulture);
            }
        }
        
        public static string SumaBases {
            get {
                return ResourceManager.GetString("SumaBases", resourceCulture);
            }
        }
        
        public static string SumaBasesCotizacion {
            get {
                return ResourceManager.GetString("SumaBasesCotizacion", resourceCulture);
            }
        }
        
        public static string SumaCompensaciones {
            get {
                return ResourceManager.GetString("SumaCompensaciones", resourceCulture);
            }
        }
        
        public static string SumaDiasCotizados {
            get {
                return ResourceManager.GetString("SumaDiasCotizados", resourceCulture);
            }
        }
        
        public static string SumasYSaldos {
            get {
                return ResourceManager.GetString("SumasYSaldos", resourceCulture);
            }
        }
        
        public static string Superior33Inferior65 {
            get {
                return ResourceManager.GetString("Superior33Inferior65", resourceCulture);
            }
        }
        
        public static string SuperiorIgual65 {
            get {
                return ResourceManager.GetString("SuperiorIgual65", resourceCulture);
            }
        }
        
        public static string SuperposicionPorSegundaReincorporacion {
            get {
                return ResourceManager.GetString("SuperposicionPorSegundaReincorporacion", resourceCulture);
            }
        }
        
        public static string Surname {
            get {
                return ResourceManager.GetString("Surname", resourceCulture);
            }
        }
        
        public static string SuscripcionConvenios {
            get {
                return ResourceManager.GetString("SuscripcionConvenios", resourceCulture);
            }
        }
        
        public static string SuscripcionConveniosViewModel {
            get {
                return ResourceManager.GetString("SuscripcionConveniosViewModel", resourceCulture);
            }
        }
        
        public static string Suspension {
            get {
                return ResourceManager.GetString("Suspension", resourceCulture);
            }
        }
        
        public static string SuspensionContratoAutorizadaERE {
            get {
                return ResourceManager.GetString("SuspensionContratoAutorizadaERE", resourceCulture);
            }
        }
        
        public static string SuspensionPorViolenciaDeGenero {
            get {
                return ResourceManager.GetString("SuspensionPorViolenciaDeGenero", resourceCulture);
            }
        }
        
        public static string SuspensionVoluntariaRelacionLaboral {
            get {
                return ResourceManager.GetString("SuspensionVoluntariaRelacionLaboral", resourceCulture);
            }
        }
        
        public static string SustitucionCoberturaTemporalDuranteProcesoSeleccion {
            get {
                return ResourceManager.GetString("SustitucionCoberturaTemporalDuranteProcesoSeleccion", resourceCulture);
            }
        }
        
        public static string SustitucionJubiladoanticipadamentealo64anyos {
            get {
                return ResourceManager.GetString("SustitucionJubiladoanticipadamentealo64anyos", resourceCulture);
            }
        }
        
        public static string SustitucionMinusvalido {
            get {
                return ResourceManager.GetString("SustitucionMinusvalido", resourceCulture);
            }
        }
        
        public static string SustitucionMinusvalidoensituaciondeIT {
            get {
                return ResourceManager.GetString("SustitucionMinusvalidoensituaciondeIT", resourceCulture);
            }
        }
        
        public static string SustitucionpordescansoporMaternidadoRiesgodelEmbarazo {
            get {
                return ResourceManager.GetString("SustitucionpordescansoporMaternidadoRiesgodelEmbarazo", resourceCulture);
            }
        }
        
        public static string SustitucionporExcedenciaporcuidadodefamiliares {
            get {
                return ResourceManager.GetString("SustitucionporExcedenciaporcuidadodefamiliares", resourceCulture);
            }
        }
        
        public static string SustitucionVictimaViolenciaSexual {
            get {
                return ResourceManager.GetString("SustitucionVictimaViolenciaSexual", resourceCulture);
            }
        }
        
        public static string SustituirTrabajadoresDchoReservaPuestoTrabajo {
            get {
                return ResourceManager.GetString("SustituirTrabajadoresDchoReservaPuestoTrabajo", resourceCulture);
            }
        }
        
        public static string SustituteEnviosAnteriores {
            get {
                return ResourceManager.GetString("SustituteEnviosAnteriores", resourceCulture);
            }
        }
        
        public static string Sustitutiva {
            get {
                return ResourceManager.GetString("Sustitutiva", resourceCulture);
            }
        }
        
        public static string SustituyeEnviosAnteriores {
            get {
                return ResourceManager.GetString("SustituyeEnviosAnteriores", resourceCulture);
            }
        }
        
        public static string SWIFTBIC {
            get {
                return ResourceManager.GetString("SWIFTBIC", resourceCulture);
            }
        }
        
        public static string SwiftInvalido {
            get {
                return ResourceManager.GetString("SwiftInvalido", resourceCulture);
            }
        }
        
        public static string TA_2S {
            get {
                return ResourceManager.GetString("TA_2S", resourceCulture);
            }
        }
        
        public static string TA14RegimenEspecialAgrario {
            get {
                return ResourceManager.GetString("TA14RegimenEspecialAgrario", resourceCulture);
            }
        }
        
        public static string TA15RegimenEspecialAgrario {
            get {
                return ResourceManager.GetString("TA15RegimenEspecialAgrario", resourceCulture);
            }
        }
        
        public static string TA611AltaBajaVariacionREA {
            get {
                return ResourceManager.GetString("TA611AltaBajaVariacionREA", resourceCulture);
            }
        }
        
        public static string TA613AltaBajaVariacionREA {
            get {
                return ResourceManager.GetString("TA613AltaBajaVariacionREA", resourceCulture);
            }
        }
        
        public static string TablaContenidos {
            get {
                return ResourceManager.GetString("TablaContenidos", resourceCulture);
            }
        }
        
        public static string TablaOcupaciones {
            get {
                return ResourceManager.GetString("TablaOcupaciones", resourceCulture);
            }
        }
        
        public static string TablasLimites {
            get {
                return ResourceManager.GetString("TablasLimites", resourceCulture);
            }
        }
        
        public static string TablasMayus {
            get {
                return ResourceManager.GetString("TablasMayus", resourceCulture);
            }
        }
        
        public static string TablaSoloTableview {
            get {
                return ResourceManager.GetString("TablaSoloTableview", resourceCulture);
            }
        }
        
        public static string TablasVarias {
            get {
                return ResourceManager.GetString("TablasVarias", resourceCulture);
            }
        }
        
        public static string TADeducir {
            get {
                return ResourceManager.GetString("TADeducir", resourceCulture);
            }
        }
        
        public static string Tarde {
            get {
                return ResourceManager.GetString("Tarde", resourceCulture);
            }
        }
        
        public static string Tarifa {
            get {
                return ResourceManager.GetString("Tarifa", resourceCulture);
            }
        }
        
        public static string TarifaCambiadaConNominasCalculadas {
            get {
                return ResourceManager.GetString("TarifaCambiadaConNominasCalculadas", resourceCulture);
            }
        }
        
        public static string TarifaMayus {
            get {
                return ResourceManager.GetString("TarifaMayus", resourceCulture);
            }
        }
        
        public static string TarifaPlana {
            get {
                return ResourceManager.GetString("TarifaPlana", resourceCulture);
            }
        }
        
        public static string TarifaReducida {
            get {
                return ResourceManager.GetString("TarifaReducida", resourceCulture);
            }
        }
        
        public static string Tarifas {
            get {
                return ResourceManager.GetString("Tarifas", resourceCulture);
            }
        }
        
        public static string Tarjeta {
            get {
                return ResourceManager.GetString("Tarjeta", resourceCulture);
            }
        }
        
        public static string TarjetaSanitaria {
            get {
                return ResourceManager.GetString("TarjetaSanitaria", resourceCulture);
            }
        }
        
        public static string TarjetaSanitariaEuropea {
            get {
                return ResourceManager.GetString("TarjetaSanitariaEuropea", resourceCulture);
            }
        }
        
        public static string Taurinos {
            get {
                return ResourceManager.GetString("Taurinos", resourceCulture);
            }
        }
        
        public static string TC1 {
            get {
                return ResourceManager.GetString("TC1", resourceCulture);
            }
        }
        
        public static string TC1Periodo {
            get {
                return ResourceManager.GetString("TC1Periodo", resourceCulture);
            }
        }
        
        public static string TDevengado {
            get {
                return ResourceManager.GetString("TDevengado", resourceCulture);
            }
        }
        
        public static string Telefono {
            get {
                return ResourceManager.GetString("Telefono", resourceCulture);
            }
        }
        
        public static string Telefono1 {
            get {
                return ResourceManager.GetString("Telefono1", resourceCulture);
            }
        }
        
        public static string Telefono2 {
            get {
                return ResourceManager.GetString("Telefono2", resourceCulture);
            }
        }
        
        public static string TelefonoContacto {
            get {
                return ResourceManager.GetString("TelefonoContacto", resourceCulture);
            }
        }
        
        public static string TelefonoFijo {
            get {
                return ResourceManager.GetString("TelefonoFijo", resourceCulture);
            }
        }
        
        public static string TelefonoMovil {
            get {
                return ResourceManager.GetString("TelefonoMovil", resourceCulture);
            }
        }
        
        public static string Telematica {
            get {
                return ResourceManager.GetString("Telematica", resourceCulture);
            }
        }
        
        public static string TelephonicPrefix {
            get {
                return ResourceManager.GetString("TelephonicPrefix", resourceCulture);
            }
        }
        
        public static string Tema {
            get {
                return ResourceManager.GetString("Tema", resourceCulture);
            }
        }
        
        public static string Temporal {
            get {
                return ResourceManager.GetString("Temporal", resourceCulture);
            }
        }
        
        public static string Temporales {
            get {
                return ResourceManager.GetString("Temporales", resourceCulture);
            }
        }
        
        public static string TemporalesFormativos {
            get {
                return ResourceManager.GetString("TemporalesFormativos", resourceCulture);
            }
        }
        
        public static string TemporalesInterinidad {
            get {
                return ResourceManager.GetString("TemporalesInterinidad", resourceCulture);
            }
        }
        
        public static string TerceroNumOrd {
            get {
                return ResourceManager.GetString("TerceroNumOrd", resourceCulture);
            }
        }
        
        public static string Terceros {
            get {
                return ResourceManager.GetString("Terceros", resourceCulture);
            }
        }
        
        public static string TercerPeriodo {
            get {
                return ResourceManager.GetString("TercerPeriodo", resourceCulture);
            }
        }
        
        public static string TercerTrimestre {
            get {
                return ResourceManager.GetString("TercerTrimestre", resourceCulture);
            }
        }
        
        public static string Terminacion {
            get {
                return ResourceManager.GetString("Terminacion", resourceCulture);
            }
        }
        
        public static string TerminacionCuentaDuplicada {
            get {
                return ResourceManager.GetString("TerminacionCuentaDuplicada", resourceCulture);
            }
        }
        
        public static string TerminacionSubcuenta {
            get {
                return ResourceManager.GetString("TerminacionSubcuenta", resourceCulture);
            }
        }
        
        public static string Tesoreria {
            get {
                return ResourceManager.GetString("Tesoreria", resourceCulture);
            }
        }
        
        public static string TesoreriaGeneralSS {
            get {
                return ResourceManager.GetString("TesoreriaGeneralSS", resourceCulture);
            }
        }
        
        public static string TextilConfeccion {
            get {
                return ResourceManager.GetString("TextilConfeccion", resourceCulture);
            }
        }
        
        public static string Texto {
            get {
                return ResourceManager.GetString("Texto", resourceCulture);
            }
        }
        
        public static string TextoCopiaBasica {
            get {
                return ResourceManager.GetString("TextoCopiaBasica", resourceCulture);
            }
        }
        
        public static string TextoEspecial {
            get {
                return ResourceManager.GetString("TextoEspecial", resourceCulture);
            }
        }
        
        public static string TextoEspecialEnNomina {
            get {
                return ResourceManager.GetString("TextoEspecialEnNomina", resourceCulture);
            }
        }
        
        public static string TextoEspecialTc2 {
            get {
                return ResourceManager.GetString("TextoEspecialTc2", resourceCulture);
            }
        }
        
        public static string TextoNotificacionFinContrato {
            get {
                return ResourceManager.GetString("TextoNotificacionFinContrato", resourceCulture);
            }
        }
        
        public static string TextoNotifiFinContratoInem {
            get {
                return ResourceManager.GetString("TextoNotifiFinContratoInem", resourceCulture);
            }
        }
        
        public static string TextoPantallaCnae2025 {
            get {
                return ResourceManager.GetString("TextoPantallaCnae2025", resourceCulture);
            }
        }
        
        public static string TGSS {
            get {
                return ResourceManager.GetString("TGSS", resourceCulture);
            }
        }
        
        public static string TGSS_CuotaEmpresarial {
            get {
                return ResourceManager.GetString("TGSS_CuotaEmpresarial", resourceCulture);
            }
        }
        
        public static string TGSS_CuotaTotal {
            get {
                return ResourceManager.GetString("TGSS_CuotaTotal", resourceCulture);
            }
        }
        
        public static string TGSS_CuotaTrabajador {
            get {
                return ResourceManager.GetString("TGSS_CuotaTrabajador", resourceCulture);
            }
        }
        
        public static string TGSS_ImporteBase {
            get {
                return ResourceManager.GetString("TGSS_ImporteBase", resourceCulture);
            }
        }
        
        public static string TheDocumentHasNotPages {
            get {
                return ResourceManager.GetString("TheDocumentHasNotPages", resourceCulture);
            }
        }
        
        public static string THoras {
            get {
                return ResourceManager.GetString("THoras", resourceCulture);
            }
        }
        
        public static string TiempoCompleto {
            get {
                return ResourceManager.GetString("TiempoCompleto", resourceCulture);
            }
        }
        
        public static string TiempoParcial {
            get {
                return ResourceManager.GetString("TiempoParcial", resourceCulture);
            }
        }
        
        public static string TiempoParcial1 {
            get {
                return ResourceManager.GetString("TiempoParcial1", resourceCulture);
            }
        }
        
        public static string TiempoParcialContratos250o350 {
            get {
                return ResourceManager.GetString("TiempoParcialContratos250o350", resourceCulture);
            }
        }
        
        public static string TiempoParcialContratos250o350NumeroHorasAnuales {
            get {
                return ResourceManager.GetString("TiempoParcialContratos250o350NumeroHorasAnuales", resourceCulture);
            }
        }
        
        public static string TiempoParcialContratos250o350PorcentajeJornadaPactada {
            get {
                return ResourceManager.GetString("TiempoParcialContratos250o350PorcentajeJornadaPactada", resourceCulture);
            }
        }
        
        public static string TiempoParcialIndicadorFormacionTeorica {
            get {
                return ResourceManager.GetString("TiempoParcialIndicadorFormacionTeorica", resourceCulture);
            }
        }
        
        public static string TiempoParcialPeriodoActividad {
            get {
                return ResourceManager.GetString("TiempoParcialPeriodoActividad", resourceCulture);
            }
        }
        
        public static string TiempoParcialToolTip {
            get {
                return ResourceManager.GetString("TiempoParcialToolTip", resourceCulture);
            }
        }
        
        public static string TiempoParcialTrabajosFijosDiscontinuos {
            get {
                return ResourceManager.GetString("TiempoParcialTrabajosFijosDiscontinuos", resourceCulture);
            }
        }
        
        public static string TieneHijosEnExclusiva {
            get {
                return ResourceManager.GetString("TieneHijosEnExclusiva", resourceCulture);
            }
        }
        
        public static string TienePagasDistribuidasDosPuntos {
            get {
                return ResourceManager.GetString("TienePagasDistribuidasDosPuntos", resourceCulture);
            }
        }
        
        public static string Tipo {
            get {
                return ResourceManager.GetString("Tipo", resourceCulture);
            }
        }
        
        public static string TipoAccidente {
            get {
                return ResourceManager.GetString("TipoAccidente", resourceCulture);
            }
        }
        
        public static string TipoAccion {
            get {
                return ResourceManager.GetString("TipoAccion", resourceCulture);
            }
        }
        
        public static string TipoActuacion {
            get {
                return ResourceManager.GetString("TipoActuacion", resourceCulture);
            }
        }
        
        public static string TipoActuacionEmploPublicoEnum_A {
            get {
                return ResourceManager.GetString("TipoActuacionEmploPublicoEnum_A", resourceCulture);
            }
        }
        
        public static string TipoActuacionEmploPublicoEnum_B {
            get {
                return ResourceManager.GetString("TipoActuacionEmploPublicoEnum_B", resourceCulture);
            }
        }
        
        public static string TipoActuacionEmploPublicoEnum_C {
            get {
                return ResourceManager.GetString("TipoActuacionEmploPublicoEnum_C", resourceCulture);
            }
        }
        
        public static string TipoActuacionEmploPublicoEnum_D {
            get {
                return ResourceManager.GetString("TipoActuacionEmploPublicoEnum_D", resourceCulture);
            }
        }
        
        public static string TipoActuacionEmploPublicoEnum_E {
            get {
                return ResourceManager.GetString("TipoActuacionEmploPublicoEnum_E", resourceCulture);
            }
        }
        
        public static string TipoAnticipo {
            get {
                return ResourceManager.GetString("TipoAnticipo", resourceCulture);
            }
        }
        
        public static string TipoAnticipoEnum_Nomina {
            get {
                return ResourceManager.GetString("TipoAnticipoEnum_Nomina", resourceCulture);
            }
        }
        
        public static string TipoAnticipoEnum_PagaExtra {
            get {
                return ResourceManager.GetString("TipoAnticipoEnum_PagaExtra", resourceCulture);
            }
        }
        
        public static string TipoAportacion {
            get {
                return ResourceManager.GetString("TipoAportacion", resourceCulture);
            }
        }
        
        public static string TipoAsistencia {
            get {
                return ResourceManager.GetString("TipoAsistencia", resourceCulture);
            }
        }
        
        public static string TipoATEP {
            get {
                return ResourceManager.GetString("TipoATEP", resourceCulture);
            }
        }
        
        public static string TipoBonificacion {
            get {
                return ResourceManager.GetString("TipoBonificacion", resourceCulture);
            }
        }
        
        public static string TipoCalculoIncluido1Enum_Finiquitos {
            get {
                return ResourceManager.GetString("TipoCalculoIncluido1Enum_Finiquitos", resourceCulture);
            }
        }
        
        public static string TipoCalculoIncluido1Enum_Nomina {
            get {
                return ResourceManager.GetString("TipoCalculoIncluido1Enum_Nomina", resourceCulture);
            }
        }
        
        public static string TipoCalculoIncluido1Enum_Nomina_PagaExtra {
            get {
                return ResourceManager.GetString("TipoCalculoIncluido1Enum_Nomina_PagaExtra", resourceCulture);
            }
        }
        
        public static string TipoCalculoIncluido1Enum_PagaExtra {
            get {
                return ResourceManager.GetString("TipoCalculoIncluido1Enum_PagaExtra", resourceCulture);
            }
        }
        
        public static string TipoCalculoIncluido1Enum_Vacaciones {
            get {
                return ResourceManager.GetString("TipoCalculoIncluido1Enum_Vacaciones", resourceCulture);
            }
        }
        
        public static string TipoCalculoIncluido2Enum_Nomina {
            get {
                return ResourceManager.GetString("TipoCalculoIncluido2Enum_Nomina", resourceCulture);
            }
        }
        
        public static string TipoCalculoIncluido2Enum_Nomina_Carta_Finiquito {
            get {
                return ResourceManager.GetString("TipoCalculoIncluido2Enum_Nomina_Carta_Finiquito", resourceCulture);
            }
        }
        
        public static string TipoCalculoIncluido2Enum_Nomina_PagaExtra {
            get {
                return ResourceManager.GetString("TipoCalculoIncluido2Enum_Nomina_PagaExtra", resourceCulture);
            }
        }
        
        public static string TipoCalculoIncluido2Enum_PagaExtra {
            get {
                return ResourceManager.GetString("TipoCalculoIncluido2Enum_PagaExtra", resourceCulture);
            }
        }
        
        public static string TipoCalculoIncluido2Enum_Vacaciones_Finiquito {
            get {
                return ResourceManager.GetString("TipoCalculoIncluido2Enum_Vacaciones_Finiquito", resourceCulture);
            }
        }
        
        public static string TipoCambio {
            get {
                return ResourceManager.GetString("TipoCambio", resourceCulture);
            }
        }
        
        public static string TipoCambio_A {
            get {
                return ResourceManager.GetString("TipoCambio_A", resourceCulture);
            }
        }
        
        public static string TipoCambio_S {
            get {
                return ResourceManager.GetString("TipoCambio_S", resourceCulture);
            }
        }
        
        public static string TipoCargoPublicoSindical_AltoCargo {
            get {
                return ResourceManager.GetString("TipoCargoPublicoSindical_AltoCargo", resourceCulture);
            }
        }
        
        public static string TipoCargoPublicoSindical_CargoRepresentante {
            get {
                return ResourceManager.GetString("TipoCargoPublicoSindical_CargoRepresentante", resourceCulture);
            }
        }
        
        public static string TipoCargoPublicoSindical_MiembroDeCoorporacionLocal {
            get {
                return ResourceManager.GetString("TipoCargoPublicoSindical_MiembroDeCoorporacionLocal", resourceCulture);
            }
        }
        
        public static string TipoCargoPublicoSindical_Ninguno {
            get {
                return ResourceManager.GetString("TipoCargoPublicoSindical_Ninguno", resourceCulture);
            }
        }
        
        public static string TipoCodigo {
            get {
                return ResourceManager.GetString("TipoCodigo", resourceCulture);
            }
        }
        
        public static string TipoCodigoEtCoTeEnum_E01 {
            get {
                return ResourceManager.GetString("TipoCodigoEtCoTeEnum_E01", resourceCulture);
            }
        }
        
        public static string TipoCodigoEtCoTeEnum_E02 {
            get {
                return ResourceManager.GetString("TipoCodigoEtCoTeEnum_E02", resourceCulture);
            }
        }
        
        public static string TipoCodigoEtCoTeEnum_F01 {
            get {
                return ResourceManager.GetString("TipoCodigoEtCoTeEnum_F01", resourceCulture);
            }
        }
        
        public static string TipoCodigoEtCoTeEnum_F02 {
            get {
                return ResourceManager.GetString("TipoCodigoEtCoTeEnum_F02", resourceCulture);
            }
        }
        
        public static string TipoCodigoEtCoTeEnum_M01 {
            get {
                return ResourceManager.GetString("TipoCodigoEtCoTeEnum_M01", resourceCulture);
            }
        }
        
        public static string TipoCodigoEtCoTeEnum_O01 {
            get {
                return ResourceManager.GetString("TipoCodigoEtCoTeEnum_O01", resourceCulture);
            }
        }
        
        public static string TipoCodigoEtCoTeEnum_O02 {
            get {
                return ResourceManager.GetString("TipoCodigoEtCoTeEnum_O02", resourceCulture);
            }
        }
        
        public static string TipoCodigoEtCoTeEnum_T01 {
            get {
                return ResourceManager.GetString("TipoCodigoEtCoTeEnum_T01", resourceCulture);
            }
        }
        
        public static string TipoCodigoEtCoTeEnum_T02 {
            get {
                return ResourceManager.GetString("TipoCodigoEtCoTeEnum_T02", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_AgentesEmpleo {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_AgentesEmpleo", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_EstudiosCampanias {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_EstudiosCampanias", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_FomentoEmpleoAgrario {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_FomentoEmpleoAgrario", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_InsercionComunidadAutonoma {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_InsercionComunidadAutonoma", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_InsercionCorporacionLocal {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_InsercionCorporacionLocal", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_InsercionEntidadSinAnimoLucro {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_InsercionEntidadSinAnimoLucro", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_InsercionEstado {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_InsercionEstado", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_InsercionUniversidad {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_InsercionUniversidad", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_InteresSocialComunidadAutonoma {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_InteresSocialComunidadAutonoma", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_InteresSocialCorporacionLocal {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_InteresSocialCorporacionLocal", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_InteresSocialEntidadSinAnimoLucro {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_InteresSocialEntidadSinAnimoLucro", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_InteresSocialEstado {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_InteresSocialEstado", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_InteresSocialUniversidad {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_InteresSocialUniversidad", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_OtrosProgramasFomentoEmpleo {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_OtrosProgramasFomentoEmpleo", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_ProgramaEmpleo {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_ProgramaEmpleo", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_RealDecretoDiscapacitados {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_RealDecretoDiscapacitados", resourceCulture);
            }
        }
        
        public static string TipoCodigoProgramaEmpleoEnum_SubsidioAgrario {
            get {
                return ResourceManager.GetString("TipoCodigoProgramaEmpleoEnum_SubsidioAgrario", resourceCulture);
            }
        }
        
        public static string TipoColectivoBonificadoEnum_1 {
            get {
                return ResourceManager.GetString("TipoColectivoBonificadoEnum_1", resourceCulture);
            }
        }
        
        public static string TipoColectivoBonificadoEnum_10 {
            get {
                return ResourceManager.GetString("TipoColectivoBonificadoEnum_10", resourceCulture);
            }
        }
        
        public static string TipoColectivoBonificadoEnum_100 {
            get {
                return ResourceManager.GetString("TipoColectivoBonificadoEnum_100", resourceCulture);
            }
        }
        
        public static string TipoColectivoBonificadoEnum_101 {
            get {
                return ResourceManager.GetString("TipoColectivoBonificadoEnum_101", resourceCulture);
            }
        }
        
        public static string TipoColectivoBonificadoEnum_102 {
            get {
                return ResourceManager.GetString("TipoColectivoBonificadoEnum_102", resourceCulture);
            }
        }
        
        public static string TipoColectivoBonificadoEnum_103 {
            get {
                return ResourceManager.GetString("TipoColectivoBonificadoEnum_103", resourceCulture);
            }
        }
    }
}
