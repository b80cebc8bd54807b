namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Labels {

        /// <summary>
        ///   Busca una cadena traducida similar a Periodos IT.
        /// </summary>
        public static string PeriodosIT {
            get {
                return ResourceManager.GetString("PeriodosIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Los periodos de IT Alta debe ser anterior o igual a Baja.
        /// </summary>
        public static string PeriodosITAltaMenorBaja {
            get {
                return ResourceManager.GetString("PeriodosITAltaMenorBaja", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La baja inicial no puede ser mayor que la definitiva.
        /// </summary>
        public static string PeriodosITBajaInicialMayorQBaja {
            get {
                return ResourceManager.GetString("PeriodosITBajaInicialMayorQBaja", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Periodos de observacion y enfermedad profesional.
        /// </summary>
        public static string PeriodosObservacionEnfermedadProfesional {
            get {
                return ResourceManager.GetString("PeriodosObservacionEnfermedadProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Permiso no retribuido.
        /// </summary>
        public static string PermisoNoRetribuido {
            get {
                return ResourceManager.GetString("PermisoNoRetribuido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Persona.
        /// </summary>
        public static string Persona {
            get {
                return ResourceManager.GetString("Persona", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personal asalariado ÐEntidades depósitos cuentas de crédito (por cada persona con contrato en vigor al 01/01 del ejercicio económico).
        /// </summary>
        public static string PersonalAsalariadoDepositoCuentas {
            get {
                return ResourceManager.GetString("PersonalAsalariadoDepositoCuentas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personal asalariado—Entidades con Impuesto sobre sociedades (por cada persona con contrato en vigor al 01/01 del ejercicio económico).
        /// </summary>
        public static string PersonalAsalariadoImpuestoSociedades {
            get {
                return ResourceManager.GetString("PersonalAsalariadoImpuestoSociedades", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personal de Alta Dirección.
        /// </summary>
        public static string PersonaldeAltaDireccion {
            get {
                return ResourceManager.GetString("PersonaldeAltaDireccion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personal fijo.
        /// </summary>
        public static string PersonalFijo {
            get {
                return ResourceManager.GetString("PersonalFijo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personal investigador.
        /// </summary>
        public static string PersonalInvestigador {
            get {
                return ResourceManager.GetString("PersonalInvestigador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personal investigador en formación con Beca.
        /// </summary>
        public static string PersonalinvestigadorenformacionBeca {
            get {
                return ResourceManager.GetString("PersonalinvestigadorenformacionBeca", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personal investigador en formación con Contrato en prácticas.
        /// </summary>
        public static string PersonalinvestigadorenformacionContratopracticas {
            get {
                return ResourceManager.GetString("PersonalinvestigadorenformacionContratopracticas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personal investigador seguridad social empresas I+D+i.
        /// </summary>
        public static string PersonalInvestigadorIDI {
            get {
                return ResourceManager.GetString("PersonalInvestigadorIDI", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personal investigador no que no se acoge a las bonificaciones en las cotizaciones previstas en el apartado D de anexos.
        /// </summary>
        public static string PersonalInvestigadorIDINoBonificado {
            get {
                return ResourceManager.GetString("PersonalInvestigadorIDINoBonificado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personal no fijo.
        /// </summary>
        public static string PersonalNoFijo {
            get {
                return ResourceManager.GetString("PersonalNoFijo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Personas con discapacidad igual o mayor al 65%, o del 100% por incapacidad laboral  permanente y de otras clases que tengan acreditado grado de discapacidad igual o mayor del 65%.
        /// </summary>
        public static string PersonasConDiscapacidad {
            get {
                return ResourceManager.GetString("PersonasConDiscapacidad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Pincha aquí para ver el recibo interno.
        /// </summary>
        public static string PincheParaVerRecibo {
            get {
                return ResourceManager.GetString("PincheParaVerRecibo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Pinches y arrastre.
        /// </summary>
        public static string PincheYArrastre {
            get {
                return ResourceManager.GetString("PincheYArrastre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Piso.
        /// </summary>
        public static string Piso {
            get {
                return ResourceManager.GetString("Piso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plan Delta.
        /// </summary>
        public static string PlanDelta {
            get {
                return ResourceManager.GetString("PlanDelta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plan de Pensión.
        /// </summary>
        public static string PlanDePension {
            get {
                return ResourceManager.GetString("PlanDePension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Planes de pensiones.
        /// </summary>
        public static string PlanDePensiones {
            get {
                return ResourceManager.GetString("PlanDePensiones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Planes de pensiones.
        /// </summary>
        public static string PlanesPensiones {
            get {
                return ResourceManager.GetString("PlanesPensiones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El Plan de Pensión en la empresa no está definido.
        /// </summary>
        public static string PlanPendionNoDefinidoEmpresa {
            get {
                return ResourceManager.GetString("PlanPendionNoDefinidoEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plan de Pensión.
        /// </summary>
        public static string PlanPension {
            get {
                return ResourceManager.GetString("PlanPension", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plan de pensión de empleo.
        /// </summary>
        public static string PlanPensionEmpleo {
            get {
                return ResourceManager.GetString("PlanPensionEmpleo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plan de Pensión en la empresa.
        /// </summary>
        public static string PlanPensionEmpresa {
            get {
                return ResourceManager.GetString("PlanPensionEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El Plan de Pensión en la empresa no está definido en el Plan de Pensión Maestro.
        /// </summary>
        public static string PlanPensionEmpresaNoDefinidoPlanPensionMaestro {
            get {
                return ResourceManager.GetString("PlanPensionEmpresaNoDefinidoPlanPensionMaestro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El Plan de Pensión no está definido en el Plan de Pensión en la empresa.
        /// </summary>
        public static string PlanPensionNoDefinidoPlanPensionEmpresa {
            get {
                return ResourceManager.GetString("PlanPensionNoDefinidoPlanPensionEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plan de pensiones.
        /// </summary>
        public static string PlanPensionViewModel {
            get {
                return ResourceManager.GetString("PlanPensionViewModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla.
        /// </summary>
        public static string Plantilla {
            get {
                return ResourceManager.GetString("Plantilla", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Escriba aquí la plantilla de la carta de finiquito.
        /// </summary>
        public static string PlantillaCartaFiniquito {
            get {
                return ResourceManager.GetString("PlantillaCartaFiniquito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla de Cálculo.
        /// </summary>
        public static string PlantillaDeCalculo {
            get {
                return ResourceManager.GetString("PlantillaDeCalculo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla elegida.
        /// </summary>
        public static string PlantillaElegida {
            get {
                return ResourceManager.GetString("PlantillaElegida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se ha encontrado la plantilla.
        /// </summary>
        public static string PlantillaError {
            get {
                return ResourceManager.GetString("PlantillaError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se ha encontrado la plantilla seleccionada.
        /// </summary>
        public static string PlantillaError2 {
            get {
                return ResourceManager.GetString("PlantillaError2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla guardada en.
        /// </summary>
        public static string PlantillaGuardadaEn {
            get {
                return ResourceManager.GetString("PlantillaGuardadaEn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla del Listado de Cálculo.
        /// </summary>
        public static string PlantillaListadoDeCalculo {
            get {
                return ResourceManager.GetString("PlantillaListadoDeCalculo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla del Listado de Cálculos.
        /// </summary>
        public static string PlantillaListadoDeCalculos {
            get {
                return ResourceManager.GetString("PlantillaListadoDeCalculos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla media.
        /// </summary>
        public static string PlantillaMedia {
            get {
                return ResourceManager.GetString("PlantillaMedia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla media discapacidad.
        /// </summary>
        public static string PlantillaMediaDiscapacidad {
            get {
                return ResourceManager.GetString("PlantillaMediaDiscapacidad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla media ejercicio anterior.
        /// </summary>
        public static string PlantillaMediaEjercicioAnterior {
            get {
                return ResourceManager.GetString("PlantillaMediaEjercicioAnterior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla de Notificación de Cese (o fin de contrato).
        /// </summary>
        public static string PlantillaNotificaciónDeCeseFinDecontrato {
            get {
                return ResourceManager.GetString("PlantillaNotificaciónDeCeseFinDecontrato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantillas.
        /// </summary>
        public static string Plantillas {
            get {
                return ResourceManager.GetString("Plantillas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plantilla guardada en.
        /// </summary>
        public static string PlantillaXGuardadaEn {
            get {
                return ResourceManager.GetString("PlantillaXGuardadaEn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Play.
        /// </summary>
        public static string Play {
            get {
                return ResourceManager.GetString("Play", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Plazo al que corresponde la liquidación de cuota si pago anual abarca de enero a diciembre del año anterior.
        /// </summary>
        public static string PlazoAlQueCorrespondeLaLiquidacionDeCuotaSiPagoAnualAbarcaDesdeEneroDiciembreAnyoAnterior {
            get {
                return ResourceManager.GetString("PlazoAlQueCorrespondeLaLiquidacionDeCuotaSiPagoAnualAbarcaDesdeEneroDiciembreAnyoAnterior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Población.
        /// </summary>
        public static string Poblacion {
            get {
                return ResourceManager.GetString("Poblacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Población del centro.
        /// </summary>
        public static string PoblacionCentro {
            get {
                return ResourceManager.GetString("PoblacionCentro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Población centro trabajo.
        /// </summary>
        public static string PoblacionCentroTrabajo {
            get {
                return ResourceManager.GetString("PoblacionCentroTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Población.
        /// </summary>
        public static string PoblacionCiudad {
            get {
                return ResourceManager.GetString("PoblacionCiudad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Población.
        /// </summary>
        public static string PoblacionEmpresa {
            get {
                return ResourceManager.GetString("PoblacionEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Población de residencia.
        /// </summary>
        public static string PoblacionResidencia {
            get {
                return ResourceManager.GetString("PoblacionResidencia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Variaciones.
        /// </summary>
        public static string PopupVariaciones {
            get {
                return ResourceManager.GetString("PopupVariaciones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Por.
        /// </summary>
        public static string Por {
            get {
                return ResourceManager.GetString("Por", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % reduccion.
        /// </summary>
        public static string PorcEnCasoDeReduccion {
            get {
                return ResourceManager.GetString("PorcEnCasoDeReduccion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje.
        /// </summary>
        public static string Porcentaje {
            get {
                return ResourceManager.GetString("Porcentaje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de accidentes de trabajo.
        /// </summary>
        public static string PorcentajeAccidentesTrabajo {
            get {
                return ResourceManager.GetString("PorcentajeAccidentesTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje a descontar.
        /// </summary>
        public static string PorcentajeADescontar {
            get {
                return ResourceManager.GetString("PorcentajeADescontar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje adicional formación individual.
        /// </summary>
        public static string PorcentajeAdicionalFormacionIndividual {
            get {
                return ResourceManager.GetString("PorcentajeAdicionalFormacionIndividual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje a incrementar.
        /// </summary>
        public static string PorcentajeAIncrementar {
            get {
                return ResourceManager.GetString("PorcentajeAIncrementar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje aplicado.
        /// </summary>
        public static string PorcentajeAplicado {
            get {
                return ResourceManager.GetString("PorcentajeAplicado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de Bonificación.
        /// </summary>
        public static string PorcentajeBonificacion {
            get {
                return ResourceManager.GetString("PorcentajeBonificacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a %Porcentaje cnae inválido.
        /// </summary>
        public static string PorcentajeCnaeInvalido {
            get {
                return ResourceManager.GetString("PorcentajeCnaeInvalido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de convivencia.
        /// </summary>
        public static string PorcentajeConvivencia {
            get {
                return ResourceManager.GetString("PorcentajeConvivencia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de cotización.
        /// </summary>
        public static string PorcentajeCotizacion {
            get {
                return ResourceManager.GetString("PorcentajeCotizacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de cotización a cargo de la empresa.
        /// </summary>
        public static string PorcentajeCotizacionCargoEmpresa {
            get {
                return ResourceManager.GetString("PorcentajeCotizacionCargoEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de cotización a cargo del trabajador.
        /// </summary>
        public static string PorcentajeCotizacionCargoTrabajador {
            get {
                return ResourceManager.GetString("PorcentajeCotizacionCargoTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de cotización del clero menor de 24 meses de actividad.
        /// </summary>
        public static string PorcentajeCotizacionClero {
            get {
                return ResourceManager.GetString("PorcentajeCotizacionClero", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje a aplicar para cotización de empresa en FLC.
        /// </summary>
        public static string PorcentajeCotizacionEmpresaFLC {
            get {
                return ResourceManager.GetString("PorcentajeCotizacionEmpresaFLC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % Cotización de la Empresa al período FPH/IB.
        /// </summary>
        public static string PorcentajeCotizacionEmpresaModeloFPHIBPeriodo {
            get {
                return ResourceManager.GetString("PorcentajeCotizacionEmpresaModeloFPHIBPeriodo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % de cotización al período FPH/IB.
        /// </summary>
        public static string PorcentajeCotizacionFPHIB {
            get {
                return ResourceManager.GetString("PorcentajeCotizacionFPHIB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % de Crédito para empleadores de 10 a 49 trabajadores.
        /// </summary>
        public static string PorcentajeCredito10A49Trabajadores {
            get {
                return ResourceManager.GetString("PorcentajeCredito10A49Trabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % Crédito para empleadores de 1 a 9 trabajadores.
        /// </summary>
        public static string PorcentajeCredito1A9Trabajadores {
            get {
                return ResourceManager.GetString("PorcentajeCredito1A9Trabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % Crédito para  empleadores de 50 a 249 trabajadores.
        /// </summary>
        public static string PorcentajeCredito50A249Trabajadores {
            get {
                return ResourceManager.GetString("PorcentajeCredito50A249Trabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje del crédito adicional formación individual (bonificación).
        /// </summary>
        public static string PorcentajeCreditoAdicionalFormacionIndividual {
            get {
                return ResourceManager.GetString("PorcentajeCreditoAdicionalFormacionIndividual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % Crédito para  empleadores de más de 250 trabajadores.
        /// </summary>
        public static string PorcentajeCreditoMas250Trabajadores {
            get {
                return ResourceManager.GetString("PorcentajeCreditoMas250Trabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje discapacidad.
        /// </summary>
        public static string PorcentajeDiscapacidad {
            get {
                return ResourceManager.GetString("PorcentajeDiscapacidad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje horas complementarias.
        /// </summary>
        public static string PorcentajeHorasComplementarias {
            get {
                return ResourceManager.GetString("PorcentajeHorasComplementarias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a P.H. Complementarias.
        /// </summary>
        public static string PorcentajeHorasComplementariasShort {
            get {
                return ResourceManager.GetString("PorcentajeHorasComplementariasShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje horas extra.
        /// </summary>
        public static string PorcentajeHorasExtra {
            get {
                return ResourceManager.GetString("PorcentajeHorasExtra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje horas extra estructurales.
        /// </summary>
        public static string PorcentajeHorasExtraEstructurales {
            get {
                return ResourceManager.GetString("PorcentajeHorasExtraEstructurales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje importe.
        /// </summary>
        public static string PorcentajeImporte {
            get {
                return ResourceManager.GetString("PorcentajeImporte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje del importe de la bonificación.
        /// </summary>
        public static string PorcentajeImporteBonificacion {
            get {
                return ResourceManager.GetString("PorcentajeImporteBonificacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje del importe de la bonificación prorrateando por meses.
        /// </summary>
        public static string PorcentajeImporteBonificacionMeses {
            get {
                return ResourceManager.GetString("PorcentajeImporteBonificacionMeses", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % IMS.
        /// </summary>
        public static string PorcentajeIMS {
            get {
                return ResourceManager.GetString("PorcentajeIMS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje incremento.
        /// </summary>
        public static string PorcentajeIncremento {
            get {
                return ResourceManager.GetString("PorcentajeIncremento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje IRPF.
        /// </summary>
        public static string PorcentajeIRPF {
            get {
                return ResourceManager.GetString("PorcentajeIRPF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de IRPF para el ejercicio actual.
        /// </summary>
        public static string PorcentajeIRPFEjercicioActual {
            get {
                return ResourceManager.GetString("PorcentajeIRPFEjercicioActual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de IRPF para el ejercicio anterior.
        /// </summary>
        public static string PorcentajeIRPFEjercicioAnterior {
            get {
                return ResourceManager.GetString("PorcentajeIRPFEjercicioAnterior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % IRPF Estatal.
        /// </summary>
        public static string PorcentajeIRPFEstatal {
            get {
                return ResourceManager.GetString("PorcentajeIRPFEstatal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de IRPF Foral.
        /// </summary>
        public static string PorcentajeIRPFForal {
            get {
                return ResourceManager.GetString("PorcentajeIRPFForal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de IRPF forzado.
        /// </summary>
        public static string PorcentajeIrpfForzado {
            get {
                return ResourceManager.GetString("PorcentajeIrpfForzado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de IT.
        /// </summary>
        public static string PorcentajeIT {
            get {
                return ResourceManager.GetString("PorcentajeIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % I.T. Parcial.
        /// </summary>
        public static string PorcentajeITParcial {
            get {
                return ResourceManager.GetString("PorcentajeITParcial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje jubilación.
        /// </summary>
        public static string PorcentajeJubilacion {
            get {
                return ResourceManager.GetString("PorcentajeJubilacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % jubilación.
        /// </summary>
        public static string PorcentajeJubilacionShort {
            get {
                return ResourceManager.GetString("PorcentajeJubilacionShort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje mínimo.
        /// </summary>
        public static string PorcentajeMinimo {
            get {
                return ResourceManager.GetString("PorcentajeMinimo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % Minusvalía del Trabajador.
        /// </summary>
        public static string PorcentajeMinusvaliaTrabajador {
            get {
                return ResourceManager.GetString("PorcentajeMinusvaliaTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje mínimo.
        /// </summary>
        public static string PorcentajeMuj {
            get {
                return ResourceManager.GetString("PorcentajeMuj", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje planilla.
        /// </summary>
        public static string PorcentajePlantilla {
            get {
                return ResourceManager.GetString("PorcentajePlantilla", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % por año trabajado.
        /// </summary>
        public static string PorcentajePorAnyoTrabajado {
            get {
                return ResourceManager.GetString("PorcentajePorAnyoTrabajado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a PORCENTAJE POR NÚMERO DE HIJOS {0} YA CONTIENE {1}.
        /// </summary>
        public static string PorcentajePorNumeroHijosYaContieneX {
            get {
                return ResourceManager.GetString("PorcentajePorNumeroHijosYaContieneX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de recargo.
        /// </summary>
        public static string PorcentajeRecargo {
            get {
                return ResourceManager.GetString("PorcentajeRecargo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de Reducción.
        /// </summary>
        public static string PorcentajeReduccion {
            get {
                return ResourceManager.GetString("PorcentajeReduccion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de reducción sobre cotización contingencias comunes.
        /// </summary>
        public static string PorcentajeReduccionContingenciasComunes {
            get {
                return ResourceManager.GetString("PorcentajeReduccionContingenciasComunes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje reducción de cuotas.
        /// </summary>
        public static string PorcentajeReduccionCuotas {
            get {
                return ResourceManager.GetString("PorcentajeReduccionCuotas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de reducción sobre cotización por desempleo.
        /// </summary>
        public static string PorcentajeReduccionDesempleo {
            get {
                return ResourceManager.GetString("PorcentajeReduccionDesempleo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Reducción General.
        /// </summary>
        public static string PorcentajeReduccionGeneral {
            get {
                return ResourceManager.GetString("PorcentajeReduccionGeneral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje reducción por jornada.
        /// </summary>
        public static string PorcentajeReduccionJornada {
            get {
                return ResourceManager.GetString("PorcentajeReduccionJornada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje reducción de límites.
        /// </summary>
        public static string PorcentajeReduccionLimites {
            get {
                return ResourceManager.GetString("PorcentajeReduccionLimites", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de reducción por trabajar mayor de 60 años.
        /// </summary>
        public static string PorcentajeReduccionMayores60 {
            get {
                return ResourceManager.GetString("PorcentajeReduccionMayores60", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje reducción de salarios.
        /// </summary>
        public static string PorcentajeReduccionsalarios {
            get {
                return ResourceManager.GetString("PorcentajeReduccionsalarios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje régimen general excepto IT.
        /// </summary>
        public static string PorcentajeRegimenGeneralExceptoIT {
            get {
                return ResourceManager.GetString("PorcentajeRegimenGeneralExceptoIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje régimen general excepto IT sanitaria.
        /// </summary>
        public static string PorcentajeRegimenGeneralExceptoITSanitaria {
            get {
                return ResourceManager.GetString("PorcentajeRegimenGeneralExceptoITSanitaria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de rendimientos Copa America.
        /// </summary>
        public static string PorcentajeRendimientosCopaAmerica {
            get {
                return ResourceManager.GetString("PorcentajeRendimientosCopaAmerica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de retención (IRPF).
        /// </summary>
        public static string PorcentajeRetencion {
            get {
                return ResourceManager.GetString("PorcentajeRetencion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de Retención Calculado.
        /// </summary>
        public static string PorcentajeRetencionCalculado {
            get {
                return ResourceManager.GetString("PorcentajeRetencionCalculado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje de Retención Calculado Partido.
        /// </summary>
        public static string PorcentajeRetencionCalculadoPartido {
            get {
                return ResourceManager.GetString("PorcentajeRetencionCalculadoPartido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentaje retención.
        /// </summary>
        public static string PorcentajeRetencionCorto {
            get {
                return ResourceManager.GetString("PorcentajeRetencionCorto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentajes.
        /// </summary>
        public static string Porcentajes {
            get {
                return ResourceManager.GetString("Porcentajes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentajes de cotización.
        /// </summary>
        public static string PorcentajesCotizacion {
            get {
                return ResourceManager.GetString("PorcentajesCotizacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % S.S. Horas Extra ordinarias.
        /// </summary>
        public static string PorcentajeSeguridadSocial {
            get {
                return ResourceManager.GetString("PorcentajeSeguridadSocial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentajes (%).
        /// </summary>
        public static string PorcentajeSimbolo {
            get {
                return ResourceManager.GetString("PorcentajeSimbolo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentajes IRPF.
        /// </summary>
        public static string PorcentajesIrpf {
            get {
                return ResourceManager.GetString("PorcentajesIrpf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentajes límites de cotización para el comercio.
        /// </summary>
        public static string PorcentajesLimitesCotizacionComercio {
            get {
                return ResourceManager.GetString("PorcentajesLimitesCotizacionComercio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentajes modelo G1.
        /// </summary>
        public static string PorcentajesModelG1 {
            get {
                return ResourceManager.GetString("PorcentajesModelG1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentajes modelo TC1/2.
        /// </summary>
        public static string PorcentajesModeloTC126 {
            get {
                return ResourceManager.GetString("PorcentajesModeloTC126", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Porcentajes por hijo.
        /// </summary>
        public static string PorcentajesPorHijo {
            get {
                return ResourceManager.GetString("PorcentajesPorHijo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a % por año.
        /// </summary>
        public static string PorcPorAnyo {
            get {
                return ResourceManager.GetString("PorcPorAnyo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Por días trabajados.
        /// </summary>
        public static string PorDiasTrabajados {
            get {
                return ResourceManager.GetString("PorDiasTrabajados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Por Enf. Profesional.
        /// </summary>
        public static string PorEnfermedadProfesional {
            get {
                return ResourceManager.GetString("PorEnfermedadProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Por porcentaje.
        /// </summary>
        public static string PorPorcentaje {
            get {
                return ResourceManager.GetString("PorPorcentaje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Por riesgo durante el embarazo o lactancia natural.
        /// </summary>
        public static string Porriesgoduranteelembarazoolactancianatural {
            get {
                return ResourceManager.GetString("Porriesgoduranteelembarazoolactancianatural", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Portal.
        /// </summary>
        public static string Portal {
            get {
                return ResourceManager.GetString("Portal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Ver + en vídeo.
        /// </summary>
        public static string PortalAsesorVideo {
            get {
                return ResourceManager.GetString("PortalAsesorVideo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Portal del empleado.
        /// </summary>
        public static string PortalDelEmpleado {
            get {
                return ResourceManager.GetString("PortalDelEmpleado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Portes.
        /// </summary>
        public static string Portes {
            get {
                return ResourceManager.GetString("Portes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Posesión Certificado de Capacidad Intelectual Límite (CI Límite).
        /// </summary>
        public static string PosesionCertCapacidadIntelectLimite {
            get {
                return ResourceManager.GetString("PosesionCertCapacidadIntelectLimite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Creando borrador.
        /// </summary>
        public static string PostBasesCreandoBorrador {
            get {
                return ResourceManager.GetString("PostBasesCreandoBorrador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Se esta creando un borrador de Post-Bases. Recibirá una notificación al finalizar.
        /// </summary>
        public static string PostBasesCreandoBorradorDos {
            get {
                return ResourceManager.GetString("PostBasesCreandoBorradorDos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a PP Extra.
        /// </summary>
        public static string PPExtra {
            get {
                return ResourceManager.GetString("PPExtra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prácticas.
        /// </summary>
        public static string Practicas {
            get {
                return ResourceManager.GetString("Practicas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prácticas académicas externas.
        /// </summary>
        public static string PracticasAcademicasExternas {
            get {
                return ResourceManager.GetString("PracticasAcademicasExternas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prácticas curriculares externas (Real Decreto-ley 8/2014).
        /// </summary>
        public static string PracticascurricularesexternasRealDecretoLey82014 {
            get {
                return ResourceManager.GetString("PracticascurricularesexternasRealDecretoLey82014", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prácticas efectivas.
        /// </summary>
        public static string PracticasEfectivas {
            get {
                return ResourceManager.GetString("PracticasEfectivas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prácticas profesionales remuneradas.
        /// </summary>
        public static string PracticasFormRemuneradas {
            get {
                return ResourceManager.GetString("PracticasFormRemuneradas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prácticas no laborales en empresa.
        /// </summary>
        public static string PracticasnoLaboralesenempresa {
            get {
                return ResourceManager.GetString("PracticasnoLaboralesenempresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prácticas profesionales no remuneradas.
        /// </summary>
        public static string PracticasNoRemuneradas {
            get {
                return ResourceManager.GetString("PracticasNoRemuneradas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prácticas previstas AT y EP.
        /// </summary>
        public static string PracticasPrevistasAT {
            get {
                return ResourceManager.GetString("PracticasPrevistasAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prácticas previstas PD y UT.
        /// </summary>
        public static string PracticasPrevistasPD {
            get {
                return ResourceManager.GetString("PracticasPrevistasPD", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Se esta creando un borrador de Pre-Bases. Recibirá una notificación al finalizar.
        /// </summary>
        public static string PreBasesCreandoBorrador {
            get {
                return ResourceManager.GetString("PreBasesCreandoBorrador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Precio.
        /// </summary>
        public static string Precio {
            get {
                return ResourceManager.GetString("Precio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Precio de hora distancia.
        /// </summary>
        public static string PrecioHoraDistancia {
            get {
                return ResourceManager.GetString("PrecioHoraDistancia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Precio de hora presencial.
        /// </summary>
        public static string PrecioHoraPresencial {
            get {
                return ResourceManager.GetString("PrecioHoraPresencial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Precio de horas de formación.
        /// </summary>
        public static string PrecioHorasDeFormacion {
            get {
                return ResourceManager.GetString("PrecioHorasDeFormacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Preestudio IRPF.
        /// </summary>
        public static string PreestudioIrpf {
            get {
                return ResourceManager.GetString("PreestudioIrpf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Preferencias.
        /// </summary>
        public static string Preferencias {
            get {
                return ResourceManager.GetString("Preferencias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prefijo telefónico.
        /// </summary>
        public static string PrefijoTelefonico {
            get {
                return ResourceManager.GetString("PrefijoTelefonico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¿Desea actualizar automáticamente los datos de la reducción sobre salarios, en caso de que los haya cambiado posteriormente?.
        /// </summary>
        public static string PreguntaActualizacionAutomaticaDeReduccionSalarios {
            get {
                return ResourceManager.GetString("PreguntaActualizacionAutomaticaDeReduccionSalarios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Sólo se detectaron coincidencias parciales al validar con el listado oficial de ocupaciones de la TGSS (CNO). ¿Desea añadir la incidencia ENDE@Ñ de forma global de 3000002 (desconocida) para las ocupaciones inválidas?.
        /// </summary>
        public static string PreguntaDeseaAñadirIncidenciaHorasDevengadas {
            get {
                return ResourceManager.GetString("PreguntaDeseaAñadirIncidenciaHorasDevengadas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El fichero TLT se ha generado correctamente. ¿Desea presentarlo?.
        /// </summary>
        public static string PreguntaDeseaPresentarFicheroGenerado {
            get {
                return ResourceManager.GetString("PreguntaDeseaPresentarFicheroGenerado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El fichero .epp la información del servidor puede haber cambiado desde el momento en el que se creó. ¿Desea continuar?.
        /// </summary>
        public static string PreguntaEREXMLSinGuardar {
            get {
                return ResourceManager.GetString("PreguntaEREXMLSinGuardar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¿Desea mantener los datos del convenio, en caso de que los haya cambiado posteriormente?.
        /// </summary>
        public static string PreguntaMantenerConvenio {
            get {
                return ResourceManager.GetString("PreguntaMantenerConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Se detectaron errores al validar este ZIP. ¿Desea asignar las mismas horas devengadas a todas las ocupaciones?.
        /// </summary>
        public static string PreguntaMismasHorasDevengadas {
            get {
                return ResourceManager.GetString("PreguntaMismasHorasDevengadas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Preguntas frecuentes.
        /// </summary>
        public static string PreguntasFrecuentes {
            get {
                return ResourceManager.GetString("PreguntasFrecuentes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a PREGUNTAS PRECUENTES.
        /// </summary>
        public static string PreguntasPrecuentesMayus {
            get {
                return ResourceManager.GetString("PreguntasPrecuentesMayus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¿Desea cambiar la suscripción por una de al menos 1 año de vigencia?.
        /// </summary>
        public static string PreguntaSuscripcion {
            get {
                return ResourceManager.GetString("PreguntaSuscripcion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¿Tiene habilitada la presentación telemática en la TGSS?.
        /// </summary>
        public static string PreguntaTelematica {
            get {
                return ResourceManager.GetString("PreguntaTelematica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Premios.
        /// </summary>
        public static string Premios {
            get {
                return ResourceManager.GetString("Premios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Premios en metálico.
        /// </summary>
        public static string PremiosDinerarias {
            get {
                return ResourceManager.GetString("PremiosDinerarias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Premios en especie.
        /// </summary>
        public static string PremiosEnEspecie {
            get {
                return ResourceManager.GetString("PremiosEnEspecie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prestación.
        /// </summary>
        public static string Prestacion {
            get {
                return ResourceManager.GetString("Prestacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prestación por accidente.
        /// </summary>
        public static string PrestacionAccidente {
            get {
                return ResourceManager.GetString("PrestacionAccidente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prestación por enfermedad.
        /// </summary>
        public static string PrestacionEnfermedad {
            get {
                return ResourceManager.GetString("PrestacionEnfermedad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a prestaciones económicas del sistema de la Seguridad Social.
        /// </summary>
        public static string PrestacionesIndemnizacionesSS {
            get {
                return ResourceManager.GetString("PrestacionesIndemnizacionesSS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prestación por accidente.
        /// </summary>
        public static string PrestacionINSSAccidente {
            get {
                return ResourceManager.GetString("PrestacionINSSAccidente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prestación por enfermedad.
        /// </summary>
        public static string PrestacionINSSEnfermedad {
            get {
                return ResourceManager.GetString("PrestacionINSSEnfermedad", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prestación IT.
        /// </summary>
        public static string PrestacionIT {
            get {
                return ResourceManager.GetString("PrestacionIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Préstamos y embargos.
        /// </summary>
        public static string Prestamos {
            get {
                return ResourceManager.GetString("Prestamos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Préstamos, embargos y anticipos.
        /// </summary>
        public static string PrestamosEmbargosAnticipos {
            get {
                return ResourceManager.GetString("PrestamosEmbargosAnticipos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Préstamos y embargos.
        /// </summary>
        public static string PrestamosYEmbargos {
            get {
                return ResourceManager.GetString("PrestamosYEmbargos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prevención de riesgos laborables.
        /// </summary>
        public static string PrevencionRiesgosLaborables {
            get {
                return ResourceManager.GetString("PrevencionRiesgosLaborables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Prevision de cobros y pagos.
        /// </summary>
        public static string PrevisionDeCobrosYPagos {
            get {
                return ResourceManager.GetString("PrevisionDeCobrosYPagos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Previsión de pagas largas y cotizaciones.
        /// </summary>
        public static string PrevisionPagas {
            get {
                return ResourceManager.GetString("PrevisionPagas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Previsión social.
        /// </summary>
        public static string PrevisionSocial {
            get {
                return ResourceManager.GetString("PrevisionSocial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primera etapa de educación secundaria con título de Graduado Escolar o equivalente.
        /// </summary>
        public static string Primeraetapadeeducacionsecundariacontitulodegraduadoescolaroequivalente {
            get {
                return ResourceManager.GetString("Primeraetapadeeducacionsecundariacontitulodegraduadoescolaroequivalente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primera etapa de educación secundaria sin título de Graduado Escolar o equivalente.
        /// </summary>
        public static string Primeraetapadeeducacionsecundariasintitulodegraduadoescolaroequivalente {
            get {
                return ResourceManager.GetString("Primeraetapadeeducacionsecundariasintitulodegraduadoescolaroequivalente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primer apellido.
        /// </summary>
        public static string PrimerApellido {
            get {
                return ResourceManager.GetString("PrimerApellido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primer apellido del trabajador relevado.
        /// </summary>
        public static string PrimerApellidoTrabajadorRelevado {
            get {
                return ResourceManager.GetString("PrimerApellidoTrabajadorRelevado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primer ciclo de educación infantil corto.
        /// </summary>
        public static string PrimerCicloEducacionInfantilCorto {
            get {
                return ResourceManager.GetString("PrimerCicloEducacionInfantilCorto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primer contrato trabajadores menores de 30 años.
        /// </summary>
        public static string PrimerContratoMenor30 {
            get {
                return ResourceManager.GetString("PrimerContratoMenor30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primero Num Ord.
        /// </summary>
        public static string PrimeroNumOrd {
            get {
                return ResourceManager.GetString("PrimeroNumOrd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primer Periodo.
        /// </summary>
        public static string PrimerPeriodo {
            get {
                return ResourceManager.GetString("PrimerPeriodo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primer trabajador del trabajador.
        /// </summary>
        public static string PrimerTrabajadorDeTrabajador {
            get {
                return ResourceManager.GetString("PrimerTrabajadorDeTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primer Trimestre.
        /// </summary>
        public static string PrimerTrimestre {
            get {
                return ResourceManager.GetString("PrimerTrimestre", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Primer vencimiento cto.
        /// </summary>
        public static string PrimerVencimientoCto {
            get {
                return ResourceManager.GetString("PrimerVencimientoCto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Principal.
        /// </summary>
        public static string Principal {
            get {
                return ResourceManager.GetString("Principal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Print.
        /// </summary>
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a PRL.
        /// </summary>
        public static string PRL {
            get {
                return ResourceManager.GetString("PRL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ERE.
        /// </summary>
        public static string ProcedimientosERE {
            get {
                return ResourceManager.GetString("ProcedimientosERE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Uno o varios procesos han acabado con errores.
        /// </summary>
        public static string ProcesoConErrores {
            get {
                return ResourceManager.GetString("ProcesoConErrores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Proceso Finalizado.
        /// </summary>
        public static string ProcesoFinalizado {
            get {
                return ResourceManager.GetString("ProcesoFinalizado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Proceso Finalizado.
        /// </summary>
        public static string ProcesoFinalizadoComplementarias {
            get {
                return ResourceManager.GetString("ProcesoFinalizadoComplementarias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Proceso realizado con éxito.
        /// </summary>
        public static string ProcesoRealizadoConExito {
            get {
                return ResourceManager.GetString("ProcesoRealizadoConExito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a PROCESOS.
        /// </summary>
        public static string ProcesosMayus {
            get {
                return ResourceManager.GetString("ProcesosMayus", resourceCulture);
            }
        }
    }
}
