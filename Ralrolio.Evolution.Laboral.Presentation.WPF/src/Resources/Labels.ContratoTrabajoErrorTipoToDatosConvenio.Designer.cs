namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {
        
        public static string ContratoTrabajoErrorTipoContrato {
            get {
                return ResourceManager.GetString("ContratoTrabajoErrorTipoContrato", resourceCulture);
            }
        }
        
        public static string ContratoTrabajoErrorXml {
            get {
                return ResourceManager.GetString("ContratoTrabajoErrorXml", resourceCulture);
            }
        }
        
        public static string ContratoTrabajoRuta {
            get {
                return ResourceManager.GetString("ContratoTrabajoRuta", resourceCulture);
            }
        }
        
        public static string ContratoTrabajoXml {
            get {
                return ResourceManager.GetString("ContratoTrabajoXml", resourceCulture);
            }
        }
        
        public static string ContratoXNoEstaCentroY {
            get {
                return ResourceManager.GetString("ContratoXNoEstaCentroY", resourceCulture);
            }
        }
        
        public static string ContribuyentesQueAplicanMinimosPorAscendiente {
            get {
                return ResourceManager.GetString("ContribuyentesQueAplicanMinimosPorAscendiente", resourceCulture);
            }
        }
        
        public static string ContribuyentesQueAplicanMinimosPorAscendienteError {
            get {
                return ResourceManager.GetString("ContribuyentesQueAplicanMinimosPorAscendienteError", resourceCulture);
            }
        }
        
        public static string ControlCertificados {
            get {
                return ResourceManager.GetString("ControlCertificados", resourceCulture);
            }
        }
        
        public static string ControlINSSDuracion12Meses {
            get {
                return ResourceManager.GetString("ControlINSSDuracion12Meses", resourceCulture);
            }
        }
        
        public static string ControlRoles {
            get {
                return ResourceManager.GetString("ControlRoles", resourceCulture);
            }
        }
        
        public static string ControlUsuarios {
            get {
                return ResourceManager.GetString("ControlUsuarios", resourceCulture);
            }
        }
        
        public static string Convenio {
            get {
                return ResourceManager.GetString("Convenio", resourceCulture);
            }
        }
        
        public static string ConvenioAActualizar {
            get {
                return ResourceManager.GetString("ConvenioAActualizar", resourceCulture);
            }
        }
        
        public static string ConvenioAAsignar {
            get {
                return ResourceManager.GetString("ConvenioAAsignar", resourceCulture);
            }
        }
        
        public static string ConvenioAsignadoTrabajadorNoExiste {
            get {
                return ResourceManager.GetString("ConvenioAsignadoTrabajadorNoExiste", resourceCulture);
            }
        }
        
        public static string ConvenioCentro {
            get {
                return ResourceManager.GetString("ConvenioCentro", resourceCulture);
            }
        }
        
        public static string ConvenioColectivo {
            get {
                return ResourceManager.GetString("ConvenioColectivo", resourceCulture);
            }
        }
        
        public static string ConvenioError {
            get {
                return ResourceManager.GetString("ConvenioError", resourceCulture);
            }
        }
        
        public static string ConvenioGuardadoDeseaVisualizarlo {
            get {
                return ResourceManager.GetString("ConvenioGuardadoDeseaVisualizarlo", resourceCulture);
            }
        }
        
        public static string ConvenioMaestro {
            get {
                return ResourceManager.GetString("ConvenioMaestro", resourceCulture);
            }
        }
        
        public static string ConvenioModelo {
            get {
                return ResourceManager.GetString("ConvenioModelo", resourceCulture);
            }
        }
        
        public static string ConvenioNuevo {
            get {
                return ResourceManager.GetString("ConvenioNuevo", resourceCulture);
            }
        }
        
        public static string ConvenioNuevoError {
            get {
                return ResourceManager.GetString("ConvenioNuevoError", resourceCulture);
            }
        }
        
        public static string Convenios {
            get {
                return ResourceManager.GetString("Convenios", resourceCulture);
            }
        }
        
        public static string ConveniosCategorias {
            get {
                return ResourceManager.GetString("ConveniosCategorias", resourceCulture);
            }
        }
        
        public static string ConveniosDeseaContratar {
            get {
                return ResourceManager.GetString("ConveniosDeseaContratar", resourceCulture);
            }
        }
        
        public static string ConveniosVideo {
            get {
                return ResourceManager.GetString("ConveniosVideo", resourceCulture);
            }
        }
        
        public static string ConvenioTrabajador {
            get {
                return ResourceManager.GetString("ConvenioTrabajador", resourceCulture);
            }
        }
        
        public static string ConvenioXNoEstaCentroY {
            get {
                return ResourceManager.GetString("ConvenioXNoEstaCentroY", resourceCulture);
            }
        }
        
        public static string ConvenioYaExiste {
            get {
                return ResourceManager.GetString("ConvenioYaExiste", resourceCulture);
            }
        }
        
        public static string ConversionAIndefinidoTrabajadoresAgrarios {
            get {
                return ResourceManager.GetString("ConversionAIndefinidoTrabajadoresAgrarios", resourceCulture);
            }
        }
        
        public static string CopiaBasica {
            get {
                return ResourceManager.GetString("CopiaBasica", resourceCulture);
            }
        }
        
        public static string CopiaClaveCalculoEImporteFijoVacaciones {
            get {
                return ResourceManager.GetString("CopiaClaveCalculoEImporteFijoVacaciones", resourceCulture);
            }
        }
        
        public static string CopiaDelListadoResumenRecibiXTrabajador {
            get {
                return ResourceManager.GetString("CopiaDelListadoResumenRecibiXTrabajador", resourceCulture);
            }
        }
        
        public static string CopiarHorasDeLaJornada {
            get {
                return ResourceManager.GetString("CopiarHorasDeLaJornada", resourceCulture);
            }
        }
        
        public static string CopiasSeguridad {
            get {
                return ResourceManager.GetString("CopiasSeguridad", resourceCulture);
            }
        }
        
        public static string CorrectamenteGenerada {
            get {
                return ResourceManager.GetString("CorrectamenteGenerada", resourceCulture);
            }
        }
        
        public static string Correctos {
            get {
                return ResourceManager.GetString("Correctos", resourceCulture);
            }
        }
        
        public static string CorreoElectronico {
            get {
                return ResourceManager.GetString("CorreoElectronico", resourceCulture);
            }
        }
        
        public static string CorresponsabilidadLactante {
            get {
                return ResourceManager.GetString("CorresponsabilidadLactante", resourceCulture);
            }
        }
        
        public static string Corto {
            get {
                return ResourceManager.GetString("Corto", resourceCulture);
            }
        }
        
        public static string CosteDiario {
            get {
                return ResourceManager.GetString("CosteDiario", resourceCulture);
            }
        }
        
        public static string CosteEmpresa {
            get {
                return ResourceManager.GetString("CosteEmpresa", resourceCulture);
            }
        }
        
        public static string CosteEmpresaEuskera {
            get {
                return ResourceManager.GetString("CosteEmpresaEuskera", resourceCulture);
            }
        }
        
        public static string CosteFLCConstruccion {
            get {
                return ResourceManager.GetString("CosteFLCConstruccion", resourceCulture);
            }
        }
        
        public static string CosteHoraDevengada {
            get {
                return ResourceManager.GetString("CosteHoraDevengada", resourceCulture);
            }
        }
        
        public static string CosteHorasTutoria {
            get {
                return ResourceManager.GetString("CosteHorasTutoria", resourceCulture);
            }
        }
        
        public static string CosteSeguridadSocialEmpresa {
            get {
                return ResourceManager.GetString("CosteSeguridadSocialEmpresa", resourceCulture);
            }
        }
        
        public static string CostesEmpresa {
            get {
                return ResourceManager.GetString("CostesEmpresa", resourceCulture);
            }
        }
        
        public static string CosteTC1 {
            get {
                return ResourceManager.GetString("CosteTC1", resourceCulture);
            }
        }
        
        public static string CotAdicionalSolidaridad {
            get {
                return ResourceManager.GetString("CotAdicionalSolidaridad", resourceCulture);
            }
        }
        
        public static string CotAdicionalSolidaridadEuskera {
            get {
                return ResourceManager.GetString("CotAdicionalSolidaridadEuskera", resourceCulture);
            }
        }
        
        public static string CotizacionACargoEmpresa {
            get {
                return ResourceManager.GetString("CotizacionACargoEmpresa", resourceCulture);
            }
        }
        
        public static string CotizacionAccidenteIMS {
            get {
                return ResourceManager.GetString("CotizacionAccidenteIMS", resourceCulture);
            }
        }
        
        public static string CotizacionAccidenteIT {
            get {
                return ResourceManager.GetString("CotizacionAccidenteIT", resourceCulture);
            }
        }
        
        public static string CotizacionAccidenteITIMS {
            get {
                return ResourceManager.GetString("CotizacionAccidenteITIMS", resourceCulture);
            }
        }
        
        public static string CotizacionAnyoAnteriorHorasExtras {
            get {
                return ResourceManager.GetString("CotizacionAnyoAnteriorHorasExtras", resourceCulture);
            }
        }
        
        public static string CotizacionAnyoAnteriorOtrosConceptos {
            get {
                return ResourceManager.GetString("CotizacionAnyoAnteriorOtrosConceptos", resourceCulture);
            }
        }
        
        public static string CotizacionCeseArmadores {
            get {
                return ResourceManager.GetString("CotizacionCeseArmadores", resourceCulture);
            }
        }
        
        public static string CotizacionClero {
            get {
                return ResourceManager.GetString("CotizacionClero", resourceCulture);
            }
        }
        
        public static string CotizacionContingenciasGenerales {
            get {
                return ResourceManager.GetString("CotizacionContingenciasGenerales", resourceCulture);
            }
        }
        
        public static string CotizacionDesempleo {
            get {
                return ResourceManager.GetString("CotizacionDesempleo", resourceCulture);
            }
        }
        
        public static string CotizacionDiaria {
            get {
                return ResourceManager.GetString("CotizacionDiaria", resourceCulture);
            }
        }
        
        public static string CotizacionesDelTrabajador {
            get {
                return ResourceManager.GetString("CotizacionesDelTrabajador", resourceCulture);
            }
        }
        
        public static string CotizacionEspecialConstruccion {
            get {
                return ResourceManager.GetString("CotizacionEspecialConstruccion", resourceCulture);
            }
        }
        
        public static string CotizaciónEspecialSolidaridad {
            get {
                return ResourceManager.GetString("CotizaciónEspecialSolidaridad", resourceCulture);
            }
        }
        
        public static string CotizacionesSiltra {
            get {
                return ResourceManager.GetString("CotizacionesSiltra", resourceCulture);
            }
        }
        
        public static string CotizacionFPHIB {
            get {
                return ResourceManager.GetString("CotizacionFPHIB", resourceCulture);
            }
        }
        
        public static string CotizacionMensual {
            get {
                return ResourceManager.GetString("CotizacionMensual", resourceCulture);
            }
        }
        
        public static string CotizacionPorJornadasReales {
            get {
                return ResourceManager.GetString("CotizacionPorJornadasReales", resourceCulture);
            }
        }
        
        public static string CotizacionSolidaridadTramo1 {
            get {
                return ResourceManager.GetString("CotizacionSolidaridadTramo1", resourceCulture);
            }
        }
        
        public static string CotizacionSolidaridadTramo2 {
            get {
                return ResourceManager.GetString("CotizacionSolidaridadTramo2", resourceCulture);
            }
        }
        
        public static string CotizacionSolidaridadTramo3 {
            get {
                return ResourceManager.GetString("CotizacionSolidaridadTramo3", resourceCulture);
            }
        }
        
        public static string CotizaDesempleoProrrogas {
            get {
                return ResourceManager.GetString("CotizaDesempleoProrrogas", resourceCulture);
            }
        }
        
        public static string CP {
            get {
                return ResourceManager.GetString("CP", resourceCulture);
            }
        }
        
        public static string Cpto {
            get {
                return ResourceManager.GetString("Cpto", resourceCulture);
            }
        }
        
        public static string CRA {
            get {
                return ResourceManager.GetString("CRA", resourceCulture);
            }
        }
        
        public static string CreacionConvenio {
            get {
                return ResourceManager.GetString("CreacionConvenio", resourceCulture);
            }
        }
        
        public static string CreacionEliminacionCentro {
            get {
                return ResourceManager.GetString("CreacionEliminacionCentro", resourceCulture);
            }
        }
        
        public static string CreacionEmpresa {
            get {
                return ResourceManager.GetString("CreacionEmpresa", resourceCulture);
            }
        }
        
        public static string CreacionSalariosTramitacion {
            get {
                return ResourceManager.GetString("CreacionSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string CreacionTrabajador {
            get {
                return ResourceManager.GetString("CreacionTrabajador", resourceCulture);
            }
        }
        
        public static string CrearSalariosTramitacion {
            get {
                return ResourceManager.GetString("CrearSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string Credito {
            get {
                return ResourceManager.GetString("Credito", resourceCulture);
            }
        }
        
        public static string CreditoAdicional {
            get {
                return ResourceManager.GetString("CreditoAdicional", resourceCulture);
            }
        }
        
        public static string CreditoAnual {
            get {
                return ResourceManager.GetString("CreditoAnual", resourceCulture);
            }
        }
        
        public static string CreditoMinimo {
            get {
                return ResourceManager.GetString("CreditoMinimo", resourceCulture);
            }
        }
        
        public static string CreditoPendiente {
            get {
                return ResourceManager.GetString("CreditoPendiente", resourceCulture);
            }
        }
        
        public static string CreditosFormacionContinua {
            get {
                return ResourceManager.GetString("CreditosFormacionContinua", resourceCulture);
            }
        }
        
        public static string CreditosFormacionContinuaYaTiene {
            get {
                return ResourceManager.GetString("CreditosFormacionContinuaYaTiene", resourceCulture);
            }
        }
        
        public static string CriterioDeCalculo {
            get {
                return ResourceManager.GetString("CriterioDeCalculo", resourceCulture);
            }
        }
        
        public static string CrudAnotacion {
            get {
                return ResourceManager.GetString("CrudAnotacion", resourceCulture);
            }
        }
        
        public static string CrudAsesorDeskAsignacionConceptosVariables {
            get {
                return ResourceManager.GetString("CrudAsesorDeskAsignacionConceptosVariables", resourceCulture);
            }
        }
        
        public static string CrudAsesorDeskParametrizacionEmpresas {
            get {
                return ResourceManager.GetString("CrudAsesorDeskParametrizacionEmpresas", resourceCulture);
            }
        }
        
        public static string CrudAsesorDeskParametrizacionGenerica {
            get {
                return ResourceManager.GetString("CrudAsesorDeskParametrizacionGenerica", resourceCulture);
            }
        }
        
        public static string CrudAsesorDeskRelacionEmpresas {
            get {
                return ResourceManager.GetString("CrudAsesorDeskRelacionEmpresas", resourceCulture);
            }
        }
        
        public static string CrudAsignacionCNAE2025 {
            get {
                return ResourceManager.GetString("CrudAsignacionCNAE2025", resourceCulture);
            }
        }
        
        public static string CrudAsignacionConceptosVariables {
            get {
                return ResourceManager.GetString("CrudAsignacionConceptosVariables", resourceCulture);
            }
        }
        
        public static string CrudAtrasosAutomaticos {
            get {
                return ResourceManager.GetString("CrudAtrasosAutomaticos", resourceCulture);
            }
        }
        
        public static string CrudCalculoAtrasosAutomaticos {
            get {
                return ResourceManager.GetString("CrudCalculoAtrasosAutomaticos", resourceCulture);
            }
        }
        
        public static string CrudClockInImportacionIncidenciasDiasYHoras {
            get {
                return ResourceManager.GetString("CrudClockInImportacionIncidenciasDiasYHoras", resourceCulture);
            }
        }
        
        public static string CrudControlCertificados {
            get {
                return ResourceManager.GetString("CrudControlCertificados", resourceCulture);
            }
        }
        
        public static string CrudEpigrafes {
            get {
                return ResourceManager.GetString("CrudEpigrafes", resourceCulture);
            }
        }
        
        public static string CrudFormacionComplementaria {
            get {
                return ResourceManager.GetString("CrudFormacionComplementaria", resourceCulture);
            }
        }
        
        public static string CrudFormatoNombreDocumentos {
            get {
                return ResourceManager.GetString("CrudFormatoNombreDocumentos", resourceCulture);
            }
        }
        
        public static string CrudFormula {
            get {
                return ResourceManager.GetString("CrudFormula", resourceCulture);
            }
        }
        
        public static string CrudHrInfinity {
            get {
                return ResourceManager.GetString("CrudHrInfinity", resourceCulture);
            }
        }
        
        public static string CrudNotificacion {
            get {
                return ResourceManager.GetString("CrudNotificacion", resourceCulture);
            }
        }
        
        public static string CrudPlanPension {
            get {
                return ResourceManager.GetString("CrudPlanPension", resourceCulture);
            }
        }
        
        public static string CrudPuestoTrabajo {
            get {
                return ResourceManager.GetString("CrudPuestoTrabajo", resourceCulture);
            }
        }
        
        public static string CrudTipoAnotacion {
            get {
                return ResourceManager.GetString("CrudTipoAnotacion", resourceCulture);
            }
        }
        
        public static string CtaCorrienteTributaria {
            get {
                return ResourceManager.GetString("CtaCorrienteTributaria", resourceCulture);
            }
        }
        
        public static string CtaPagoCentro {
            get {
                return ResourceManager.GetString("CtaPagoCentro", resourceCulture);
            }
        }
        
        public static string CTFormacionAlternanciaCertificadoProfesionalidadNivel3 {
            get {
                return ResourceManager.GetString("CTFormacionAlternanciaCertificadoProfesionalidadNivel3", resourceCulture);
            }
        }
        
        public static string CTFormacionAlternanciaEstudiosUniversidadFP {
            get {
                return ResourceManager.GetString("CTFormacionAlternanciaEstudiosUniversidadFP", resourceCulture);
            }
        }
        
        public static string CuadroConceptos {
            get {
                return ResourceManager.GetString("CuadroConceptos", resourceCulture);
            }
        }
        
        public static string CuadroConceptosSalariales {
            get {
                return ResourceManager.GetString("CuadroConceptosSalariales", resourceCulture);
            }
        }
        
        public static string CuadroMandos {
            get {
                return ResourceManager.GetString("CuadroMandos", resourceCulture);
            }
        }
        
        public static string CualquierOtroTituloLegitimo {
            get {
                return ResourceManager.GetString("CualquierOtroTituloLegitimo", resourceCulture);
            }
        }
        
        public static string Cuantia {
            get {
                return ResourceManager.GetString("Cuantia", resourceCulture);
            }
        }
        
        public static string CuartoPeriodo {
            get {
                return ResourceManager.GetString("CuartoPeriodo", resourceCulture);
            }
        }
        
        public static string CuartoTrimestre {
            get {
                return ResourceManager.GetString("CuartoTrimestre", resourceCulture);
            }
        }
        
        public static string Cuatrienios {
            get {
                return ResourceManager.GetString("Cuatrienios", resourceCulture);
            }
        }
        
        public static string CuatroEnfermedades {
            get {
                return ResourceManager.GetString("CuatroEnfermedades", resourceCulture);
            }
        }
        
        public static string Cuenta {
            get {
                return ResourceManager.GetString("Cuenta", resourceCulture);
            }
        }
        
        public static string CuentaBanco {
            get {
                return ResourceManager.GetString("CuentaBanco", resourceCulture);
            }
        }
        
        public static string CuentaCliente {
            get {
                return ResourceManager.GetString("CuentaCliente", resourceCulture);
            }
        }
        
        public static string CuentaContable {
            get {
                return ResourceManager.GetString("CuentaContable", resourceCulture);
            }
        }
        
        public static string CuentaContableContraria {
            get {
                return ResourceManager.GetString("CuentaContableContraria", resourceCulture);
            }
        }
        
        public static string CuentaConvenio {
            get {
                return ResourceManager.GetString("CuentaConvenio", resourceCulture);
            }
        }
        
        public static string CuentaCorrienteTributaria {
            get {
                return ResourceManager.GetString("CuentaCorrienteTributaria", resourceCulture);
            }
        }
        
        public static string CuentaCotizacion {
            get {
                return ResourceManager.GetString("CuentaCotizacion", resourceCulture);
            }
        }
        
        public static string CuentaDeExplotacion {
            get {
                return ResourceManager.GetString("CuentaDeExplotacion", resourceCulture);
            }
        }
        
        public static string CuentaDePerdidasYGanancias {
            get {
                return ResourceManager.GetString("CuentaDePerdidasYGanancias", resourceCulture);
            }
        }
        
        public static string CuentaDeudor {
            get {
                return ResourceManager.GetString("CuentaDeudor", resourceCulture);
            }
        }
        
        public static string CuentaDuplicada {
            get {
                return ResourceManager.GetString("CuentaDuplicada", resourceCulture);
            }
        }
        
        public static string CuentaFrancesa {
            get {
                return ResourceManager.GetString("CuentaFrancesa", resourceCulture);
            }
        }
        
        public static string CuentasAnuales {
            get {
                return ResourceManager.GetString("CuentasAnuales", resourceCulture);
            }
        }
        
        public static string CuentasBanco {
            get {
                return ResourceManager.GetString("CuentasBanco", resourceCulture);
            }
        }
        
        public static string CuentasYSubcuentas {
            get {
                return ResourceManager.GetString("CuentasYSubcuentas", resourceCulture);
            }
        }
        
        public static string Cuidadodediscapacitado {
            get {
                return ResourceManager.GetString("Cuidadodediscapacitado", resourceCulture);
            }
        }
        
        public static string Cuidadodefamiliar {
            get {
                return ResourceManager.GetString("Cuidadodefamiliar", resourceCulture);
            }
        }
        
        public static string Cuidadodemenor {
            get {
                return ResourceManager.GetString("Cuidadodemenor", resourceCulture);
            }
        }
        
        public static string Cuidadodemenorporenfermedadgrave {
            get {
                return ResourceManager.GetString("Cuidadodemenorporenfermedadgrave", resourceCulture);
            }
        }
        
        public static string CuidadodemenorporenfermedadgraveOtrareduccion {
            get {
                return ResourceManager.GetString("CuidadodemenorporenfermedadgraveOtrareduccion", resourceCulture);
            }
        }
        
        public static string CuidadoMenor {
            get {
                return ResourceManager.GetString("CuidadoMenor", resourceCulture);
            }
        }
        
        public static string Cumpleaños {
            get {
                return ResourceManager.GetString("Cumpleaños", resourceCulture);
            }
        }
        
        public static string Cuota {
            get {
                return ResourceManager.GetString("Cuota", resourceCulture);
            }
        }
        
        public static string CuotaALiquidar {
            get {
                return ResourceManager.GetString("CuotaALiquidar", resourceCulture);
            }
        }
        
        public static string CuotaCalculada {
            get {
                return ResourceManager.GetString("CuotaCalculada", resourceCulture);
            }
        }
        
        public static string CuotaDiariaFondoEspecialJornadaCompleta {
            get {
                return ResourceManager.GetString("CuotaDiariaFondoEspecialJornadaCompleta", resourceCulture);
            }
        }
        
        public static string CuotaDiariaFondoEspecialJornadaReducida {
            get {
                return ResourceManager.GetString("CuotaDiariaFondoEspecialJornadaReducida", resourceCulture);
            }
        }
        
        public static string CuotaDiariaFondoGeneralJornadaCompleta {
            get {
                return ResourceManager.GetString("CuotaDiariaFondoGeneralJornadaCompleta", resourceCulture);
            }
        }
        
        public static string CuotaDiariaFondoGeneralJornadaReducida {
            get {
                return ResourceManager.GetString("CuotaDiariaFondoGeneralJornadaReducida", resourceCulture);
            }
        }
        
        public static string CuotaEmpresaDesempleo {
            get {
                return ResourceManager.GetString("CuotaEmpresaDesempleo", resourceCulture);
            }
        }
        
        public static string CuotaEmpresaFogasa {
            get {
                return ResourceManager.GetString("CuotaEmpresaFogasa", resourceCulture);
            }
        }
        
        public static string CuotaEmpresaFProfesional {
            get {
                return ResourceManager.GetString("CuotaEmpresaFProfesional", resourceCulture);
            }
        }
        
        public static string CuotaEmpresaHExtraExtruc {
            get {
                return ResourceManager.GetString("CuotaEmpresaHExtraExtruc", resourceCulture);
            }
        }
        
        public static string CuotaEmpresaHExtraNorm {
            get {
                return ResourceManager.GetString("CuotaEmpresaHExtraNorm", resourceCulture);
            }
        }
        
        public static string CuotaEmpresaIMS {
            get {
                return ResourceManager.GetString("CuotaEmpresaIMS", resourceCulture);
            }
        }
        
        public static string CuotaEmpresaIT {
            get {
                return ResourceManager.GetString("CuotaEmpresaIT", resourceCulture);
            }
        }
        
        public static string CuotaFormacionAnyoAnterior {
            get {
                return ResourceManager.GetString("CuotaFormacionAnyoAnterior", resourceCulture);
            }
        }
        
        public static string CuotaLiquidarTotal {
            get {
                return ResourceManager.GetString("CuotaLiquidarTotal", resourceCulture);
            }
        }
        
        public static string CuotaObreraEnPlazo {
            get {
                return ResourceManager.GetString("CuotaObreraEnPlazo", resourceCulture);
            }
        }
        
        public static string CuotaRetencionesCalculada {
            get {
                return ResourceManager.GetString("CuotaRetencionesCalculada", resourceCulture);
            }
        }
        
        public static string Cuotas {
            get {
                return ResourceManager.GetString("Cuotas", resourceCulture);
            }
        }
        
        public static string CuotasSS {
            get {
                return ResourceManager.GetString("CuotasSS", resourceCulture);
            }
        }
        
        public static string Curacion {
            get {
                return ResourceManager.GetString("Curacion", resourceCulture);
            }
        }
        
        public static string CurrentPrincipalNoTipoPrincipal {
            get {
                return ResourceManager.GetString("CurrentPrincipalNoTipoPrincipal", resourceCulture);
            }
        }
        
        public static string Curso {
            get {
                return ResourceManager.GetString("Curso", resourceCulture);
            }
        }
        
        public static string D {
            get {
                return ResourceManager.GetString("D", resourceCulture);
            }
        }
        
        public static string DataNoNullEmpty {
            get {
                return ResourceManager.GetString("DataNoNullEmpty", resourceCulture);
            }
        }
        
        public static string Datos {
            get {
                return ResourceManager.GetString("Datos", resourceCulture);
            }
        }
        
        public static string Datos_actualizados_onvenioCentro {
            get {
                return ResourceManager.GetString("Datos actualizados onvenioCentro", resourceCulture);
            }
        }
        
        public static string Datos190296 {
            get {
                return ResourceManager.GetString("Datos190296", resourceCulture);
            }
        }
        
        public static string Datos296 {
            get {
                return ResourceManager.GetString("Datos296", resourceCulture);
            }
        }
        
        public static string DatosActualizadosConvenioCentro {
            get {
                return ResourceManager.GetString("DatosActualizadosConvenioCentro", resourceCulture);
            }
        }
        
        public static string DatosAdicionales {
            get {
                return ResourceManager.GetString("DatosAdicionales", resourceCulture);
            }
        }
        
        public static string DatosAdicionalesContrato {
            get {
                return ResourceManager.GetString("DatosAdicionalesContrato", resourceCulture);
            }
        }
        
        public static string DatosAdicionalesExpedienteRegulacion {
            get {
                return ResourceManager.GetString("DatosAdicionalesExpedienteRegulacion", resourceCulture);
            }
        }
        
        public static string DatosAdicionalesModelo345 {
            get {
                return ResourceManager.GetString("DatosAdicionalesModelo345", resourceCulture);
            }
        }
        
        public static string DatosAfiliacion {
            get {
                return ResourceManager.GetString("DatosAfiliacion", resourceCulture);
            }
        }
        
        public static string DatosAImportar {
            get {
                return ResourceManager.GetString("DatosAImportar", resourceCulture);
            }
        }
        
        public static string DatosAnterioresConvenioCentro {
            get {
                return ResourceManager.GetString("DatosAnterioresConvenioCentro", resourceCulture);
            }
        }
        
        public static string DatosAtrasos {
            get {
                return ResourceManager.GetString("DatosAtrasos", resourceCulture);
            }
        }
        
        public static string DatosATratar {
            get {
                return ResourceManager.GetString("DatosATratar", resourceCulture);
            }
        }
        
        public static string DatosBonificacion {
            get {
                return ResourceManager.GetString("DatosBonificacion", resourceCulture);
            }
        }
        
        public static string DatosBonificacionCheckAcogidoMaternidadExcedencia {
            get {
                return ResourceManager.GetString("DatosBonificacionCheckAcogidoMaternidadExcedencia", resourceCulture);
            }
        }
        
        public static string DatosBonificacionCheckAutonomo {
            get {
                return ResourceManager.GetString("DatosBonificacionCheckAutonomo", resourceCulture);
            }
        }
        
        public static string DatosBonificacionCheckEmpresaInsercion {
            get {
                return ResourceManager.GetString("DatosBonificacionCheckEmpresaInsercion", resourceCulture);
            }
        }
        
        public static string DatosCalendario {
            get {
                return ResourceManager.GetString("DatosCalendario", resourceCulture);
            }
        }
        
        public static string DatosCampaña {
            get {
                return ResourceManager.GetString("DatosCampaña", resourceCulture);
            }
        }
        
        public static string DatosCENDAR {
            get {
                return ResourceManager.GetString("DatosCENDAR", resourceCulture);
            }
        }
        
        public static string DatosComplementariosAlDomicilio {
            get {
                return ResourceManager.GetString("DatosComplementariosAlDomicilio", resourceCulture);
            }
        }
        
        public static string DatosComplementariosDomicilio {
            get {
                return ResourceManager.GetString("DatosComplementariosDomicilio", resourceCulture);
            }
        }
        
        public static string DatosComunes {
            get {
                return ResourceManager.GetString("DatosComunes", resourceCulture);
            }
        }
        
        public static string DatosComunicacionCopiaBasica {
            get {
                return ResourceManager.GetString("DatosComunicacionCopiaBasica", resourceCulture);
            }
        }
        
        public static string DatosConceptosSalarialesNullGenerarConceptoAbsentismo {
            get {
                return ResourceManager.GetString("DatosConceptosSalarialesNullGenerarConceptoAbsentismo", resourceCulture);
            }
        }
        
        public static string DatosConceptosSalarialesNullGenerarConceptoDiasSancion {
            get {
                return ResourceManager.GetString("DatosConceptosSalarialesNullGenerarConceptoDiasSancion", resourceCulture);
            }
        }
        
        public static string DatosContrato {
            get {
                return ResourceManager.GetString("DatosContrato", resourceCulture);
            }
        }
        
        public static string DatosContrato1 {
            get {
                return ResourceManager.GetString("DatosContrato1", resourceCulture);
            }
        }
        
        public static string DatosContratoCheckContratos401o501o450o550 {
            get {
                return ResourceManager.GetString("DatosContratoCheckContratos401o501o450o550", resourceCulture);
            }
        }
        
        public static string DatosContratoCheckContratos402o502 {
            get {
                return ResourceManager.GetString("DatosContratoCheckContratos402o502", resourceCulture);
            }
        }
        
        public static string DatosContratoCheckContratos421o450 {
            get {
                return ResourceManager.GetString("DatosContratoCheckContratos421o450", resourceCulture);
            }
        }
        
        public static string DatosContratoCheckContratos421o450bis {
            get {
                return ResourceManager.GetString("DatosContratoCheckContratos421o450bis", resourceCulture);
            }
        }
        
        public static string DatosContratoCheckContratos421o450modalidad421 {
            get {
                return ResourceManager.GetString("DatosContratoCheckContratos421o450modalidad421", resourceCulture);
            }
        }
        
        public static string DatosContratoCheckContratos430o530 {
            get {
                return ResourceManager.GetString("DatosContratoCheckContratos430o530", resourceCulture);
            }
        }
        
        public static string DatosContratoCheckContratosRealDecreto52011 {
            get {
                return ResourceManager.GetString("DatosContratoCheckContratosRealDecreto52011", resourceCulture);
            }
        }
        
        public static string DatosContratoCheckContratosTrabajadorAdminitidoProgramaActivacion {
            get {
                return ResourceManager.GetString("DatosContratoCheckContratosTrabajadorAdminitidoProgramaActivacion", resourceCulture);
            }
        }
        
        public static string DatosContratoInvestigacion {
            get {
                return ResourceManager.GetString("DatosContratoInvestigacion", resourceCulture);
            }
        }
        
        public static string DatosContratoRelevo {
            get {
                return ResourceManager.GetString("DatosContratoRelevo", resourceCulture);
            }
        }
        
        public static string DatosConvenioMaestro {
            get {
                return ResourceManager.GetString("DatosConvenioMaestro", resourceCulture);
            }
        }
    }
}
