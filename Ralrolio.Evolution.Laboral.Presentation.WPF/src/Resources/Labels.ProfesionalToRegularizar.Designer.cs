namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {

        public static string Profesional {
            get {
                return ResourceManager.GetString("Profesional", resourceCulture);
            }
        }
        
        public static string Profesionales {
            get {
                return ResourceManager.GetString("Profesionales", resourceCulture);
            }
        }

        public static string Programasdeformacioneinsercionlaboralqueprecisandeunatitulacionuniversitariaparasurealizacion {
            get {
                return ResourceManager.GetString("Programasdeformacioneinsercionlaboralqueprecisandeunatitulacionuniversitariaparasurealizacion", resourceCulture);
            }
        }
        
        public static string Programasdeposgradoimpartidosporlasuniversidadesuotrasinstituciones {
            get {
                return ResourceManager.GetString("Programasdeposgradoimpartidosporlasuniversidadesuotrasinstituciones", resourceCulture);
            }
        }
        
        public static string Programasparalaformacioneinsercionlaboralquenoprecisandeunatitulacionacademicadela {
            get {
                return ResourceManager.GetString("Programasparalaformacioneinsercionlaboralquenoprecisandeunatitulacionacademicadela", resourceCulture);
            }
        }
        
        public static string Programasparalaformacioneinserdionlaboralqueprecisandeunatitulaciondeestudiossecundarios {
            get {
                return ResourceManager.GetString("Programasparalaformacioneinserdionlaboralqueprecisandeunatitulaciondeestudiossecundarios", resourceCulture);
            }
        }
        
        public static string ProlongacionVidaLaboral {
            get {
                return ResourceManager.GetString("ProlongacionVidaLaboral", resourceCulture);
            }
        }
        
        public static string Property {
            get {
                return ResourceManager.GetString("Property", resourceCulture);
            }
        }
        
        public static string PropertyName {
            get {
                return ResourceManager.GetString("PropertyName", resourceCulture);
            }
        }
        
        public static string PropuestaIncapacidad {
            get {
                return ResourceManager.GetString("PropuestaIncapacidad", resourceCulture);
            }
        }
        
        public static string PropuestaIPAntes12Meses {
            get {
                return ResourceManager.GetString("PropuestaIPAntes12Meses", resourceCulture);
            }
        }
        
        public static string Prorr {
            get {
                return ResourceManager.GetString("Prorr", resourceCulture);
            }
        }
        
        public static string Prorrata {
            get {
                return ResourceManager.GetString("Prorrata", resourceCulture);
            }
        }
        
        public static string ProrrataPagaBeneficiosAct {
            get {
                return ResourceManager.GetString("ProrrataPagaBeneficiosAct", resourceCulture);
            }
        }
        
        public static string ProrrataPagaBeneficiosAnt {
            get {
                return ResourceManager.GetString("ProrrataPagaBeneficiosAnt", resourceCulture);
            }
        }
        
        public static string ProrrataPagaEspecial1 {
            get {
                return ResourceManager.GetString("ProrrataPagaEspecial1", resourceCulture);
            }
        }
        
        public static string ProrrataPagaEspecial2 {
            get {
                return ResourceManager.GetString("ProrrataPagaEspecial2", resourceCulture);
            }
        }
        
        public static string ProrrataPagaEspecial3 {
            get {
                return ResourceManager.GetString("ProrrataPagaEspecial3", resourceCulture);
            }
        }
        
        public static string ProrrataPagaNavidad {
            get {
                return ResourceManager.GetString("ProrrataPagaNavidad", resourceCulture);
            }
        }
        
        public static string ProrrataPagasExtra {
            get {
                return ResourceManager.GetString("ProrrataPagasExtra", resourceCulture);
            }
        }
        
        public static string ProrrataPagasExtras {
            get {
                return ResourceManager.GetString("ProrrataPagasExtras", resourceCulture);
            }
        }
        
        public static string ProrrataPagaVerano {
            get {
                return ResourceManager.GetString("ProrrataPagaVerano", resourceCulture);
            }
        }
        
        public static string ProrrogaContrato {
            get {
                return ResourceManager.GetString("ProrrogaContrato", resourceCulture);
            }
        }
        
        public static string ProrrogaContratoIndicadorAutorizacionDuracion {
            get {
                return ResourceManager.GetString("ProrrogaContratoIndicadorAutorizacionDuracion", resourceCulture);
            }
        }
        
        public static string ProrrogaContratoIndicadorConvenioColectivo {
            get {
                return ResourceManager.GetString("ProrrogaContratoIndicadorConvenioColectivo", resourceCulture);
            }
        }
        
        public static string ProrrogaContratoIndicadorDiscontinuidad {
            get {
                return ResourceManager.GetString("ProrrogaContratoIndicadorDiscontinuidad", resourceCulture);
            }
        }
        
        public static string ProrrogaContratoIndicadorEmpresa {
            get {
                return ResourceManager.GetString("ProrrogaContratoIndicadorEmpresa", resourceCulture);
            }
        }
        
        public static string ProrrogaContratoRuta {
            get {
                return ResourceManager.GetString("ProrrogaContratoRuta", resourceCulture);
            }
        }
        
        public static string ProrrogasContratoFinContrato {
            get {
                return ResourceManager.GetString("ProrrogasContratoFinContrato", resourceCulture);
            }
        }
        
        public static string ProrrogaXml {
            get {
                return ResourceManager.GetString("ProrrogaXml", resourceCulture);
            }
        }
        
        public static string ProrrPagasExtras {
            get {
                return ResourceManager.GetString("ProrrPagasExtras", resourceCulture);
            }
        }
        
        public static string ProteccionDatos {
            get {
                return ResourceManager.GetString("ProteccionDatos", resourceCulture);
            }
        }
        
        public static string Proveedores {
            get {
                return ResourceManager.GetString("Proveedores", resourceCulture);
            }
        }
        
        public static string Provincia {
            get {
                return ResourceManager.GetString("Provincia", resourceCulture);
            }
        }
        
        public static string Provincial {
            get {
                return ResourceManager.GetString("Provincial", resourceCulture);
            }
        }
        
        public static string ProvinciaNacimiento {
            get {
                return ResourceManager.GetString("ProvinciaNacimiento", resourceCulture);
            }
        }
        
        public static string ProvinciaRegionEstado {
            get {
                return ResourceManager.GetString("ProvinciaRegionEstado", resourceCulture);
            }
        }
        
        public static string Provincias {
            get {
                return ResourceManager.GetString("Provincias", resourceCulture);
            }
        }
        
        public static string ProyectoCRETA {
            get {
                return ResourceManager.GetString("ProyectoCRETA", resourceCulture);
            }
        }
        
        public static string Pruebas {
            get {
                return ResourceManager.GetString("Pruebas", resourceCulture);
            }
        }
        
        public static string PSinHijos {
            get {
                return ResourceManager.GetString("PSinHijos", resourceCulture);
            }
        }
        
        public static string PtesentadaTelematicamente {
            get {
                return ResourceManager.GetString("PtesentadaTelematicamente", resourceCulture);
            }
        }
        
        public static string Puerta {
            get {
                return ResourceManager.GetString("Puerta", resourceCulture);
            }
        }
        
        public static string PuestosDeTrabajo {
            get {
                return ResourceManager.GetString("PuestosDeTrabajo", resourceCulture);
            }
        }
        
        public static string PuestosTrabajo {
            get {
                return ResourceManager.GetString("PuestosTrabajo", resourceCulture);
            }
        }
        
        public static string PuestoTrabajo {
            get {
                return ResourceManager.GetString("PuestoTrabajo", resourceCulture);
            }
        }
        
        public static string PuestoTrabajoConvenioCentro {
            get {
                return ResourceManager.GetString("PuestoTrabajoConvenioCentro", resourceCulture);
            }
        }
        
        public static string PuestoTrabajoConvenioMaestro {
            get {
                return ResourceManager.GetString("PuestoTrabajoConvenioMaestro", resourceCulture);
            }
        }
        
        public static string PuestoTrabajoConvenioNuevo {
            get {
                return ResourceManager.GetString("PuestoTrabajoConvenioNuevo", resourceCulture);
            }
        }
        
        public static string PuestoTrabajoEuskera {
            get {
                return ResourceManager.GetString("PuestoTrabajoEuskera", resourceCulture);
            }
        }
        
        public static string PuestoTrabajoRegRetributivo {
            get {
                return ResourceManager.GetString("PuestoTrabajoRegRetributivo", resourceCulture);
            }
        }
        
        public static string PuestoTrabajoValor {
            get {
                return ResourceManager.GetString("PuestoTrabajoValor", resourceCulture);
            }
        }
        
        public static string PuestoTrabMayus {
            get {
                return ResourceManager.GetString("PuestoTrabMayus", resourceCulture);
            }
        }
        
        public static string PuntoFactura {
            get {
                return ResourceManager.GetString("PuntoFactura", resourceCulture);
            }
        }
        
        public static string Puntos {
            get {
                return ResourceManager.GetString("Puntos", resourceCulture);
            }
        }
        
        public static string PuntosIncrementoPorcentajeBonificacion {
            get {
                return ResourceManager.GetString("PuntosIncrementoPorcentajeBonificacion", resourceCulture);
            }
        }
        
        public static string PuntosMinoracionPorPorcentajeDiscapacidadYaContiene {
            get {
                return ResourceManager.GetString("PuntosMinoracionPorPorcentajeDiscapacidadYaContiene", resourceCulture);
            }
        }
        
        public static string PuntosPorcentualesIncrementoMujeres {
            get {
                return ResourceManager.GetString("PuntosPorcentualesIncrementoMujeres", resourceCulture);
            }
        }
        
        public static string PuntosPorcentualesIncrementoPrimerTrabajadorTrabajadoresAutonomos {
            get {
                return ResourceManager.GetString("PuntosPorcentualesIncrementoPrimerTrabajadorTrabajadoresAutonomos", resourceCulture);
            }
        }
        
        public static string QuiereCalcularSalariosTramitacion {
            get {
                return ResourceManager.GetString("QuiereCalcularSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string Quinquenios {
            get {
                return ResourceManager.GetString("Quinquenios", resourceCulture);
            }
        }
        
        public static string RazonDuplicacionFicha {
            get {
                return ResourceManager.GetString("RazonDuplicacionFicha", resourceCulture);
            }
        }
        
        public static string RazonSocial {
            get {
                return ResourceManager.GetString("RazonSocial", resourceCulture);
            }
        }
        
        public static string RazonSocialEmpresa {
            get {
                return ResourceManager.GetString("RazonSocialEmpresa", resourceCulture);
            }
        }
        
        public static string RazonSocialEmpresaUsuaria {
            get {
                return ResourceManager.GetString("RazonSocialEmpresaUsuaria", resourceCulture);
            }
        }
        
        public static string RazonSocialRZS {
            get {
                return ResourceManager.GetString("RazonSocialRZS", resourceCulture);
            }
        }
        
        public static string RD902_2020Igualdad {
            get {
                return ResourceManager.GetString("RD902/2020Igualdad", resourceCulture);
            }
        }
        
        public static string Real {
            get {
                return ResourceManager.GetString("Real", resourceCulture);
            }
        }
        
        public static string RealDecreto {
            get {
                return ResourceManager.GetString("RealDecreto", resourceCulture);
            }
        }
        
        public static string RealesDecretosYLeyesOrganicas {
            get {
                return ResourceManager.GetString("RealesDecretosYLeyesOrganicas", resourceCulture);
            }
        }
        
        public static string Realizadas {
            get {
                return ResourceManager.GetString("Realizadas", resourceCulture);
            }
        }
        
        public static string Realizar {
            get {
                return ResourceManager.GetString("Realizar", resourceCulture);
            }
        }
        
        public static string RealizarComunicacionProrroga {
            get {
                return ResourceManager.GetString("RealizarComunicacionProrroga", resourceCulture);
            }
        }
        
        public static string RealizarEnvioNetContrata {
            get {
                return ResourceManager.GetString("RealizarEnvioNetContrata", resourceCulture);
            }
        }
        
        public static string Recaida {
            get {
                return ResourceManager.GetString("Recaida", resourceCulture);
            }
        }
        
        public static string RecalculoIRPFSinCausaRegularizacion {
            get {
                return ResourceManager.GetString("RecalculoIRPFSinCausaRegularizacion", resourceCulture);
            }
        }
        
        public static string Recargo {
            get {
                return ResourceManager.GetString("Recargo", resourceCulture);
            }
        }
        
        public static string RecargoMora {
            get {
                return ResourceManager.GetString("RecargoMora", resourceCulture);
            }
        }
        
        public static string RecaudacionConcertada {
            get {
                return ResourceManager.GetString("RecaudacionConcertada", resourceCulture);
            }
        }
        
        public static string Recepcion {
            get {
                return ResourceManager.GetString("Recepcion", resourceCulture);
            }
        }
        
        public static string RecepcionesCompras {
            get {
                return ResourceManager.GetString("RecepcionesCompras", resourceCulture);
            }
        }
        
        public static string Rechazados {
            get {
                return ResourceManager.GetString("Rechazados", resourceCulture);
            }
        }
        
        public static string Recibi {
            get {
                return ResourceManager.GetString("Recibi", resourceCulture);
            }
        }
        
        public static string RecibiEuskera {
            get {
                return ResourceManager.GetString("RecibiEuskera", resourceCulture);
            }
        }
        
        public static string RecibiMayus {
            get {
                return ResourceManager.GetString("RecibiMayus", resourceCulture);
            }
        }
        
        public static string RecibiOriginal {
            get {
                return ResourceManager.GetString("RecibiOriginal", resourceCulture);
            }
        }
        
        public static string Recibo {
            get {
                return ResourceManager.GetString("Recibo", resourceCulture);
            }
        }
        
        public static string ReciboAnticipoParrafo1 {
            get {
                return ResourceManager.GetString("ReciboAnticipoParrafo1", resourceCulture);
            }
        }
        
        public static string ReciboAnticiposNomina {
            get {
                return ResourceManager.GetString("ReciboAnticiposNomina", resourceCulture);
            }
        }
        
        public static string ReciboCompacto {
            get {
                return ResourceManager.GetString("ReciboCompacto", resourceCulture);
            }
        }
        
        public static string ReciboConfidencial {
            get {
                return ResourceManager.GetString("ReciboConfidencial", resourceCulture);
            }
        }
        
        public static string ReciboDeNomina {
            get {
                return ResourceManager.GetString("ReciboDeNomina", resourceCulture);
            }
        }
        
        public static string ReciboEstandar {
            get {
                return ResourceManager.GetString("ReciboEstandar", resourceCulture);
            }
        }
        
        public static string ReciboEuskeraCastellano {
            get {
                return ResourceManager.GetString("ReciboEuskeraCastellano", resourceCulture);
            }
        }
        
        public static string ReciboLiquidacionCotizaciones {
            get {
                return ResourceManager.GetString("ReciboLiquidacionCotizaciones", resourceCulture);
            }
        }
        
        public static string ReciboOficial1 {
            get {
                return ResourceManager.GetString("ReciboOficial1", resourceCulture);
            }
        }
        
        public static string ReciboOficial2 {
            get {
                return ResourceManager.GetString("ReciboOficial2", resourceCulture);
            }
        }
        
        public static string ReciboOficial3 {
            get {
                return ResourceManager.GetString("ReciboOficial3", resourceCulture);
            }
        }
        
        public static string ReciboOficialJaltaTo {
            get {
                return ResourceManager.GetString("ReciboOficialJaltaTo", resourceCulture);
            }
        }
        
        public static string Recibos {
            get {
                return ResourceManager.GetString("Recibos", resourceCulture);
            }
        }
        
        public static string RecibosAnticipo {
            get {
                return ResourceManager.GetString("RecibosAnticipo", resourceCulture);
            }
        }
        
        public static string RecibosDeAtraso {
            get {
                return ResourceManager.GetString("RecibosDeAtraso", resourceCulture);
            }
        }
        
        public static string RecibosDeBonus {
            get {
                return ResourceManager.GetString("RecibosDeBonus", resourceCulture);
            }
        }
        
        public static string RecibosDeFiniquito {
            get {
                return ResourceManager.GetString("RecibosDeFiniquito", resourceCulture);
            }
        }
        
        public static string ReciboSeparado {
            get {
                return ResourceManager.GetString("ReciboSeparado", resourceCulture);
            }
        }
        
        public static string RecibosNomina {
            get {
                return ResourceManager.GetString("RecibosNomina", resourceCulture);
            }
        }
        
        public static string Reclusoliberadocondicionalexrecluso {
            get {
                return ResourceManager.GetString("Reclusoliberadocondicionalexrecluso", resourceCulture);
            }
        }
        
        public static string RecomendacionBackup {
            get {
                return ResourceManager.GetString("RecomendacionBackup", resourceCulture);
            }
        }
        
        public static string RectificacionAtrasos {
            get {
                return ResourceManager.GetString("RectificacionAtrasos", resourceCulture);
            }
        }
        
        public static string RectificacionCalculos {
            get {
                return ResourceManager.GetString("RectificacionCalculos", resourceCulture);
            }
        }
        
        public static string RectificacionFueraPlazo {
            get {
                return ResourceManager.GetString("RectificacionFueraPlazo", resourceCulture);
            }
        }
        
        public static string RECUERDEImportesPeriodoYaEnviadosEPSVGeroaSustituiranPorImportesIncluidosNuevoEnvio {
            get {
                return ResourceManager.GetString("RECUERDEImportesPeriodoYaEnviadosEPSVGeroaSustituiranPorImportesIncluidosNuevoEnvio", resourceCulture);
            }
        }
        
        public static string RecuperacionCapacidadProfesional {
            get {
                return ResourceManager.GetString("RecuperacionCapacidadProfesional", resourceCulture);
            }
        }
        
        public static string ReducAplic {
            get {
                return ResourceManager.GetString("ReducAplic", resourceCulture);
            }
        }
        
        public static string Reduccion {
            get {
                return ResourceManager.GetString("Reduccion", resourceCulture);
            }
        }
        
        public static string REDUCCIÓN {
            get {
                return ResourceManager.GetString("REDUCCIÓN", resourceCulture);
            }
        }
        
        public static string ReduccionCuartoHijoSucesivos {
            get {
                return ResourceManager.GetString("ReduccionCuartoHijoSucesivos", resourceCulture);
            }
        }
        
        public static string ReduccionCuidadoDescendientes {
            get {
                return ResourceManager.GetString("ReduccionCuidadoDescendientes", resourceCulture);
            }
        }
        
        public static string ReduccionDescendientesDiscapacitados {
            get {
                return ResourceManager.GetString("ReduccionDescendientesDiscapacitados", resourceCulture);
            }
        }
        
        public static string Reducciones {
            get {
                return ResourceManager.GetString("Reducciones", resourceCulture);
            }
        }
        
        public static string Reducciones182 {
            get {
                return ResourceManager.GetString("Reducciones182", resourceCulture);
            }
        }
        
        public static string Reducciones183 {
            get {
                return ResourceManager.GetString("Reducciones183", resourceCulture);
            }
        }
        
        public static string ReduccionesAplicables {
            get {
                return ResourceManager.GetString("ReduccionesAplicables", resourceCulture);
            }
        }
        
        public static string ReduccionesArticulo182 {
            get {
                return ResourceManager.GetString("ReduccionesArticulo182", resourceCulture);
            }
        }
        
        public static string ReduccionesArticulo183 {
            get {
                return ResourceManager.GetString("ReduccionesArticulo183", resourceCulture);
            }
        }
        
        public static string ReduccionesCuotaRetencion {
            get {
                return ResourceManager.GetString("ReduccionesCuotaRetencion", resourceCulture);
            }
        }
        
        public static string ReduccionesDescendientesAscendientes {
            get {
                return ResourceManager.GetString("ReduccionesDescendientesAscendientes", resourceCulture);
            }
        }
        
        public static string ReduccionesIrregulares {
            get {
                return ResourceManager.GetString("ReduccionesIrregulares", resourceCulture);
            }
        }
        
        public static string ReduccionesIrregularesCorto {
            get {
                return ResourceManager.GetString("ReduccionesIrregularesCorto", resourceCulture);
            }
        }
        
        public static string ReduccionesIrregularidad {
            get {
                return ResourceManager.GetString("ReduccionesIrregularidad", resourceCulture);
            }
        }
        
        public static string ReduccionesIrregularidadAbreviado {
            get {
                return ResourceManager.GetString("ReduccionesIrregularidadAbreviado", resourceCulture);
            }
        }
        
        public static string ReduccionesMinimoPersonal {
            get {
                return ResourceManager.GetString("ReduccionesMinimoPersonal", resourceCulture);
            }
        }
        
        public static string ReduccionesRendimientoTrabajo {
            get {
                return ResourceManager.GetString("ReduccionesRendimientoTrabajo", resourceCulture);
            }
        }
        
        public static string ReduccionesSituacionActivoGrupo1 {
            get {
                return ResourceManager.GetString("ReduccionesSituacionActivoGrupo1", resourceCulture);
            }
        }
        
        public static string ReduccionesSituacionIT {
            get {
                return ResourceManager.GetString("ReduccionesSituacionIT", resourceCulture);
            }
        }
        
        public static string ReduccionGeneral {
            get {
                return ResourceManager.GetString("ReduccionGeneral", resourceCulture);
            }
        }
        
        public static string ReduccionJornada {
            get {
                return ResourceManager.GetString("ReduccionJornada", resourceCulture);
            }
        }
        
        public static string ReduccionJornadaCorto {
            get {
                return ResourceManager.GetString("ReduccionJornadaCorto", resourceCulture);
            }
        }
        
        public static string ReduccionJornadaCuidadoHijosFamilares {
            get {
                return ResourceManager.GetString("ReduccionJornadaCuidadoHijosFamilares", resourceCulture);
            }
        }
        
        public static string ReduccionJornadaERE {
            get {
                return ResourceManager.GetString("ReduccionJornadaERE", resourceCulture);
            }
        }
        
        public static string ReduccionJornadaExpedienteRegulacionEmpleo {
            get {
                return ResourceManager.GetString("ReduccionJornadaExpedienteRegulacionEmpleo", resourceCulture);
            }
        }
        
        public static string ReduccionJornadaParcialCovid19 {
            get {
                return ResourceManager.GetString("ReduccionJornadaParcialCovid19", resourceCulture);
            }
        }
        
        public static string ReduccionJornadaParcialDana {
            get {
                return ResourceManager.GetString("ReduccionJornadaParcialDana", resourceCulture);
            }
        }
        
        public static string ReduccionJornadaTotalCovid19 {
            get {
                return ResourceManager.GetString("ReduccionJornadaTotalCovid19", resourceCulture);
            }
        }
        
        public static string ReduccionJornadaTotalDana {
            get {
                return ResourceManager.GetString("ReduccionJornadaTotalDana", resourceCulture);
            }
        }
        
        public static string ReduccionPlanPension {
            get {
                return ResourceManager.GetString("ReduccionPlanPension", resourceCulture);
            }
        }
        
        public static string ReduccionPracticas {
            get {
                return ResourceManager.GetString("ReduccionPracticas", resourceCulture);
            }
        }
        
        public static string ReduccionPrimerHijo {
            get {
                return ResourceManager.GetString("ReduccionPrimerHijo", resourceCulture);
            }
        }
        
        public static string ReduccionSEA {
            get {
                return ResourceManager.GetString("ReduccionSEA", resourceCulture);
            }
        }
        
        public static string ReduccionSEAIT {
            get {
                return ResourceManager.GetString("ReduccionSEAIT", resourceCulture);
            }
        }
        
        public static string ReduccionSegundoHijo {
            get {
                return ResourceManager.GetString("ReduccionSegundoHijo", resourceCulture);
            }
        }
        
        public static string ReduccionTemporalJornadaAutorizadaERE {
            get {
                return ResourceManager.GetString("ReduccionTemporalJornadaAutorizadaERE", resourceCulture);
            }
        }
        
        public static string ReduccionTercerHijo {
            get {
                return ResourceManager.GetString("ReduccionTercerHijo", resourceCulture);
            }
        }
        
        public static string ReemplazarDiasDevengadosVariacionTipoDiasCotizadosAlta {
            get {
                return ResourceManager.GetString("ReemplazarDiasDevengadosVariacionTipoDiasCotizadosAlta", resourceCulture);
            }
        }
        
        public static string ReemplazarDiasDevengadosVariacionTipoDiasDevengados {
            get {
                return ResourceManager.GetString("ReemplazarDiasDevengadosVariacionTipoDiasDevengados", resourceCulture);
            }
        }
        
        public static string ReemplazarHorasDevengadasVariacionTipoHorasDevengadas {
            get {
                return ResourceManager.GetString("ReemplazarHorasDevengadasVariacionTipoHorasDevengadas", resourceCulture);
            }
        }
        
        public static string Referencia {
            get {
                return ResourceManager.GetString("Referencia", resourceCulture);
            }
        }
        
        public static string ReferenciaDietas {
            get {
                return ResourceManager.GetString("ReferenciaDietas", resourceCulture);
            }
        }
        
        public static string ReferenciasApuntesContables {
            get {
                return ResourceManager.GetString("ReferenciasApuntesContables", resourceCulture);
            }
        }
        
        public static string ReferenciaSueldos {
            get {
                return ResourceManager.GetString("ReferenciaSueldos", resourceCulture);
            }
        }
        
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        public static string RefreshConfirmationMessage {
            get {
                return ResourceManager.GetString("RefreshConfirmationMessage", resourceCulture);
            }
        }
        
        public static string RefreshConfirmationTitle {
            get {
                return ResourceManager.GetString("RefreshConfirmationTitle", resourceCulture);
            }
        }
        
        public static string RefreshPeriodosActividad {
            get {
                return ResourceManager.GetString("RefreshPeriodosActividad", resourceCulture);
            }
        }
        
        public static string RefundirBajasAnteriores {
            get {
                return ResourceManager.GetString("RefundirBajasAnteriores", resourceCulture);
            }
        }
        
        public static string RefundirFichas {
            get {
                return ResourceManager.GetString("RefundirFichas", resourceCulture);
            }
        }
        
        public static string RefundirTramoCreta {
            get {
                return ResourceManager.GetString("RefundirTramoCreta", resourceCulture);
            }
        }
        
        public static string RefundirTransferencias {
            get {
                return ResourceManager.GetString("RefundirTransferencias", resourceCulture);
            }
        }
        
        public static string RegExpression {
            get {
                return ResourceManager.GetString("RegExpression", resourceCulture);
            }
        }
        
        public static string Regimen {
            get {
                return ResourceManager.GetString("Regimen", resourceCulture);
            }
        }
        
        public static string Regimen_general_Sistema_Especial_empresas_de_hosteleria {
            get {
                return ResourceManager.GetString("Regimen_general_Sistema_Especial_empresas_de_hosteleria", resourceCulture);
            }
        }
        
        public static string Regimen_general_Sistema_Especial_Frutas_hortalizas_y_conservas_vegetales {
            get {
                return ResourceManager.GetString("Regimen_general_Sistema_Especial_Frutas_hortalizas_y_conservas_vegetales", resourceCulture);
            }
        }
        
        public static string Regimen_general_Sistema_Especial_manipulado_y_empaquetado_de_tomate_fresco {
            get {
                return ResourceManager.GetString("Regimen_general_Sistema_Especial_manipulado_y_empaquetado_de_tomate_fresco", resourceCulture);
            }
        }
        
        public static string Regimen_general_Sistema_Especial_trabajadores_fijos_discontinuos_en_empresas_de_estudio_de_mercado {
            get {
                return ResourceManager.GetString("Regimen_general_Sistema_Especial_trabajadores_fijos_discontinuos_en_empresas_de_estudio_de_mercado", resourceCulture);
            }
        }
        
        public static string Regimen_general_Sistema_Especial_trabajadores_fijos_discontinuos_en_empresas_de_exibicion {
            get {
                return ResourceManager.GetString("Regimen_general_Sistema_Especial_trabajadores_fijos_discontinuos_en_empresas_de_exibicion", resourceCulture);
            }
        }
        
        public static string RegimenAgrario {
            get {
                return ResourceManager.GetString("RegimenAgrario", resourceCulture);
            }
        }
        
        public static string RegimenAgrario1 {
            get {
                return ResourceManager.GetString("RegimenAgrario1", resourceCulture);
            }
        }
        
        public static string RegimenArtistas {
            get {
                return ResourceManager.GetString("RegimenArtistas", resourceCulture);
            }
        }
        
        public static string RegimenArtistasCamposExtra {
            get {
                return ResourceManager.GetString("RegimenArtistasCamposExtra", resourceCulture);
            }
        }
        
        public static string RegimenEmpleadosHogar {
            get {
                return ResourceManager.GetString("RegimenEmpleadosHogar", resourceCulture);
            }
        }
        
        public static string RegimenEmpresaUsuaria {
            get {
                return ResourceManager.GetString("RegimenEmpresaUsuaria", resourceCulture);
            }
        }
        
        public static string RegimenError {
            get {
                return ResourceManager.GetString("RegimenError", resourceCulture);
            }
        }
        
        public static string RegimenEspecialAgrario {
            get {
                return ResourceManager.GetString("RegimenEspecialAgrario", resourceCulture);
            }
        }
        
        public static string RegimenGeneral {
            get {
                return ResourceManager.GetString("RegimenGeneral", resourceCulture);
            }
        }
        
        public static string RegimenLaboral {
            get {
                return ResourceManager.GetString("RegimenLaboral", resourceCulture);
            }
        }
        
        public static string RegimenMar {
            get {
                return ResourceManager.GetString("RegimenMar", resourceCulture);
            }
        }
        
        public static string RegimenMarCamposExtra {
            get {
                return ResourceManager.GetString("RegimenMarCamposExtra", resourceCulture);
            }
        }
        
        public static string RegimenMarCoeficientesReductores {
            get {
                return ResourceManager.GetString("RegimenMarCoeficientesReductores", resourceCulture);
            }
        }
        
        public static string RegimenMovimiento {
            get {
                return ResourceManager.GetString("RegimenMovimiento", resourceCulture);
            }
        }
        
        public static string RegimenSS {
            get {
                return ResourceManager.GetString("RegimenSS", resourceCulture);
            }
        }
        
        public static string RegimenTaurinos {
            get {
                return ResourceManager.GetString("RegimenTaurinos", resourceCulture);
            }
        }
        
        public static string RegistroDeJornadas {
            get {
                return ResourceManager.GetString("RegistroDeJornadas", resourceCulture);
            }
        }
        
        public static string RegistroDeRetenciones {
            get {
                return ResourceManager.GetString("RegistroDeRetenciones", resourceCulture);
            }
        }
        
        public static string RegistroDiarioJornadaTrabajadores {
            get {
                return ResourceManager.GetString("RegistroDiarioJornadaTrabajadores", resourceCulture);
            }
        }
        
        public static string RegistroJornadas {
            get {
                return ResourceManager.GetString("RegistroJornadas", resourceCulture);
            }
        }
        
        public static string RegistroRetributivo {
            get {
                return ResourceManager.GetString("RegistroRetributivo", resourceCulture);
            }
        }
        
        public static string RegistroRetributivoAnualizado {
            get {
                return ResourceManager.GetString("RegistroRetributivoAnualizado", resourceCulture);
            }
        }
        
        public static string RegistroRetributivoMayus {
            get {
                return ResourceManager.GetString("RegistroRetributivoMayus", resourceCulture);
            }
        }
        
        public static string RegistroRetributivoPuestoTrabajoSexo {
            get {
                return ResourceManager.GetString("RegistroRetributivoPuestoTrabajoSexo", resourceCulture);
            }
        }
        
        public static string RegistroRetributivoVideo {
            get {
                return ResourceManager.GetString("RegistroRetributivoVideo", resourceCulture);
            }
        }
        
        public static string RegistroUsuario {
            get {
                return ResourceManager.GetString("RegistroUsuario", resourceCulture);
            }
        }
        
        public static string Reglamentacion {
            get {
                return ResourceManager.GetString("Reglamentacion", resourceCulture);
            }
        }
        
        public static string RegulacionDeExistencias {
            get {
                return ResourceManager.GetString("RegulacionDeExistencias", resourceCulture);
            }
        }
        
        public static string Regular {
            get {
                return ResourceManager.GetString("Regular", resourceCulture);
            }
        }
        
        public static string Regularizacion {
            get {
                return ResourceManager.GetString("Regularizacion", resourceCulture);
            }
        }
        
        public static string RegularizacionAlmacenes {
            get {
                return ResourceManager.GetString("RegularizacionAlmacenes", resourceCulture);
            }
        }
        
        public static string RegularizarDiferencias {
            get {
                return ResourceManager.GetString("RegularizarDiferencias", resourceCulture);
            }
        }
        
        public static string RegularizarPosiblesDiferencias {
            get {
                return ResourceManager.GetString("RegularizarPosiblesDiferencias", resourceCulture);
            }
        }
    }
}
