namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {
        
        public static string RetribucionTotalXPuestoTrabajo {
            get {
                return ResourceManager.GetString("RetribucionTotalXPuestoTrabajo", resourceCulture);
            }
        }
        
        public static string RetribucionTotalXPuestoTrabajoDetallado {
            get {
                return ResourceManager.GetString("RetribucionTotalXPuestoTrabajoDetallado", resourceCulture);
            }
        }
        
        public static string RetribucionTotalXValor {
            get {
                return ResourceManager.GetString("RetribucionTotalXValor", resourceCulture);
            }
        }
        
        public static string RetribucionTotalXValorDetallado {
            get {
                return ResourceManager.GetString("RetribucionTotalXValorDetallado", resourceCulture);
            }
        }
        
        public static string RevisadaYArchivada {
            get {
                return ResourceManager.GetString("RevisadaYArchivada", resourceCulture);
            }
        }
        
        public static string Revisado {
            get {
                return ResourceManager.GetString("Revisado", resourceCulture);
            }
        }
        
        public static string RevisarAplicacion {
            get {
                return ResourceManager.GetString("RevisarAplicacion", resourceCulture);
            }
        }
        
        public static string RevisarYArchivarDeclaracion {
            get {
                return ResourceManager.GetString("RevisarYArchivarDeclaracion", resourceCulture);
            }
        }
        
        public static string Revision {
            get {
                return ResourceManager.GetString("Revision", resourceCulture);
            }
        }
        
        public static string RevisionDesde {
            get {
                return ResourceManager.GetString("RevisionDesde", resourceCulture);
            }
        }
        
        public static string RevisionHasta {
            get {
                return ResourceManager.GetString("RevisionHasta", resourceCulture);
            }
        }
        
        public static string RiesgoDuranteElEmbarazo {
            get {
                return ResourceManager.GetString("RiesgoDuranteElEmbarazo", resourceCulture);
            }
        }
        
        public static string RiesgoEmbarazo {
            get {
                return ResourceManager.GetString("RiesgoEmbarazo", resourceCulture);
            }
        }
        
        public static string RiesgoEmbarazoLactanciaNatural {
            get {
                return ResourceManager.GetString("RiesgoEmbarazoLactanciaNatural", resourceCulture);
            }
        }
        
        public static string RiesgoEmbarazoLactanciaSustituto {
            get {
                return ResourceManager.GetString("RiesgoEmbarazoLactanciaSustituto", resourceCulture);
            }
        }
        
        public static string RiesgoEmbarazoParacial_Trabajado {
            get {
                return ResourceManager.GetString("RiesgoEmbarazoParacial_Trabajado", resourceCulture);
            }
        }
        
        public static string RiesgoEmbarazoParcial {
            get {
                return ResourceManager.GetString("RiesgoEmbarazoParcial", resourceCulture);
            }
        }
        
        public static string RiesgoEmbarazoParcial_Trabajado {
            get {
                return ResourceManager.GetString("RiesgoEmbarazoParcial_Trabajado", resourceCulture);
            }
        }
        
        public static string RiesgoEmbarazoParcialTrabajado {
            get {
                return ResourceManager.GetString("RiesgoEmbarazoParcialTrabajado", resourceCulture);
            }
        }
        
        public static string RN {
            get {
                return ResourceManager.GetString("RN", resourceCulture);
            }
        }
        
        public static string RNTDelPeriodo {
            get {
                return ResourceManager.GetString("RNTDelPeriodo", resourceCulture);
            }
        }
        
        public static string RolActualmenteAsignado {
            get {
                return ResourceManager.GetString("RolActualmenteAsignado", resourceCulture);
            }
        }
        
        public static string Role {
            get {
                return ResourceManager.GetString("Role", resourceCulture);
            }
        }
        
        public static string Roles {
            get {
                return ResourceManager.GetString("Roles", resourceCulture);
            }
        }
        
        public static string RolNoContienePermiso {
            get {
                return ResourceManager.GetString("RolNoContienePermiso", resourceCulture);
            }
        }
        
        public static string RptLegalTrabajadores {
            get {
                return ResourceManager.GetString("RptLegalTrabajadores", resourceCulture);
            }
        }
        
        public static string RtenDImagenDinerarias {
            get {
                return ResourceManager.GetString("RtenDImagenDinerarias", resourceCulture);
            }
        }
        
        public static string RtenDImagenEnEspecie {
            get {
                return ResourceManager.GetString("RtenDImagenEnEspecie", resourceCulture);
            }
        }
        
        public static string RtenPremiosDinerarias {
            get {
                return ResourceManager.GetString("RtenPremiosDinerarias", resourceCulture);
            }
        }
        
        public static string Ruta {
            get {
                return ResourceManager.GetString("Ruta", resourceCulture);
            }
        }
        
        public static string RutaInvalida {
            get {
                return ResourceManager.GetString("RutaInvalida", resourceCulture);
            }
        }
        
        public static string RutaNoConfigurada {
            get {
                return ResourceManager.GetString("RutaNoConfigurada", resourceCulture);
            }
        }
        
        public static string RutaNoConfiguradaEnPreferenciasSiltra {
            get {
                return ResourceManager.GetString("RutaNoConfiguradaEnPreferenciasSiltra", resourceCulture);
            }
        }
        
        public static string RutaNoExiste {
            get {
                return ResourceManager.GetString("RutaNoExiste", resourceCulture);
            }
        }
        
        public static string RutasClientes {
            get {
                return ResourceManager.GetString("RutasClientes", resourceCulture);
            }
        }
        
        public static string S {
            get {
                return ResourceManager.GetString("S", resourceCulture);
            }
        }
        
        public static string Sabado {
            get {
                return ResourceManager.GetString("Sabado", resourceCulture);
            }
        }
        
        public static string Salario {
            get {
                return ResourceManager.GetString("Salario", resourceCulture);
            }
        }
        
        public static string SalarioBase {
            get {
                return ResourceManager.GetString("SalarioBase", resourceCulture);
            }
        }
        
        public static string SalarioBrutoAnual {
            get {
                return ResourceManager.GetString("SalarioBrutoAnual", resourceCulture);
            }
        }
        
        public static string SalarioBrutoAnualEstimado {
            get {
                return ResourceManager.GetString("SalarioBrutoAnualEstimado", resourceCulture);
            }
        }
        
        public static string SalarioBrutoMensualEstimado {
            get {
                return ResourceManager.GetString("SalarioBrutoMensualEstimado", resourceCulture);
            }
        }
        
        public static string SalarioEspecie {
            get {
                return ResourceManager.GetString("SalarioEspecie", resourceCulture);
            }
        }
        
        public static string SalarioNetoAnual {
            get {
                return ResourceManager.GetString("SalarioNetoAnual", resourceCulture);
            }
        }
        
        public static string SalarioNetoMensualDocePagas {
            get {
                return ResourceManager.GetString("SalarioNetoMensualDocePagas", resourceCulture);
            }
        }
        
        public static string Salarios {
            get {
                return ResourceManager.GetString("Salarios", resourceCulture);
            }
        }
        
        public static string SalariosComplementos {
            get {
                return ResourceManager.GetString("SalariosComplementos", resourceCulture);
            }
        }
        
        public static string SalariosDeTramitacion {
            get {
                return ResourceManager.GetString("SalariosDeTramitacion", resourceCulture);
            }
        }
        
        public static string SalariosTramitacion {
            get {
                return ResourceManager.GetString("SalariosTramitacion", resourceCulture);
            }
        }
        
        public static string SalariosTramitacionDescripcion {
            get {
                return ResourceManager.GetString("SalariosTramitacionDescripcion", resourceCulture);
            }
        }
        
        public static string Salida {
            get {
                return ResourceManager.GetString("Salida", resourceCulture);
            }
        }
        
        public static string Sancion {
            get {
                return ResourceManager.GetString("Sancion", resourceCulture);
            }
        }
        
        public static string Sariak {
            get {
                return ResourceManager.GetString("Sariak", resourceCulture);
            }
        }
        
        public static string SartuBeharreko {
            get {
                return ResourceManager.GetString("SartuBeharreko", resourceCulture);
            }
        }
        
        public static string SartuBeharrekoZenBatekoa {
            get {
                return ResourceManager.GetString("SartuBeharrekoZenBatekoa", resourceCulture);
            }
        }
        
        public static string SartzekoZerga {
            get {
                return ResourceManager.GetString("SartzekoZerga", resourceCulture);
            }
        }
        
        public static string SasoikoLanak {
            get {
                return ResourceManager.GetString("SasoikoLanak", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string SaveLayout {
            get {
                return ResourceManager.GetString("SaveLayout", resourceCulture);
            }
        }
        
        public static string SaveOrNotChangingTheEnterprise {
            get {
                return ResourceManager.GetString("SaveOrNotChangingTheEnterprise", resourceCulture);
            }
        }
        
        public static string SeAplica {
            get {
                return ResourceManager.GetString("SeAplica", resourceCulture);
            }
        }
        
        public static string SeBorranTodosLosTramos {
            get {
                return ResourceManager.GetString("SeBorranTodosLosTramos", resourceCulture);
            }
        }
        
        public static string Sec {
            get {
                return ResourceManager.GetString("Sec", resourceCulture);
            }
        }
        
        public static string Seccion {
            get {
                return ResourceManager.GetString("Seccion", resourceCulture);
            }
        }
        
        public static string Secciones {
            get {
                return ResourceManager.GetString("Secciones", resourceCulture);
            }
        }
        
        public static string SeccionEuskera {
            get {
                return ResourceManager.GetString("SeccionEuskera", resourceCulture);
            }
        }
        
        public static string SeccionMayus {
            get {
                return ResourceManager.GetString("SeccionMayus", resourceCulture);
            }
        }
        
        public static string SectorActividad {
            get {
                return ResourceManager.GetString("SectorActividad", resourceCulture);
            }
        }
        
        public static string SectorEntidadGestoraRequired {
            get {
                return ResourceManager.GetString("SectorEntidadGestoraRequired", resourceCulture);
            }
        }
        
        public static string SectorLanero {
            get {
                return ResourceManager.GetString("SectorLanero", resourceCulture);
            }
        }
        
        public static string SectorSedero {
            get {
                return ResourceManager.GetString("SectorSedero", resourceCulture);
            }
        }
        
        public static string SecuenciaSalida {
            get {
                return ResourceManager.GetString("SecuenciaSalida", resourceCulture);
            }
        }
        
        public static string SeGuardanTodosLosTramos {
            get {
                return ResourceManager.GetString("SeGuardanTodosLosTramos", resourceCulture);
            }
        }
        
        public static string SeguirdadSocialEmpresaAtrasos {
            get {
                return ResourceManager.GetString("SeguirdadSocialEmpresaAtrasos", resourceCulture);
            }
        }
        
        public static string SegunConvenio {
            get {
                return ResourceManager.GetString("SegunConvenio", resourceCulture);
            }
        }
        
        public static string SegundoApellido {
            get {
                return ResourceManager.GetString("SegundoApellido", resourceCulture);
            }
        }
        
        public static string SegundoApellidoTrabajadorRelevado {
            get {
                return ResourceManager.GetString("SegundoApellidoTrabajadorRelevado", resourceCulture);
            }
        }
        
        public static string SegundoNumOrd {
            get {
                return ResourceManager.GetString("SegundoNumOrd", resourceCulture);
            }
        }
        
        public static string SegundoPeriodo {
            get {
                return ResourceManager.GetString("SegundoPeriodo", resourceCulture);
            }
        }
        
        public static string SegundoTrimestre {
            get {
                return ResourceManager.GetString("SegundoTrimestre", resourceCulture);
            }
        }
        
        public static string SegunQuincenaVencimientoMesVencimientoOMesSiguiente {
            get {
                return ResourceManager.GetString("SegunQuincenaVencimientoMesVencimientoOMesSiguiente", resourceCulture);
            }
        }
        
        public static string SegunSalariostrabajador {
            get {
                return ResourceManager.GetString("SegunSalariostrabajador", resourceCulture);
            }
        }
        
        public static string SeguridadSocial {
            get {
                return ResourceManager.GetString("SeguridadSocial", resourceCulture);
            }
        }
        
        public static string SeguridadSocial2 {
            get {
                return ResourceManager.GetString("SeguridadSocial2", resourceCulture);
            }
        }
        
        public static string SeguridadSocialAtrasos {
            get {
                return ResourceManager.GetString("SeguridadSocialAtrasos", resourceCulture);
            }
        }
        
        public static string SeguridadSocialEmpresa {
            get {
                return ResourceManager.GetString("SeguridadSocialEmpresa", resourceCulture);
            }
        }
        
        public static string SeguridadSocialEmpresaAtrasos {
            get {
                return ResourceManager.GetString("SeguridadSocialEmpresaAtrasos", resourceCulture);
            }
        }
        
        public static string SeguridadSocialEmpresaFiniquito {
            get {
                return ResourceManager.GetString("SeguridadSocialEmpresaFiniquito", resourceCulture);
            }
        }
        
        public static string SeguridadSocialEmpresaNomina {
            get {
                return ResourceManager.GetString("SeguridadSocialEmpresaNomina", resourceCulture);
            }
        }
        
        public static string SeguridadSocialEmpresaVacaciones {
            get {
                return ResourceManager.GetString("SeguridadSocialEmpresaVacaciones", resourceCulture);
            }
        }
        
        public static string SeguridadSocialLiquidaciones {
            get {
                return ResourceManager.GetString("SeguridadSocialLiquidaciones", resourceCulture);
            }
        }
        
        public static string SeguridadSocialVacaciones {
            get {
                return ResourceManager.GetString("SeguridadSocialVacaciones", resourceCulture);
            }
        }
        
        public static string SeguridadWindows {
            get {
                return ResourceManager.GetString("SeguridadWindows", resourceCulture);
            }
        }
        
        public static string SeguroEspecialAgrario {
            get {
                return ResourceManager.GetString("SeguroEspecialAgrario", resourceCulture);
            }
        }
        
        public static string SegurosSociales {
            get {
                return ResourceManager.GetString("SegurosSociales", resourceCulture);
            }
        }
        
        public static string SeHaCreadoFichero {
            get {
                return ResourceManager.GetString("SeHaCreadoFichero", resourceCulture);
            }
        }
        
        public static string SeHaCreadoFicheroBases {
            get {
                return ResourceManager.GetString("SeHaCreadoFicheroBases", resourceCulture);
            }
        }
        
        public static string SeHaGeneradoArchivo {
            get {
                return ResourceManager.GetString("SeHaGeneradoArchivo", resourceCulture);
            }
        }
        
        public static string SeisEnfermedades {
            get {
                return ResourceManager.GetString("SeisEnfermedades", resourceCulture);
            }
        }
        
        public static string SeleccionarConcepto {
            get {
                return ResourceManager.GetString("SeleccionarConcepto", resourceCulture);
            }
        }
        
        public static string SeleccionarConvenioActualizar {
            get {
                return ResourceManager.GetString("SeleccionarConvenioActualizar", resourceCulture);
            }
        }
        
        public static string SeleccionarCuentaBanco {
            get {
                return ResourceManager.GetString("SeleccionarCuentaBanco", resourceCulture);
            }
        }
        
        public static string SeleccionarCuentaBancoCentro {
            get {
                return ResourceManager.GetString("SeleccionarCuentaBancoCentro", resourceCulture);
            }
        }
        
        public static string SeleccionarEmpresa {
            get {
                return ResourceManager.GetString("SeleccionarEmpresa", resourceCulture);
            }
        }
        
        public static string SeleccionarFicha {
            get {
                return ResourceManager.GetString("SeleccionarFicha", resourceCulture);
            }
        }
        
        public static string SeleccionarIncidencia {
            get {
                return ResourceManager.GetString("SeleccionarIncidencia", resourceCulture);
            }
        }
        
        public static string SeleccionarMovimiento {
            get {
                return ResourceManager.GetString("SeleccionarMovimiento", resourceCulture);
            }
        }
        
        public static string SeleccionarOpcion {
            get {
                return ResourceManager.GetString("SeleccionarOpcion", resourceCulture);
            }
        }
        
        public static string SeleccionarPlanPension {
            get {
                return ResourceManager.GetString("SeleccionarPlanPension", resourceCulture);
            }
        }
        
        public static string SeleccionarTipoNumDiasXAnyoIndemnizacion {
            get {
                return ResourceManager.GetString("SeleccionarTipoNumDiasXAnyoIndemnizacion", resourceCulture);
            }
        }
        
        public static string SeleccionCertificadoCancelada {
            get {
                return ResourceManager.GetString("SeleccionCertificadoCancelada", resourceCulture);
            }
        }
        
        public static string SeleccionConvenioColectivo {
            get {
                return ResourceManager.GetString("SeleccionConvenioColectivo", resourceCulture);
            }
        }
        
        public static string SeleccioneAlMenosUnaEmpresa {
            get {
                return ResourceManager.GetString("SeleccioneAlMenosUnaEmpresa", resourceCulture);
            }
        }
        
        public static string SeleccioneAlMenosUnFichero {
            get {
                return ResourceManager.GetString("SeleccioneAlMenosUnFichero", resourceCulture);
            }
        }
        
        public static string SeleccioneClausulas {
            get {
                return ResourceManager.GetString("SeleccioneClausulas", resourceCulture);
            }
        }
        
        public static string SeleccioneContratos {
            get {
                return ResourceManager.GetString("SeleccioneContratos", resourceCulture);
            }
        }
        
        public static string SeleccioneEmpresas {
            get {
                return ResourceManager.GetString("SeleccioneEmpresas", resourceCulture);
            }
        }
        
        public static string SeleccioneEmpresasParaFicheroBases {
            get {
                return ResourceManager.GetString("SeleccioneEmpresasParaFicheroBases", resourceCulture);
            }
        }
        
        public static string SeleccioneFechaValida {
            get {
                return ResourceManager.GetString("SeleccioneFechaValida", resourceCulture);
            }
        }
        
        public static string SeleccioneFicha {
            get {
                return ResourceManager.GetString("SeleccioneFicha", resourceCulture);
            }
        }
        
        public static string SeleccionEmpresasYTrabajadores {
            get {
                return ResourceManager.GetString("SeleccionEmpresasYTrabajadores", resourceCulture);
            }
        }
        
        public static string SeleccionePeriodo {
            get {
                return ResourceManager.GetString("SeleccionePeriodo", resourceCulture);
            }
        }
        
        public static string SeleccioneProfesionales {
            get {
                return ResourceManager.GetString("SeleccioneProfesionales", resourceCulture);
            }
        }
        
        public static string SeleccioneTrabajadores {
            get {
                return ResourceManager.GetString("SeleccioneTrabajadores", resourceCulture);
            }
        }
        
        public static string SeleccioneTrabajadoresParaFicheroBases {
            get {
                return ResourceManager.GetString("SeleccioneTrabajadoresParaFicheroBases", resourceCulture);
            }
        }
        
        public static string SeleccioneTrabajadoresUnaSolaEmpresa {
            get {
                return ResourceManager.GetString("SeleccioneTrabajadoresUnaSolaEmpresa", resourceCulture);
            }
        }
        
        public static string SeleccioneUnaOVariasEmpresas {
            get {
                return ResourceManager.GetString("SeleccioneUnaOVariasEmpresas", resourceCulture);
            }
        }
        
        public static string SeleccioneUnConcepto {
            get {
                return ResourceManager.GetString("SeleccioneUnConcepto", resourceCulture);
            }
        }
        
        public static string SeleccioneUnConceptoSalarial {
            get {
                return ResourceManager.GetString("SeleccioneUnConceptoSalarial", resourceCulture);
            }
        }
        
        public static string SelecconeOpcionParaMostrarListado {
            get {
                return ResourceManager.GetString("SelecconeOpcionParaMostrarListado", resourceCulture);
            }
        }
        
        public static string SelecionarPlantillaCopiar {
            get {
                return ResourceManager.GetString("SelecionarPlantillaCopiar", resourceCulture);
            }
        }
        
        public static string SelectConvenioNoCaducado {
            get {
                return ResourceManager.GetString("SelectConvenioNoCaducado", resourceCulture);
            }
        }
        
        public static string SelectedEmpresaNoNuevo {
            get {
                return ResourceManager.GetString("SelectedEmpresaNoNuevo", resourceCulture);
            }
        }
        
        public static string SelectEmpresa {
            get {
                return ResourceManager.GetString("SelectEmpresa", resourceCulture);
            }
        }
        
        public static string Selector {
            get {
                return ResourceManager.GetString("Selector", resourceCulture);
            }
        }
        
        public static string SelloEmpresaMayus {
            get {
                return ResourceManager.GetString("SelloEmpresaMayus", resourceCulture);
            }
        }
        
        public static string Semanas {
            get {
                return ResourceManager.GetString("Semanas", resourceCulture);
            }
        }
        
        public static string Semestral {
            get {
                return ResourceManager.GetString("Semestral", resourceCulture);
            }
        }
        
        public static string SemestralMesEntero {
            get {
                return ResourceManager.GetString("SemestralMesEntero", resourceCulture);
            }
        }
        
        public static string SemestralOMensualSegunHayaDecididoYCcomunidadoPreviamenteFLC {
            get {
                return ResourceManager.GetString("SemestralOMensualSegunHayaDecididoYCcomunidadoPreviamenteFLC", resourceCulture);
            }
        }
        
        public static string SentenciaJudicial {
            get {
                return ResourceManager.GetString("SentenciaJudicial", resourceCulture);
            }
        }
        
        public static string Separado {
            get {
                return ResourceManager.GetString("Separado", resourceCulture);
            }
        }
        
        public static string Sepe {
            get {
                return ResourceManager.GetString("Sepe", resourceCulture);
            }
        }
        
        public static string SEPEAyudasYBonificaciones {
            get {
                return ResourceManager.GetString("SEPEAyudasYBonificaciones", resourceCulture);
            }
        }
        
        public static string SEPEMayus {
            get {
                return ResourceManager.GetString("SEPEMayus", resourceCulture);
            }
        }
        
        public static string Septiembre {
            get {
                return ResourceManager.GetString("Septiembre", resourceCulture);
            }
        }
        
        public static string Servicioprevencioninsercionlaboralprov5152 {
            get {
                return ResourceManager.GetString("Servicioprevencioninsercionlaboralprov5152", resourceCulture);
            }
        }
        
        public static string ServicioPublicoEmpleoEstatal {
            get {
                return ResourceManager.GetString("ServicioPublicoEmpleoEstatal", resourceCulture);
            }
        }
        
        public static string ServidorNetContrat_NoResponde {
            get {
                return ResourceManager.GetString("ServidorNetContrat@NoResponde", resourceCulture);
            }
        }
        
        public static string SetModoPopulation {
            get {
                return ResourceManager.GetString("SetModoPopulation", resourceCulture);
            }
        }
        
        public static string Sexo {
            get {
                return ResourceManager.GetString("Sexo", resourceCulture);
            }
        }
        
        public static string Si {
            get {
                return ResourceManager.GetString("Si", resourceCulture);
            }
        }
        
        public static string SieteEnfermedades {
            get {
                return ResourceManager.GetString("SieteEnfermedades", resourceCulture);
            }
        }
        
        public static string SiglasIrpf {
            get {
                return ResourceManager.GetString("SiglasIrpf", resourceCulture);
            }
        }
        
        public static string SignoMenos {
            get {
                return ResourceManager.GetString("SignoMenos", resourceCulture);
            }
        }
        
        public static string Siguiente {
            get {
                return ResourceManager.GetString("Siguiente", resourceCulture);
            }
        }
        
        public static string SiguienteMesVencimiento {
            get {
                return ResourceManager.GetString("SiguienteMesVencimiento", resourceCulture);
            }
        }
        
        public static string SiltraCraMessage {
            get {
                return ResourceManager.GetString("SiltraCraMessage", resourceCulture);
            }
        }
        
        public static string Simulacion {
            get {
                return ResourceManager.GetString("Simulacion", resourceCulture);
            }
        }
        
        public static string SimulacionMayusc {
            get {
                return ResourceManager.GetString("SimulacionMayusc", resourceCulture);
            }
        }
        
        public static string SimulandoNominas {
            get {
                return ResourceManager.GetString("SimulandoNominas", resourceCulture);
            }
        }
        
        public static string SimularNomina {
            get {
                return ResourceManager.GetString("SimularNomina", resourceCulture);
            }
        }
        
        public static string SIN_NIE {
            get {
                return ResourceManager.GetString("SIN_NIE", resourceCulture);
            }
        }
        
        public static string SIN_NIF {
            get {
                return ResourceManager.GetString("SIN_NIF", resourceCulture);
            }
        }
        
        public static string SinCalculadorConcepto {
            get {
                return ResourceManager.GetString("SinCalculadorConcepto", resourceCulture);
            }
        }
        
        public static string SinCalculoIRPFParaElAnyoIndicado {
            get {
                return ResourceManager.GetString("SinCalculoIRPFParaElAnyoIndicado", resourceCulture);
            }
        }
        
        public static string SinDatos {
            get {
                return ResourceManager.GetString("SinDatos", resourceCulture);
            }
        }
        
        public static string SinDetalle {
            get {
                return ResourceManager.GetString("SinDetalle", resourceCulture);
            }
        }
        
        public static string SinDiscapacidad {
            get {
                return ResourceManager.GetString("SinDiscapacidad", resourceCulture);
            }
        }
        
        public static string Sinestudios {
            get {
                return ResourceManager.GetString("Sinestudios", resourceCulture);
            }
        }
        
        public static string SinExclusiones {
            get {
                return ResourceManager.GetString("SinExclusiones", resourceCulture);
            }
        }
        
        public static string SinPrestacion {
            get {
                return ResourceManager.GetString("SinPrestacion", resourceCulture);
            }
        }
        
        public static string SinRetencionIRPFYOtrosCorto {
            get {
                return ResourceManager.GetString("SinRetencionIRPFYOtrosCorto", resourceCulture);
            }
        }
        
        public static string SistemaEspecial {
            get {
                return ResourceManager.GetString("SistemaEspecial", resourceCulture);
            }
        }
        
        public static string SistemaEspecialAgrario {
            get {
                return ResourceManager.GetString("SistemaEspecialAgrario", resourceCulture);
            }
        }
        
        public static string SistemaEspecialArtista {
            get {
                return ResourceManager.GetString("SistemaEspecialArtista", resourceCulture);
            }
        }
        
        public static string SistemaLiquidacionDirecta {
            get {
                return ResourceManager.GetString("SistemaLiquidacionDirecta", resourceCulture);
            }
        }
        
        public static string SistemaNacionalGarantiaJuvenil {
            get {
                return ResourceManager.GetString("SistemaNacionalGarantiaJuvenil", resourceCulture);
            }
        }
        
        public static string SistemaRed {
            get {
                return ResourceManager.GetString("SistemaRed", resourceCulture);
            }
        }
        
        public static string SiTieneAlgunProblemaConLaVisualizacionPulseAquiParaVisualizarloEnSuNavegador {
            get {
                return ResourceManager.GetString("SiTieneAlgunProblemaConLaVisualizacionPulseAquiParaVisualizarloEnSuNavegador", resourceCulture);
            }
        }
        
        public static string Situacion {
            get {
                return ResourceManager.GetString("Situacion", resourceCulture);
            }
        }
        
        public static string SituacionAdicionalAfiliacion {
            get {
                return ResourceManager.GetString("SituacionAdicionalAfiliacion", resourceCulture);
            }
        }
        
        public static string SituacionDesempleadoContratacion {
            get {
                return ResourceManager.GetString("SituacionDesempleadoContratacion", resourceCulture);
            }
        }
        
        public static string SituacionesAplicacion {
            get {
                return ResourceManager.GetString("SituacionesAplicacion", resourceCulture);
            }
        }
        
        public static string SituacionesAplicacions {
            get {
                return ResourceManager.GetString("SituacionesAplicacions", resourceCulture);
            }
        }
        
        public static string SituacionesEspecialesTC2 {
            get {
                return ResourceManager.GetString("SituacionesEspecialesTC2", resourceCulture);
            }
        }
        
        public static string SituacionFamiliar {
            get {
                return ResourceManager.GetString("SituacionFamiliar", resourceCulture);
            }
        }
        
        public static string SituacionFamiliar2NifConyugeObligatorio {
            get {
                return ResourceManager.GetString("SituacionFamiliar2NifConyugeObligatorio", resourceCulture);
            }
        }
        
        public static string SituacionFamiliarError {
            get {
                return ResourceManager.GetString("SituacionFamiliarError", resourceCulture);
            }
        }
        
        public static string SituacionLaboral {
            get {
                return ResourceManager.GetString("SituacionLaboral", resourceCulture);
            }
        }
        
        public static string SituacionLaboralDuracionInferiorAnyo {
            get {
                return ResourceManager.GetString("SituacionLaboralDuracionInferiorAnyo", resourceCulture);
            }
        }
        
        public static string SituacionLaboralEspecialCaracterDependiente {
            get {
                return ResourceManager.GetString("SituacionLaboralEspecialCaracterDependiente", resourceCulture);
            }
        }
        
        public static string SituacionLaboralEsporadicaPeonadasJornales {
            get {
                return ResourceManager.GetString("SituacionLaboralEsporadicaPeonadasJornales", resourceCulture);
            }
        }
        
        public static string SituacionLaboralGeneral {
            get {
                return ResourceManager.GetString("SituacionLaboralGeneral", resourceCulture);
            }
        }
        
        public static string SituacionTrabajador {
            get {
                return ResourceManager.GetString("SituacionTrabajador", resourceCulture);
            }
        }
        
        public static string SMI {
            get {
                return ResourceManager.GetString("SMI", resourceCulture);
            }
        }
        
        public static string SMINoMenosIgualCero {
            get {
                return ResourceManager.GetString("SMINoMenosIgualCero", resourceCulture);
            }
        }
        
        public static string Sociedades {
            get {
                return ResourceManager.GetString("Sociedades", resourceCulture);
            }
        }
        
        public static string Sociosociedadlaboral {
            get {
                return ResourceManager.GetString("Sociosociedadlaboral", resourceCulture);
            }
        }
        
        public static string Solicitados {
            get {
                return ResourceManager.GetString("Solicitados", resourceCulture);
            }
        }
        
        public static string SolicitarCalculos {
            get {
                return ResourceManager.GetString("SolicitarCalculos", resourceCulture);
            }
        }
        
        public static string SOLICITO {
            get {
                return ResourceManager.GetString("SOLICITO", resourceCulture);
            }
        }
        
        public static string SolicitudesyLecturas {
            get {
                return ResourceManager.GetString("SolicitudesyLecturas", resourceCulture);
            }
        }
        
        public static string SolicitudRecepcionRNT {
            get {
                return ResourceManager.GetString("SolicitudRecepcionRNT", resourceCulture);
            }
        }
        
        public static string SolicitudTramitacionPago {
            get {
                return ResourceManager.GetString("SolicitudTramitacionPago", resourceCulture);
            }
        }
        
        public static string SoloClavesABC {
            get {
                return ResourceManager.GetString("SoloClavesABC", resourceCulture);
            }
        }
        
        public static string SoloConImportePendiente {
            get {
                return ResourceManager.GetString("SoloConImportePendiente", resourceCulture);
            }
        }
        
        public static string SoloMostrarFormacionVigente {
            get {
                return ResourceManager.GetString("SoloMostrarFormacionVigente", resourceCulture);
            }
        }
        
        public static string SoloOtrasClaves {
            get {
                return ResourceManager.GetString("SoloOtrasClaves", resourceCulture);
            }
        }
        
        public static string SoloPercepcionesClavesAB01B03YC {
            get {
                return ResourceManager.GetString("SoloPercepcionesClavesAB01B03YC", resourceCulture);
            }
        }
        
        public static string SoloSeGeneraranAsientosDeEmpresasActividadEconomica {
            get {
                return ResourceManager.GetString("SoloSeGeneraranAsientosDeEmpresasActividadEconomica", resourceCulture);
            }
        }
        
        public static string SoloVigentes {
            get {
                return ResourceManager.GetString("SoloVigentes", resourceCulture);
            }
        }
        
        public static string Soltero {
            get {
                return ResourceManager.GetString("Soltero", resourceCulture);
            }
        }
        
        public static string SolteroViudoDivorciadoSeparado {
            get {
                return ResourceManager.GetString("SolteroViudoDivorciadoSeparado", resourceCulture);
            }
        }
        
        public static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        public static string SourceTieneSerFileDto {
            get {
                return ResourceManager.GetString("SourceTieneSerFileDto", resourceCulture);
            }
        }
        
        public static string SourceValueTieneSerDomicilioDto {
            get {
                return ResourceManager.GetString("SourceValueTieneSerDomicilioDto", resourceCulture);
            }
        }
        
        public static string SPS {
            get {
                return ResourceManager.GetString("SPS", resourceCulture);
            }
        }
    }
}
