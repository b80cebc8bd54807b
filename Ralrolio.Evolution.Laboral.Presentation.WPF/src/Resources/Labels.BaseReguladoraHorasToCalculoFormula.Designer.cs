namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Labels {

        public static string BaseReguladoraHorasExtraExpedienteRegulacion {
            get {
                return ResourceManager.GetString("BaseReguladoraHorasExtraExpedienteRegulacion", resourceCulture);
            }
        }
        
        public static string BaseRetencion {
            get {
                return ResourceManager.GetString("BaseRetencion", resourceCulture);
            }
        }
        
        public static string BaseRetencionesEIngresosACuenta {
            get {
                return ResourceManager.GetString("BaseRetencionesEIngresosACuenta", resourceCulture);
            }
        }
        
        public static string Bases {
            get {
                return ResourceManager.GetString("Bases", resourceCulture);
            }
        }
        
        public static string BasesAplicacion {
            get {
                return ResourceManager.GetString("BasesAplicacion", resourceCulture);
            }
        }
        
        public static string BasesCompensaciones {
            get {
                return ResourceManager.GetString("BasesCompensaciones", resourceCulture);
            }
        }
        
        public static string BasesCotizacion {
            get {
                return ResourceManager.GetString("BasesCotizacion", resourceCulture);
            }
        }
        
        public static string BasesCotizacionDesempleo {
            get {
                return ResourceManager.GetString("BasesCotizacionDesempleo", resourceCulture);
            }
        }
        
        public static string BasesCotizacionDiasPrecendentes {
            get {
                return ResourceManager.GetString("BasesCotizacionDiasPrecendentes", resourceCulture);
            }
        }
        
        public static string BaseSeguridadSocial {
            get {
                return ResourceManager.GetString("BaseSeguridadSocial", resourceCulture);
            }
        }
        
        public static string BaseSeguridadSocialLargo {
            get {
                return ResourceManager.GetString("BaseSeguridadSocialLargo", resourceCulture);
            }
        }
        
        public static string BaseSeguridadSocialNormalizada {
            get {
                return ResourceManager.GetString("BaseSeguridadSocialNormalizada", resourceCulture);
            }
        }
        
        public static string BaseSeguridadSocialNormalizadaVacaciones {
            get {
                return ResourceManager.GetString("BaseSeguridadSocialNormalizadaVacaciones", resourceCulture);
            }
        }
        
        public static string BaseSeguridadSocialVacaciones {
            get {
                return ResourceManager.GetString("BaseSeguridadSocialVacaciones", resourceCulture);
            }
        }
        
        public static string BaseSeguridadSocialVacacionesNormalizada {
            get {
                return ResourceManager.GetString("BaseSeguridadSocialVacacionesNormalizada", resourceCulture);
            }
        }
        
        public static string BasesFormaPagoCargoCuenta {
            get {
                return ResourceManager.GetString("BasesFormaPagoCargoCuenta", resourceCulture);
            }
        }
        
        public static string BasesFormaPagoPagoElectronico {
            get {
                return ResourceManager.GetString("BasesFormaPagoPagoElectronico", resourceCulture);
            }
        }
        
        public static string BasesFormaPagoTodas {
            get {
                return ResourceManager.GetString("BasesFormaPagoTodas", resourceCulture);
            }
        }
        
        public static string BasesIndicadorRectificacionConfirmacion {
            get {
                return ResourceManager.GetString("BasesIndicadorRectificacionConfirmacion", resourceCulture);
            }
        }
        
        public static string BasesLiquidacionesComplementarias {
            get {
                return ResourceManager.GetString("BasesLiquidacionesComplementarias", resourceCulture);
            }
        }
        
        public static string BasesPeriodo {
            get {
                return ResourceManager.GetString("BasesPeriodo", resourceCulture);
            }
        }
        
        public static string BaseSSNormVac {
            get {
                return ResourceManager.GetString("BaseSSNormVac", resourceCulture);
            }
        }
        
        public static string BaseSujetaRetencionIrpf {
            get {
                return ResourceManager.GetString("BaseSujetaRetencionIrpf", resourceCulture);
            }
        }
        
        public static string BCC {
            get {
                return ResourceManager.GetString("BCC", resourceCulture);
            }
        }
        
        public static string BCCAltaAtrasosBonus {
            get {
                return ResourceManager.GetString("BCCAltaAtrasosBonus", resourceCulture);
            }
        }
        
        public static string BccAltaComplementarias {
            get {
                return ResourceManager.GetString("BccAltaComplementarias", resourceCulture);
            }
        }
        
        public static string BCCCalculada {
            get {
                return ResourceManager.GetString("BCCCalculada", resourceCulture);
            }
        }
        
        public static string BccItAtrasosBonus {
            get {
                return ResourceManager.GetString("BccItAtrasosBonus", resourceCulture);
            }
        }
        
        public static string BccItComplementarias {
            get {
                return ResourceManager.GetString("BccItComplementarias", resourceCulture);
            }
        }
        
        public static string BCCParcial {
            get {
                return ResourceManager.GetString("BCCParcial", resourceCulture);
            }
        }
        
        public static string BCCParcialTrab {
            get {
                return ResourceManager.GetString("BCCParcialTrab", resourceCulture);
            }
        }
        
        public static string BCCSinPPE {
            get {
                return ResourceManager.GetString("BCCSinPPE", resourceCulture);
            }
        }
        
        public static string BCCTotal {
            get {
                return ResourceManager.GetString("BCCTotal", resourceCulture);
            }
        }
        
        public static string BCImporteConceptosSalarialesContingenciasComunesMasImportePagasDistribuidasProrrataPagasExtra {
            get {
                return ResourceManager.GetString("BCImporteConceptosSalarialesContingenciasComunesMasImportePagasDistribuidasProrr" +
                        "ataPagasExtra", resourceCulture);
            }
        }
        
        public static string BCImporteConceptosSalarialesContingenciasProfesionalesMasImportePagasDistribuidasMasProrrataPagasExtra {
            get {
                return ResourceManager.GetString("BCImporteConceptosSalarialesContingenciasProfesionalesMasImportePagasDistribuidas" +
                        "MasProrrataPagasExtra", resourceCulture);
            }
        }
        
        public static string BCImporteConceptosSalarialesMasImportePagasDistribuidas {
            get {
                return ResourceManager.GetString("BCImporteConceptosSalarialesMasImportePagasDistribuidas", resourceCulture);
            }
        }
        
        public static string BCImporteConceptosSalarialesTributaIRPFImportePagasDistribuidas {
            get {
                return ResourceManager.GetString("BCImporteConceptosSalarialesTributaIRPFImportePagasDistribuidas", resourceCulture);
            }
        }
        
        public static string BCP {
            get {
                return ResourceManager.GetString("BCP", resourceCulture);
            }
        }
        
        public static string BcpAltaAtrasosBonus {
            get {
                return ResourceManager.GetString("BcpAltaAtrasosBonus", resourceCulture);
            }
        }
        
        public static string BcpAltaComplementarias {
            get {
                return ResourceManager.GetString("BcpAltaComplementarias", resourceCulture);
            }
        }
        
        public static string BCPCalculada {
            get {
                return ResourceManager.GetString("BCPCalculada", resourceCulture);
            }
        }
        
        public static string BcpItAtrasosBonus {
            get {
                return ResourceManager.GetString("BcpItAtrasosBonus", resourceCulture);
            }
        }
        
        public static string BcpItComplementarias {
            get {
                return ResourceManager.GetString("BcpItComplementarias", resourceCulture);
            }
        }
        
        public static string BCPParcial {
            get {
                return ResourceManager.GetString("BCPParcial", resourceCulture);
            }
        }
        
        public static string BCPParcialTrab {
            get {
                return ResourceManager.GetString("BCPParcialTrab", resourceCulture);
            }
        }
        
        public static string BCPTotal {
            get {
                return ResourceManager.GetString("BCPTotal", resourceCulture);
            }
        }
        
        public static string BDesempleoPlur {
            get {
                return ResourceManager.GetString("BDesempleoPlur", resourceCulture);
            }
        }
        
        public static string BDNoCompatibleModeloEntidad {
            get {
                return ResourceManager.GetString("BDNoCompatibleModeloEntidad", resourceCulture);
            }
        }
        
        public static string BDNoExiste {
            get {
                return ResourceManager.GetString("BDNoExiste", resourceCulture);
            }
        }
        
        public static string BeneficiarioAcreditado {
            get {
                return ResourceManager.GetString("BeneficiarioAcreditado", resourceCulture);
            }
        }
        
        public static string BeneficiarioCeutaMelilla {
            get {
                return ResourceManager.GetString("BeneficiarioCeutaMelilla", resourceCulture);
            }
        }
        
        public static string BeneficiarioCtFormacionArt23RDL1_2023 {
            get {
                return ResourceManager.GetString("BeneficiarioCtFormacionArt23RDL1_2023", resourceCulture);
            }
        }
        
        public static string BeneficiariodesubsidiopordesempleoMayorde52anyos {
            get {
                return ResourceManager.GetString("BeneficiariodesubsidiopordesempleoMayorde52anyos", resourceCulture);
            }
        }
        
        public static string BeneficiarioFNGJBajaCualificacion {
            get {
                return ResourceManager.GetString("BeneficiarioFNGJBajaCualificacion", resourceCulture);
            }
        }
        
        public static string BeneficiarioFormacionPracticaCooperativaSociedadLaboral {
            get {
                return ResourceManager.GetString("BeneficiarioFormacionPracticaCooperativaSociedadLaboral", resourceCulture);
            }
        }
        
        public static string BeneficiarioIncorporacionSociosCoopSocLabArt28RDL1_2023 {
            get {
                return ResourceManager.GetString("BeneficiarioIncorporacionSociosCoopSocLabArt28RDL1_2023", resourceCulture);
            }
        }
        
        public static string Beneficiarioprestaciondedesempleo {
            get {
                return ResourceManager.GetString("Beneficiarioprestaciondedesempleo", resourceCulture);
            }
        }
        
        public static string BeneficiarioPrestacionDesempleoalquefaltaunanyooomasdepercepciondeprestacion {
            get {
                return ResourceManager.GetString("BeneficiarioPrestacionDesempleoalquefaltaunanyooomasdepercepciondeprestacion", resourceCulture);
            }
        }
        
        public static string BeneficiarioPrestacionDesempleoContributivaoAsistencialdurantemasde1anyo {
            get {
                return ResourceManager.GetString("BeneficiarioPrestacionDesempleoContributivaoAsistencialdurantemasde1anyo", resourceCulture);
            }
        }
        
        public static string BeneficiarioSistemaNacionalGarantia {
            get {
                return ResourceManager.GetString("BeneficiarioSistemaNacionalGarantia", resourceCulture);
            }
        }
        
        public static string BeneficiarioSistemaNacionalGarantiaJuvenil {
            get {
                return ResourceManager.GetString("BeneficiarioSistemaNacionalGarantiaJuvenil", resourceCulture);
            }
        }
        
        public static string BeneficiarioSistemaNacionalGarantiaJuvenilRequired {
            get {
                return ResourceManager.GetString("BeneficiarioSistemaNacionalGarantiaJuvenilRequired", resourceCulture);
            }
        }
        
        public static string BeneficiarioSolicitado {
            get {
                return ResourceManager.GetString("BeneficiarioSolicitado", resourceCulture);
            }
        }
        
        public static string BeneficiarioTransfCtFijoDiscSEAArt29RDL1_2023 {
            get {
                return ResourceManager.GetString("BeneficiarioTransfCtFijoDiscSEAArt29RDL1_2023", resourceCulture);
            }
        }
        
        public static string BesteEtekinBatzuk {
            get {
                return ResourceManager.GetString("BesteEtekinBatzuk", resourceCulture);
            }
        }
        
        public static string BFogasaPlur {
            get {
                return ResourceManager.GetString("BFogasaPlur", resourceCulture);
            }
        }
        
        public static string BFormProfPlur {
            get {
                return ResourceManager.GetString("BFormProfPlur", resourceCulture);
            }
        }
        
        public static string BHCompl {
            get {
                return ResourceManager.GetString("BHCompl", resourceCulture);
            }
        }
        
        public static string BHEstruct {
            get {
                return ResourceManager.GetString("BHEstruct", resourceCulture);
            }
        }
        
        public static string BHExtras {
            get {
                return ResourceManager.GetString("BHExtras", resourceCulture);
            }
        }
        
        public static string Bienios {
            get {
                return ResourceManager.GetString("Bienios", resourceCulture);
            }
        }
        
        public static string BIRPF {
            get {
                return ResourceManager.GetString("BIRPF", resourceCulture);
            }
        }
        
        public static string Bizkaia {
            get {
                return ResourceManager.GetString("Bizkaia", resourceCulture);
            }
        }
        
        public static string Bloque {
            get {
                return ResourceManager.GetString("Bloque", resourceCulture);
            }
        }
        
        public static string Bloquear {
            get {
                return ResourceManager.GetString("Bloquear", resourceCulture);
            }
        }
        
        public static string BloquearCalculo {
            get {
                return ResourceManager.GetString("BloquearCalculo", resourceCulture);
            }
        }
        
        public static string BloquearEdicionDeclarado {
            get {
                return ResourceManager.GetString("BloquearEdicionDeclarado", resourceCulture);
            }
        }
        
        public static string BloqueoCalculoNominas {
            get {
                return ResourceManager.GetString("BloqueoCalculoNominas", resourceCulture);
            }
        }
        
        public static string BloqueoExitoso {
            get {
                return ResourceManager.GetString("BloqueoExitoso", resourceCulture);
            }
        }
        
        public static string BloqueoProcesos {
            get {
                return ResourceManager.GetString("BloqueoProcesos", resourceCulture);
            }
        }
        
        public static string BOE {
            get {
                return ResourceManager.GetString("BOE", resourceCulture);
            }
        }
        
        public static string Boletin {
            get {
                return ResourceManager.GetString("Boletin", resourceCulture);
            }
        }
        
        public static string Bonif {
            get {
                return ResourceManager.GetString("Bonif", resourceCulture);
            }
        }
        
        public static string Bonificacion {
            get {
                return ResourceManager.GetString("Bonificacion", resourceCulture);
            }
        }
        
        public static string BonificacionAccidentesTrabajoEnfermedadesProfesionales {
            get {
                return ResourceManager.GetString("BonificacionAccidentesTrabajoEnfermedadesProfesionales", resourceCulture);
            }
        }
        
        public static string BonificacionContingenciasComunes {
            get {
                return ResourceManager.GetString("BonificacionContingenciasComunes", resourceCulture);
            }
        }
        
        public static string BonificacionDesempleo {
            get {
                return ResourceManager.GetString("BonificacionDesempleo", resourceCulture);
            }
        }
        
        public static string Bonificaciones {
            get {
                return ResourceManager.GetString("Bonificaciones", resourceCulture);
            }
        }
        
        public static string BonificacionesEuskera {
            get {
                return ResourceManager.GetString("BonificacionesEuskera", resourceCulture);
            }
        }
        
        public static string BonificacionesGrupoTarifa {
            get {
                return ResourceManager.GetString("BonificacionesGrupoTarifa", resourceCulture);
            }
        }
        
        public static string BonificacionesSeguridadSocial {
            get {
                return ResourceManager.GetString("BonificacionesSeguridadSocial", resourceCulture);
            }
        }
        
        public static string BonificacionFechaConcesion {
            get {
                return ResourceManager.GetString("BonificacionFechaConcesion", resourceCulture);
            }
        }
        
        public static string BonificacionFechaFinSuspension {
            get {
                return ResourceManager.GetString("BonificacionFechaFinSuspension", resourceCulture);
            }
        }
        
        public static string BonificacionFechaInicioSuspension {
            get {
                return ResourceManager.GetString("BonificacionFechaInicioSuspension", resourceCulture);
            }
        }
        
        public static string BonificacionFechaVencimiento {
            get {
                return ResourceManager.GetString("BonificacionFechaVencimiento", resourceCulture);
            }
        }
        
        public static string BonificacionFondoGarantiaSalarial {
            get {
                return ResourceManager.GetString("BonificacionFondoGarantiaSalarial", resourceCulture);
            }
        }
        
        public static string BonificacionFormacionContinua {
            get {
                return ResourceManager.GetString("BonificacionFormacionContinua", resourceCulture);
            }
        }
        
        public static string BonificacionFormacionProfesional {
            get {
                return ResourceManager.GetString("BonificacionFormacionProfesional", resourceCulture);
            }
        }
        
        public static string BonificacionGarantiaJuvenil {
            get {
                return ResourceManager.GetString("BonificacionGarantiaJuvenil", resourceCulture);
            }
        }
        
        public static string BonificacionHorasExtra {
            get {
                return ResourceManager.GetString("BonificacionHorasExtra", resourceCulture);
            }
        }
        
        public static string BonificacionHorasExtraEstructurales {
            get {
                return ResourceManager.GetString("BonificacionHorasExtraEstructurales", resourceCulture);
            }
        }
        
        public static string BonificacionMujeres {
            get {
                return ResourceManager.GetString("BonificacionMujeres", resourceCulture);
            }
        }
        
        public static string BonificacionPrimerTrabajador {
            get {
                return ResourceManager.GetString("BonificacionPrimerTrabajador", resourceCulture);
            }
        }
        
        public static string BonificacionProporcionalJornadaTrabajo {
            get {
                return ResourceManager.GetString("BonificacionProporcionalJornadaTrabajo", resourceCulture);
            }
        }
        
        public static string BonificacionReduccionSeguridadSocial {
            get {
                return ResourceManager.GetString("BonificacionReduccionSeguridadSocial", resourceCulture);
            }
        }
        
        public static string BonificacionSegSocial {
            get {
                return ResourceManager.GetString("BonificacionSegSocial", resourceCulture);
            }
        }
        
        public static string BonificacionSeguridadSocial {
            get {
                return ResourceManager.GetString("BonificacionSeguridadSocial", resourceCulture);
            }
        }
        
        public static string BonificacionTrabajadorNoDefinidoTipoBonificacion {
            get {
                return ResourceManager.GetString("BonificacionTrabajadorNoDefinidoTipoBonificacion", resourceCulture);
            }
        }
        
        public static string BonificacionTrabajadorNoRelacionadaBonificacion {
            get {
                return ResourceManager.GetString("BonificacionTrabajadorNoRelacionadaBonificacion", resourceCulture);
            }
        }
        
        public static string BonificacionXNoConfigSitacionAplicacion {
            get {
                return ResourceManager.GetString("BonificacionXNoConfigSitacionAplicacion", resourceCulture);
            }
        }
        
        public static string BonificacionYaContieneLienaX {
            get {
                return ResourceManager.GetString("BonificacionYaContieneLienaX", resourceCulture);
            }
        }
        
        public static string BonificarContingenciasComunesIT {
            get {
                return ResourceManager.GetString("BonificarContingenciasComunesIT", resourceCulture);
            }
        }
        
        public static string BonifSS {
            get {
                return ResourceManager.GetString("BonifSS", resourceCulture);
            }
        }
        
        public static string Bonus {
            get {
                return ResourceManager.GetString("Bonus", resourceCulture);
            }
        }
        
        public static string BonusEliminados {
            get {
                return ResourceManager.GetString("BonusEliminados", resourceCulture);
            }
        }
        
        public static string BonusError {
            get {
                return ResourceManager.GetString("BonusError", resourceCulture);
            }
        }
        
        public static string BonusErrorValorCero {
            get {
                return ResourceManager.GetString("BonusErrorValorCero", resourceCulture);
            }
        }
        
        public static string BonusGuardados {
            get {
                return ResourceManager.GetString("BonusGuardados", resourceCulture);
            }
        }
        
        public static string BonusMinimizado {
            get {
                return ResourceManager.GetString("BonusMinimizado", resourceCulture);
            }
        }
        
        public static string BonusProrrateado {
            get {
                return ResourceManager.GetString("BonusProrrateado", resourceCulture);
            }
        }
        
        public static string BorradoDeAsientos {
            get {
                return ResourceManager.GetString("BorradoDeAsientos", resourceCulture);
            }
        }
        
        public static string BorradoPeriodos {
            get {
                return ResourceManager.GetString("BorradoPeriodos", resourceCulture);
            }
        }
        
        public static string BorradoTrabajadores {
            get {
                return ResourceManager.GetString("BorradoTrabajadores", resourceCulture);
            }
        }
        
        public static string Borrar {
            get {
                return ResourceManager.GetString("Borrar", resourceCulture);
            }
        }
        
        public static string BorrarCalculosAcumuladosIRPF {
            get {
                return ResourceManager.GetString("BorrarCalculosAcumuladosIRPF", resourceCulture);
            }
        }
        
        public static string BorrarCalculosAtrasos {
            get {
                return ResourceManager.GetString("BorrarCalculosAtrasos", resourceCulture);
            }
        }
        
        public static string BorrarCalculosBonus {
            get {
                return ResourceManager.GetString("BorrarCalculosBonus", resourceCulture);
            }
        }
        
        public static string BorrarCalculosLiquidacionesComplementarias {
            get {
                return ResourceManager.GetString("BorrarCalculosLiquidacionesComplementarias", resourceCulture);
            }
        }
        
        public static string BorrarCalculosNominasPagasFiniquitos {
            get {
                return ResourceManager.GetString("BorrarCalculosNominasPagasFiniquitos", resourceCulture);
            }
        }
        
        public static string BorrarVariacionesTrabajadores {
            get {
                return ResourceManager.GetString("BorrarVariacionesTrabajadores", resourceCulture);
            }
        }
        
        public static string BRDAccidente {
            get {
                return ResourceManager.GetString("BRDAccidente", resourceCulture);
            }
        }
        
        public static string BRDCC {
            get {
                return ResourceManager.GetString("BRDCC", resourceCulture);
            }
        }
        
        public static string BRDCCCorto {
            get {
                return ResourceManager.GetString("BRDCCCorto", resourceCulture);
            }
        }
        
        public static string BRDCP {
            get {
                return ResourceManager.GetString("BRDCP", resourceCulture);
            }
        }
        
        public static string BRDCPCorto {
            get {
                return ResourceManager.GetString("BRDCPCorto", resourceCulture);
            }
        }
        
        public static string BRDEnfermedad {
            get {
                return ResourceManager.GetString("BRDEnfermedad", resourceCulture);
            }
        }
        
        public static string BRDHorasExtra {
            get {
                return ResourceManager.GetString("BRDHorasExtra", resourceCulture);
            }
        }
        
        public static string Brecha {
            get {
                return ResourceManager.GetString("Brecha", resourceCulture);
            }
        }
        
        public static string Bruto {
            get {
                return ResourceManager.GetString("Bruto", resourceCulture);
            }
        }
        
        public static string BrutoCotizable {
            get {
                return ResourceManager.GetString("BrutoCotizable", resourceCulture);
            }
        }
        
        public static string BrutoCotizableCC {
            get {
                return ResourceManager.GetString("BrutoCotizableCC", resourceCulture);
            }
        }
        
        public static string BrutoCotizableCP {
            get {
                return ResourceManager.GetString("BrutoCotizableCP", resourceCulture);
            }
        }
        
        public static string BrutoLiquido {
            get {
                return ResourceManager.GetString("BrutoLiquido", resourceCulture);
            }
        }
        
        public static string BrutoNetoBD {
            get {
                return ResourceManager.GetString("BrutoNetoBD", resourceCulture);
            }
        }
        
        public static string BrutoNetoBH {
            get {
                return ResourceManager.GetString("BrutoNetoBH", resourceCulture);
            }
        }
        
        public static string BrutoNetoBM {
            get {
                return ResourceManager.GetString("BrutoNetoBM", resourceCulture);
            }
        }
        
        public static string BrutoNetoND {
            get {
                return ResourceManager.GetString("BrutoNetoND", resourceCulture);
            }
        }
        
        public static string BrutoNetoNH {
            get {
                return ResourceManager.GetString("BrutoNetoNH", resourceCulture);
            }
        }
        
        public static string BrutoNetoNM {
            get {
                return ResourceManager.GetString("BrutoNetoNM", resourceCulture);
            }
        }
        
        public static string BrutoNoCotizable {
            get {
                return ResourceManager.GetString("BrutoNoCotizable", resourceCulture);
            }
        }
        
        public static string BrutoNomina {
            get {
                return ResourceManager.GetString("BrutoNomina", resourceCulture);
            }
        }
        
        public static string BrutoPagaExtra {
            get {
                return ResourceManager.GetString("BrutoPagaExtra", resourceCulture);
            }
        }
        
        public static string BTerminoEjercicio {
            get {
                return ResourceManager.GetString("BTerminoEjercicio", resourceCulture);
            }
        }
        
        public static string BTotalDeducir {
            get {
                return ResourceManager.GetString("BTotalDeducir", resourceCulture);
            }
        }
        
        public static string BTotalDeducirNumeros {
            get {
                return ResourceManager.GetString("BTotalDeducirNumeros", resourceCulture);
            }
        }
        
        public static string Bueno {
            get {
                return ResourceManager.GetString("Bueno", resourceCulture);
            }
        }
        
        public static string BuscandoEmpresasSeleccionables {
            get {
                return ResourceManager.GetString("BuscandoEmpresasSeleccionables", resourceCulture);
            }
        }
        
        public static string Buscar {
            get {
                return ResourceManager.GetString("Buscar", resourceCulture);
            }
        }
        
        public static string BusquedaEmpresaError {
            get {
                return ResourceManager.GetString("BusquedaEmpresaError", resourceCulture);
            }
        }
        
        public static string BusquedaSinResultados {
            get {
                return ResourceManager.GetString("BusquedaSinResultados", resourceCulture);
            }
        }
        
        public static string BusVenida {
            get {
                return ResourceManager.GetString("BusVenida", resourceCulture);
            }
        }
        
        public static string BusVuelta {
            get {
                return ResourceManager.GetString("BusVuelta", resourceCulture);
            }
        }
        
        public static string CadenasClientes {
            get {
                return ResourceManager.GetString("CadenasClientes", resourceCulture);
            }
        }
        
        public static string CAF {
            get {
                return ResourceManager.GetString("CAF", resourceCulture);
            }
        }
        
        public static string Calculado {
            get {
                return ResourceManager.GetString("Calculado", resourceCulture);
            }
        }
        
        public static string Calculando {
            get {
                return ResourceManager.GetString("Calculando", resourceCulture);
            }
        }
        
        public static string CalculadoNavarra {
            get {
                return ResourceManager.GetString("CalculadoNavarra", resourceCulture);
            }
        }
        
        public static string CalculandoModelo {
            get {
                return ResourceManager.GetString("CalculandoModelo", resourceCulture);
            }
        }
        
        public static string CalculandoNominas {
            get {
                return ResourceManager.GetString("CalculandoNominas", resourceCulture);
            }
        }
        
        public static string Calcular {
            get {
                return ResourceManager.GetString("Calcular", resourceCulture);
            }
        }
        
        public static string CalcularBonificaciones {
            get {
                return ResourceManager.GetString("CalcularBonificaciones", resourceCulture);
            }
        }
        
        public static string CalcularCreditoFormacionContinua {
            get {
                return ResourceManager.GetString("CalcularCreditoFormacionContinua", resourceCulture);
            }
        }
        
        public static string CalcularFiniquitoDeFechaBaja {
            get {
                return ResourceManager.GetString("CalcularFiniquitoDeFechaBaja", resourceCulture);
            }
        }
        
        public static string CalcularHistoricoPagasExtras {
            get {
                return ResourceManager.GetString("CalcularHistoricoPagasExtras", resourceCulture);
            }
        }
        
        public static string CalcularIRPF {
            get {
                return ResourceManager.GetString("CalcularIRPF", resourceCulture);
            }
        }
        
        public static string CalcularMes01 {
            get {
                return ResourceManager.GetString("CalcularMes01", resourceCulture);
            }
        }
        
        public static string CalcularMes02 {
            get {
                return ResourceManager.GetString("CalcularMes02", resourceCulture);
            }
        }
        
        public static string CalcularMes03 {
            get {
                return ResourceManager.GetString("CalcularMes03", resourceCulture);
            }
        }
        
        public static string CalcularMes04 {
            get {
                return ResourceManager.GetString("CalcularMes04", resourceCulture);
            }
        }
        
        public static string CalcularMes05 {
            get {
                return ResourceManager.GetString("CalcularMes05", resourceCulture);
            }
        }
        
        public static string CalcularMes06 {
            get {
                return ResourceManager.GetString("CalcularMes06", resourceCulture);
            }
        }
        
        public static string CalcularMes07 {
            get {
                return ResourceManager.GetString("CalcularMes07", resourceCulture);
            }
        }
        
        public static string CalcularMes08 {
            get {
                return ResourceManager.GetString("CalcularMes08", resourceCulture);
            }
        }
        
        public static string CalcularMes09 {
            get {
                return ResourceManager.GetString("CalcularMes09", resourceCulture);
            }
        }
        
        public static string CalcularMes10 {
            get {
                return ResourceManager.GetString("CalcularMes10", resourceCulture);
            }
        }
        
        public static string CalcularMes11 {
            get {
                return ResourceManager.GetString("CalcularMes11", resourceCulture);
            }
        }
        
        public static string CalcularMes12 {
            get {
                return ResourceManager.GetString("CalcularMes12", resourceCulture);
            }
        }
        
        public static string CalcularNomina {
            get {
                return ResourceManager.GetString("CalcularNomina", resourceCulture);
            }
        }
        
        public static string CalcularNominas {
            get {
                return ResourceManager.GetString("CalcularNominas", resourceCulture);
            }
        }
        
        public static string CalcularPagasNomina {
            get {
                return ResourceManager.GetString("CalcularPagasNomina", resourceCulture);
            }
        }
        
        public static string CalcularPrestacion {
            get {
                return ResourceManager.GetString("CalcularPrestacion", resourceCulture);
            }
        }
        
        public static string CalcularReduccionPPESS {
            get {
                return ResourceManager.GetString("CalcularReduccionPPESS", resourceCulture);
            }
        }
        
        public static string CalcularSalariosTramitacion {
            get {
                return ResourceManager.GetString("CalcularSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string CalcularSolo {
            get {
                return ResourceManager.GetString("CalcularSolo", resourceCulture);
            }
        }
        
        public static string CalcularTrabajadoresEnBaja {
            get {
                return ResourceManager.GetString("CalcularTrabajadoresEnBaja", resourceCulture);
            }
        }
        
        public static string CalcularVacacionesNoDisfrutadasEjercicioAnterior {
            get {
                return ResourceManager.GetString("CalcularVacacionesNoDisfrutadasEjercicioAnterior", resourceCulture);
            }
        }
        
        public static string CalculateIRPF {
            get {
                return ResourceManager.GetString("CalculateIRPF", resourceCulture);
            }
        }
        
        public static string CalculateIRPFAntes {
            get {
                return ResourceManager.GetString("CalculateIRPFAntes", resourceCulture);
            }
        }
        
        public static string CalculateIRPFForzado {
            get {
                return ResourceManager.GetString("CalculateIRPFForzado", resourceCulture);
            }
        }
        
        public static string Calculo {
            get {
                return ResourceManager.GetString("Calculo", resourceCulture);
            }
        }
        
        public static string CalculoAtrasos {
            get {
                return ResourceManager.GetString("CalculoAtrasos", resourceCulture);
            }
        }
        
        public static string CalculoAtrasos2 {
            get {
                return ResourceManager.GetString("CalculoAtrasos2", resourceCulture);
            }
        }
        
        public static string CalculoAtrasosAutomaticos {
            get {
                return ResourceManager.GetString("CalculoAtrasosAutomaticos", resourceCulture);
            }
        }
        
        public static string CalculoAutomatico {
            get {
                return ResourceManager.GetString("CalculoAutomatico", resourceCulture);
            }
        }
        
        public static string CalculoBasesCotizacion {
            get {
                return ResourceManager.GetString("CalculoBasesCotizacion", resourceCulture);
            }
        }
        
        public static string CalculoBonus {
            get {
                return ResourceManager.GetString("CalculoBonus", resourceCulture);
            }
        }
        
        public static string CalculoCoeficienteTParcialPorDia {
            get {
                return ResourceManager.GetString("CalculoCoeficienteTParcialPorDia", resourceCulture);
            }
        }
        
        public static string CalculoDeclaraciones {
            get {
                return ResourceManager.GetString("CalculoDeclaraciones", resourceCulture);
            }
        }
        
        public static string CalculoDeclaracionesMasivo {
            get {
                return ResourceManager.GetString("CalculoDeclaracionesMasivo", resourceCulture);
            }
        }
        
        public static string CalculoDeDeclaraciones {
            get {
                return ResourceManager.GetString("CalculoDeDeclaraciones", resourceCulture);
            }
        }
        
        public static string CalculoDeNominas {
            get {
                return ResourceManager.GetString("CalculoDeNominas", resourceCulture);
            }
        }
        
        public static string CalculoFiniquito {
            get {
                return ResourceManager.GetString("CalculoFiniquito", resourceCulture);
            }
        }
        
        public static string CalculoFormula {
            get {
                return ResourceManager.GetString("CalculoFormula", resourceCulture);
            }
        }
        
        public static string CalculoFormulaAbreviado {
            get {
                return ResourceManager.GetString("CalculoFormulaAbreviado", resourceCulture);
            }
        }
    }
}
