namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Labels {

        /// <summary>
        ///   Looks up a localized string similar to Coef. permanencia.
        /// </summary>
        public static string CoeficientePermanencia {
            get {
                return ResourceManager.GetString("CoeficientePermanencia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coef. reductor.
        /// </summary>
        public static string CoeficienteReductor {
            get {
                return ResourceManager.GetString("CoeficienteReductor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coef. reductor deducción rendimiento trabajo act. económica.
        /// </summary>
        public static string CoeficienteReductorDeduccionRendimientoTrabajoActividadesEconomicas {
            get {
                return ResourceManager.GetString("CoeficienteReductorDeduccionRendimientoTrabajoActividadesEconomicas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coeficiente reductor empresa.
        /// </summary>
        public static string CoeficienteReductorEmpresa {
            get {
                return ResourceManager.GetString("CoeficienteReductorEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coeficiente reductor enfermedad.
        /// </summary>
        public static string CoeficienteReductorEnfermedad {
            get {
                return ResourceManager.GetString("CoeficienteReductorEnfermedad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coeficiente reductor honorarios Empresa.
        /// </summary>
        public static string CoeficienteReductorHonorariosEmpresa {
            get {
                return ResourceManager.GetString("CoeficienteReductorHonorariosEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coeficiente reductor honorarios Seguridad Social.
        /// </summary>
        public static string CoeficienteReductorHonorariosSeguridadSocial {
            get {
                return ResourceManager.GetString("CoeficienteReductorHonorariosSeguridadSocial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coeficiente reductor trabajador.
        /// </summary>
        public static string CoeficienteReductorTrabajador {
            get {
                return ResourceManager.GetString("CoeficienteReductorTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coeficientes reductores.
        /// </summary>
        public static string CoeficientesReductoresCGDesempleo {
            get {
                return ResourceManager.GetString("CoeficientesReductoresCGDesempleo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coeficientes reductores empresas colaboradoras.
        /// </summary>
        public static string CoeficientesReductoresEmpresasColaboradoras {
            get {
                return ResourceManager.GetString("CoeficientesReductoresEmpresasColaboradoras", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coef. TP.
        /// </summary>
        public static string CoeficienteTiempoParcial {
            get {
                return ResourceManager.GetString("CoeficienteTiempoParcial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coef. TP Inicial.
        /// </summary>
        public static string CoeficienteTiempoParcialInicial {
            get {
                return ResourceManager.GetString("CoeficienteTiempoParcialInicial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coef. Reductor.
        /// </summary>
        public static string CoefReductor {
            get {
                return ResourceManager.GetString("CoefReductor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coef. TP. Trab.
        /// </summary>
        public static string CoefTPTrab {
            get {
                return ResourceManager.GetString("CoefTPTrab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Colectivo.
        /// </summary>
        public static string Colectivo {
            get {
                return ResourceManager.GetString("Colectivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Colectivo bonificado.
        /// </summary>
        public static string ColectivoBonificado {
            get {
                return ResourceManager.GetString("ColectivoBonificado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Colectivo discapacitado.
        /// </summary>
        public static string ColectivoDiscapacitado {
            get {
                return ResourceManager.GetString("ColectivoDiscapacitado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Colectivo excluido inscripción.
        /// </summary>
        public static string ColectivoExcluidoInscripcion {
            get {
                return ResourceManager.GetString("ColectivoExcluidoInscripcion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Colectivo fomento empleo.
        /// </summary>
        public static string ColectivoFomentoEmpleo {
            get {
                return ResourceManager.GetString("ColectivoFomentoEmpleo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Colectivo reducción cuotas (Fomento del Empleo).
        /// </summary>
        public static string ColectivoReduccionCuotas {
            get {
                return ResourceManager.GetString("ColectivoReduccionCuotas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Colectivo trabajador.
        /// </summary>
        public static string ColectivoTrabajador {
            get {
                return ResourceManager.GetString("ColectivoTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Colegios concertados.
        /// </summary>
        public static string ColegiosConcertados {
            get {
                return ResourceManager.GetString("ColegiosConcertados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Columna.
        /// </summary>
        public static string Columna {
            get {
                return ResourceManager.GetString("Columna", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Columna sin rellenar.
        /// </summary>
        public static string ColumnaSinRellenar {
            get {
                return ResourceManager.GetString("ColumnaSinRellenar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No está permitido la referencia recursiva a la misma columna en la expresión de una columna calculada.
        /// </summary>
        public static string ColumnNameInExpresionHasRecursiveReference {
            get {
                return ResourceManager.GetString("ColumnNameInExpresionHasRecursiveReference", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Solo se puede actualizar el valor de las columnas calculas la referencia al nombre de la columna.
        /// </summary>
        public static string ColumnNameNotInSelfColumnExpresion {
            get {
                return ResourceManager.GetString("ColumnNameNotInSelfColumnExpresion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Coma de la empresa.
        /// </summary>
        public static string ComaDeLaEmpresa {
            get {
                return ResourceManager.GetString("ComaDeLaEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COMENZAR.
        /// </summary>
        public static string Comenzar {
            get {
                return ResourceManager.GetString("Comenzar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ¿Cómo se ha lesionado?.
        /// </summary>
        public static string ComoSeHaLesionado {
            get {
                return ResourceManager.GetString("ComoSeHaLesionado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compañia de riesgos laborales.
        /// </summary>
        public static string CompanyiaRiesgosLaborales {
            get {
                return ResourceManager.GetString("CompanyiaRiesgosLaborales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comparación de cálculos con ficha del trabajador.
        /// </summary>
        public static string ComparacionDeCalculosConFichaDelTrabajador {
            get {
                return ResourceManager.GetString("ComparacionDeCalculosConFichaDelTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comparación de cálculos por categoría profesional.
        /// </summary>
        public static string ComparacionDeCalculosPorCategoriaDelTrabajador {
            get {
                return ResourceManager.GetString("ComparacionDeCalculosPorCategoriaDelTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comparación salarios totales ejercicio anterior.
        /// </summary>
        public static string ComparacionSalariosTotalesEjercicioAnterior {
            get {
                return ResourceManager.GetString("ComparacionSalariosTotalesEjercicioAnterior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comparador.
        /// </summary>
        public static string Comparer {
            get {
                return ResourceManager.GetString("Comparer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compatibiliza empleo con formación.
        /// </summary>
        public static string CompatibilizaEmpleoConFormacion {
            get {
                return ResourceManager.GetString("CompatibilizaEmpleoConFormacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compensación asistencia sanitaria.
        /// </summary>
        public static string CompensacionAsistenciaSanitaria {
            get {
                return ResourceManager.GetString("CompensacionAsistenciaSanitaria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Compensaciones.
        /// </summary>
        public static string Compensaciones {
            get {
                return ResourceManager.GetString("Compensaciones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complementarias.
        /// </summary>
        public static string Complementarias {
            get {
                return ResourceManager.GetString("Complementarias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complementarias bases.
        /// </summary>
        public static string ComplementariasBases {
            get {
                return ResourceManager.GetString("ComplementariasBases", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complementarias bases eliminadas.
        /// </summary>
        public static string ComplementariasBasesEliminadas {
            get {
                return ResourceManager.GetString("ComplementariasBasesEliminadas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complementarias bases guardadas.
        /// </summary>
        public static string ComplementariasBasesGuardadas {
            get {
                return ResourceManager.GetString("ComplementariasBasesGuardadas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complemento Bruto - Neto.
        /// </summary>
        public static string ComplementoBrutoNeto {
            get {
                return ResourceManager.GetString("ComplementoBrutoNeto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complemento domicilio.
        /// </summary>
        public static string ComplementoDomicilio {
            get {
                return ResourceManager.GetString("ComplementoDomicilio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complemento no salarial.
        /// </summary>
        public static string ComplementoNoSalarial {
            get {
                return ResourceManager.GetString("ComplementoNoSalarial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complemento salarial.
        /// </summary>
        public static string ComplementoSalarial {
            get {
                return ResourceManager.GetString("ComplementoSalarial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complementos no salariales.
        /// </summary>
        public static string ComplementosNoSalariales {
            get {
                return ResourceManager.GetString("ComplementosNoSalariales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Complementos salariales.
        /// </summary>
        public static string ComplementosSalariales {
            get {
                return ResourceManager.GetString("ComplementosSalariales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comp. No Salariales.
        /// </summary>
        public static string ComplemNoSalariales {
            get {
                return ResourceManager.GetString("ComplemNoSalariales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comp. Salariales.
        /// </summary>
        public static string ComplemSalariales {
            get {
                return ResourceManager.GetString("ComplemSalariales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Completo.
        /// </summary>
        public static string Completo {
            get {
                return ResourceManager.GetString("Completo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comp. No Salariales.
        /// </summary>
        public static string CompNoS {
            get {
                return ResourceManager.GetString("CompNoS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comprar Convenios o Convenios en Digital.
        /// </summary>
        public static string ComprarConvenios {
            get {
                return ResourceManager.GetString("ComprarConvenios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COMPRAS.
        /// </summary>
        public static string Compras {
            get {
                return ResourceManager.GetString("Compras", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comp. Salariales.
        /// </summary>
        public static string CompS {
            get {
                return ResourceManager.GetString("CompS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Computadas.
        /// </summary>
        public static string Computadas {
            get {
                return ResourceManager.GetString("Computadas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cómputo 3 primeros.
        /// </summary>
        public static string Computo3Primeros {
            get {
                return ResourceManager.GetString("Computo3Primeros", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunicación de Cese.
        /// </summary>
        public static string ComunicacionCese {
            get {
                return ResourceManager.GetString("ComunicacionCese", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunicación de Contratación de Trabajadores.
        /// </summary>
        public static string ComunicacionContratacion {
            get {
                return ResourceManager.GetString("ComunicacionContratacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Recibo de Liquidación.
        /// </summary>
        public static string ComunicacionCopiaBasica {
            get {
                return ResourceManager.GetString("ComunicacionCopiaBasica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunicación de Datos Bancarios.
        /// </summary>
        public static string ComunicacionDatosBancarios {
            get {
                return ResourceManager.GetString("ComunicacionDatosBancarios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunicación de Datos Bancarios Erroneos.
        /// </summary>
        public static string ComunicacionDatosBancariosError {
            get {
                return ResourceManager.GetString("ComunicacionDatosBancariosError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunicación de Datos de Pagador Modelo 145.
        /// </summary>
        public static string ComunicacionDatosPagadoModelo145 {
            get {
                return ResourceManager.GetString("ComunicacionDatosPagadoModelo145", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunicaciones S.E.P.E..
        /// </summary>
        public static string ComunicacionesSEPE {
            get {
                return ResourceManager.GetString("ComunicacionesSEPE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunicación Perceptor Destinado Cantidades Adquisición O Rehabilitación Vivienda Habitual Con Financiación Ajena.
        /// </summary>
        public static string ComunicacionPerceptorDestinadoCantidadesAdquisicionORehabilitacinViviendaHabitualConFinanciacionAjena {
            get {
                return ResourceManager.GetString("ComunicacionPerceptorDestinadoCantidadesAdquisicionORehabilitacinViviendaHabitualConFinanc" +
                        "iacionAjena", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunicación de Prórroga de Contrato de Trabajadores.
        /// </summary>
        public static string ComunicacionProrrogaContrato {
            get {
                return ResourceManager.GetString("ComunicacionProrrogaContrato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to COMUNICA TRABAJADOR.
        /// </summary>
        public static string ComunicaTrabajadorMayus {
            get {
                return ResourceManager.GetString("ComunicaTrabajadorMayus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunidades autónomas.
        /// </summary>
        public static string ComunidadesAutonomas {
            get {
                return ResourceManager.GetString("ComunidadesAutonomas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunitad Valenciana.
        /// </summary>
        public static string ComunitadValenciana {
            get {
                return ResourceManager.GetString("ComunitadValenciana", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Comunitaria.
        /// </summary>
        public static string Comunitaria {
            get {
                return ResourceManager.GetString("Comunitaria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Con beneficios.
        /// </summary>
        public static string ConBeneficios {
            get {
                return ResourceManager.GetString("ConBeneficios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El convertidor de concatenación únicamente funciona de una vía: para añadir texto.
        /// </summary>
        public static string ConcatenateConverterSoloOneWay {
            get {
                return ResourceManager.GetString("ConcatenateConverterSoloOneWay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Con CCC.
        /// </summary>
        public static string ConCCC {
            get {
                return ResourceManager.GetString("ConCCC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto.
        /// </summary>
        public static string Concepto {
            get {
                return ResourceManager.GetString("Concepto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto a Relacionar.
        /// </summary>
        public static string ConceptoARelacionar {
            get {
                return ResourceManager.GetString("ConceptoARelacionar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto c.r.a.
        /// </summary>
        public static string ConceptoCRA {
            get {
                return ResourceManager.GetString("ConceptoCRA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto c.r.a..
        /// </summary>
        public static string ConceptoCRAAbreviado {
            get {
                return ResourceManager.GetString("ConceptoCRAAbreviado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto destino.
        /// </summary>
        public static string ConceptoDestino {
            get {
                return ResourceManager.GetString("ConceptoDestino", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ConceptoEImportes.
        /// </summary>
        public static string ConceptoEImportes {
            get {
                return ResourceManager.GetString("ConceptoEImportes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ConceptoDescripcionEuskera.
        /// </summary>
        public static string ConceptoEImportesEuskera {
            get {
                return ResourceManager.GetString("ConceptoEImportesEuskera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto Euskera.
        /// </summary>
        public static string ConceptoEuskera {
            get {
                return ResourceManager.GetString("ConceptoEuskera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto informativo.
        /// </summary>
        public static string ConceptoInformativo {
            get {
                return ResourceManager.GetString("ConceptoInformativo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto informativ.
        /// </summary>
        public static string ConceptoInformativoAbreviado {
            get {
                return ResourceManager.GetString("ConceptoInformativoAbreviado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto informativo partido.
        /// </summary>
        public static string ConceptoInformativoPartido {
            get {
                return ResourceManager.GetString("ConceptoInformativoPartido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CONCEPTO.
        /// </summary>
        public static string ConceptoMayus {
            get {
                return ResourceManager.GetString("ConceptoMayus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Nómina.
        /// </summary>
        public static string ConceptoNomina {
            get {
                return ResourceManager.GetString("ConceptoNomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto origen.
        /// </summary>
        public static string ConceptoOrigen {
            get {
                return ResourceManager.GetString("ConceptoOrigen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto extraordinario.
        /// </summary>
        public static string ConceptoPagaExtra {
            get {
                return ResourceManager.GetString("ConceptoPagaExtra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto Pagas/Garantias Tarifas Diarias.
        /// </summary>
        public static string ConceptoPagasGarantiasTarifasDiarias {
            get {
                return ResourceManager.GetString("ConceptoPagasGarantiasTarifasDiarias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto Pagas/Garantias Tarifas Mensuales.
        /// </summary>
        public static string ConceptoPagasGarantiasTarifasMensuales {
            get {
                return ResourceManager.GetString("ConceptoPagasGarantiasTarifasMensuales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto periódico.
        /// </summary>
        public static string ConceptoPeriodico {
            get {
                return ResourceManager.GetString("ConceptoPeriodico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto periódic.
        /// </summary>
        public static string ConceptoPeriodicoAbreviado {
            get {
                return ResourceManager.GetString("ConceptoPeriodicoAbreviado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto es obligatorio.
        /// </summary>
        public static string ConceptoRequired {
            get {
                return ResourceManager.GetString("ConceptoRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos.
        /// </summary>
        public static string Conceptos {
            get {
                return ResourceManager.GetString("Conceptos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Concepto salarial.
        /// </summary>
        public static string ConceptoSalarial {
            get {
                return ResourceManager.GetString("ConceptoSalarial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ConceptoSalarialId.
        /// </summary>
        public static string ConceptoSalarialId {
            get {
                return ResourceManager.GetString("ConceptoSalarialId", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El concepto salarial TENTENCION %1 se ha modificado en esta clave (%2) y por lo tanto hay que recalcular IRPF.
        /// </summary>
        public static string ConceptoSalarialModificadoRecalcularIRPF {
            get {
                return ResourceManager.GetString("ConceptoSalarialModificadoRecalcularIRPF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El concepto salarial TENTENCION %1 se ha modificado en esta clave (%4), como en la nomina de enero (%2) no se ha modifico en enero (%3), se debe recalcular IRPF en la nomina de enero o en la clave (%4).
        /// </summary>
        public static string ConceptoSalarialModificadoRecalcularIRPFEnero {
            get {
                return ResourceManager.GetString("ConceptoSalarialModificadoRecalcularIRPFEnero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos de apuntes contables.
        /// </summary>
        public static string ConceptosApuntesContables {
            get {
                return ResourceManager.GetString("ConceptosApuntesContables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No se puede poner una lista de conceptos excepto asuntos propios nula.
        /// </summary>
        public static string ConceptosAsuntosPropiosNoNull {
            get {
                return ResourceManager.GetString("ConceptosAsuntosPropiosNoNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos a bonificar por flexibilidad.
        /// </summary>
        public static string ConceptosBonificar {
            get {
                return ResourceManager.GetString("ConceptosBonificar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos calculados.
        /// </summary>
        public static string ConceptosCalculados {
            get {
                return ResourceManager.GetString("ConceptosCalculados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos a Relacionar.
        /// </summary>
        public static string ConceptosCategoriasARelacionar {
            get {
                return ResourceManager.GetString("ConceptosCategoriasARelacionar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos de cotización.
        /// </summary>
        public static string ConceptosCotizacion {
            get {
                return ResourceManager.GetString("ConceptosCotizacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos incluidos.
        /// </summary>
        public static string ConceptosIncluidos {
            get {
                return ResourceManager.GetString("ConceptosIncluidos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos incluidos en líneas de antigüedad.
        /// </summary>
        public static string ConceptosIncluidosLineaAntiguedad {
            get {
                return ResourceManager.GetString("ConceptosIncluidosLineaAntiguedad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos de Pagas-Garantias.
        /// </summary>
        public static string ConceptosPagasGarantias {
            get {
                return ResourceManager.GetString("ConceptosPagasGarantias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos salariales.
        /// </summary>
        public static string ConceptosSalariales {
            get {
                return ResourceManager.GetString("ConceptosSalariales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos salariales asociados.
        /// </summary>
        public static string ConceptosSalarialesAsociados {
            get {
                return ResourceManager.GetString("ConceptosSalarialesAsociados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos salariales incluidos.
        /// </summary>
        public static string ConceptosSalarialesIncluidos {
            get {
                return ResourceManager.GetString("ConceptosSalarialesIncluidos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos salariales en los que interviene.
        /// </summary>
        public static string ConceptosSalarialesIntervienen {
            get {
                return ResourceManager.GetString("ConceptosSalarialesIntervienen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El elemento %1%2 contiene el concepto salarial %3%4.
        /// </summary>
        public static string ConceptosSalarialesTrabajadorYaContieneConceptoX {
            get {
                return ResourceManager.GetString("ConceptosSalarialesTrabajadorYaContieneConceptoX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conceptos salariales variables.
        /// </summary>
        public static string ConceptosSalarialesVariables {
            get {
                return ResourceManager.GetString("ConceptosSalarialesVariables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No se puede poner una lista de conceptos excepto vacaciones nula.
        /// </summary>
        public static string ConceptosVacacionesNoNull {
            get {
                return ResourceManager.GetString("ConceptosVacacionesNoNull", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El concepto &lt;b&gt;%1%2&lt;/b&gt; de &lt;b&gt;%3%4&lt;/b&gt; no esta dado de alta en el plan de pensiones seleccionado del convenio de la empresa.
        /// </summary>
        public static string ConceptoXPlanPensionesNoDefinidoConvenioEmpresa {
            get {
                return ResourceManager.GetString("ConceptoXPlanPensionesNoDefinidoConvenioEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conciliación de.
        /// </summary>
        public static string ConciliacionDe {
            get {
                return ResourceManager.GetString("ConciliacionDe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conlusión Servicio Tiempo Máximo.
        /// </summary>
        public static string ConclusionServicioTiempoMaximo {
            get {
                return ResourceManager.GetString("ConclusionServicioTiempoMaximo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crédito salarial concursal.
        /// </summary>
        public static string Concursal {
            get {
                return ResourceManager.GetString("Concursal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Con datos.
        /// </summary>
        public static string ConDatos {
            get {
                return ResourceManager.GetString("ConDatos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Con detalle.
        /// </summary>
        public static string ConDetalle {
            get {
                return ResourceManager.GetString("ConDetalle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mostrar el detalle del resultado por cada uno de los trabajadores seleccionados.
        /// </summary>
        public static string ConDetallePorTrabajador {
            get {
                return ResourceManager.GetString("ConDetallePorTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Condiciones especiales.
        /// </summary>
        public static string CondicionesEspeciales {
            get {
                return ResourceManager.GetString("CondicionesEspeciales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Condiciones especi..
        /// </summary>
        public static string CondicionesEspecialesAbreviado {
            get {
                return ResourceManager.GetString("CondicionesEspecialesAbreviado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conectando al servidor.
        /// </summary>
        public static string ConectandoAlServidor {
            get {
                return ResourceManager.GetString("ConectandoAlServidor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuración.
        /// </summary>
        public static string Configuracion {
            get {
                return ResourceManager.GetString("Configuracion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configuración estandar.
        /// </summary>
        public static string ConfiguracionEstandar {
            get {
                return ResourceManager.GetString("ConfiguracionEstandar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CONFIGURACIÓN.
        /// </summary>
        public static string ConfiguracionMayus {
            get {
                return ResourceManager.GetString("ConfiguracionMayus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configurar.
        /// </summary>
        public static string Configurar {
            get {
                return ResourceManager.GetString("Configurar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Configurar impresora.
        /// </summary>
        public static string ConfigurarImpresora {
            get {
                return ResourceManager.GetString("ConfigurarImpresora", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aplicar la diligencia con fecha diciembre del año de proceso en los ficheros de Antiguedad del S.E.P.E y en los ficheros Contabilidad FOGASA.
        /// </summary>
        public static string ConfirmacionArchivarFicheros {
            get {
                return ResourceManager.GetString("ConfirmacionArchivarFicheros", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmado.
        /// </summary>
        public static string Confirmado {
            get {
                return ResourceManager.GetString("Confirmado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmar flujo central - Beneficios.
        /// </summary>
        public static string ConfirmarDCL {
            get {
                return ResourceManager.GetString("ConfirmarDCL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirmar liquidación.
        /// </summary>
        public static string ConfirmarLiquidacionCorto {
            get {
                return ResourceManager.GetString("ConfirmarLiquidacionCorto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conforme %1.
        /// </summary>
        public static string Conforme {
            get {
                return ResourceManager.GetString("Conforme", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ConnectionString.
        /// </summary>
        public static string ConnectionString {
            get {
                return ResourceManager.GetString("ConnectionString", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Con NIF.
        /// </summary>
        public static string ConNif {
            get {
                return ResourceManager.GetString("ConNif", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Con Ret. IRPF.
        /// </summary>
        public static string ConRetencionIRPFCorto {
            get {
                return ResourceManager.GetString("ConRetencionIRPFCorto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Con Reten. IRPF.
        /// </summary>
        public static string ConRetenIRPF {
            get {
                return ResourceManager.GetString("ConRetenIRPF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conservar cláusulas específicas de centros.
        /// </summary>
        public static string ConservarClausulasEspecificasCentros {
            get {
                return ResourceManager.GetString("ConservarClausulasEspecificasCentros", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Conservar cláusulas específicas de los trabajadores.
        /// </summary>
        public static string ConservarClausulasEspecificasTrabajadores {
            get {
                return ResourceManager.GetString("ConservarClausulasEspecificasTrabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Consulta de datos de alta.
        /// </summary>
        public static string ConsultaDatosAlta {
            get {
                return ResourceManager.GetString("ConsultaDatosAlta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Consulta envíos Realizados (TC1, TC2, Diskettes, Cd-Roms).
        /// </summary>
        public static string ConsultaEnviosRealizados {
            get {
                return ResourceManager.GetString("ConsultaEnviosRealizados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Consulta situación afiliado empresa.
        /// </summary>
        public static string ConsultaSituacionAfiliadoEmpresa {
            get {
                return ResourceManager.GetString("ConsultaSituacionAfiliadoEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tramos Consulta.
        /// </summary>
        public static string ConsultaTramosPeriodo {
            get {
                return ResourceManager.GetString("ConsultaTramosPeriodo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contabilidad.
        /// </summary>
        public static string Contabilidad {
            get {
                return ResourceManager.GetString("Contabilidad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contabilizado.
        /// </summary>
        public static string Contabilizado {
            get {
                return ResourceManager.GetString("Contabilizado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contacto.
        /// </summary>
        public static string Contacto {
            get {
                return ResourceManager.GetString("Contacto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Com..
        /// </summary>
        public static string ContCom {
            get {
                return ResourceManager.GetString("ContCom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Com. A..
        /// </summary>
        public static string ContComunAlta {
            get {
                return ResourceManager.GetString("ContComunAlta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Com. E..
        /// </summary>
        public static string ContComunERE {
            get {
                return ResourceManager.GetString("ContComunERE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Comunes.
        /// </summary>
        public static string ContComunes {
            get {
                return ResourceManager.GetString("ContComunes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Com. IT..
        /// </summary>
        public static string ContComunIT {
            get {
                return ResourceManager.GetString("ContComunIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El valor del contenido no puede ser vacío.
        /// </summary>
        public static string ContenidoVacio {
            get {
                return ResourceManager.GetString("ContenidoVacio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mi empresa está preparada para la Seguridad Social.
        /// </summary>
        public static string ContenidoVersiones {
            get {
                return ResourceManager.GetString("ContenidoVersiones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ContentTemplate se aplica solo a SelectableColumns.
        /// </summary>
        public static string ContentTemplateAplicadoA {
            get {
                return ResourceManager.GetString("ContentTemplateAplicadoA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jubilacación anticipada 64 años.
        /// </summary>
        public static string Conting03JubilacacionAnticipada64Anyos {
            get {
                return ResourceManager.GetString("Conting03JubilacacionAnticipada64Anyos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contingencia.
        /// </summary>
        public static string Contingencia {
            get {
                return ResourceManager.GetString("Contingencia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contingencias Comunes.
        /// </summary>
        public static string ContingenciasComunes {
            get {
                return ResourceManager.GetString("ContingenciasComunes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Comunes.
        /// </summary>
        public static string ContingenciasComunesAbreviado {
            get {
                return ResourceManager.GetString("ContingenciasComunesAbreviado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contingencias Comunes excepto IT.
        /// </summary>
        public static string ContingenciasComunesExceptoIt {
            get {
                return ResourceManager.GetString("ContingenciasComunesExceptoIt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contingencias  Comunes excepto IT Grupos 2-11.
        /// </summary>
        public static string ContingenciasComunesExceptoITGrupos2a11 {
            get {
                return ResourceManager.GetString("ContingenciasComunesExceptoITGrupos2a11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contingecias Comunes Grupos 2-11.
        /// </summary>
        public static string ContingenciasComunesGrupos2a11 {
            get {
                return ResourceManager.GetString("ContingenciasComunesGrupos2a11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contingencias Comunes  Incapacidad.
        /// </summary>
        public static string ContingenciasComunesIncapacidad {
            get {
                return ResourceManager.GetString("ContingenciasComunesIncapacidad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contingencias Generales.
        /// </summary>
        public static string ContingenciasGenerales {
            get {
                return ResourceManager.GetString("ContingenciasGenerales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contingencias Profesionales.
        /// </summary>
        public static string ContingenciasProfesionales {
            get {
                return ResourceManager.GetString("ContingenciasProfesionales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Prof..
        /// </summary>
        public static string ContingenciasProfesionalesAbreviado {
            get {
                return ResourceManager.GetString("ContingenciasProfesionalesAbreviado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contingencias Profesionales Conceptos.
        /// </summary>
        public static string ContingenciasProfesionalesConceptos {
            get {
                return ResourceManager.GetString("ContingenciasProfesionalesConceptos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Continuación situación IT.
        /// </summary>
        public static string ContinuacionSituacionIT {
            get {
                return ResourceManager.GetString("ContinuacionSituacionIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SEGUIR TRABAJANDO.
        /// </summary>
        public static string ContinueTrabajando {
            get {
                return ResourceManager.GetString("ContinueTrabajando", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Prof..
        /// </summary>
        public static string ContProf {
            get {
                return ResourceManager.GetString("ContProf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Prof..
        /// </summary>
        public static string ContProfes {
            get {
                return ResourceManager.GetString("ContProfes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Prof. A.
        /// </summary>
        public static string ContProfesAlta {
            get {
                return ResourceManager.GetString("ContProfesAlta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Prof. E.
        /// </summary>
        public static string ContProfesERE {
            get {
                return ResourceManager.GetString("ContProfesERE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contingencias Profesionales  Incapacidad.
        /// </summary>
        public static string ContProfesionalesIncapacidad {
            get {
                return ResourceManager.GetString("ContProfesionalesIncapacidad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cont. Prof. IT.
        /// </summary>
        public static string ContProfesIT {
            get {
                return ResourceManager.GetString("ContProfesIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contraer todo.
        /// </summary>
        public static string ContraerTodo {
            get {
                return ResourceManager.GetString("ContraerTodo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrata.
        /// </summary>
        public static string Contrata {
            get {
                return ResourceManager.GetString("Contrata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contratación anual pago anual.
        /// </summary>
        public static string ContratacionAnualPagoAnual {
            get {
                return ResourceManager.GetString("ContratacionAnualPagoAnual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contratacion anual pago trimestral.
        /// </summary>
        public static string ContratacionAnualPagoTrimestral {
            get {
                return ResourceManager.GetString("ContratacionAnualPagoTrimestral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contratación indefinida.
        /// </summary>
        public static string ContratacionIndefinida {
            get {
                return ResourceManager.GetString("ContratacionIndefinida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contratados.
        /// </summary>
        public static string Contratados {
            get {
                return ResourceManager.GetString("Contratados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato.
        /// </summary>
        public static string Contrato {
            get {
                return ResourceManager.GetString("Contrato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trabajadores sin contratos &apos;Contratos vigentes al 31-12-04&apos;.
        /// </summary>
        public static string Contrato540ErrorMessage {
            get {
                return ResourceManager.GetString("Contrato540ErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato Cesión de Datos.
        /// </summary>
        public static string ContratoCesionDatos {
            get {
                return ResourceManager.GetString("ContratoCesionDatos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato concierta 10:15 años (fijos discontinuos).
        /// </summary>
        public static string ContratoConciertaFijosDiscontinuos {
            get {
                return ResourceManager.GetString("ContratoConciertaFijosDiscontinuos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convenio Centro.
        /// </summary>
        public static string ContratoConvenioCentro {
            get {
                return ResourceManager.GetString("ContratoConvenioCentro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convenio Maestro.
        /// </summary>
        public static string ContratoConvenioMaestro {
            get {
                return ResourceManager.GetString("ContratoConvenioMaestro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Convenio Nuevo.
        /// </summary>
        public static string ContratoConvenioNuevo {
            get {
                return ResourceManager.GetString("ContratoConvenioNuevo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Generar Contratos de Trabajo de Obra del conjunto de trabajadores en formato PDF.
        /// </summary>
        public static string ContratoEmpresaMasivoPdf {
            get {
                return ResourceManager.GetString("ContratoEmpresaMasivoPdf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato Formativo Escuela-Taller.
        /// </summary>
        public static string ContratoFormativoEscuelaTaller {
            get {
                return ResourceManager.GetString("ContratoFormativoEscuelaTaller", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Incorporación con contrato formativo, para la obtención del Título de Doctor/a.
        /// </summary>
        public static string ContratoInvestigadorFormacion {
            get {
                return ResourceManager.GetString("ContratoInvestigadorFormacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato No a tiempo Parcial.
        /// </summary>
        public static string ContratoNoATiempoParcial {
            get {
                return ResourceManager.GetString("ContratoNoATiempoParcial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato de obra a tiempo completo.
        /// </summary>
        public static string ContratoObraTiempoCompleto {
            get {
                return ResourceManager.GetString("ContratoObraTiempoCompleto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato de obra a tiempo parcial.
        /// </summary>
        public static string ContratoObraTiempoParcial {
            get {
                return ResourceManager.GetString("ContratoObraTiempoParcial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato o relación.
        /// </summary>
        public static string ContratoORelacion {
            get {
                return ResourceManager.GetString("ContratoORelacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Predoctoral (no subvencionado).
        /// </summary>
        public static string ContratoPredectoralNoIncentivado {
            get {
                return ResourceManager.GetString("ContratoPredectoralNoIncentivado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato Predoctoral.
        /// </summary>
        public static string Contratopredoctoral {
            get {
                return ResourceManager.GetString("Contratopredoctoral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato predoctoral 011/1.
        /// </summary>
        public static string ContratoPredoctoralLey142011 {
            get {
                return ResourceManager.GetString("ContratoPredoctoralLey142011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Jubilado a tiempo parcial con relevo.
        /// </summary>
        public static string ContratoRelevo {
            get {
                return ResourceManager.GetString("ContratoRelevo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato de Relevo 1 Víctimas del Terrorismo.
        /// </summary>
        public static string ContratoRelevo1 {
            get {
                return ResourceManager.GetString("ContratoRelevo1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contratos.
        /// </summary>
        public static string Contratos {
            get {
                return ResourceManager.GetString("Contratos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contratos 540.
        /// </summary>
        public static string Contratos540 {
            get {
                return ResourceManager.GetString("Contratos540", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Se ha producido un error: &quot;Contrato de formación no bonificada posterior al 18 de junio de 2011&quot; sólo soporta una prórroga. Existen superiores y por lo tanto no se puede generar el documento. .
        /// </summary>
        public static string ContratosdeFormacionnobonificadasposteriores18062011 {
            get {
                return ResourceManager.GetString("ContratosdeFormacionnobonificadasposteriores18062011", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Se ha producido un error: &quot;Contrato de Formación Prorrogas posteriores al 18/06/2010&quot; sólo soporta una prórroga. Existen superiores y por lo tanto no se puede generar el documento. .
        /// </summary>
        public static string ContratosdeFormacionProrrogasposterioresal18062010 {
            get {
                return ResourceManager.GetString("ContratosdeFormacionProrrogasposterioresal18062010", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contratos de Formación y Aprendizaje.
        /// </summary>
        public static string ContratosFormacionAprendizaje {
            get {
                return ResourceManager.GetString("ContratosFormacionAprendizaje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trabajador %1 sin contrato en fecha de alta. No se puede añadir el concepto indicado.
        /// </summary>
        public static string ContratoSinFechaAlta {
            get {
                return ResourceManager.GetString("ContratoSinFechaAlta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Trabajador sin contrato en fecha de antigüedad.
        /// </summary>
        public static string ContratoSinFechaAntiguedad {
            get {
                return ResourceManager.GetString("ContratoSinFechaAntiguedad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CONTRATOS DE TRABAJO.
        /// </summary>
        public static string ContratosTrabajo {
            get {
                return ResourceManager.GetString("ContratosTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contratos de trabajo contrata.
        /// </summary>
        public static string ContratosTrabajoContrata {
            get {
                return ResourceManager.GetString("ContratosTrabajoContrata", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contratos de trabajo de contrata masivo.
        /// </summary>
        public static string ContratosTrabajoContrataMasivo {
            get {
                return ResourceManager.GetString("ContratosTrabajoContrataMasivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contratos de trabajo.
        /// </summary>
        public static string ContratosTrabajoMenu {
            get {
                return ResourceManager.GetString("ContratosTrabajoMenu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Contrato de sustitución.
        /// </summary>
        public static string ContratoSustitucion {
            get {
                return ResourceManager.GetString("ContratoSustitucion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to El tipo del contrato del trabajador no soporta ese tipo de Contrato de Trabajo.
        /// </summary>
        public static string ContratoTrabajoErrorModalidadContrato {
            get {
                return ResourceManager.GetString("ContratoTrabajoErrorModalidadContrato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No se ha encontrado la ruta donde ponerse en contacto con el trabajador.
        /// </summary>
        public static string ContratoTrabajoErrorRuta {
            get {
                return ResourceManager.GetString("ContratoTrabajoErrorRuta", resourceCulture);
            }
        }
    }
}
