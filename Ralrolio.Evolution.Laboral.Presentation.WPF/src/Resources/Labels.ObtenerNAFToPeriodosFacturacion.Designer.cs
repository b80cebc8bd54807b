namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {
        
        public static string ObtenerNAF {
            get {
                return ResourceManager.GetString("ObtenerNAF", resourceCulture);
            }
        }
        
        public static string ObteniendoConvenio {
            get {
                return ResourceManager.GetString("ObteniendoConvenio", resourceCulture);
            }
        }
        
        public static string ObteniendoDatos {
            get {
                return ResourceManager.GetString("ObteniendoDatos", resourceCulture);
            }
        }
        
        public static string ObteniendoTrabajadores {
            get {
                return ResourceManager.GetString("ObteniendoTrabajadores", resourceCulture);
            }
        }
        
        public static string OchoEnfermedades {
            get {
                return ResourceManager.GetString("OchoEnfermedades", resourceCulture);
            }
        }
        
        public static string Octubre {
            get {
                return ResourceManager.GetString("Octubre", resourceCulture);
            }
        }
        
        public static string Ocupacion {
            get {
                return ResourceManager.GetString("Ocupacion", resourceCulture);
            }
        }
        
        public static string OfertasComerciales {
            get {
                return ResourceManager.GetString("OfertasComerciales", resourceCulture);
            }
        }
        
        public static string Oficina {
            get {
                return ResourceManager.GetString("Oficina", resourceCulture);
            }
        }
        
        public static string OficinaEmpleo {
            get {
                return ResourceManager.GetString("OficinaEmpleo", resourceCulture);
            }
        }
        
        public static string OficinaRecaudadoraSelloFechador {
            get {
                return ResourceManager.GetString("OficinaRecaudadoraSelloFechador", resourceCulture);
            }
        }
        
        public static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }
        
        public static string OpcionAFavorOtroProgenitor {
            get {
                return ResourceManager.GetString("OpcionAFavorOtroProgenitor", resourceCulture);
            }
        }
        
        public static string Opciones {
            get {
                return ResourceManager.GetString("Opciones", resourceCulture);
            }
        }
        
        public static string OpcionesCalculo {
            get {
                return ResourceManager.GetString("OpcionesCalculo", resourceCulture);
            }
        }
        
        public static string OpcionesCompra {
            get {
                return ResourceManager.GetString("OpcionesCompra", resourceCulture);
            }
        }
        
        public static string OpcionesCOVID19 {
            get {
                return ResourceManager.GetString("OpcionesCOVID19", resourceCulture);
            }
        }
        
        public static string OpcionesDeFiltrado {
            get {
                return ResourceManager.GetString("OpcionesDeFiltrado", resourceCulture);
            }
        }
        
        public static string OPCIONESMayus {
            get {
                return ResourceManager.GetString("OPCIONESMayus", resourceCulture);
            }
        }
        
        public static string OpcionNoDisponible {
            get {
                return ResourceManager.GetString("OpcionNoDisponible", resourceCulture);
            }
        }
        
        public static string OpcionNoDisponibleVersionDefinitiva {
            get {
                return ResourceManager.GetString("OpcionNoDisponibleVersionDefinitiva", resourceCulture);
            }
        }
        
        public static string OpcionRD4392007Marcada {
            get {
                return ResourceManager.GetString("OpcionRD4392007Marcada", resourceCulture);
            }
        }
        
        public static string OpcNoDisponibleCodContrato {
            get {
                return ResourceManager.GetString("OpcNoDisponibleCodContrato", resourceCulture);
            }
        }
        
        public static string OpenBudget {
            get {
                return ResourceManager.GetString("OpenBudget", resourceCulture);
            }
        }
        
        public static string OperacionesMasivas {
            get {
                return ResourceManager.GetString("OperacionesMasivas", resourceCulture);
            }
        }
        
        public static string OperadorDesconocido {
            get {
                return ResourceManager.GetString("OperadorDesconocido", resourceCulture);
            }
        }
        
        public static string OrdaindutaKokopuruak {
            get {
                return ResourceManager.GetString("OrdaindutaKokopuruak", resourceCulture);
            }
        }
        
        public static string Orden {
            get {
                return ResourceManager.GetString("Orden", resourceCulture);
            }
        }
        
        public static string OrdenMinisterial {
            get {
                return ResourceManager.GetString("OrdenMinisterial", resourceCulture);
            }
        }
        
        public static string OrdezkoAitorpena {
            get {
                return ResourceManager.GetString("OrdezkoAitorpena", resourceCulture);
            }
        }
        
        public static string Ordinarias {
            get {
                return ResourceManager.GetString("Ordinarias", resourceCulture);
            }
        }
        
        public static string Ordinario {
            get {
                return ResourceManager.GetString("Ordinario", resourceCulture);
            }
        }
        
        public static string Origen {
            get {
                return ResourceManager.GetString("Origen", resourceCulture);
            }
        }
        
        public static string OrigenTraspaso {
            get {
                return ResourceManager.GetString("OrigenTraspaso", resourceCulture);
            }
        }
        
        public static string OtraCausa {
            get {
                return ResourceManager.GetString("OtraCausa", resourceCulture);
            }
        }
        
        public static string OtraNormaEBEP {
            get {
                return ResourceManager.GetString("OtraNormaEBEP", resourceCulture);
            }
        }
        
        public static string OtrasAportaciones {
            get {
                return ResourceManager.GetString("OtrasAportaciones", resourceCulture);
            }
        }
        
        public static string OtrasCausasDeBaja {
            get {
                return ResourceManager.GetString("OtrasCausasDeBaja", resourceCulture);
            }
        }
        
        public static string OtrasDeducciones {
            get {
                return ResourceManager.GetString("OtrasDeducciones", resourceCulture);
            }
        }
        
        public static string OtrasLegislaciones {
            get {
                return ResourceManager.GetString("OtrasLegislaciones", resourceCulture);
            }
        }
        
        public static string OtrasOpciones {
            get {
                return ResourceManager.GetString("OtrasOpciones", resourceCulture);
            }
        }
        
        public static string OtrasPercepcionesNoSalariales {
            get {
                return ResourceManager.GetString("OtrasPercepcionesNoSalariales", resourceCulture);
            }
        }
        
        public static string OtrasRetribuciones {
            get {
                return ResourceManager.GetString("OtrasRetribuciones", resourceCulture);
            }
        }
        
        public static string OtrasRetribucionesCorto {
            get {
                return ResourceManager.GetString("OtrasRetribucionesCorto", resourceCulture);
            }
        }
        
        public static string OtrasRetribucionesImporteCorto {
            get {
                return ResourceManager.GetString("OtrasRetribucionesImporteCorto", resourceCulture);
            }
        }
        
        public static string OtrasRetribucionesSinRetencion {
            get {
                return ResourceManager.GetString("OtrasRetribucionesSinRetencion", resourceCulture);
            }
        }
        
        public static string OtrasRetribucionesSubclave {
            get {
                return ResourceManager.GetString("OtrasRetribucionesSubclave", resourceCulture);
            }
        }
        
        public static string OtrasSituaciones {
            get {
                return ResourceManager.GetString("OtrasSituaciones", resourceCulture);
            }
        }
        
        public static string Otros {
            get {
                return ResourceManager.GetString("Otros", resourceCulture);
            }
        }
        
        public static string OtrosDatos {
            get {
                return ResourceManager.GetString("OtrosDatos", resourceCulture);
            }
        }
        
        public static string OtrosDatosContrato {
            get {
                return ResourceManager.GetString("OtrosDatosContrato", resourceCulture);
            }
        }
        
        public static string OtrosDatosContribuyente {
            get {
                return ResourceManager.GetString("OtrosDatosContribuyente", resourceCulture);
            }
        }
        
        public static string OtrosDatosExtranjeria {
            get {
                return ResourceManager.GetString("OtrosDatosExtranjeria", resourceCulture);
            }
        }
        
        public static string OtrosDatosHijosMayores {
            get {
                return ResourceManager.GetString("OtrosDatosHijosMayores", resourceCulture);
            }
        }
        
        public static string OtrosDatosIT {
            get {
                return ResourceManager.GetString("OtrosDatosIT", resourceCulture);
            }
        }
        
        public static string OtrosDatosParte {
            get {
                return ResourceManager.GetString("OtrosDatosParte", resourceCulture);
            }
        }
        
        public static string OtrosDescuentos {
            get {
                return ResourceManager.GetString("OtrosDescuentos", resourceCulture);
            }
        }
        
        public static string OtrosGastosDeducibles {
            get {
                return ResourceManager.GetString("OtrosGastosDeducibles", resourceCulture);
            }
        }
        
        public static string P10Hijos {
            get {
                return ResourceManager.GetString("P10Hijos", resourceCulture);
            }
        }
        
        public static string P1Hijos {
            get {
                return ResourceManager.GetString("P1Hijos", resourceCulture);
            }
        }
        
        public static string P2Hijos {
            get {
                return ResourceManager.GetString("P2Hijos", resourceCulture);
            }
        }
        
        public static string P3Hijos {
            get {
                return ResourceManager.GetString("P3Hijos", resourceCulture);
            }
        }
        
        public static string P4Hijos {
            get {
                return ResourceManager.GetString("P4Hijos", resourceCulture);
            }
        }
        
        public static string P5Hijos {
            get {
                return ResourceManager.GetString("P5Hijos", resourceCulture);
            }
        }
        
        public static string P6Hijos {
            get {
                return ResourceManager.GetString("P6Hijos", resourceCulture);
            }
        }
        
        public static string P6HijosAdelante {
            get {
                return ResourceManager.GetString("P6HijosAdelante", resourceCulture);
            }
        }
        
        public static string P7Hijos {
            get {
                return ResourceManager.GetString("P7Hijos", resourceCulture);
            }
        }
        
        public static string P8Hijos {
            get {
                return ResourceManager.GetString("P8Hijos", resourceCulture);
            }
        }
        
        public static string P9Hijos {
            get {
                return ResourceManager.GetString("P9Hijos", resourceCulture);
            }
        }
        
        public static string PA {
            get {
                return ResourceManager.GetString("PA", resourceCulture);
            }
        }
        
        public static string PacticasAcademicasExternas {
            get {
                return ResourceManager.GetString("PacticasAcademicasExternas", resourceCulture);
            }
        }
        
        public static string PagaExtra {
            get {
                return ResourceManager.GetString("PagaExtra", resourceCulture);
            }
        }
        
        public static string PagaExtraCodigoVacio {
            get {
                return ResourceManager.GetString("PagaExtraCodigoVacio", resourceCulture);
            }
        }
        
        public static string PagaExtraInembargable {
            get {
                return ResourceManager.GetString("PagaExtraInembargable", resourceCulture);
            }
        }
        
        public static string PagaExtraNoProrratea {
            get {
                return ResourceManager.GetString("PagaExtraNoProrratea", resourceCulture);
            }
        }
        
        public static string PagaExtraXNoDefinidaPagasGarantiasTarifasDiarias {
            get {
                return ResourceManager.GetString("PagaExtraXNoDefinidaPagasGarantiasTarifasDiarias", resourceCulture);
            }
        }
        
        public static string PagaExtraXNoDefinidasPagasGarantiasTarifasMenusales {
            get {
                return ResourceManager.GetString("PagaExtraXNoDefinidasPagasGarantiasTarifasMenusales", resourceCulture);
            }
        }
        
        public static string PagaNavidad {
            get {
                return ResourceManager.GetString("PagaNavidad", resourceCulture);
            }
        }
        
        public static string Pagas {
            get {
                return ResourceManager.GetString("Pagas", resourceCulture);
            }
        }
        
        public static string PagasExtra {
            get {
                return ResourceManager.GetString("PagasExtra", resourceCulture);
            }
        }
        
        public static string PagasExtraNoDistribuidasPendientePago {
            get {
                return ResourceManager.GetString("PagasExtraNoDistribuidasPendientePago", resourceCulture);
            }
        }
        
        public static string PagasExtras {
            get {
                return ResourceManager.GetString("PagasExtras", resourceCulture);
            }
        }
        
        public static string PagasExtraVacaciones {
            get {
                return ResourceManager.GetString("PagasExtraVacaciones", resourceCulture);
            }
        }
        
        public static string Pagina {
            get {
                return ResourceManager.GetString("Pagina", resourceCulture);
            }
        }
        
        public static string Pago {
            get {
                return ResourceManager.GetString("Pago", resourceCulture);
            }
        }
        
        public static string PagoDirecto {
            get {
                return ResourceManager.GetString("PagoDirecto", resourceCulture);
            }
        }
        
        public static string PagoEnEspecie {
            get {
                return ResourceManager.GetString("PagoEnEspecie", resourceCulture);
            }
        }
        
        public static string PagoFLCAnual {
            get {
                return ResourceManager.GetString("PagoFLCAnual", resourceCulture);
            }
        }
        
        public static string PagoFLCMensual {
            get {
                return ResourceManager.GetString("PagoFLCMensual", resourceCulture);
            }
        }
        
        public static string PagoFLCSemestral {
            get {
                return ResourceManager.GetString("PagoFLCSemestral", resourceCulture);
            }
        }
        
        public static string PagoNominas {
            get {
                return ResourceManager.GetString("PagoNominas", resourceCulture);
            }
        }
        
        public static string PagoNominasNorma34SEPA {
            get {
                return ResourceManager.GetString("PagoNominasNorma34SEPA", resourceCulture);
            }
        }
        
        public static string PagosCuentaModelo216 {
            get {
                return ResourceManager.GetString("PagosCuentaModelo216", resourceCulture);
            }
        }
        
        public static string PagosDelegados {
            get {
                return ResourceManager.GetString("PagosDelegados", resourceCulture);
            }
        }
        
        public static string Pais {
            get {
                return ResourceManager.GetString("Pais", resourceCulture);
            }
        }
        
        public static string PaisCentro {
            get {
                return ResourceManager.GetString("PaisCentro", resourceCulture);
            }
        }
        
        public static string PaisDeNacimiento {
            get {
                return ResourceManager.GetString("PaisDeNacimiento", resourceCulture);
            }
        }
        
        public static string PaisDeResidencia {
            get {
                return ResourceManager.GetString("PaisDeResidencia", resourceCulture);
            }
        }
        
        public static string Paises {
            get {
                return ResourceManager.GetString("Paises", resourceCulture);
            }
        }
        
        public static string PaisNacimiento {
            get {
                return ResourceManager.GetString("PaisNacimiento", resourceCulture);
            }
        }
        
        public static string PaisResidencia {
            get {
                return ResourceManager.GetString("PaisResidencia", resourceCulture);
            }
        }
        
        public static string PaisResidencia1 {
            get {
                return ResourceManager.GetString("PaisResidencia1", resourceCulture);
            }
        }
        
        public static string PaisResidenciaFiscal {
            get {
                return ResourceManager.GetString("PaisResidenciaFiscal", resourceCulture);
            }
        }
        
        public static string PaisVasco {
            get {
                return ResourceManager.GetString("PaisVasco", resourceCulture);
            }
        }
        
        public static string ParaExtraXNoDefinidasPagasGarantiasTarifa {
            get {
                return ResourceManager.GetString("ParaExtraXNoDefinidasPagasGarantiasTarifa", resourceCulture);
            }
        }
        
        public static string ParaMarcarPrimerDesmarcarIncluirTrabajadoresBaja {
            get {
                return ResourceManager.GetString("ParaMarcarPrimerDesmarcarIncluirTrabajadoresBaja", resourceCulture);
            }
        }
        
        public static string Parametrizacion {
            get {
                return ResourceManager.GetString("Parametrizacion", resourceCulture);
            }
        }
        
        public static string ParametrizacionClockIn {
            get {
                return ResourceManager.GetString("ParametrizacionClockIn", resourceCulture);
            }
        }
        
        public static string ParametrizacionEmpresa {
            get {
                return ResourceManager.GetString("ParametrizacionEmpresa", resourceCulture);
            }
        }
        
        public static string ParametrizacionGenerica {
            get {
                return ResourceManager.GetString("ParametrizacionGenerica", resourceCulture);
            }
        }
        
        public static string Parametros {
            get {
                return ResourceManager.GetString("Parametros", resourceCulture);
            }
        }
        
        public static string ParametrosCalculo {
            get {
                return ResourceManager.GetString("ParametrosCalculo", resourceCulture);
            }
        }
        
        public static string Parcial {
            get {
                return ResourceManager.GetString("Parcial", resourceCulture);
            }
        }
        
        public static string ParejaHecho {
            get {
                return ResourceManager.GetString("ParejaHecho", resourceCulture);
            }
        }
        
        public static string ParentesisDesiguales {
            get {
                return ResourceManager.GetString("ParentesisDesiguales", resourceCulture);
            }
        }
        
        public static string Parrafo1225Vasco {
            get {
                return ResourceManager.GetString("Parrafo1225Vasco", resourceCulture);
            }
        }
        
        public static string Parrafo1CartaFiniquito {
            get {
                return ResourceManager.GetString("Parrafo1CartaFiniquito", resourceCulture);
            }
        }
        
        public static string Parrafo1Inem {
            get {
                return ResourceManager.GetString("Parrafo1Inem", resourceCulture);
            }
        }
        
        public static string Parrafo1NotificacionCese {
            get {
                return ResourceManager.GetString("Parrafo1NotificacionCese", resourceCulture);
            }
        }
        
        public static string Parrafo1NotificacionInem {
            get {
                return ResourceManager.GetString("Parrafo1NotificacionInem", resourceCulture);
            }
        }
        
        public static string Parrafo2Inem {
            get {
                return ResourceManager.GetString("Parrafo2Inem", resourceCulture);
            }
        }
        
        public static string ParteCuerpoLesionada {
            get {
                return ResourceManager.GetString("ParteCuerpoLesionada", resourceCulture);
            }
        }
        
        public static string PartesAccidenteTrabajo {
            get {
                return ResourceManager.GetString("PartesAccidenteTrabajo", resourceCulture);
            }
        }
        
        public static string ParticipanteenProgramasparalaformacion {
            get {
                return ResourceManager.GetString("ParticipanteenProgramasparalaformacion", resourceCulture);
            }
        }
        
        public static string ParticularidadesContrato {
            get {
                return ResourceManager.GetString("ParticularidadesContrato", resourceCulture);
            }
        }
        
        public static string ParticularidadesEmpresa {
            get {
                return ResourceManager.GetString("ParticularidadesEmpresa", resourceCulture);
            }
        }
        
        public static string ParticularidadesTrabajadorIndicadoresDeCalculoCotizacionYExclusion {
            get {
                return ResourceManager.GetString("ParticularidadesTrabajadorIndicadoresDeCalculoCotizacionYExclusion", resourceCulture);
            }
        }
        
        public static string PartoMultiple {
            get {
                return ResourceManager.GetString("PartoMultiple", resourceCulture);
            }
        }
        
        public static string Pasaporte {
            get {
                return ResourceManager.GetString("Pasaporte", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string PasswordDocumento {
            get {
                return ResourceManager.GetString("PasswordDocumento", resourceCulture);
            }
        }
        
        public static string Patron {
            get {
                return ResourceManager.GetString("Patron", resourceCulture);
            }
        }
        
        public static string Pause {
            get {
                return ResourceManager.GetString("Pause", resourceCulture);
            }
        }
        
        public static string PB {
            get {
                return ResourceManager.GetString("PB", resourceCulture);
            }
        }
        
        public static string PC {
            get {
                return ResourceManager.GetString("PC", resourceCulture);
            }
        }
        
        public static string PdfApplication {
            get {
                return ResourceManager.GetString("PdfApplication", resourceCulture);
            }
        }
        
        public static string PdfAuthor {
            get {
                return ResourceManager.GetString("PdfAuthor", resourceCulture);
            }
        }
        
        public static string PdfNoDisponible {
            get {
                return ResourceManager.GetString("PdfNoDisponible", resourceCulture);
            }
        }
        
        public static string Pedido {
            get {
                return ResourceManager.GetString("Pedido", resourceCulture);
            }
        }
        
        public static string PedidosComerciales {
            get {
                return ResourceManager.GetString("PedidosComerciales", resourceCulture);
            }
        }
        
        public static string PedidosCompras {
            get {
                return ResourceManager.GetString("PedidosCompras", resourceCulture);
            }
        }
        
        public static string PeiodoPago {
            get {
                return ResourceManager.GetString("PeiodoPago", resourceCulture);
            }
        }
        
        public static string PenadoseninstitucionesPenitenciariasActividadLaboral {
            get {
                return ResourceManager.GetString("PenadoseninstitucionesPenitenciariasActividadLaboral", resourceCulture);
            }
        }
        
        public static string PenadoseninstitucionesPenitenciariasAprendizajeFormacion {
            get {
                return ResourceManager.GetString("PenadoseninstitucionesPenitenciariasAprendizajeFormacion", resourceCulture);
            }
        }
        
        public static string PenadoseninstitucionesPenitenciariasBeneficioComunidad {
            get {
                return ResourceManager.GetString("PenadoseninstitucionesPenitenciariasBeneficioComunidad", resourceCulture);
            }
        }
        
        public static string PenadoseninstitucionesPenitenciariasMenores {
            get {
                return ResourceManager.GetString("PenadoseninstitucionesPenitenciariasMenores", resourceCulture);
            }
        }
        
        public static string Pendiente {
            get {
                return ResourceManager.GetString("Pendiente", resourceCulture);
            }
        }
        
        public static string PendienteContabilizar {
            get {
                return ResourceManager.GetString("PendienteContabilizar", resourceCulture);
            }
        }
        
        public static string PendienteDefinirCalculoNumDiasDiferente56 {
            get {
                return ResourceManager.GetString("PendienteDefinirCalculoNumDiasDiferente56", resourceCulture);
            }
        }
        
        public static string Pendientes {
            get {
                return ResourceManager.GetString("Pendientes", resourceCulture);
            }
        }
        
        public static string PensionAlimenticiaHijos {
            get {
                return ResourceManager.GetString("PensionAlimenticiaHijos", resourceCulture);
            }
        }
        
        public static string PensionCompConyuge {
            get {
                return ResourceManager.GetString("PensionCompConyuge", resourceCulture);
            }
        }
        
        public static string PensionCompensatoriaConyuge {
            get {
                return ResourceManager.GetString("PensionCompensatoriaConyuge", resourceCulture);
            }
        }
        
        public static string PensionesComp {
            get {
                return ResourceManager.GetString("PensionesComp", resourceCulture);
            }
        }
        
        public static string PensionesCompensatorias {
            get {
                return ResourceManager.GetString("PensionesCompensatorias", resourceCulture);
            }
        }
        
        public static string Pensionista {
            get {
                return ResourceManager.GetString("Pensionista", resourceCulture);
            }
        }
        
        public static string Pensionistadeincapacidadclasespasivas {
            get {
                return ResourceManager.GetString("Pensionistadeincapacidadclasespasivas", resourceCulture);
            }
        }
        
        public static string PensionistadeincapacidadSeguridadSocial {
            get {
                return ResourceManager.GetString("PensionistadeincapacidadSeguridadSocial", resourceCulture);
            }
        }
        
        public static string Pensionistas {
            get {
                return ResourceManager.GetString("Pensionistas", resourceCulture);
            }
        }
        
        public static string PensionistasDesempleadosDescendientes {
            get {
                return ResourceManager.GetString("PensionistasDesempleadosDescendientes", resourceCulture);
            }
        }
        
        public static string Pentsioak {
            get {
                return ResourceManager.GetString("Pentsioak", resourceCulture);
            }
        }
        
        public static string PentsioakHatzekoPasiboak {
            get {
                return ResourceManager.GetString("PentsioakHatzekoPasiboak", resourceCulture);
            }
        }
        
        public static string Percepciones {
            get {
                return ResourceManager.GetString("Percepciones", resourceCulture);
            }
        }
        
        public static string PercepcionesDinerariasDerivadasIncapacidadLaboral {
            get {
                return ResourceManager.GetString("PercepcionesDinerariasDerivadasIncapacidadLaboral", resourceCulture);
            }
        }
        
        public static string PercepcionesDinerariasNODerivadasIncapacidadLaboral {
            get {
                return ResourceManager.GetString("PercepcionesDinerariasNODerivadasIncapacidadLaboral", resourceCulture);
            }
        }
        
        public static string PercepcionesEspecieDerivadasIncapacidadLaboral {
            get {
                return ResourceManager.GetString("PercepcionesEspecieDerivadasIncapacidadLaboral", resourceCulture);
            }
        }
        
        public static string PercepcionesEspecieNODerivadasIncapacidadLaboral {
            get {
                return ResourceManager.GetString("PercepcionesEspecieNODerivadasIncapacidadLaboral", resourceCulture);
            }
        }
        
        public static string PercepcionesNoSalariales {
            get {
                return ResourceManager.GetString("PercepcionesNoSalariales", resourceCulture);
            }
        }
        
        public static string PercepcionesSalariales {
            get {
                return ResourceManager.GetString("PercepcionesSalariales", resourceCulture);
            }
        }
        
        public static string PercepcionesX {
            get {
                return ResourceManager.GetString("PercepcionesX", resourceCulture);
            }
        }
        
        public static string PercepcionIntegra {
            get {
                return ResourceManager.GetString("PercepcionIntegra", resourceCulture);
            }
        }
        
        public static string PercepDinerariasILT {
            get {
                return ResourceManager.GetString("PercepDinerariasILT", resourceCulture);
            }
        }
        
        public static string PerceptorPorDesempleo {
            get {
                return ResourceManager.GetString("PerceptorPorDesempleo", resourceCulture);
            }
        }
        
        public static string PerceptorRentaActiva {
            get {
                return ResourceManager.GetString("PerceptorRentaActiva", resourceCulture);
            }
        }
        
        public static string PERCIBIDO {
            get {
                return ResourceManager.GetString("PERCIBIDO", resourceCulture);
            }
        }
        
        public static string PerdidaCaracterInvoluntarioDefinitivo {
            get {
                return ResourceManager.GetString("PerdidaCaracterInvoluntarioDefinitivo", resourceCulture);
            }
        }
        
        public static string Periodo {
            get {
                return ResourceManager.GetString("Periodo", resourceCulture);
            }
        }
        
        public static string PeriodoAComputar {
            get {
                return ResourceManager.GetString("PeriodoAComputar", resourceCulture);
            }
        }
        
        public static string PeriodoAMostrar {
            get {
                return ResourceManager.GetString("PeriodoAMostrar", resourceCulture);
            }
        }
        
        public static string PeriodoAplicacionDesde {
            get {
                return ResourceManager.GetString("PeriodoAplicacionDesde", resourceCulture);
            }
        }
        
        public static string PeriodoAplicacionHasta {
            get {
                return ResourceManager.GetString("PeriodoAplicacionHasta", resourceCulture);
            }
        }
        
        public static string PeriodoCalculado {
            get {
                return ResourceManager.GetString("PeriodoCalculado", resourceCulture);
            }
        }
        
        public static string PeriodoCalculo {
            get {
                return ResourceManager.GetString("PeriodoCalculo", resourceCulture);
            }
        }
        
        public static string PeriodoCalculoFinal {
            get {
                return ResourceManager.GetString("PeriodoCalculoFinal", resourceCulture);
            }
        }
        
        public static string PeriodoCalculoInicial {
            get {
                return ResourceManager.GetString("PeriodoCalculoInicial", resourceCulture);
            }
        }
        
        public static string PeriodoCambioAntiguedad {
            get {
                return ResourceManager.GetString("PeriodoCambioAntiguedad", resourceCulture);
            }
        }
        
        public static string PeriodoCompensacionDesde {
            get {
                return ResourceManager.GetString("PeriodoCompensacionDesde", resourceCulture);
            }
        }
        
        public static string PeriodoCompensacionHasta {
            get {
                return ResourceManager.GetString("PeriodoCompensacionHasta", resourceCulture);
            }
        }
        
        public static string PeriodoCotizacion {
            get {
                return ResourceManager.GetString("PeriodoCotizacion", resourceCulture);
            }
        }
        
        public static string PeriodoCotizacionDesde {
            get {
                return ResourceManager.GetString("PeriodoCotizacionDesde", resourceCulture);
            }
        }
        
        public static string PeriodoCotizacionHasta {
            get {
                return ResourceManager.GetString("PeriodoCotizacionHasta", resourceCulture);
            }
        }
        
        public static string PeriodoDeCalculoDesde {
            get {
                return ResourceManager.GetString("PeriodoDeCalculoDesde", resourceCulture);
            }
        }
        
        public static string PeriodoDeCalculoHasta {
            get {
                return ResourceManager.GetString("PeriodoDeCalculoHasta", resourceCulture);
            }
        }
        
        public static string PeriodoDeDevengo {
            get {
                return ResourceManager.GetString("PeriodoDeDevengo", resourceCulture);
            }
        }
        
        public static string PeriodoDeLiquidacion {
            get {
                return ResourceManager.GetString("PeriodoDeLiquidacion", resourceCulture);
            }
        }
        
        public static string PeriodoDePresentacion {
            get {
                return ResourceManager.GetString("PeriodoDePresentacion", resourceCulture);
            }
        }
        
        public static string PeriodoDesdeNoPosteriorPeriodoHasta {
            get {
                return ResourceManager.GetString("PeriodoDesdeNoPosteriorPeriodoHasta", resourceCulture);
            }
        }
        
        public static string PeriodoDevengo {
            get {
                return ResourceManager.GetString("PeriodoDevengo", resourceCulture);
            }
        }
        
        public static string PeriodoDevengo1 {
            get {
                return ResourceManager.GetString("PeriodoDevengo1", resourceCulture);
            }
        }
        
        public static string PeriodoDistribucion {
            get {
                return ResourceManager.GetString("PeriodoDistribucion", resourceCulture);
            }
        }
        
        public static string PeriodoDistribucionDesde {
            get {
                return ResourceManager.GetString("PeriodoDistribucionDesde", resourceCulture);
            }
        }
        
        public static string PeriodoDistribucionHasta {
            get {
                return ResourceManager.GetString("PeriodoDistribucionHasta", resourceCulture);
            }
        }
        
        public static string PeriodoError {
            get {
                return ResourceManager.GetString("PeriodoError", resourceCulture);
            }
        }
        
        public static string PeriodoFin {
            get {
                return ResourceManager.GetString("PeriodoFin", resourceCulture);
            }
        }
        
        public static string PeriodoFinal {
            get {
                return ResourceManager.GetString("PeriodoFinal", resourceCulture);
            }
        }
        
        public static string PeriodoFinalError {
            get {
                return ResourceManager.GetString("PeriodoFinalError", resourceCulture);
            }
        }
        
        public static string PeriodoFinCampañaObligatorio {
            get {
                return ResourceManager.GetString("PeriodoFinCampañaObligatorio", resourceCulture);
            }
        }
        
        public static string PeriodoFinSuspension {
            get {
                return ResourceManager.GetString("PeriodoFinSuspension", resourceCulture);
            }
        }
        
        public static string PeriodoFormacion {
            get {
                return ResourceManager.GetString("PeriodoFormacion", resourceCulture);
            }
        }
        
        public static string PeriodoInicial {
            get {
                return ResourceManager.GetString("PeriodoInicial", resourceCulture);
            }
        }
        
        public static string PeriodoInicialError {
            get {
                return ResourceManager.GetString("PeriodoInicialError", resourceCulture);
            }
        }
        
        public static string PeriodoInicialMenorPeriodoFinal {
            get {
                return ResourceManager.GetString("PeriodoInicialMenorPeriodoFinal", resourceCulture);
            }
        }
        
        public static string PeriodoInicio {
            get {
                return ResourceManager.GetString("PeriodoInicio", resourceCulture);
            }
        }
        
        public static string PeriodoInicioSuspensionObligatorio {
            get {
                return ResourceManager.GetString("PeriodoInicioSuspensionObligatorio", resourceCulture);
            }
        }
        
        public static string PeriodoLiquidacion {
            get {
                return ResourceManager.GetString("PeriodoLiquidacion", resourceCulture);
            }
        }
        
        public static string PeriodoLiquidacionEuskera {
            get {
                return ResourceManager.GetString("PeriodoLiquidacionEuskera", resourceCulture);
            }
        }
        
        public static string PeriodoMayus {
            get {
                return ResourceManager.GetString("PeriodoMayus", resourceCulture);
            }
        }
        
        public static string PeriodoPago {
            get {
                return ResourceManager.GetString("PeriodoPago", resourceCulture);
            }
        }
        
        public static string PeriodoPresentacionIrpf {
            get {
                return ResourceManager.GetString("PeriodoPresentacionIrpf", resourceCulture);
            }
        }
        
        public static string PeriodosaActividad {
            get {
                return ResourceManager.GetString("PeriodosaActividad", resourceCulture);
            }
        }
        
        public static string PeriodosActividad {
            get {
                return ResourceManager.GetString("PeriodosActividad", resourceCulture);
            }
        }
        
        public static string PeriodosFacturacion {
            get {
                return ResourceManager.GetString("PeriodosFacturacion", resourceCulture);
            }
        }
    }
}
