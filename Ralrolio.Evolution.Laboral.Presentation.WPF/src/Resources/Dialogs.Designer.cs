namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    /// <summary>
    ///   Clase de recurso fuertemente tipado, para buscar cadenas traducidas, etc.
    /// </summary>
    // StronglyTypedResourceBuilder generó automáticamente esta clase
    // a través de una herramienta como ResGen o Visual Studio.
    // Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
    // con la opción /str para regenerar este archivo de código fuente, o bien cree un proyecto de Visual Studio.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Dialogs {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Dialogs() {
        }
        
        /// <summary>
        ///   Devuelve la instancia de ResourceManager almacenada en caché utilizada por esta clase.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Ralrolio.Evolution.Laboral.Presentation.WPF.Resources.Dialogs", typeof(Dialogs).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Reemplaza la propiedad CurrentUICulture del subproceso actual para todas las
        ///   búsquedas de recursos mediante esta clase de recurso fuertemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Aceptar.
        /// </summary>
        public static string Aceptar {
            get {
                return ResourceManager.GetString("Aceptar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La empresa seleccionada en el trabajador, tiene cambios sin guardar.
        /// </summary>
        public static string SelectedFichaHasChangesBody {
            get {
                return ResourceManager.GetString("SelectedFichaHasChangesBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Alerta.
        /// </summary>
        public static string SelectedFichaHasChangesTitle {
            get {
                return ResourceManager.GetString("SelectedFichaHasChangesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El convenio actualizó sus datos, ¿Desea que la ficha seleccionada tome los nuevos datos?.
        /// </summary>
        public static string ActualizarInfoConvenio {
            get {
                return ResourceManager.GetString("ActualizarInfoConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Alerta.
        /// </summary>
        public static string ActualizarInfoConvenioTitle {
            get {
                return ResourceManager.GetString("ActualizarInfoConvenioTitle", resourceCulture);
            }
        }
        
        public static string AdvertenciaEliminandoConvenio {
            get {
                return ResourceManager.GetString("AdvertenciaEliminandoConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La bonificación que editó ya está añadida.
        /// </summary>
        public static string BonificacionAlreadyAdded {
            get {
                return ResourceManager.GetString("BonificacionAlreadyAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Su plantilla tiene una o más categorías con un convenio distinto. Si continua el convenio de las categorías serán sustituidos por el del encabezado. ¿Desea continuar?.
        /// </summary>
        public static string CambiarConvenio {
            get {
                return ResourceManager.GetString("CambiarConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Ha seleccionado un centro distinto al que tiene asignado el trabajador. Ha de tener en cuenta que al guardar la ficha se le asignará el nuevo centro a esta ficha. ¿Desea continuar con el cambio?.
        /// </summary>
        public static string CambioCentroDeTrabajo {
            get {
                return ResourceManager.GetString("CambioCentroDeTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Confirmación.
        /// </summary>
        public static string CambioCentroDeTrabajoTitle {
            get {
                return ResourceManager.GetString("CambioCentroDeTrabajoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Hay algún calendario seleccionado con jornadas reales. ¿Desea cambiarlas a mensuales?.
        /// </summary>
        public static string CambioJornadasRealesAMensual {
            get {
                return ResourceManager.GetString("CambioJornadasRealesAMensual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El contrato seleccionado es de formación pero el centro de trabajo no está informado como centro de formación, ¿desea continuar?.
        /// </summary>
        public static string CCCFormacionNoInformadoCentro {
            get {
                return ResourceManager.GetString("CCCFormacionNoInformadoCentro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El contrato seleccionado es de prácticas no remuneradas pero el centro de trabajo no está informado como centro de prácticas no remuneradas, ¿desea continuar?.
        /// </summary>
        public static string CCCPracticasNoRemuneradasNoInformadoCentro {
            get {
                return ResourceManager.GetString("CCCPracticasNoRemuneradasNoInformadoCentro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El centro que ha editado tiene cambios. ¿Desea guardarlos?.
        /// </summary>
        public static string CentroHasChangesBody {
            get {
                return ResourceManager.GetString("CentroHasChangesBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Confirmación.
        /// </summary>
        public static string CentroHasChangesTitle {
            get {
                return ResourceManager.GetString("CentroHasChangesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Centros.
        /// </summary>
        public static string Centros {
            get {
                return ResourceManager.GetString("Centros", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El centro no tiene ningún código CNAE asociado. Añadir el código en la opción mantenimiento del centro..
        /// </summary>
        public static string CentroSinCnae {
            get {
                return ResourceManager.GetString("CentroSinCnae", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El centro no tiene ningún regimen laboral asociado. Añadir el régimen  en la opción mantenimiento del centro..
        /// </summary>
        public static string CentroSinRegimenLaboral {
            get {
                return ResourceManager.GetString("CentroSinRegimenLaboral", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Ha cambiado la regularización de aportaciones a la jubilación por FAC. ¿Desea guardar los cambios?.
        /// </summary>
        public static string ChangeAportacionesPensionesEmpresa {
            get {
                return ResourceManager.GetString("ChangeAportacionesPensionesEmpresa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se puede generar el fichero porque algún CNAE de los centros del trabajador no tiene el campo &quot;% Desempleo&quot; informado. En el mantenimiento del CNAE puede añadir este campo..
        /// </summary>
        public static string CnaeSinPorcentaje {
            get {
                return ResourceManager.GetString("CnaeSinPorcentaje", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El trabajador {0} tiene el CNAE {1} sin informar: {2}.
        /// </summary>
        public static string CodigoCNAEDetail {
            get {
                return ResourceManager.GetString("CodigoCNAEDetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La clase de concepto {0} no puede tener conceptos del convenio cargados..
        /// </summary>
        public static string ConceptoSalarialEspecial {
            get {
                return ResourceManager.GetString("ConceptoSalarialEspecial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Este trabajador tiene cargados conceptos del convenio. . El único concepto de esta clase permitido es &quot;FINIQUITO&quot;. Al guardar se eliminarán los otros conceptos que tiene cargados el trabajador. ¿Desea continuar?..
        /// </summary>
        public static string ConceptoSalarialEspecialWarning {
            get {
                return ResourceManager.GetString("ConceptoSalarialEspecialWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Conceptos Salariales.
        /// </summary>
        public static string ConceptosSalariales {
            get {
                return ResourceManager.GetString("ConceptosSalariales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Este centro está asignado a uno o varios trabajadores. Si lo elimina, todos los trabajadores asociados también van a ser eliminados. ¿Desea continuar?.
        /// </summary>
        public static string ConfirmeDeleteCentroBody {
            get {
                return ResourceManager.GetString("ConfirmeDeleteCentroBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Confirmación.
        /// </summary>
        public static string ConfirmeDeleteCentroTitle {
            get {
                return ResourceManager.GetString("ConfirmeDeleteCentroTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El contrato seleccionado es de 6 días, el porcentaje de cotización se establecerá al 131,6% pudiendo incrementarse por el porcentaje de cotización del CNAE. ¿Está de acuerdo?.
        /// </summary>
        public static string ContratoInferiorSeisDiasIncrementarCotizacion {
            get {
                return ResourceManager.GetString("ContratoInferiorSeisDiasIncrementarCotizacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El contrato seleccionado es de 6 o 7 días, el porcentaje de cotización se establecerá al 128,6% pudiéndose incrementarse por el porcentaje de cotización del CNAE. ¿Está de acuerdo?.
        /// </summary>
        public static string ContratoInferiorSeisSieteDiasIncrementarCotizacion {
            get {
                return ResourceManager.GetString("ContratoInferiorSeisSieteDiasIncrementarCotizacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El contrato seleccionado es de 7 días, el porcentaje de cotización se establecerá al 125,6% pudiéndose incrementarse por el porcentaje de cotización del CNAE. ¿Está de acuerdo?.
        /// </summary>
        public static string ContratoInferiorSieteDiasIncrementarCotizacion {
            get {
                return ResourceManager.GetString("ContratoInferiorSieteDiasIncrementarCotizacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El contrato del trabajador tiene cambios sin guardar. ¿Desea guardar los cambios?.
        /// </summary>
        public static string ContratoModified {
            get {
                return ResourceManager.GetString("ContratoModified", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La fecha hasta del convenio se ha superado. Escoja otro.
        /// </summary>
        public static string ConvenioCaducadoEscogerNuevo {
            get {
                return ResourceManager.GetString("ConvenioCaducadoEscogerNuevo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Se está copiando las categorías del convenio, como son conceptos de la plantilla, las categorías de la ficha se perderán sustituyéndose por las del convenio. ¿Desea continuar?.
        /// </summary>
        public static string CopiarInfoCategorias {
            get {
                return ResourceManager.GetString("CopiarInfoCategorias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Precaución.
        /// </summary>
        public static string CopiarInfoCategoriasTitle {
            get {
                return ResourceManager.GetString("CopiarInfoCategoriasTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El convenio es un concepto de la plantilla, la información de este convenio se perderá y sustituirá por la del convenio. ¿Desea continuar?.
        /// </summary>
        public static string CopiarInfoConvenio {
            get {
                return ResourceManager.GetString("CopiarInfoConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Precaución.
        /// </summary>
        public static string CopiarInfoConvenioTitle {
            get {
                return ResourceManager.GetString("CopiarInfoConvenioTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Ha cambiado los datos de la cotización, ¿Desea recalcular los conceptos..
        /// </summary>
        public static string CotizacionModificada {
            get {
                return ResourceManager.GetString("CotizacionModificada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debe seleccionar Cotiza por desempleo: TIEMPO COMPLETO..
        /// </summary>
        public static string CotizaDesempleoTiempoCompleto {
            get {
                return ResourceManager.GetString("CotizaDesempleoTiempoCompleto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si el contrato cotiza por desempleo como tiempo completo, la propiedad fisca cotiza por desempleo como tiempo parcial debe ser No..
        /// </summary>
        public static string CotizaDesempleoTiempoCompletoNoCotizaDesempleoTiempoParcial {
            get {
                return ResourceManager.GetString("CotizaDesempleoTiempoCompletoNoCotizaDesempleoTiempoParcial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debe seleccionar Cotiza por desempleo: TIEMPO PARCIAL..
        /// </summary>
        public static string CotizaDesempleoTiempoParcial {
            get {
                return ResourceManager.GetString("CotizaDesempleoTiempoParcial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si el contrato cotiza por desempleo como tiempo parcial, la propiedad fisca cotiza por desempleo como tiempo completo debe ser No..
        /// </summary>
        public static string CotizaDesempleoTiempoParcialNoCotizaDesempleoTimepoCompleto {
            get {
                return ResourceManager.GetString("CotizaDesempleoTiempoParcialNoCotizaDesempleoTimepoCompleto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si la propiedad &quot;Cotiza por desempleo&quot; es distinta de &quot;NO&quot;, &quot;Situación laboral&quot; debe estar informada..
        /// </summary>
        public static string DatosContratoCotizaDesempleoMessage {
            get {
                return ResourceManager.GetString("DatosContratoCotizaDesempleoMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si la propiedad &quot;Justificación fecha&quot; es distinta de &quot;NUNCA&quot;, la propiedad &quot;Fecha de alta&quot; debe estar informada..
        /// </summary>
        public static string DatosContratoFechaAltaMessage {
            get {
                return ResourceManager.GetString("DatosContratoFechaAltaMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La suma de horas de las propiedades &quot;Normal tiempo completo&quot; y &quot;Normal tiempo parcial&quot; no coincide con el número de horas de presencia informado..
        /// </summary>
        public static string DatosContratoHorasPresenciaMessage {
            get {
                return ResourceManager.GetString("DatosContratoHorasPresenciaMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El número de horas debe ser el resultado de dividir el crédito total de horas (propiedad &quot;Número de horas presencia&quot;) entre el número de día (propiedad &quot;Número días&quot;)..
        /// </summary>
        public static string DatosContratoHorasTrabajoDiaMessage {
            get {
                return ResourceManager.GetString("DatosContratoHorasTrabajoDiaMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si la propiedad &quot;Tipo de jornada&quot; tiene el valor &quot;Tiempo parcial&quot;, debe ser distinta de 0. Si la propiedad &quot;Tipo de jornada&quot; tiene el valor &quot;Tiempo completo&quot;, debe ser igual a 0.
        /// </summary>
        public static string DatosContratoHorasTrabajoSemanaMessage {
            get {
                return ResourceManager.GetString("DatosContratoHorasTrabajoSemanaMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Esta propiedad es igual a la suma del número de horas de las propiedades &quot;Normal tiempo completo&quot; y &quot;Normal tiempo parcial&quot;. Debido a esto no puede ser editada..
        /// </summary>
        public static string DatosContratoJornadaDErrorMessage {
            get {
                return ResourceManager.GetString("DatosContratoJornadaDErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El NAF del contrato tiene un número de control erroneo..
        /// </summary>
        public static string DatosContratoNafErrorMessage {
            get {
                return ResourceManager.GetString("DatosContratoNafErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si la propiedad &quot;Cumple sustitución&quot; es distinta de &quot;NO&quot; o propiedad &quot;Porcentaje de causa&quot; está informada, la propiedad &quot;Porcentaje causa de sustitución&quot; debe informarse..
        /// </summary>
        public static string DatosContratoPorcentajeCausaSustitucionMessage {
            get {
                return ResourceManager.GetString("DatosContratoPorcentajeCausaSustitucionMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si la propiedad &quot;Bonificada minusvalía&quot; es distinta de &quot;NO&quot; propiedad &quot;Porcentaje de minusvalía&quot; debe estar informado..
        /// </summary>
        public static string DatosContratoPorcentajeMinusvaliaMessage {
            get {
                return ResourceManager.GetString("DatosContratoPorcentajeMinusvaliaMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Los datos del trabajador no coinciden con ninguna categoría de las tarifas del convenio aplicativo.
        /// </summary>
        public static string DatosContratoSinTarifa {
            get {
                return ResourceManager.GetString("DatosContratoSinTarifa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¿Desea eliminar los %1?.
        /// </summary>
        public static string DeleteFileConfirmation {
            get {
                return ResourceManager.GetString("DeleteFileConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¿Desea continuar?.
        /// </summary>
        public static string DeseaContinuar {
            get {
                return ResourceManager.GetString("DeseaContinuar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¿Desea eliminar el convenio seleccionado?.
        /// </summary>
        public static string DeseaEliminarConvenio {
            get {
                return ResourceManager.GetString("DeseaEliminarConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Ya existe este objeto.
        /// </summary>
        public static string DuplicatedObject {
            get {
                return ResourceManager.GetString("DuplicatedObject", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se puede eliminar este concepto, habría plantillas de trabajadores que perderían la estructura salarial..
        /// </summary>
        public static string ElConceptoNoPuedeSerEliminado {
            get {
                return ResourceManager.GetString("ElConceptoNoPuedeSerEliminado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El convenio no puede ser eliminado, hay plantillas que perderían información..
        /// </summary>
        public static string ElConvenioNoPuedeSerEliminado {
            get {
                return ResourceManager.GetString("ElConvenioNoPuedeSerEliminado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Este trabajador no tiene una ficha activa.
        /// </summary>
        public static string ElTrabajadorNoTieneFichaActiva {
            get {
                return ResourceManager.GetString("ElTrabajadorNoTieneFichaActiva", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Esta empresa está asignada en trabajadores o calendarios. Si la elimina estos trabajadores o calendarios quedarán sin empresa. ¿Desea continuar?.
        /// </summary>
        public static string EmpresaHasTrabajadoresBody {
            get {
                return ResourceManager.GetString("EmpresaHasTrabajadoresBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Confirmación.
        /// </summary>
        public static string EmpresaHasTrabajadoresTitle {
            get {
                return ResourceManager.GetString("EmpresaHasTrabajadoresTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La mutua que se intenta eliminar tiene plantillas con conceptos asociados a la misma. Páselos a otra..
        /// </summary>
        public static string ErrorEliminandoMutuaAccidente {
            get {
                return ResourceManager.GetString("ErrorEliminandoMutuaAccidente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Hay un error al intentar eliminar el centro: {0.
        /// </summary>
        public static string ErrorRemovingCentro {
            get {
                return ResourceManager.GetString("ErrorRemovingCentro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Expedientes de regulación.
        /// </summary>
        public static string FechaInicioExpedienteDeRegulacion {
            get {
                return ResourceManager.GetString("FechaInicioExpedienteDeRegulacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a .
        /// </summary>
        public static string FechasCalculoNomina {
            get {
                return ResourceManager.GetString("FechasCalculoNomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El trabajador que intenta calcular no tiene una ficha de trabajador correspondiente, no se realizará el cálculo..
        /// </summary>
        public static string FichaSinContrato {
            get {
                return ResourceManager.GetString("FichaSinContrato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El trabajador seleccionado No tiene una ficha válida, en la ficha no hay datos de contrato..
        /// </summary>
        public static string FichaSinDatosContrato {
            get {
                return ResourceManager.GetString("FichaSinDatosContrato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El trabajador seleccionado tiene el convenio &quot;Sin determinar&quot; pero tiene categorías que lo incluyen..
        /// </summary>
        public static string HaveToSelectConvenio {
            get {
                return ResourceManager.GetString("HaveToSelectConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Indicadores.
        /// </summary>
        public static string IndicadoresCalculo {
            get {
                return ResourceManager.GetString("IndicadoresCalculo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Este contrato está asociado a una modalidad de prácticas o formación y no se va a generar la liquidación. ¿Desea continuar?.
        /// </summary>
        public static string ModalidadPracticasFormacionWarning {
            get {
                return ResourceManager.GetString("ModalidadPracticasFormacionWarning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El trabajador tiene desplegado un concepto que aún no se ha guardado. Guarde antes de seleccionar otro..
        /// </summary>
        public static string MustSaveTrabajador {
            get {
                return ResourceManager.GetString("MustSaveTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si la propiedad fisca cotiza en tiempo completo como desempleado, la propiedad fisca cotiza en tiempo parcial como desempleado debe ser No..
        /// </summary>
        public static string NoCotizaDesempleoTiempoCompletoParcial {
            get {
                return ResourceManager.GetString("NoCotizaDesempleoTiempoCompletoParcial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El fichero %1 no existe.
        /// </summary>
        public static string NoExisteArchivo {
            get {
                return ResourceManager.GetString("NoExisteArchivo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a No se han seleccionado trabajadores.
        /// </summary>
        public static string NoHasSeleccionadoTrabajadores {
            get {
                return ResourceManager.GetString("NoHasSeleccionadoTrabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El trabajador no ha firmado contrato para emitir la facturación.
        /// </summary>
        public static string NoHayDiasAlta {
            get {
                return ResourceManager.GetString("NoHayDiasAlta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Nómina.
        /// </summary>
        public static string Nomina {
            get {
                return ResourceManager.GetString("Nomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Debe seleccionar al menos un calendario con jornadas reales..
        /// </summary>
        public static string NoSeleccionJornadasReales {
            get {
                return ResourceManager.GetString("NoSeleccionJornadasReales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La nueva contraseña y su confirmación no son iguales.
        /// </summary>
        public static string NotEqualPasswordsMessage {
            get {
                return ResourceManager.GetString("NotEqualPasswordsMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Las categorías se perderán, ya que no coinciden las del convenio ¿Desea continuar el cambio?.
        /// </summary>
        public static string PerderInfoCategorias {
            get {
                return ResourceManager.GetString("PerderInfoCategorias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Precaución.
        /// </summary>
        public static string PerderInfoCategoriasTitle {
            get {
                return ResourceManager.GetString("PerderInfoCategoriasTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La plantilla seleccionada es para una categoría del convenio, la información de la plantilla se perderá y se sustituirá por la información del convenio ¿Desea continuar?.
        /// </summary>
        public static string PerderInfoConvenio {
            get {
                return ResourceManager.GetString("PerderInfoConvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Precaución.
        /// </summary>
        public static string PerderInfoConvenioTitle {
            get {
                return ResourceManager.GetString("PerderInfoConvenioTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La configuración del informe P.O.P.U.S cambió. Si continua se recalcularán todos los trabajadores. ¿Desea continuar?.
        /// </summary>
        public static string PopupVariaciones {
            get {
                return ResourceManager.GetString("PopupVariaciones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El convenio aplicativo establece pagas extras del convenio. Como el trabajador cobra pagas de convenio classpaga extra del trabajador y pagas del convenio se van a sustituir por las pagas del convenio aplicativo ¿Desea continuar?.
        /// </summary>
        public static string PreguntaSustituitPagasExtraDelTrabajadorPorLasDelCoDenvenio {
            get {
                return ResourceManager.GetString("PreguntaSustituitPagasExtraDelTrabajadorPorLasDelCoDenvenio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Los préstamos tuvieron cambios y fueron guardados.
        /// </summary>
        public static string PrestamosEmbargosGuardados {
            get {
                return ResourceManager.GetString("PrestamosEmbargosGuardados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El profesional tiene facturas que no fueron generadas por este generador. No se incluiran estas facturas en la regularización. ¿Desea continuar?.
        /// </summary>
        public static string ProfesionalHasFacturasBody {
            get {
                return ResourceManager.GetString("ProfesionalHasFacturasBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Confirmación.
        /// </summary>
        public static string ProfesionalHasFacturasTitle {
            get {
                return ResourceManager.GetString("ProfesionalHasFacturasTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Resultados de cálculo o Conceptos Pendientes.
        /// </summary>
        public static string ResultadosCalculoNomina {
            get {
                return ResourceManager.GetString("ResultadosCalculoNomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El layout fue cambiado, ¿Desea guardarlo?.
        /// </summary>
        public static string SaveLayout {
            get {
                return ResourceManager.GetString("SaveLayout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Cuando la NAF es de prácticas, debe seleccionar el tipo de práctica que corresponde..
        /// </summary>
        public static string SeleccionTipoPractica {
            get {
                return ResourceManager.GetString("SeleccionTipoPractica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La empresa debe seleccionarse de la plantilla.
        /// </summary>
        public static string SelectedEmpresaRequired {
            get {
                return ResourceManager.GetString("SelectedEmpresaRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Seleccionar un trabajador para emitir facturación.
        /// </summary>
        public static string SelectEmpresaForTrabajador {
            get {
                return ResourceManager.GetString("SelectEmpresaForTrabajador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si el contrato cotiza por desempleo como tiempo completo y parcial simultáneamente, la suma de la horas de las propiedades Normal tiempo completo y Normal tiempo parcial debe ser igual al número de horas de la jornada..
        /// </summary>
        public static string SumaHorasNoCoincideConLasHorasDeLaJornada {
            get {
                return ResourceManager.GetString("SumaHorasNoCoincideConLasHorasDeLaJornada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a La suma de los porcentajes de las pagas proporcionales es distinta de 0 y 100.
        /// </summary>
        public static string SumaPorcentajes0y100 {
            get {
                return ResourceManager.GetString("SumaPorcentajes0y100", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El centro está asignado a uno o varios trabajadores. Si continua perderán la asignación ya que el centro pasará a ser representativo del trabajador. ¿Desea continuar?.
        /// </summary>
        public static string TrabajadorCentroWithOnlyRepresentantesBody {
            get {
                return ResourceManager.GetString("TrabajadorCentroWithOnlyRepresentantesBody", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Confirmación.
        /// </summary>
        public static string TrabajadorCentroWithOnlyRepresentantesTitle {
            get {
                return ResourceManager.GetString("TrabajadorCentroWithOnlyRepresentantesTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El trabajador no tiene una ficha activa, no se realizará el cálculo..
        /// </summary>
        public static string TrabajadorNoTieneFichaActiva {
            get {
                return ResourceManager.GetString("TrabajadorNoTieneFichaActiva", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El trabajador no tiene una ficha activa en el periodo de devengo, no se realizará el cálculo..
        /// </summary>
        public static string TrabajadorNoTieneFichaActivaPeriodoDevengo {
            get {
                return ResourceManager.GetString("TrabajadorNoTieneFichaActivaPeriodoDevengo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Este trabajador no contiene conceptos salariales, si confirma la plantilla se regenerará..
        /// </summary>
        public static string TrabajadorSinConceptosSalariales {
            get {
                return ResourceManager.GetString("TrabajadorSinConceptosSalariales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Si el tipo de contrato es temporal para obra o servicio, el tipo de jornada debe ser tiempo completo..
        /// </summary>
        public static string ValidationContratoTiempoParcial {
            get {
                return ResourceManager.GetString("ValidationContratoTiempoParcial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Alerta.
        /// </summary>
        public static string Warning {
            get {
                return ResourceManager.GetString("Warning", resourceCulture);
            }
        }
    }
}
