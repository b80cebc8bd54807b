#pragma warning disable 1591

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {
        
        public static string CertificadosRetenciones {
            get {
                return ResourceManager.GetString("CertificadosRetenciones", resourceCulture);
            }
        }
        
        public static string CeseDeclaracionInvalidezPermanenteTrabajador {
            get {
                return ResourceManager.GetString("CeseDeclaracionInvalidezPermanenteTrabajador", resourceCulture);
            }
        }
        
        public static string CeseInvoluntarioCaracterDefinitivo {
            get {
                return ResourceManager.GetString("CeseInvoluntarioCaracterDefinitivo", resourceCulture);
            }
        }
        
        public static string CesePeriodoPruebaAcuerdoConsejoRector {
            get {
                return ResourceManager.GetString("CesePeriodoPruebaAcuerdoConsejoRector", resourceCulture);
            }
        }
        
        public static string CesePeriodoPruebaInstanciaEmpresario {
            get {
                return ResourceManager.GetString("CesePeriodoPruebaInstanciaEmpresario", resourceCulture);
            }
        }
        
        public static string CesePeriodoPruebaInstanciaTrabajador {
            get {
                return ResourceManager.GetString("CesePeriodoPruebaInstanciaTrabajador", resourceCulture);
            }
        }
        
        public static string CeseVoluntadEmpresarioRelacionLaboralAltaDireccion {
            get {
                return ResourceManager.GetString("CeseVoluntadEmpresarioRelacionLaboralAltaDireccion", resourceCulture);
            }
        }
        
        public static string CesionDeDatos {
            get {
                return ResourceManager.GetString("CesionDeDatos", resourceCulture);
            }
        }
        
        public static string CesionDerechosDeImagen {
            get {
                return ResourceManager.GetString("CesionDerechosDeImagen", resourceCulture);
            }
        }
        
        public static string CesionViviendas {
            get {
                return ResourceManager.GetString("CesionViviendas", resourceCulture);
            }
        }
        
        public static string CeutaOMelilla {
            get {
                return ResourceManager.GetString("CeutaOMelilla", resourceCulture);
            }
        }
        
        public static string ChangeCurrentEmpresa {
            get {
                return ResourceManager.GetString("ChangeCurrentEmpresa", resourceCulture);
            }
        }
        
        public static string ChangeSelectedEmpresa {
            get {
                return ResourceManager.GetString("ChangeSelectedEmpresa", resourceCulture);
            }
        }
        
        public static string CheckClaveConcepto_P_E {
            get {
                return ResourceManager.GetString("CheckClaveConcepto_P_E", resourceCulture);
            }
        }
        
        public static string CHK {
            get {
                return ResourceManager.GetString("CHK", resourceCulture);
            }
        }
        
        public static string CHKTalonario {
            get {
                return ResourceManager.GetString("CHKTalonario", resourceCulture);
            }
        }
        
        public static string CierreEjercicio {
            get {
                return ResourceManager.GetString("CierreEjercicio", resourceCulture);
            }
        }
        
        public static string CierrePorFechas {
            get {
                return ResourceManager.GetString("CierrePorFechas", resourceCulture);
            }
        }
        
        public static string CIF {
            get {
                return ResourceManager.GetString("CIF", resourceCulture);
            }
        }
        
        public static string CifAsesoriaCumplimentado {
            get {
                return ResourceManager.GetString("CifAsesoriaCumplimentado", resourceCulture);
            }
        }
        
        public static string CifInvalid {
            get {
                return ResourceManager.GetString("CifInvalid", resourceCulture);
            }
        }
        
        public static string CifNif {
            get {
                return ResourceManager.GetString("CifNif", resourceCulture);
            }
        }
        
        public static string CIFNIFEmpresaCto {
            get {
                return ResourceManager.GetString("CIFNIFEmpresaCto", resourceCulture);
            }
        }
        
        public static string CifNifEmpresaUsuaria {
            get {
                return ResourceManager.GetString("CifNifEmpresaUsuaria", resourceCulture);
            }
        }
        
        public static string CifraMediaPersonalFijo {
            get {
                return ResourceManager.GetString("CifraMediaPersonalFijo", resourceCulture);
            }
        }
        
        public static string CifraMediaPersonalNoFijo {
            get {
                return ResourceManager.GetString("CifraMediaPersonalNoFijo", resourceCulture);
            }
        }
        
        public static string CIN {
            get {
                return ResourceManager.GetString("CIN", resourceCulture);
            }
        }
        
        public static string CincoAnyosInactividad {
            get {
                return ResourceManager.GetString("CincoAnyosInactividad", resourceCulture);
            }
        }
        
        public static string CincoEnfermedades {
            get {
                return ResourceManager.GetString("CincoEnfermedades", resourceCulture);
            }
        }
        
        public static string CincoJornadas {
            get {
                return ResourceManager.GetString("CincoJornadas", resourceCulture);
            }
        }
        
        public static string CincoJornadasRealesSegunConvenio {
            get {
                return ResourceManager.GetString("CincoJornadasRealesSegunConvenio", resourceCulture);
            }
        }
        
        public static string CiudadNacimiento {
            get {
                return ResourceManager.GetString("CiudadNacimiento", resourceCulture);
            }
        }
        
        public static string ClaseLiquidacion {
            get {
                return ResourceManager.GetString("ClaseLiquidacion", resourceCulture);
            }
        }
        
        public static string ClasesArticulo {
            get {
                return ResourceManager.GetString("ClasesArticulo", resourceCulture);
            }
        }
        
        public static string ClasificadoresLibresClientes {
            get {
                return ResourceManager.GetString("ClasificadoresLibresClientes", resourceCulture);
            }
        }
        
        public static string Clausula {
            get {
                return ResourceManager.GetString("Clausula", resourceCulture);
            }
        }
        
        public static string Clausulas {
            get {
                return ResourceManager.GetString("Clausulas", resourceCulture);
            }
        }
        
        public static string ClausulasContratoIncluir {
            get {
                return ResourceManager.GetString("ClausulasContratoIncluir", resourceCulture);
            }
        }
        
        public static string ClausulasContratos {
            get {
                return ResourceManager.GetString("ClausulasContratos", resourceCulture);
            }
        }
        
        public static string Clave {
            get {
                return ResourceManager.GetString("Clave", resourceCulture);
            }
        }
        
        public static string ClaveARelacionar {
            get {
                return ResourceManager.GetString("ClaveARelacionar", resourceCulture);
            }
        }
        
        public static string ClaveAutorizacion {
            get {
                return ResourceManager.GetString("ClaveAutorizacion", resourceCulture);
            }
        }
        
        public static string ClaveAutorizacionTrabajador {
            get {
                return ResourceManager.GetString("ClaveAutorizacionTrabajador", resourceCulture);
            }
        }
        
        public static string ClaveCalculo {
            get {
                return ResourceManager.GetString("ClaveCalculo", resourceCulture);
            }
        }
        
        public static string ClaveCalculoA {
            get {
                return ResourceManager.GetString("ClaveCalculoA", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialA {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialA", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialB {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialB", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialC {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialC", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialD {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialD", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialDividir {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialDividir", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialE {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialE", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialEX {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialEX", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialF {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialF", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialFormula {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialFormula", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialG {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialG", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialH {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialH", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialHM {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialHM", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialI {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialI", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialJ {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialJ", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialK {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialK", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialL {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialL", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialLF {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialLF", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialLFN {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialLFN", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialM {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialM", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialMultiplicar {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialMultiplicar", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialN {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialN", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialO {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialO", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialP {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialP", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialPG {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialPG", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialPorcentajeSMI {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialPorcentajeSMI", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialQ {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialQ", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialQW {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialQW", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialR {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialR", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialResta {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialResta", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialS {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialS", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialSuma {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialSuma", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialT {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialT", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialU {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialU", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialV {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialV", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialW {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialW", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialX {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialX", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialY {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialY", resourceCulture);
            }
        }
        
        public static string ClaveCalculoConceptoSalarialZ {
            get {
                return ResourceManager.GetString("ClaveCalculoConceptoSalarialZ", resourceCulture);
            }
        }
        
        public static string ClaveCalculoD {
            get {
                return ResourceManager.GetString("ClaveCalculoD", resourceCulture);
            }
        }
        
        public static string ClaveCalculoF {
            get {
                return ResourceManager.GetString("ClaveCalculoF", resourceCulture);
            }
        }
        
        public static string ClaveCalculoH {
            get {
                return ResourceManager.GetString("ClaveCalculoH", resourceCulture);
            }
        }
        
        public static string ClaveCalculoK {
            get {
                return ResourceManager.GetString("ClaveCalculoK", resourceCulture);
            }
        }
        
        public static string ClaveCalculoL {
            get {
                return ResourceManager.GetString("ClaveCalculoL", resourceCulture);
            }
        }
        
        public static string ClaveCalculoN {
            get {
                return ResourceManager.GetString("ClaveCalculoN", resourceCulture);
            }
        }
        
        public static string ClaveCalculoNoDiferenteHCalcularConcepto {
            get {
                return ResourceManager.GetString("ClaveCalculoNoDiferenteHCalcularConcepto", resourceCulture);
            }
        }
        
        public static string ClaveCalculoO {
            get {
                return ResourceManager.GetString("ClaveCalculoO", resourceCulture);
            }
        }
        
        public static string ClaveCalculoP {
            get {
                return ResourceManager.GetString("ClaveCalculoP", resourceCulture);
            }
        }
        
        public static string ClaveCalculoRequired {
            get {
                return ResourceManager.GetString("ClaveCalculoRequired", resourceCulture);
            }
        }
        
        public static string ClaveCalculoV {
            get {
                return ResourceManager.GetString("ClaveCalculoV", resourceCulture);
            }
        }
        
        public static string ClaveColectivoIncentivado {
            get {
                return ResourceManager.GetString("ClaveColectivoIncentivado", resourceCulture);
            }
        }
        
        public static string ClaveContratacion {
            get {
                return ResourceManager.GetString("ClaveContratacion", resourceCulture);
            }
        }
        
        public static string ClaveContrato {
            get {
                return ResourceManager.GetString("ClaveContrato", resourceCulture);
            }
        }
        
        public static string ClaveDeduccion {
            get {
                return ResourceManager.GetString("ClaveDeduccion", resourceCulture);
            }
        }
        
        public static string ClaveFactura {
            get {
                return ResourceManager.GetString("ClaveFactura", resourceCulture);
            }
        }
        
        public static string ClaveMVacaciones {
            get {
                return ResourceManager.GetString("ClaveMVacaciones", resourceCulture);
            }
        }
        
        public static string ClavePercepcionIrnr {
            get {
                return ResourceManager.GetString("ClavePercepcionIrnr", resourceCulture);
            }
        }
        
        public static string ClavePercepcionIrpf {
            get {
                return ResourceManager.GetString("ClavePercepcionIrpf", resourceCulture);
            }
        }
        
        public static string ClavePercepcionIRPFAsignarseAntesSubclave {
            get {
                return ResourceManager.GetString("ClavePercepcionIRPFAsignarseAntesSubclave", resourceCulture);
            }
        }
        
        public static string ClavePercepcionVaciaEmpresa {
            get {
                return ResourceManager.GetString("ClavePercepcionVaciaEmpresa", resourceCulture);
            }
        }
        
        public static string ClickConvenios {
            get {
                return ResourceManager.GetString("ClickConvenios", resourceCulture);
            }
        }
        
        public static string ClienteNull {
            get {
                return ResourceManager.GetString("ClienteNull", resourceCulture);
            }
        }
        
        public static string Clientes {
            get {
                return ResourceManager.GetString("Clientes", resourceCulture);
            }
        }
        
        public static string ClientesActivos {
            get {
                return ResourceManager.GetString("ClientesActivos", resourceCulture);
            }
        }
        
        public static string ClockIn {
            get {
                return ResourceManager.GetString("ClockIn", resourceCulture);
            }
        }
        
        public static string ClockInImportacionIncidenciasDiasYHoras {
            get {
                return ResourceManager.GetString("ClockInImportacionIncidenciasDiasYHoras", resourceCulture);
            }
        }
        
        public static string ClockInMayus {
            get {
                return ResourceManager.GetString("ClockInMayus", resourceCulture);
            }
        }
        
        public static string ClockinVideo {
            get {
                return ResourceManager.GetString("ClockinVideo", resourceCulture);
            }
        }
        
        public static string CloseMessage {
            get {
                return ResourceManager.GetString("CloseMessage", resourceCulture);
            }
        }
        
        public static string CNAE {
            get {
                return ResourceManager.GetString("CNAE", resourceCulture);
            }
        }
        
        public static string CNAE2009 {
            get {
                return ResourceManager.GetString("CNAE2009", resourceCulture);
            }
        }
        
        public static string CNAE2025 {
            get {
                return ResourceManager.GetString("CNAE2025", resourceCulture);
            }
        }
        
        public static string CNAE2025Asignado {
            get {
                return ResourceManager.GetString("CNAE2025Asignado", resourceCulture);
            }
        }
        
        public static string Cnae2025NoAsignado {
            get {
                return ResourceManager.GetString("Cnae2025NoAsignado", resourceCulture);
            }
        }
        
        public static string Coberturavacantedisminucionempleofijo {
            get {
                return ResourceManager.GetString("Coberturavacantedisminucionempleofijo", resourceCulture);
            }
        }
        
        public static string CodAppExt {
            get {
                return ResourceManager.GetString("CodAppExt", resourceCulture);
            }
        }
        
        public static string CodColectivo {
            get {
                return ResourceManager.GetString("CodColectivo", resourceCulture);
            }
        }
        
        public static string CodContableTrabajadorXIncorrecto {
            get {
                return ResourceManager.GetString("CodContableTrabajadorXIncorrecto", resourceCulture);
            }
        }
        
        public static string CodConvenio {
            get {
                return ResourceManager.GetString("CodConvenio", resourceCulture);
            }
        }
        
        public static string CodCT {
            get {
                return ResourceManager.GetString("CodCT", resourceCulture);
            }
        }
        
        public static string CodCtaCotizacion {
            get {
                return ResourceManager.GetString("CodCtaCotizacion", resourceCulture);
            }
        }
        
        public static string CodCtaCotizacionSegSoc {
            get {
                return ResourceManager.GetString("CodCtaCotizacionSegSoc", resourceCulture);
            }
        }
        
        public static string CodDeclaracionResponsableComunicadoTGSS {
            get {
                return ResourceManager.GetString("CodDeclaracionResponsableComunicadoTGSS", resourceCulture);
            }
        }
        
        public static string CodeNoNull {
            get {
                return ResourceManager.GetString("CodeNoNull", resourceCulture);
            }
        }
        
        public static string CodFormacionCorto {
            get {
                return ResourceManager.GetString("CodFormacionCorto", resourceCulture);
            }
        }
        
        public static string CodifiInforma {
            get {
                return ResourceManager.GetString("CodifiInforma", resourceCulture);
            }
        }
        
        public static string Codigo {
            get {
                return ResourceManager.GetString("Codigo", resourceCulture);
            }
        }
        
        public static string CodigoAnyoRepetido {
            get {
                return ResourceManager.GetString("CodigoAnyoRepetido", resourceCulture);
            }
        }
        
        public static string CodigoBonificacion {
            get {
                return ResourceManager.GetString("CodigoBonificacion", resourceCulture);
            }
        }
        
        public static string CodigoCategoria {
            get {
                return ResourceManager.GetString("CodigoCategoria", resourceCulture);
            }
        }
        
        public static string CodigoCentro {
            get {
                return ResourceManager.GetString("CodigoCentro", resourceCulture);
            }
        }
        
        public static string CodigoCnaeContiene {
            get {
                return ResourceManager.GetString("CodigoCnaeContiene", resourceCulture);
            }
        }
        
        public static string CodigoCNAENoContiene {
            get {
                return ResourceManager.GetString("CodigoCNAENoContiene", resourceCulture);
            }
        }
        
        public static string CodigoCNO {
            get {
                return ResourceManager.GetString("CodigoCNO", resourceCulture);
            }
        }
        
        public static string CodigoCnoObligatorio {
            get {
                return ResourceManager.GetString("CodigoCnoObligatorio", resourceCulture);
            }
        }
        
        public static string CodigoComunidad {
            get {
                return ResourceManager.GetString("CodigoComunidad", resourceCulture);
            }
        }
        
        public static string CodigoConceptoNoNull {
            get {
                return ResourceManager.GetString("CodigoConceptoNoNull", resourceCulture);
            }
        }
        
        public static string CodigoContable {
            get {
                return ResourceManager.GetString("CodigoContable", resourceCulture);
            }
        }
        
        public static string CodigoContrato {
            get {
                return ResourceManager.GetString("CodigoContrato", resourceCulture);
            }
        }
        
        public static string CodigoConvenio {
            get {
                return ResourceManager.GetString("CodigoConvenio", resourceCulture);
            }
        }
        
        public static string CodigoConvenioSeguridadSocial {
            get {
                return ResourceManager.GetString("CodigoConvenioSeguridadSocial", resourceCulture);
            }
        }
        
        public static string CodigoCorto {
            get {
                return ResourceManager.GetString("CodigoCorto", resourceCulture);
            }
        }
        
        public static string CodigoCuenta {
            get {
                return ResourceManager.GetString("CodigoCuenta", resourceCulture);
            }
        }
        
        public static string CodigoCuentaBancaria {
            get {
                return ResourceManager.GetString("CodigoCuentaBancaria", resourceCulture);
            }
        }
        
        public static string CodigoCuentaCotizacion {
            get {
                return ResourceManager.GetString("CodigoCuentaCotizacion", resourceCulture);
            }
        }
        
        public static string CodigoCuentaCotizacionConcertados {
            get {
                return ResourceManager.GetString("CodigoCuentaCotizacionConcertados", resourceCulture);
            }
        }
        
        public static string CodigoCuentaCotizacionDirectivos {
            get {
                return ResourceManager.GetString("CodigoCuentaCotizacionDirectivos", resourceCulture);
            }
        }
        
        public static string CodigoCuentaCotizacionFormacion {
            get {
                return ResourceManager.GetString("CodigoCuentaCotizacionFormacion", resourceCulture);
            }
        }
        
        public static string CodigoCuentaCotizacionMovimiento {
            get {
                return ResourceManager.GetString("CodigoCuentaCotizacionMovimiento", resourceCulture);
            }
        }
        
        public static string CodigoCuentaCotizacionObligatorio {
            get {
                return ResourceManager.GetString("CodigoCuentaCotizacionObligatorio", resourceCulture);
            }
        }
        
        public static string CodigoCuentaNAF {
            get {
                return ResourceManager.GetString("CodigoCuentaNAF", resourceCulture);
            }
        }
        
        public static string CodigoCuentaValores {
            get {
                return ResourceManager.GetString("CodigoCuentaValores", resourceCulture);
            }
        }
        
        public static string CodigoDiagnostico {
            get {
                return ResourceManager.GetString("CodigoDiagnostico", resourceCulture);
            }
        }
        
        public static string CodigoDuplicado {
            get {
                return ResourceManager.GetString("CodigoDuplicado", resourceCulture);
            }
        }
        
        public static string CodigoEmisor {
            get {
                return ResourceManager.GetString("CodigoEmisor", resourceCulture);
            }
        }
        
        public static string CodigoEmpresa {
            get {
                return ResourceManager.GetString("CodigoEmpresa", resourceCulture);
            }
        }
        
        public static string CodigoEmpresaContabilidad {
            get {
                return ResourceManager.GetString("CodigoEmpresaContabilidad", resourceCulture);
            }
        }
        
        public static string CodigoEmpresaPlan {
            get {
                return ResourceManager.GetString("CodigoEmpresaPlan", resourceCulture);
            }
        }
        
        public static string CodigoEmpresario {
            get {
                return ResourceManager.GetString("CodigoEmpresario", resourceCulture);
            }
        }
        
        public static string CodigoEntidad {
            get {
                return ResourceManager.GetString("CodigoEntidad", resourceCulture);
            }
        }
        
        public static string CodigoEntidadGestoraRequired {
            get {
                return ResourceManager.GetString("CodigoEntidadGestoraRequired", resourceCulture);
            }
        }
        
        public static string CodigoGrupoFiscal {
            get {
                return ResourceManager.GetString("CodigoGrupoFiscal", resourceCulture);
            }
        }
        
        public static string CodigoHR {
            get {
                return ResourceManager.GetString("CodigoHR", resourceCulture);
            }
        }
        
        public static string CodigoIdentificacionAreaSanitaria {
            get {
                return ResourceManager.GetString("CodigoIdentificacionAreaSanitaria", resourceCulture);
            }
        }
        
        public static string CodigoISO {
            get {
                return ResourceManager.GetString("CodigoISO", resourceCulture);
            }
        }
        
        public static string CodigoOcupacion {
            get {
                return ResourceManager.GetString("CodigoOcupacion", resourceCulture);
            }
        }
        
        public static string CodigoOcupacionProfesional {
            get {
                return ResourceManager.GetString("CodigoOcupacionProfesional", resourceCulture);
            }
        }
        
        public static string CodigoOcupacionProfesionalCorto {
            get {
                return ResourceManager.GetString("CodigoOcupacionProfesionalCorto", resourceCulture);
            }
        }
        
        public static string CodigoOficina {
            get {
                return ResourceManager.GetString("CodigoOficina", resourceCulture);
            }
        }
        
        public static string CodigoPais {
            get {
                return ResourceManager.GetString("CodigoPais", resourceCulture);
            }
        }
        
        public static string CodigoPostal {
            get {
                return ResourceManager.GetString("CodigoPostal", resourceCulture);
            }
        }
        
        public static string CodigoPostalEmpresa {
            get {
                return ResourceManager.GetString("CodigoPostalEmpresa", resourceCulture);
            }
        }
        
        public static string CodigoPostalZIP {
            get {
                return ResourceManager.GetString("CodigoPostalZIP", resourceCulture);
            }
        }
        
        public static string CodigoProgramaEmpleo {
            get {
                return ResourceManager.GetString("CodigoProgramaEmpleo", resourceCulture);
            }
        }
        
        public static string CodigoProvincia {
            get {
                return ResourceManager.GetString("CodigoProvincia", resourceCulture);
            }
        }
        
        public static string CodigoProvinciaNAF {
            get {
                return ResourceManager.GetString("CodigoProvinciaNAF", resourceCulture);
            }
        }
        
        public static string CodigoRepetido {
            get {
                return ResourceManager.GetString("CodigoRepetido", resourceCulture);
            }
        }
        
        public static string CodigosCnae {
            get {
                return ResourceManager.GetString("CodigosCnae", resourceCulture);
            }
        }
        
        public static string CodigosCno {
            get {
                return ResourceManager.GetString("CodigosCno", resourceCulture);
            }
        }
        
        public static string CodigoSector {
            get {
                return ResourceManager.GetString("CodigoSector", resourceCulture);
            }
        }
        
        public static string CodigoSeguridadSocial {
            get {
                return ResourceManager.GetString("CodigoSeguridadSocial", resourceCulture);
            }
        }
        
        public static string CodigosETCOTE {
            get {
                return ResourceManager.GetString("CodigosETCOTE", resourceCulture);
            }
        }
        
        public static string CodigoSwift {
            get {
                return ResourceManager.GetString("CodigoSwift", resourceCulture);
            }
        }
        
        public static string CodigoTrabajador {
            get {
                return ResourceManager.GetString("CodigoTrabajador", resourceCulture);
            }
        }
        
        public static string CodigoUtilizadoXOtraPlantilla {
            get {
                return ResourceManager.GetString("CodigoUtilizadoXOtraPlantilla", resourceCulture);
            }
        }
        
        public static string CodigoWebExterno {
            get {
                return ResourceManager.GetString("CodigoWebExterno", resourceCulture);
            }
        }
        
        public static string CodigoWebExterno2 {
            get {
                return ResourceManager.GetString("CodigoWebExterno2", resourceCulture);
            }
        }
        
        public static string CodigoYNombrePlantillaObligatorio {
            get {
                return ResourceManager.GetString("CodigoYNombrePlantillaObligatorio", resourceCulture);
            }
        }
        
        public static string CodLaboral {
            get {
                return ResourceManager.GetString("CodLaboral", resourceCulture);
            }
        }
        
        public static string CodProvincia {
            get {
                return ResourceManager.GetString("CodProvincia", resourceCulture);
            }
        }
        
        public static string CodSegSocial {
            get {
                return ResourceManager.GetString("CodSegSocial", resourceCulture);
            }
        }
        
        public static string CodTrabajador {
            get {
                return ResourceManager.GetString("CodTrabajador", resourceCulture);
            }
        }
        
        public static string CodTrabajadorCorto {
            get {
                return ResourceManager.GetString("CodTrabajadorCorto", resourceCulture);
            }
        }
        
        public static string Coeficiente {
            get {
                return ResourceManager.GetString("Coeficiente", resourceCulture);
            }
        }
        
        public static string CoeficienteActividadHuelgaParcialERE {
            get {
                return ResourceManager.GetString("CoeficienteActividadHuelgaParcialERE", resourceCulture);
            }
        }
        
        public static string CoeficienteCotizacionLunesSabado {
            get {
                return ResourceManager.GetString("CoeficienteCotizacionLunesSabado", resourceCulture);
            }
        }
        
        public static string CoeficienteCotizacionLunesViernes {
            get {
                return ResourceManager.GetString("CoeficienteCotizacionLunesViernes", resourceCulture);
            }
        }
        
        public static string CoeficienteDescansoAplicacion {
            get {
                return ResourceManager.GetString("CoeficienteDescansoAplicacion", resourceCulture);
            }
        }
        
        public static string CoeficienteDiasCotizacion {
            get {
                return ResourceManager.GetString("CoeficienteDiasCotizacion", resourceCulture);
            }
        }
        
        public static string CoeficienteDiasCotizacionRequired {
            get {
                return ResourceManager.GetString("CoeficienteDiasCotizacionRequired", resourceCulture);
            }
        }
        
        public static string CoeficienteEREParcial {
            get {
                return ResourceManager.GetString("CoeficienteEREParcial", resourceCulture);
            }
        }
        
        public static string CoeficienteExcluidoAsistenciaSanitaria {
            get {
                return ResourceManager.GetString("CoeficienteExcluidoAsistenciaSanitaria", resourceCulture);
            }
        }
        
        public static string CoeficienteExcluidoFarmaceutica {
            get {
                return ResourceManager.GetString("CoeficienteExcluidoFarmaceutica", resourceCulture);
            }
        }
        
        public static string CoeficienteExluidoIT {
            get {
                return ResourceManager.GetString("CoeficienteExluidoIT", resourceCulture);
            }
        }
        
        public static string CoeficienteFuncionariosIntegrados {
            get {
                return ResourceManager.GetString("CoeficienteFuncionariosIntegrados", resourceCulture);
            }
        }
        
        public static string CoeficienteJubilacion {
            get {
                return ResourceManager.GetString("CoeficienteJubilacion", resourceCulture);
            }
        }
        
        public static string CoeficienteMinimoJornada {
            get {
                return ResourceManager.GetString("CoeficienteMinimoJornada", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
