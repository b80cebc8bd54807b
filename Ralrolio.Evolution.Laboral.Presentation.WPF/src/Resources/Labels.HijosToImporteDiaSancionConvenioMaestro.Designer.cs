namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {
        
        public static string HijosMinusvalidos3365 {
            get {
                return ResourceManager.GetString("HijosMinusvalidos3365", resourceCulture);
            }
        }
        
        public static string HijosMinusvalidosMas65 {
            get {
                return ResourceManager.GetString("HijosMinusvalidosMas65", resourceCulture);
            }
        }
        
        public static string HijosYOtrosDescendientesComunicadosPorPerceptor {
            get {
                return ResourceManager.GetString("HijosYOtrosDescendientesComunicadosPorPerceptor", resourceCulture);
            }
        }
        
        public static string HijosYOtrosDescendientesConDiscapacidad {
            get {
                return ResourceManager.GetString("HijosYOtrosDescendientesConDiscapacidad", resourceCulture);
            }
        }
        
        public static string HijoTrabajadorAutonomo {
            get {
                return ResourceManager.GetString("HijoTrabajadorAutonomo", resourceCulture);
            }
        }
        
        public static string HiloPrincipalDebeSerCustomPrincipal {
            get {
                return ResourceManager.GetString("HiloPrincipalDebeSerCustomPrincipal", resourceCulture);
            }
        }
        
        public static string Historico {
            get {
                return ResourceManager.GetString("Historico", resourceCulture);
            }
        }
        
        public static string HistoricoAcumulados {
            get {
                return ResourceManager.GetString("HistoricoAcumulados", resourceCulture);
            }
        }
        
        public static string HistoricoCalculoIrpf {
            get {
                return ResourceManager.GetString("HistoricoCalculoIrpf", resourceCulture);
            }
        }
        
        public static string HistoricoCondicionesCalculos {
            get {
                return ResourceManager.GetString("HistoricoCondicionesCalculos", resourceCulture);
            }
        }
        
        public static string HistoricoCotizacion {
            get {
                return ResourceManager.GetString("HistoricoCotizacion", resourceCulture);
            }
        }
        
        public static string HistoricoDias {
            get {
                return ResourceManager.GetString("HistoricoDias", resourceCulture);
            }
        }
        
        public static string HistoricoMinus {
            get {
                return ResourceManager.GetString("HistoricoMinus", resourceCulture);
            }
        }
        
        public static string HistoricoMovimientos {
            get {
                return ResourceManager.GetString("HistoricoMovimientos", resourceCulture);
            }
        }
        
        public static string HistoricoProrrogasContrato {
            get {
                return ResourceManager.GetString("HistoricoProrrogasContrato", resourceCulture);
            }
        }
        
        public static string HistoricoSalarios {
            get {
                return ResourceManager.GetString("HistoricoSalarios", resourceCulture);
            }
        }
        
        public static string HM {
            get {
                return ResourceManager.GetString("HM", resourceCulture);
            }
        }
        
        public static string HojaXEmpresa {
            get {
                return ResourceManager.GetString("HojaXEmpresa", resourceCulture);
            }
        }
        
        public static string Hombre {
            get {
                return ResourceManager.GetString("Hombre", resourceCulture);
            }
        }
        
        public static string Hombres {
            get {
                return ResourceManager.GetString("Hombres", resourceCulture);
            }
        }
        
        public static string Hora {
            get {
                return ResourceManager.GetString("Hora", resourceCulture);
            }
        }
        
        public static string HoraEntrada {
            get {
                return ResourceManager.GetString("HoraEntrada", resourceCulture);
            }
        }
        
        public static string HoraEntradaMayus {
            get {
                return ResourceManager.GetString("HoraEntradaMayus", resourceCulture);
            }
        }
        
        public static string HoraEnvio {
            get {
                return ResourceManager.GetString("HoraEnvio", resourceCulture);
            }
        }
        
        public static string HorarioDomingos {
            get {
                return ResourceManager.GetString("HorarioDomingos", resourceCulture);
            }
        }
        
        public static string HorarioInvierno {
            get {
                return ResourceManager.GetString("HorarioInvierno", resourceCulture);
            }
        }
        
        public static string HorarioManyana {
            get {
                return ResourceManager.GetString("HorarioManyana", resourceCulture);
            }
        }
        
        public static string Horarios {
            get {
                return ResourceManager.GetString("Horarios", resourceCulture);
            }
        }
        
        public static string HorarioSabados {
            get {
                return ResourceManager.GetString("HorarioSabados", resourceCulture);
            }
        }
        
        public static string HorariosTrabajoInvierno {
            get {
                return ResourceManager.GetString("HorariosTrabajoInvierno", resourceCulture);
            }
        }
        
        public static string HorariosTrabajoVerano {
            get {
                return ResourceManager.GetString("HorariosTrabajoVerano", resourceCulture);
            }
        }
        
        public static string HorariosTrabajoVeranoInvierno {
            get {
                return ResourceManager.GetString("HorariosTrabajoVeranoInvierno", resourceCulture);
            }
        }
        
        public static string HorarioTarde {
            get {
                return ResourceManager.GetString("HorarioTarde", resourceCulture);
            }
        }
        
        public static string HorarioVerano {
            get {
                return ResourceManager.GetString("HorarioVerano", resourceCulture);
            }
        }
        
        public static string Horas {
            get {
                return ResourceManager.GetString("Horas", resourceCulture);
            }
        }
        
        public static string Horas1 {
            get {
                return ResourceManager.GetString("Horas1", resourceCulture);
            }
        }
        
        public static string HoraSalida {
            get {
                return ResourceManager.GetString("HoraSalida", resourceCulture);
            }
        }
        
        public static string HoraSalidaMayus {
            get {
                return ResourceManager.GetString("HoraSalidaMayus", resourceCulture);
            }
        }
        
        public static string HorasComp {
            get {
                return ResourceManager.GetString("HorasComp", resourceCulture);
            }
        }
        
        public static string HorasCompFestN {
            get {
                return ResourceManager.GetString("HorasCompFestN", resourceCulture);
            }
        }
        
        public static string HorasCompl {
            get {
                return ResourceManager.GetString("HorasCompl", resourceCulture);
            }
        }
        
        public static string HorasComplemen {
            get {
                return ResourceManager.GetString("HorasComplemen", resourceCulture);
            }
        }
        
        public static string HorasComplementarias {
            get {
                return ResourceManager.GetString("HorasComplementarias", resourceCulture);
            }
        }
        
        public static string HorasComplementariasContratosTiempoParcial {
            get {
                return ResourceManager.GetString("HorasComplementariasContratosTiempoParcial", resourceCulture);
            }
        }
        
        public static string HorasComplementariasFestivas {
            get {
                return ResourceManager.GetString("HorasComplementariasFestivas", resourceCulture);
            }
        }
        
        public static string HorasComplementariasFestivasNocturnas {
            get {
                return ResourceManager.GetString("HorasComplementariasFestivasNocturnas", resourceCulture);
            }
        }
        
        public static string HorasComplementariasMayus {
            get {
                return ResourceManager.GetString("HorasComplementariasMayus", resourceCulture);
            }
        }
        
        public static string HorasComplemetariasXSD {
            get {
                return ResourceManager.GetString("HorasComplemetariasXSD", resourceCulture);
            }
        }
        
        public static string HorasConvenio {
            get {
                return ResourceManager.GetString("HorasConvenio", resourceCulture);
            }
        }
        
        public static string HorasCorto {
            get {
                return ResourceManager.GetString("HorasCorto", resourceCulture);
            }
        }
        
        public static string HorasCoti {
            get {
                return ResourceManager.GetString("HorasCoti", resourceCulture);
            }
        }
        
        public static string HorasCotiz {
            get {
                return ResourceManager.GetString("HorasCotiz", resourceCulture);
            }
        }
        
        public static string HorasCotizadas {
            get {
                return ResourceManager.GetString("HorasCotizadas", resourceCulture);
            }
        }
        
        public static string HorasCotizadasCorto {
            get {
                return ResourceManager.GetString("HorasCotizadasCorto", resourceCulture);
            }
        }
        
        public static string HorasCotizadasSalariosTramitacion {
            get {
                return ResourceManager.GetString("HorasCotizadasSalariosTramitacion", resourceCulture);
            }
        }
        
        public static string HorasDeTutoria {
            get {
                return ResourceManager.GetString("HorasDeTutoria", resourceCulture);
            }
        }
        
        public static string HorasDeveng {
            get {
                return ResourceManager.GetString("HorasDeveng", resourceCulture);
            }
        }
        
        public static string HorasDevengadas {
            get {
                return ResourceManager.GetString("HorasDevengadas", resourceCulture);
            }
        }
        
        public static string HorasEstructurales1 {
            get {
                return ResourceManager.GetString("HorasEstructurales1", resourceCulture);
            }
        }
        
        public static string HorasEstructurales2 {
            get {
                return ResourceManager.GetString("HorasEstructurales2", resourceCulture);
            }
        }
        
        public static string HorasExceso {
            get {
                return ResourceManager.GetString("HorasExceso", resourceCulture);
            }
        }
        
        public static string HorasExT1 {
            get {
                return ResourceManager.GetString("HorasExT1", resourceCulture);
            }
        }
        
        public static string HorasExT2 {
            get {
                return ResourceManager.GetString("HorasExT2", resourceCulture);
            }
        }
        
        public static string HorasExtEst1 {
            get {
                return ResourceManager.GetString("HorasExtEst1", resourceCulture);
            }
        }
        
        public static string HorasExtEst2 {
            get {
                return ResourceManager.GetString("HorasExtEst2", resourceCulture);
            }
        }
        
        public static string HorasExtra {
            get {
                return ResourceManager.GetString("HorasExtra", resourceCulture);
            }
        }
        
        public static string HorasExtraAcumuladas {
            get {
                return ResourceManager.GetString("HorasExtraAcumuladas", resourceCulture);
            }
        }
        
        public static string HorasExtraEstruct {
            get {
                return ResourceManager.GetString("HorasExtraEstruct", resourceCulture);
            }
        }
        
        public static string HorasExtraEstrucTipo1 {
            get {
                return ResourceManager.GetString("HorasExtraEstrucTipo1", resourceCulture);
            }
        }
        
        public static string HorasExtraEstrucTipo2 {
            get {
                return ResourceManager.GetString("HorasExtraEstrucTipo2", resourceCulture);
            }
        }
        
        public static string HorasExtraEstructurales {
            get {
                return ResourceManager.GetString("HorasExtraEstructurales", resourceCulture);
            }
        }
        
        public static string HorasExtraEstructuralesAbreviado {
            get {
                return ResourceManager.GetString("HorasExtraEstructuralesAbreviado", resourceCulture);
            }
        }
        
        public static string HorasExtraEstructuralesTipo1 {
            get {
                return ResourceManager.GetString("HorasExtraEstructuralesTipo1", resourceCulture);
            }
        }
        
        public static string HorasExtraEstructuralesTipo2 {
            get {
                return ResourceManager.GetString("HorasExtraEstructuralesTipo2", resourceCulture);
            }
        }
        
        public static string HorasExtraFestivas {
            get {
                return ResourceManager.GetString("HorasExtraFestivas", resourceCulture);
            }
        }
        
        public static string HorasExtraNocturnas {
            get {
                return ResourceManager.GetString("HorasExtraNocturnas", resourceCulture);
            }
        }
        
        public static string HorasExtraNormales {
            get {
                return ResourceManager.GetString("HorasExtraNormales", resourceCulture);
            }
        }
        
        public static string HorasExtraNormalesAbreviado {
            get {
                return ResourceManager.GetString("HorasExtraNormalesAbreviado", resourceCulture);
            }
        }
        
        public static string HorasExtraNormalesTipo1 {
            get {
                return ResourceManager.GetString("HorasExtraNormalesTipo1", resourceCulture);
            }
        }
        
        public static string HorasExtraNormalesTipo2 {
            get {
                return ResourceManager.GetString("HorasExtraNormalesTipo2", resourceCulture);
            }
        }
        
        public static string HorasExtraordinarias {
            get {
                return ResourceManager.GetString("HorasExtraordinarias", resourceCulture);
            }
        }
        
        public static string HorasExtras {
            get {
                return ResourceManager.GetString("HorasExtras", resourceCulture);
            }
        }
        
        public static string HorasExtrasEstructuralesTipo1 {
            get {
                return ResourceManager.GetString("HorasExtrasEstructuralesTipo1", resourceCulture);
            }
        }
        
        public static string HorasExtrasEstructuralesTipo2 {
            get {
                return ResourceManager.GetString("HorasExtrasEstructuralesTipo2", resourceCulture);
            }
        }
        
        public static string HorasExtrasMayus {
            get {
                return ResourceManager.GetString("HorasExtrasMayus", resourceCulture);
            }
        }
        
        public static string HorasExtrasNormalesTipo1 {
            get {
                return ResourceManager.GetString("HorasExtrasNormalesTipo1", resourceCulture);
            }
        }
        
        public static string HorasExtrasNormalesTipo2 {
            get {
                return ResourceManager.GetString("HorasExtrasNormalesTipo2", resourceCulture);
            }
        }
        
        public static string HorasExtraTipo1 {
            get {
                return ResourceManager.GetString("HorasExtraTipo1", resourceCulture);
            }
        }
        
        public static string HorasExtraTipo2 {
            get {
                return ResourceManager.GetString("HorasExtraTipo2", resourceCulture);
            }
        }
        
        public static string HorasFestivas {
            get {
                return ResourceManager.GetString("HorasFestivas", resourceCulture);
            }
        }
        
        public static string HorasFestivasN {
            get {
                return ResourceManager.GetString("HorasFestivasN", resourceCulture);
            }
        }
        
        public static string HorasFestivasNocturnas {
            get {
                return ResourceManager.GetString("HorasFestivasNocturnas", resourceCulture);
            }
        }
        
        public static string HorasFormacion {
            get {
                return ResourceManager.GetString("HorasFormacion", resourceCulture);
            }
        }
        
        public static string HorasFormacionADistancia {
            get {
                return ResourceManager.GetString("HorasFormacionADistancia", resourceCulture);
            }
        }
        
        public static string HorasFormacionDistancia {
            get {
                return ResourceManager.GetString("HorasFormacionDistancia", resourceCulture);
            }
        }
        
        public static string HorasFormacionPresencial {
            get {
                return ResourceManager.GetString("HorasFormacionPresencial", resourceCulture);
            }
        }
        
        public static string HorasFormacionShort {
            get {
                return ResourceManager.GetString("HorasFormacionShort", resourceCulture);
            }
        }
        
        public static string HorasJornada {
            get {
                return ResourceManager.GetString("HorasJornada", resourceCulture);
            }
        }
        
        public static string HorasJornadaConvenio {
            get {
                return ResourceManager.GetString("HorasJornadaConvenio", resourceCulture);
            }
        }
        
        public static string HorasJornadaShort {
            get {
                return ResourceManager.GetString("HorasJornadaShort", resourceCulture);
            }
        }
        
        public static string HorasJornadasReales {
            get {
                return ResourceManager.GetString("HorasJornadasReales", resourceCulture);
            }
        }
        
        public static string HorasMayus {
            get {
                return ResourceManager.GetString("HorasMayus", resourceCulture);
            }
        }
        
        public static string HorasNoct {
            get {
                return ResourceManager.GetString("HorasNoct", resourceCulture);
            }
        }
        
        public static string HorasNocturnas {
            get {
                return ResourceManager.GetString("HorasNocturnas", resourceCulture);
            }
        }
        
        public static string HorasNormales1 {
            get {
                return ResourceManager.GetString("HorasNormales1", resourceCulture);
            }
        }
        
        public static string HorasNormales2 {
            get {
                return ResourceManager.GetString("HorasNormales2", resourceCulture);
            }
        }
        
        public static string HorasNoturnas {
            get {
                return ResourceManager.GetString("HorasNoturnas", resourceCulture);
            }
        }
        
        public static string HorasOrdinarias {
            get {
                return ResourceManager.GetString("HorasOrdinarias", resourceCulture);
            }
        }
        
        public static string HorasOrdinariasMayus {
            get {
                return ResourceManager.GetString("HorasOrdinariasMayus", resourceCulture);
            }
        }
        
        public static string HorasParcialTrab {
            get {
                return ResourceManager.GetString("HorasParcialTrab", resourceCulture);
            }
        }
        
        public static string HorasPresencia {
            get {
                return ResourceManager.GetString("HorasPresencia", resourceCulture);
            }
        }
        
        public static string HorasPresenciales {
            get {
                return ResourceManager.GetString("HorasPresenciales", resourceCulture);
            }
        }
        
        public static string HorasSegunConvenio {
            get {
                return ResourceManager.GetString("HorasSegunConvenio", resourceCulture);
            }
        }
        
        public static string HorasSeleccionadas {
            get {
                return ResourceManager.GetString("HorasSeleccionadas", resourceCulture);
            }
        }
        
        public static string HorasSem {
            get {
                return ResourceManager.GetString("HorasSem", resourceCulture);
            }
        }
        
        public static string HorasSemanaContrato {
            get {
                return ResourceManager.GetString("HorasSemanaContrato", resourceCulture);
            }
        }
        
        public static string HORASSEMANALES {
            get {
                return ResourceManager.GetString("HORASSEMANALES", resourceCulture);
            }
        }
        
        public static string HorasTiempoParcial {
            get {
                return ResourceManager.GetString("HorasTiempoParcial", resourceCulture);
            }
        }
        
        public static string HorasTitulo {
            get {
                return ResourceManager.GetString("HorasTitulo", resourceCulture);
            }
        }
        
        public static string HorasTotales {
            get {
                return ResourceManager.GetString("HorasTotales", resourceCulture);
            }
        }
        
        public static string HorasTrabajadas {
            get {
                return ResourceManager.GetString("HorasTrabajadas", resourceCulture);
            }
        }
        
        public static string HorasTrabajadasExpRegEmpParcial {
            get {
                return ResourceManager.GetString("HorasTrabajadasExpRegEmpParcial", resourceCulture);
            }
        }
        
        public static string HorasTrabajo {
            get {
                return ResourceManager.GetString("HorasTrabajo", resourceCulture);
            }
        }
        
        public static string HorasTrabajoAnyo {
            get {
                return ResourceManager.GetString("HorasTrabajoAnyo", resourceCulture);
            }
        }
        
        public static string HorasTrabajoDia {
            get {
                return ResourceManager.GetString("HorasTrabajoDia", resourceCulture);
            }
        }
        
        public static string HorasTrabajoDiaReducido {
            get {
                return ResourceManager.GetString("HorasTrabajoDiaReducido", resourceCulture);
            }
        }
        
        public static string HorasTrabajoDiaSinValor {
            get {
                return ResourceManager.GetString("HorasTrabajoDiaSinValor", resourceCulture);
            }
        }
        
        public static string HorasTrabajoEnElAnyo {
            get {
                return ResourceManager.GetString("HorasTrabajoEnElAnyo", resourceCulture);
            }
        }
        
        public static string HorasTrabajoSemana {
            get {
                return ResourceManager.GetString("HorasTrabajoSemana", resourceCulture);
            }
        }
        
        public static string HorasTrabajoSemanaReducido {
            get {
                return ResourceManager.GetString("HorasTrabajoSemanaReducido", resourceCulture);
            }
        }
        
        public static string HorasTutoria {
            get {
                return ResourceManager.GetString("HorasTutoria", resourceCulture);
            }
        }
        
        public static string HorasUpper {
            get {
                return ResourceManager.GetString("HorasUpper", resourceCulture);
            }
        }
        
        public static string Hospitalaria {
            get {
                return ResourceManager.GetString("Hospitalaria", resourceCulture);
            }
        }
        
        public static string Hospitalizacion {
            get {
                return ResourceManager.GetString("Hospitalizacion", resourceCulture);
            }
        }
        
        public static string Hoy {
            get {
                return ResourceManager.GetString("Hoy", resourceCulture);
            }
        }
        
        public static string HrInfinity {
            get {
                return ResourceManager.GetString("HrInfinity", resourceCulture);
            }
        }
        
        public static string HTrabajadas {
            get {
                return ResourceManager.GetString("HTrabajadas", resourceCulture);
            }
        }
        
        public static string HTutoria {
            get {
                return ResourceManager.GetString("HTutoria", resourceCulture);
            }
        }
        
        public static string HuelgaTotal {
            get {
                return ResourceManager.GetString("HuelgaTotal", resourceCulture);
            }
        }
        
        public static string Huella {
            get {
                return ResourceManager.GetString("Huella", resourceCulture);
            }
        }
        
        public static string IBAN {
            get {
                return ResourceManager.GetString("IBAN", resourceCulture);
            }
        }
        
        public static string IbanInvalido {
            get {
                return ResourceManager.GetString("IbanInvalido", resourceCulture);
            }
        }
        
        public static string IBANLiquidacionesFiscales {
            get {
                return ResourceManager.GetString("IBANLiquidacionesFiscales", resourceCulture);
            }
        }
        
        public static string IBANNoValido {
            get {
                return ResourceManager.GetString("IBANNoValido", resourceCulture);
            }
        }
        
        public static string Id {
            get {
                return ResourceManager.GetString("Id", resourceCulture);
            }
        }
        
        public static string Identificacion {
            get {
                return ResourceManager.GetString("Identificacion", resourceCulture);
            }
        }
        
        public static string IdentificacionDeEmpresaEMP {
            get {
                return ResourceManager.GetString("IdentificacionDeEmpresaEMP", resourceCulture);
            }
        }
        
        public static string IdentificacionFiscal {
            get {
                return ResourceManager.GetString("IdentificacionFiscal", resourceCulture);
            }
        }
        
        public static string IdentificadorContrato {
            get {
                return ResourceManager.GetString("IdentificadorContrato", resourceCulture);
            }
        }
        
        public static string Identificadores {
            get {
                return ResourceManager.GetString("Identificadores", resourceCulture);
            }
        }
        
        public static string IdentificadorOfertaEmpleo {
            get {
                return ResourceManager.GetString("IdentificadorOfertaEmpleo", resourceCulture);
            }
        }
        
        public static string IDevengos {
            get {
                return ResourceManager.GetString("IDevengos", resourceCulture);
            }
        }
        
        public static string Idioma {
            get {
                return ResourceManager.GetString("Idioma", resourceCulture);
            }
        }
        
        public static string Idiomas {
            get {
                return ResourceManager.GetString("Idiomas", resourceCulture);
            }
        }
        
        public static string IIDeducciones {
            get {
                return ResourceManager.GetString("IIDeducciones", resourceCulture);
            }
        }
        
        public static string IIIPremios {
            get {
                return ResourceManager.GetString("IIIPremios", resourceCulture);
            }
        }
        
        public static string IIRendimientosDeActividadesEconomicas {
            get {
                return ResourceManager.GetString("IIRendimientosDeActividadesEconomicas", resourceCulture);
            }
        }
        
        public static string ILTDineraria {
            get {
                return ResourceManager.GetString("ILTDineraria", resourceCulture);
            }
        }
        
        public static string ILTEspecie {
            get {
                return ResourceManager.GetString("ILTEspecie", resourceCulture);
            }
        }
        
        public static string ImpAnticipos {
            get {
                return ResourceManager.GetString("ImpAnticipos", resourceCulture);
            }
        }
        
        public static string ImpAtrasos {
            get {
                return ResourceManager.GetString("ImpAtrasos", resourceCulture);
            }
        }
        
        public static string ImpBonus {
            get {
                return ResourceManager.GetString("ImpBonus", resourceCulture);
            }
        }
        
        public static string ImpCosteEmpresaSegSocial {
            get {
                return ResourceManager.GetString("ImpCosteEmpresaSegSocial", resourceCulture);
            }
        }
        
        public static string ImpEmbargos {
            get {
                return ResourceManager.GetString("ImpEmbargos", resourceCulture);
            }
        }
        
        public static string ImpFijo {
            get {
                return ResourceManager.GetString("ImpFijo", resourceCulture);
            }
        }
        
        public static string ImpFiniqLiq {
            get {
                return ResourceManager.GetString("ImpFiniqLiq", resourceCulture);
            }
        }
        
        public static string ImpFiniqNom {
            get {
                return ResourceManager.GetString("ImpFiniqNom", resourceCulture);
            }
        }
        
        public static string ImpMensual {
            get {
                return ResourceManager.GetString("ImpMensual", resourceCulture);
            }
        }
        
        public static string ImpNominas {
            get {
                return ResourceManager.GetString("ImpNominas", resourceCulture);
            }
        }
        
        public static string ImportacionConceptosVariablesAsesorDesk {
            get {
                return ResourceManager.GetString("ImportacionConceptosVariablesAsesorDesk", resourceCulture);
            }
        }
        
        public static string ImportacionExportacion {
            get {
                return ResourceManager.GetString("ImportacionExportacion", resourceCulture);
            }
        }
        
        public static string ImportacionIncidencias {
            get {
                return ResourceManager.GetString("ImportacionIncidencias", resourceCulture);
            }
        }
        
        public static string ImportacionIncidenciasCorrecto {
            get {
                return ResourceManager.GetString("ImportacionIncidenciasCorrecto", resourceCulture);
            }
        }
        
        public static string ImportarDesdeAplicacionesRalrolio {
            get {
                return ResourceManager.GetString("ImportarDesdeAplicacionesRalrolio", resourceCulture);
            }
        }
        
        public static string ImportarDesdeFichero {
            get {
                return ResourceManager.GetString("ImportarDesdeFichero", resourceCulture);
            }
        }
        
        public static string Importe {
            get {
                return ResourceManager.GetString("Importe", resourceCulture);
            }
        }
        
        public static string ImporteABonificar {
            get {
                return ResourceManager.GetString("ImporteABonificar", resourceCulture);
            }
        }
        
        public static string ImporteADescontar {
            get {
                return ResourceManager.GetString("ImporteADescontar", resourceCulture);
            }
        }
        
        public static string ImporteAIngresar {
            get {
                return ResourceManager.GetString("ImporteAIngresar", resourceCulture);
            }
        }
        
        public static string ImporteAnticipo {
            get {
                return ResourceManager.GetString("ImporteAnticipo", resourceCulture);
            }
        }
        
        public static string ImporteAnual {
            get {
                return ResourceManager.GetString("ImporteAnual", resourceCulture);
            }
        }
        
        public static string ImporteAnualDeLaRetencionPartido {
            get {
                return ResourceManager.GetString("ImporteAnualDeLaRetencionPartido", resourceCulture);
            }
        }
        
        public static string ImporteAnualRetencion {
            get {
                return ResourceManager.GetString("ImporteAnualRetencion", resourceCulture);
            }
        }
        
        public static string ImporteAPagar {
            get {
                return ResourceManager.GetString("ImporteAPagar", resourceCulture);
            }
        }
        
        public static string ImporteBase {
            get {
                return ResourceManager.GetString("ImporteBase", resourceCulture);
            }
        }
        
        public static string ImporteBaseReguladora {
            get {
                return ResourceManager.GetString("ImporteBaseReguladora", resourceCulture);
            }
        }
        
        public static string ImporteBonificacion1 {
            get {
                return ResourceManager.GetString("ImporteBonificacion1", resourceCulture);
            }
        }
        
        public static string ImporteBonificacion2 {
            get {
                return ResourceManager.GetString("ImporteBonificacion2", resourceCulture);
            }
        }
        
        public static string ImporteBonificacion3 {
            get {
                return ResourceManager.GetString("ImporteBonificacion3", resourceCulture);
            }
        }
        
        public static string ImporteBonificacion4 {
            get {
                return ResourceManager.GetString("ImporteBonificacion4", resourceCulture);
            }
        }
        
        public static string ImporteBonificacion5 {
            get {
                return ResourceManager.GetString("ImporteBonificacion5", resourceCulture);
            }
        }
        
        public static string ImporteBonificaTutoria {
            get {
                return ResourceManager.GetString("ImporteBonificaTutoria", resourceCulture);
            }
        }
        
        public static string ImporteBonus {
            get {
                return ResourceManager.GetString("ImporteBonus", resourceCulture);
            }
        }
        
        public static string ImporteBruto {
            get {
                return ResourceManager.GetString("ImporteBruto", resourceCulture);
            }
        }
        
        public static string ImporteBrutoCotizable {
            get {
                return ResourceManager.GetString("ImporteBrutoCotizable", resourceCulture);
            }
        }
        
        public static string ImporteBrutoNoCotizable {
            get {
                return ResourceManager.GetString("ImporteBrutoNoCotizable", resourceCulture);
            }
        }
        
        public static string ImporteBrutoNomina {
            get {
                return ResourceManager.GetString("ImporteBrutoNomina", resourceCulture);
            }
        }
        
        public static string ImporteBrutoTotalFiniquito {
            get {
                return ResourceManager.GetString("ImporteBrutoTotalFiniquito", resourceCulture);
            }
        }
        
        public static string ImporteCalculadoCorto {
            get {
                return ResourceManager.GetString("ImporteCalculadoCorto", resourceCulture);
            }
        }
        
        public static string ImporteCotizadoBaseMinima {
            get {
                return ResourceManager.GetString("ImporteCotizadoBaseMinima", resourceCulture);
            }
        }
        
        public static string ImporteCotizadoBaseMinimaEuskera {
            get {
                return ResourceManager.GetString("ImporteCotizadoBaseMinimaEuskera", resourceCulture);
            }
        }
        
        public static string ImporteCuotaAplicacion {
            get {
                return ResourceManager.GetString("ImporteCuotaAplicacion", resourceCulture);
            }
        }
        
        public static string ImporteCuotaEmpresarial {
            get {
                return ResourceManager.GetString("ImporteCuotaEmpresarial", resourceCulture);
            }
        }
        
        public static string ImporteCuotaMaximaGrupo1 {
            get {
                return ResourceManager.GetString("ImporteCuotaMaximaGrupo1", resourceCulture);
            }
        }
        
        public static string ImporteCuotaMinimaGrupo2a11 {
            get {
                return ResourceManager.GetString("ImporteCuotaMinimaGrupo2a11", resourceCulture);
            }
        }
        
        public static string ImporteCuotaTotal {
            get {
                return ResourceManager.GetString("ImporteCuotaTotal", resourceCulture);
            }
        }
        
        public static string ImporteCuotaTrabajador {
            get {
                return ResourceManager.GetString("ImporteCuotaTrabajador", resourceCulture);
            }
        }
        
        public static string ImporteDCL {
            get {
                return ResourceManager.GetString("ImporteDCL", resourceCulture);
            }
        }
        
        public static string ImporteDebeSerMayorQue0 {
            get {
                return ResourceManager.GetString("ImporteDebeSerMayorQue0", resourceCulture);
            }
        }
        
        public static string ImporteDeduccionRendimientosTrabajoActividadesEconomicas {
            get {
                return ResourceManager.GetString("ImporteDeduccionRendimientosTrabajoActividadesEconomicas", resourceCulture);
            }
        }
        
        public static string ImporteDeLaCompra {
            get {
                return ResourceManager.GetString("ImporteDeLaCompra", resourceCulture);
            }
        }
        
        public static string ImporteDescontado {
            get {
                return ResourceManager.GetString("ImporteDescontado", resourceCulture);
            }
        }
        
        public static string ImporteDiaAbsentismo {
            get {
                return ResourceManager.GetString("ImporteDiaAbsentismo", resourceCulture);
            }
        }
        
        public static string ImporteDiaAbsentismoConvenioCentro {
            get {
                return ResourceManager.GetString("ImporteDiaAbsentismoConvenioCentro", resourceCulture);
            }
        }
        
        public static string ImporteDiaAbsentismoConvenioMaestro {
            get {
                return ResourceManager.GetString("ImporteDiaAbsentismoConvenioMaestro", resourceCulture);
            }
        }
        
        public static string ImporteDiaAbsentismoConvenioNuevo {
            get {
                return ResourceManager.GetString("ImporteDiaAbsentismoConvenioNuevo", resourceCulture);
            }
        }
        
        public static string ImporteDiaHuelga {
            get {
                return ResourceManager.GetString("ImporteDiaHuelga", resourceCulture);
            }
        }
        
        public static string ImporteDiaHuelgaConvenioCentro {
            get {
                return ResourceManager.GetString("ImporteDiaHuelgaConvenioCentro", resourceCulture);
            }
        }
        
        public static string ImporteDiaHuelgaConvenioMaestro {
            get {
                return ResourceManager.GetString("ImporteDiaHuelgaConvenioMaestro", resourceCulture);
            }
        }
        
        public static string ImporteDiaHuelgaConvenioNuevo {
            get {
                return ResourceManager.GetString("ImporteDiaHuelgaConvenioNuevo", resourceCulture);
            }
        }
        
        public static string ImporteDiaSancion {
            get {
                return ResourceManager.GetString("ImporteDiaSancion", resourceCulture);
            }
        }
        
        public static string ImporteDiaSancionConvenioCentro {
            get {
                return ResourceManager.GetString("ImporteDiaSancionConvenioCentro", resourceCulture);
            }
        }
        
        public static string ImporteDiaSancionConvenioMaestro {
            get {
                return ResourceManager.GetString("ImporteDiaSancionConvenioMaestro", resourceCulture);
            }
        }
    }
}
