namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {

        public static string CalculoIrpf {
            get {
                return ResourceManager.GetString("CalculoIrpf", resourceCulture);
            }
        }

        public static string CalculoIRPFConRegularizacion {
            get {
                return ResourceManager.GetString("CalculoIRPFConRegularizacion", resourceCulture);
            }
        }

        public static string CalculoIRPFModificadoRecalcularIRPF {
            get {
                return ResourceManager.GetString("CalculoIRPFModificadoRecalcularIRPF", resourceCulture);
            }
        }

        public static string CalculoIRPFPaisVascoNavarra {
            get {
                return ResourceManager.GetString("CalculoIRPFPaisVascoNavarra", resourceCulture);
            }
        }

        public static string CalculoNoAsignadoConcepto {
            get {
                return ResourceManager.GetString("CalculoNoAsignadoConcepto", resourceCulture);
            }
        }

        public static string CalculoNoDefinidoContrato {
            get {
                return ResourceManager.GetString("CalculoNoDefinidoContrato", resourceCulture);
            }
        }

        public static string CalculoNominaConfirmationText1 {
            get {
                return ResourceManager.GetString("CalculoNominaConfirmationText1", resourceCulture);
            }
        }

        public static string CalculoNominaConfirmationText2 {
            get {
                return ResourceManager.GetString("CalculoNominaConfirmationText2", resourceCulture);
            }
        }

        public static string CalculoNominaConfirmationText3 {
            get {
                return ResourceManager.GetString("CalculoNominaConfirmationText3", resourceCulture);
            }
        }

        public static string CalculoNominaNoNull {
            get {
                return ResourceManager.GetString("CalculoNominaNoNull", resourceCulture);
            }
        }

        public static string CalculoNominaSinFichaSeleccionada {
            get {
                return ResourceManager.GetString("CalculoNominaSinFichaSeleccionada", resourceCulture);
            }
        }

        public static string CalculoNominasPagas {
            get {
                return ResourceManager.GetString("CalculoNominasPagas", resourceCulture);
            }
        }

        public static string CalculoNominasPagasExtras {
            get {
                return ResourceManager.GetString("CalculoNominasPagasExtras", resourceCulture);
            }
        }

        public static string CalculoNoRegimenGeneralFrutasHortalizasVegetales {
            get {
                return ResourceManager.GetString("CalculoNoRegimenGeneralFrutasHortalizasVegetales", resourceCulture);
            }
        }

        public static string CalculoPagasExtra {
            get {
                return ResourceManager.GetString("CalculoPagasExtra", resourceCulture);
            }
        }

        public static string CalculoPeriodosConceptoSalarial {
            get {
                return ResourceManager.GetString("CalculoPeriodosConceptoSalarial", resourceCulture);
            }
        }

        public static string CalculoPorcentajeDeIRPF {
            get {
                return ResourceManager.GetString("CalculoPorcentajeDeIRPF", resourceCulture);
            }
        }

        public static string CalculoPorcentajeIRPFSinFechaVcto {
            get {
                return ResourceManager.GetString("CalculoPorcentajeIRPFSinFechaVcto", resourceCulture);
            }
        }

        public static string CalculoPresupuestos {
            get {
                return ResourceManager.GetString("CalculoPresupuestos", resourceCulture);
            }
        }

        public static string CalculoRetencionIrpfRendimientosTrabajoPersonal {
            get {
                return ResourceManager.GetString("CalculoRetencionIrpfRendimientosTrabajoPersonal", resourceCulture);
            }
        }

        public static string CalculosAnterioresFechaAltaABorrar {
            get {
                return ResourceManager.GetString("CalculosAnterioresFechaAltaABorrar", resourceCulture);
            }
        }

        public static string CalculosDesglosados {
            get {
                return ResourceManager.GetString("CalculosDesglosados", resourceCulture);
            }
        }

        public static string CalculoSegundoRecibo {
            get {
                return ResourceManager.GetString("CalculoSegundoRecibo", resourceCulture);
            }
        }

        public static string CalculoSegundoReciboAbreviado {
            get {
                return ResourceManager.GetString("CalculoSegundoReciboAbreviado", resourceCulture);
            }
        }

        public static string CalculosIncluidos {
            get {
                return ResourceManager.GetString("CalculosIncluidos", resourceCulture);
            }
        }

        public static string CalculoSinConceptosImporteMayorCero {
            get {
                return ResourceManager.GetString("CalculoSinConceptosImporteMayorCero", resourceCulture);
            }
        }

        public static string CalculoSinConceptosSalariales {
            get {
                return ResourceManager.GetString("CalculoSinConceptosSalariales", resourceCulture);
            }
        }

        public static string CalculoSinFichaActiva {
            get {
                return ResourceManager.GetString("CalculoSinFichaActiva", resourceCulture);
            }
        }

        public static string CalculoSinLimitesNormalizarBasesCotizacion {
            get {
                return ResourceManager.GetString("CalculoSinLimitesNormalizarBasesCotizacion", resourceCulture);
            }
        }

        public static string CalculosPosterioresFechaBaja {
            get {
                return ResourceManager.GetString("CalculosPosterioresFechaBaja", resourceCulture);
            }
        }

        public static string CalculosPosterioresFechaBajaBorrar {
            get {
                return ResourceManager.GetString("CalculosPosterioresFechaBajaBorrar", resourceCulture);
            }
        }

        public static string Calendar {
            get {
                return ResourceManager.GetString("Calendar", resourceCulture);
            }
        }

        public static string Calendario {
            get {
                return ResourceManager.GetString("Calendario", resourceCulture);
            }
        }

        public static string CalendarioLaboral {
            get {
                return ResourceManager.GetString("CalendarioLaboral", resourceCulture);
            }
        }

        public static string CalendarioObligatorio {
            get {
                return ResourceManager.GetString("CalendarioObligatorio", resourceCulture);
            }
        }

        public static string CalendariosLaborales {
            get {
                return ResourceManager.GetString("CalendariosLaborales", resourceCulture);
            }
        }

        public static string CalendariosLaboralesImpresos {
            get {
                return ResourceManager.GetString("CalendariosLaboralesImpresos", resourceCulture);
            }
        }

        public static string CalificadorDeLiquidacion {
            get {
                return ResourceManager.GetString("CalificadorDeLiquidacion", resourceCulture);
            }
        }

        public static string CalificadorDeNumero {
            get {
                return ResourceManager.GetString("CalificadorDeNumero", resourceCulture);
            }
        }

        public static string CalificadorLiquidacion {
            get {
                return ResourceManager.GetString("CalificadorLiquidacion", resourceCulture);
            }
        }

        public static string Calle {
            get {
                return ResourceManager.GetString("Calle", resourceCulture);
            }
        }

        public static string CalzadoCurtidosMarroquineria {
            get {
                return ResourceManager.GetString("CalzadoCurtidosMarroquineria", resourceCulture);
            }
        }

        public static string CambiadaManualmente {
            get {
                return ResourceManager.GetString("CambiadaManualmente", resourceCulture);
            }
        }

        public static string CambiarCalendario {
            get {
                return ResourceManager.GetString("CambiarCalendario", resourceCulture);
            }
        }

        public static string CambioContrato {
            get {
                return ResourceManager.GetString("CambioContrato", resourceCulture);
            }
        }

        public static string CambioCuentaCotizacion {
            get {
                return ResourceManager.GetString("CambioCuentaCotizacion", resourceCulture);
            }
        }

        public static string CambioDomicilio {
            get {
                return ResourceManager.GetString("CambioDomicilio", resourceCulture);
            }
        }

        public static string CambioDomicilioCCCTrabajadores {
            get {
                return ResourceManager.GetString("CambioDomicilioCCCTrabajadores", resourceCulture);
            }
        }

        public static string CambioGrupoCotizacion {
            get {
                return ResourceManager.GetString("CambioGrupoCotizacion", resourceCulture);
            }
        }

        public static string CambioOcupacionAT {
            get {
                return ResourceManager.GetString("CambioOcupacionAT", resourceCulture);
            }
        }

        public static string CambiosAntiguedad {
            get {
                return ResourceManager.GetString("CambiosAntiguedad", resourceCulture);
            }
        }

        public static string CambiosCategoria {
            get {
                return ResourceManager.GetString("CambiosCategoria", resourceCulture);
            }
        }

        public static string Canarias {
            get {
                return ResourceManager.GetString("Canarias", resourceCulture);
            }
        }

        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        public static string Cantidad {
            get {
                return ResourceManager.GetString("Cantidad", resourceCulture);
            }
        }

        public static string CantidadesAbonadasCorto {
            get {
                return ResourceManager.GetString("CantidadesAbonadasCorto", resourceCulture);
            }
        }

        public static string CantidadEuskera {
            get {
                return ResourceManager.GetString("CantidadEuskera", resourceCulture);
            }
        }

        public static string Capital {
            get {
                return ResourceManager.GetString("Capital", resourceCulture);
            }
        }

        public static string Caracter {
            get {
                return ResourceManager.GetString("Caracter", resourceCulture);
            }
        }

        public static string CaracterContrato {
            get {
                return ResourceManager.GetString("CaracterContrato", resourceCulture);
            }
        }

        public static string CaracteresInvalidos {
            get {
                return ResourceManager.GetString("CaracteresInvalidos", resourceCulture);
            }
        }

        public static string CaracteristicasArticulo {
            get {
                return ResourceManager.GetString("CaracteristicasArticulo", resourceCulture);
            }
        }

        public static string CargandoConveniosDisponibles {
            get {
                return ResourceManager.GetString("CargandoConveniosDisponibles", resourceCulture);
            }
        }

        public static string Cargo {
            get {
                return ResourceManager.GetString("Cargo", resourceCulture);
            }
        }

        public static string CargoIrpf {
            get {
                return ResourceManager.GetString("CargoIrpf", resourceCulture);
            }
        }

        public static string CargoPublicoSindical {
            get {
                return ResourceManager.GetString("CargoPublicoSindical", resourceCulture);
            }
        }

        public static string CargoRepresentante {
            get {
                return ResourceManager.GetString("CargoRepresentante", resourceCulture);
            }
        }

        public static string CargoSeguridadSocial {
            get {
                return ResourceManager.GetString("CargoSeguridadSocial", resourceCulture);
            }
        }

        public static string CargosYPersonasDeContacto {
            get {
                return ResourceManager.GetString("CargosYPersonasDeContacto", resourceCulture);
            }
        }

        public static string CartaFiniquito {
            get {
                return ResourceManager.GetString("CartaFiniquito", resourceCulture);
            }
        }

        public static string CartaFiniquitoMinusculas {
            get {
                return ResourceManager.GetString("CartaFiniquitoMinusculas", resourceCulture);
            }
        }

        public static string CartaPagoModelo111 {
            get {
                return ResourceManager.GetString("CartaPagoModelo111", resourceCulture);
            }
        }

        public static string CartasCirculares {
            get {
                return ResourceManager.GetString("CartasCirculares", resourceCulture);
            }
        }

        public static string Casado {
            get {
                return ResourceManager.GetString("Casado", resourceCulture);
            }
        }

        public static string CasadoConyugeCargo {
            get {
                return ResourceManager.GetString("CasadoConyugeCargo", resourceCulture);
            }
        }

        public static string CasadoSinConyugeCargo {
            get {
                return ResourceManager.GetString("CasadoSinConyugeCargo", resourceCulture);
            }
        }

        public static string CAST1 {
            get {
                return ResourceManager.GetString("CAST1", resourceCulture);
            }
        }

        public static string CAST1_Duplicate_1_ {
            get {
                return ResourceManager.GetString("CAST1_Duplicate[1]", resourceCulture);
            }
        }

        public static string CAST2 {
            get {
                return ResourceManager.GetString("CAST2", resourceCulture);
            }
        }

        public static string CAST2_Duplicate_1_ {
            get {
                return ResourceManager.GetString("CAST2_Duplicate[1]", resourceCulture);
            }
        }

        public static string CAST3 {
            get {
                return ResourceManager.GetString("CAST3", resourceCulture);
            }
        }

        public static string CAST3_Duplicate_1_ {
            get {
                return ResourceManager.GetString("CAST3_Duplicate[1]", resourceCulture);
            }
        }

        public static string CastillaLaMancha {
            get {
                return ResourceManager.GetString("CastillaLaMancha", resourceCulture);
            }
        }

        public static string CastillaYLeon {
            get {
                return ResourceManager.GetString("CastillaYLeon", resourceCulture);
            }
        }

        public static string Catalan {
            get {
                return ResourceManager.GetString("Catalan", resourceCulture);
            }
        }

        public static string Cataluña {
            get {
                return ResourceManager.GetString("Cataluña", resourceCulture);
            }
        }

        public static string Categoria {
            get {
                return ResourceManager.GetString("Categoria", resourceCulture);
            }
        }

        public static string CategoriaAAsignar {
            get {
                return ResourceManager.GetString("CategoriaAAsignar", resourceCulture);
            }
        }

        public static string CategoriaAsignadaNoExiste {
            get {
                return ResourceManager.GetString("CategoriaAsignadaNoExiste", resourceCulture);
            }
        }

        public static string CategoriaConvenio {
            get {
                return ResourceManager.GetString("CategoriaConvenio", resourceCulture);
            }
        }

        public static string CategoriaDestino {
            get {
                return ResourceManager.GetString("CategoriaDestino", resourceCulture);
            }
        }

        public static string CategoriaError {
            get {
                return ResourceManager.GetString("CategoriaError", resourceCulture);
            }
        }

        public static string CategoriaGrupo {
            get {
                return ResourceManager.GetString("CategoriaGrupo", resourceCulture);
            }
        }

        public static string CategoriaGrupoEuskera {
            get {
                return ResourceManager.GetString("CategoriaGrupoEuskera", resourceCulture);
            }
        }

        public static string CategoriaMayus {
            get {
                return ResourceManager.GetString("CategoriaMayus", resourceCulture);
            }
        }

        public static string CategoriaMismoCodigoAnyo {
            get {
                return ResourceManager.GetString("CategoriaMismoCodigoAnyo", resourceCulture);
            }
        }

        public static string CategoriaOrigen {
            get {
                return ResourceManager.GetString("CategoriaOrigen", resourceCulture);
            }
        }

        public static string CategoriaProfesional {
            get {
                return ResourceManager.GetString("CategoriaProfesional", resourceCulture);
            }
        }

        public static string Categorias {
            get {
                return ResourceManager.GetString("Categorias", resourceCulture);
            }
        }

        public static string CategoriasFicherosAdjuntos {
            get {
                return ResourceManager.GetString("CategoriasFicherosAdjuntos", resourceCulture);
            }
        }

        public static string CategoriaTrabajador {
            get {
                return ResourceManager.GetString("CategoriaTrabajador", resourceCulture);
            }
        }

        public static string CatOPuestoTrab {
            get {
                return ResourceManager.GetString("CatOPuestoTrab", resourceCulture);
            }
        }

        public static string Causa {
            get {
                return ResourceManager.GetString("Causa", resourceCulture);
            }
        }

        public static string Causa1 {
            get {
                return ResourceManager.GetString("Causa1", resourceCulture);
            }
        }

        public static string Causa10 {
            get {
                return ResourceManager.GetString("Causa10", resourceCulture);
            }
        }

        public static string Causa11 {
            get {
                return ResourceManager.GetString("Causa11", resourceCulture);
            }
        }

        public static string Causa2 {
            get {
                return ResourceManager.GetString("Causa2", resourceCulture);
            }
        }

        public static string Causa3 {
            get {
                return ResourceManager.GetString("Causa3", resourceCulture);
            }
        }

        public static string Causa4 {
            get {
                return ResourceManager.GetString("Causa4", resourceCulture);
            }
        }

        public static string Causa5 {
            get {
                return ResourceManager.GetString("Causa5", resourceCulture);
            }
        }

        public static string Causa6 {
            get {
                return ResourceManager.GetString("Causa6", resourceCulture);
            }
        }

        public static string Causa7 {
            get {
                return ResourceManager.GetString("Causa7", resourceCulture);
            }
        }

        public static string Causa8 {
            get {
                return ResourceManager.GetString("Causa8", resourceCulture);
            }
        }

        public static string Causa9 {
            get {
                return ResourceManager.GetString("Causa9", resourceCulture);
            }
        }

        public static string CausaAlegada {
            get {
                return ResourceManager.GetString("CausaAlegada", resourceCulture);
            }
        }

        public static string CausaAlta {
            get {
                return ResourceManager.GetString("CausaAlta", resourceCulture);
            }
        }

        public static string CausaBaja {
            get {
                return ResourceManager.GetString("CausaBaja", resourceCulture);
            }
        }

        public static string CausaBajaCartaFiniquito {
            get {
                return ResourceManager.GetString("CausaBajaCartaFiniquito", resourceCulture);
            }
        }

        public static string CausaBajaCendar {
            get {
                return ResourceManager.GetString("CausaBajaCendar", resourceCulture);
            }
        }

        public static string CausaBajaCertEmpresa {
            get {
                return ResourceManager.GetString("CausaBajaCertEmpresa", resourceCulture);
            }
        }

        public static string CausaCambioPuestoTrabajo {
            get {
                return ResourceManager.GetString("CausaCambioPuestoTrabajo", resourceCulture);
            }
        }

        public static string CausaContratoSustitucioRequerida {
            get {
                return ResourceManager.GetString("CausaContratoSustitucioRequerida", resourceCulture);
            }
        }

        public static string CausaDesempleo {
            get {
                return ResourceManager.GetString("CausaDesempleo", resourceCulture);
            }
        }

        public static string CausaDespido {
            get {
                return ResourceManager.GetString("CausaDespido", resourceCulture);
            }
        }

        public static string CausaERE {
            get {
                return ResourceManager.GetString("CausaERE", resourceCulture);
            }
        }

        public static string CausaInterinidad {
            get {
                return ResourceManager.GetString("CausaInterinidad", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_Acogimiento {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_Acogimiento", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_AcogimientoAutonomos {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_AcogimientoAutonomos", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_Adopcion {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_Adopcion", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_AdopcionAutonomos {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_AdopcionAutonomos", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_ContratadosPorAutonomos {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_ContratadosPorAutonomos", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_DerechoReservaPuesto {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_DerechoReservaPuesto", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_EjecicioCorresponsableCuidadoMenor {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_EjecicioCorresponsableCuidadoMenor", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_EjercicioCorresponsableAutonomos {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_EjercicioCorresponsableAutonomos", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_ExcedenciaCuidadoFamiliar {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_ExcedenciaCuidadoFamiliar", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_ExcedenciaCuidadoHijosNoPrestacion {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_ExcedenciaCuidadoHijosNoPrestacion", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_ExcedenciaCuidadoHijosPrestacion {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_ExcedenciaCuidadoHijosPrestacion", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_MaternidadConBonificacion {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_MaternidadConBonificacion", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_MaternidadConBonificacionAutonomas {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_MaternidadConBonificacionAutonomas", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_MaternidadSinBonificacion {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_MaternidadSinBonificacion", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_MinusvalidosDesempleados {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_MinusvalidosDesempleados", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_Paternidad {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_Paternidad", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_PaternidadConBonificacionAutonomos {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_PaternidadConBonificacionAutonomos", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_ProcesoSeleccion {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_ProcesoSeleccion", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_RiesgoEmbarazo {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_RiesgoEmbarazo", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_RiesgoEmbarazoAutonomos {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_RiesgoEmbarazoAutonomos", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_RiesgoLactancia {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_RiesgoLactancia", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_RiesgoLactanciaAutonomos {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_RiesgoLactanciaAutonomos", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_TrabajadorFormacion {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_TrabajadorFormacion", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_VictimasViolenciaGenero {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_VictimasViolenciaGenero", resourceCulture);
            }
        }

        public static string CausaInterinidadEnum_VictimasViolenciaSexual {
            get {
                return ResourceManager.GetString("CausaInterinidadEnum_VictimasViolenciaSexual", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa1 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa1", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa10 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa10", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa11 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa11", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa2 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa2", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa3 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa3", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa4 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa4", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa5 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa5", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa6 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa6", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa7 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa7", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa8 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa8", resourceCulture);
            }
        }

        public static string CausaRegularizacionCausa9 {
            get {
                return ResourceManager.GetString("CausaRegularizacionCausa9", resourceCulture);
            }
        }

        public static string CausasRegularizacion {
            get {
                return ResourceManager.GetString("CausasRegularizacion", resourceCulture);
            }
        }

        public static string CausasRegularizacionAplicar {
            get {
                return ResourceManager.GetString("CausasRegularizacionAplicar", resourceCulture);
            }
        }

        public static string CausasTecnicas {
            get {
                return ResourceManager.GetString("CausasTecnicas", resourceCulture);
            }
        }

        public static string CC {
            get {
                return ResourceManager.GetString("CC", resourceCulture);
            }
        }

        public static string Ccc {
            get {
                return ResourceManager.GetString("Ccc", resourceCulture);
            }
        }

        public static string CccEmpresaUsuaria {
            get {
                return ResourceManager.GetString("CccEmpresaUsuaria", resourceCulture);
            }
        }

        public static string CDImagen {
            get {
                return ResourceManager.GetString("CDImagen", resourceCulture);
            }
        }

        public static string CDImagenDinerarias {
            get {
                return ResourceManager.GetString("CDImagenDinerarias", resourceCulture);
            }
        }

        public static string CDImagenEspecie {
            get {
                return ResourceManager.GetString("CDImagenEspecie", resourceCulture);
            }
        }

        public static string Centro {
            get {
                return ResourceManager.GetString("Centro", resourceCulture);
            }
        }

        public static string Centroalojamientoalternativoprov5152 {
            get {
                return ResourceManager.GetString("Centroalojamientoalternativoprov5152", resourceCulture);
            }
        }

        public static string CentroBloqueadoParaRealizarCalculoIRPF {
            get {
                return ResourceManager.GetString("CentroBloqueadoParaRealizarCalculoIRPF", resourceCulture);
            }
        }

        public static string CentroBloqueadoParaRealizarCalculoNomina {
            get {
                return ResourceManager.GetString("CentroBloqueadoParaRealizarCalculoNomina", resourceCulture);
            }
        }

        public static string CentroCoste {
            get {
                return ResourceManager.GetString("CentroCoste", resourceCulture);
            }
        }

        public static string CentroCosteCodigoRepetido {
            get {
                return ResourceManager.GetString("CentroCosteCodigoRepetido", resourceCulture);
            }
        }

        public static string CentroDesactivadoOpcionCalculoAtrasos {
            get {
                return ResourceManager.GetString("CentroDesactivadoOpcionCalculoAtrasos", resourceCulture);
            }
        }

        public static string CentroEmbarcacion {
            get {
                return ResourceManager.GetString("CentroEmbarcacion", resourceCulture);
            }
        }

        public static string CentroEuskera {
            get {
                return ResourceManager.GetString("CentroEuskera", resourceCulture);
            }
        }

        public static string CentroNoConfigSS {
            get {
                return ResourceManager.GetString("CentroNoConfigSS", resourceCulture);
            }
        }

        public static string CentrosConConvenioCaducado {
            get {
                return ResourceManager.GetString("CentrosConConvenioCaducado", resourceCulture);
            }
        }

        public static string CentrosDeCoste {
            get {
                return ResourceManager.GetString("CentrosDeCoste", resourceCulture);
            }
        }

        public static string CentrosDeLaEmpresaSeleccionada {
            get {
                return ResourceManager.GetString("CentrosDeLaEmpresaSeleccionada", resourceCulture);
            }
        }

        public static string CentrosError {
            get {
                return ResourceManager.GetString("CentrosError", resourceCulture);
            }
        }

        public static string CentroSinCalendario {
            get {
                return ResourceManager.GetString("CentroSinCalendario", resourceCulture);
            }
        }

        public static string CentroSinCalendarioDelEjercicio {
            get {
                return ResourceManager.GetString("CentroSinCalendarioDelEjercicio", resourceCulture);
            }
        }

        public static string CentroSinCuentaBancoAsociada {
            get {
                return ResourceManager.GetString("CentroSinCuentaBancoAsociada", resourceCulture);
            }
        }

        public static string CentroSinInfoCalendario {
            get {
                return ResourceManager.GetString("CentroSinInfoCalendario", resourceCulture);
            }
        }

        public static string CentrosNuevaCreacion {
            get {
                return ResourceManager.GetString("CentrosNuevaCreacion", resourceCulture);
            }
        }

        public static string CentrosSinActividadEconomica {
            get {
                return ResourceManager.GetString("CentrosSinActividadEconomica", resourceCulture);
            }
        }

        public static string CentroTrabajo {
            get {
                return ResourceManager.GetString("CentroTrabajo", resourceCulture);
            }
        }

        public static string CentroTrabajoNoNullRealizarCalculoNomina {
            get {
                return ResourceManager.GetString("CentroTrabajoNoNullRealizarCalculoNomina", resourceCulture);
            }
        }

        public static string Cerrar {
            get {
                return ResourceManager.GetString("Cerrar", resourceCulture);
            }
        }

        public static string Certifica2 {
            get {
                return ResourceManager.GetString("Certifica2", resourceCulture);
            }
        }

        public static string CertificadoDigital {
            get {
                return ResourceManager.GetString("CertificadoDigital", resourceCulture);
            }
        }

        public static string CertificadoEmpresaEnviado {
            get {
                return ResourceManager.GetString("CertificadoEmpresaEnviado", resourceCulture);
            }
        }

        public static string CertificadoEmpresaEnviar {
            get {
                return ResourceManager.GetString("CertificadoEmpresaEnviar", resourceCulture);
            }
        }

        public static string CertificadoEmpresaEnvioTelematico {
            get {
                return ResourceManager.GetString("CertificadoEmpresaEnvioTelematico", resourceCulture);
            }
        }

        public static string CertificadoEmpresaErrorRuta {
            get {
                return ResourceManager.GetString("CertificadoEmpresaErrorRuta", resourceCulture);
            }
        }

        public static string CertificadoEmpresaXml {
            get {
                return ResourceManager.GetString("CertificadoEmpresaXml", resourceCulture);
            }
        }

        public static string CertificadoEncontrado {
            get {
                return ResourceManager.GetString("CertificadoEncontrado", resourceCulture);
            }
        }

        public static string CertificadoNoSerialValido {
            get {
                return ResourceManager.GetString("CertificadoNoSerialValido", resourceCulture);
            }
        }

        public static string CertificadoProfesionalidad {
            get {
                return ResourceManager.GetString("CertificadoProfesionalidad", resourceCulture);
            }
        }

        public static string CertificadoRetenciones {
            get {
                return ResourceManager.GetString("CertificadoRetenciones", resourceCulture);
            }
        }

        public static string CertificadoRetribuciones {
            get {
                return ResourceManager.GetString("CertificadoRetribuciones", resourceCulture);
            }
        }

        public static string CertificadoSeleccionado {
            get {
                return ResourceManager.GetString("CertificadoSeleccionado", resourceCulture);
            }
        }

        public static string CertificadosEmpresa {
            get {
                return ResourceManager.GetString("CertificadosEmpresa", resourceCulture);
            }
        }

        public static string CertificadosEmpresaMenu {
            get {
                return ResourceManager.GetString("CertificadosEmpresaMenu", resourceCulture);
            }
        }
    }
}
