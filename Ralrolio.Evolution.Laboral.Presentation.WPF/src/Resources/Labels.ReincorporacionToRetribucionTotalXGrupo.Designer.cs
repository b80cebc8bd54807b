namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Resources {
    public partial class Labels {

        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad - ERTE Impedimento_desde_01-10-2020_al_30-11-2020.
        /// </summary>
        public static string ReincorporacionActividadERTEImpedimentoDesde01102020 {
            get {
                return ResourceManager.GetString("ReincorporacionActividadERTEImpedimentoDesde01102020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad ERTE Impedimento_desde_01-02-2021_al_31-05-2021.
        /// </summary>
        public static string ReincorporacionActividadERTEImpedimentoDesde01022021 {
            get {
                return ResourceManager.GetString("ReincorporacionActividadERTEImpedimentoDesde01022021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación actividad - ERTE Impedimento_desde_01-06-2021_al_30-09-2021.
        /// </summary>
        public static string ReincorporacionActividadERTEImpedimentoDesde01062021 {
            get {
                return ResourceManager.GetString("ReincorporacionActividadERTEImpedimentoDesde01062021", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE FM de cadena de valor prorrogado desde 01-10-2020 al 28-02-2021 (si tiene mas dias indique fecha fin).
        /// </summary>
        public static string ReincorporacionActividadInactividadERTEFMCadenaValorProrrogadoDesde01102020 {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadERTEFMCadenaValorProrrogadoDesde01102020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - Impedimento en prorroga_desde 01-11-2021_al_30-01-2021 o hasta fecha fin.
        /// </summary>
        public static string ReincorporacionActividadInactividadERTEImpedimentoDesde01112021 {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadERTEImpedimentoDesde01112021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - Impedimento_erupción volcan.
        /// </summary>
        public static string ReincorporacionActividadInactividadERTEImpedimentoERUPCIONVOLCAN {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadERTEImpedimentoERUPCIONVOLCAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE Limitación_desde_01-02-2021_al_31-05-2021.
        /// </summary>
        public static string ReincorporacionActividadInactividadERTELimitacionDesde01022021 {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadERTELimitacionDesde01022021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE Limitación_desde_01-06-2021_al_30-09-2021.
        /// </summary>
        public static string ReincorporacionActividadInactividadERTELimitacionDesde01062021 {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadERTELimitacionDesde01062021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - Limitación_desde_01-10-2020.
        /// </summary>
        public static string ReincorporacionActividadInactividadERTELimitacionDesde01102020 {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadERTELimitacionDesde01102020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE Limitación_desde_01-11-2021_al_30-09-2021.
        /// </summary>
        public static string ReincorporacionActividadInactividadERTELimitacionDesde01112021 {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadERTELimitacionDesde01112021", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - Limitación_erupción volcan.
        /// </summary>
        public static string ReincorporacionActividadInactividadERTELimitacionERUPCIONVOLCAN {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadERTELimitacionERUPCIONVOLCAN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE ETOP_posterior_a_01-02-2021_ERTE FM.
        /// </summary>
        public static string ReincorporacionActividadInactividadETOPCadenaValorPosterior01022021ERTEFM {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadETOPCadenaValorPosterior01022021ERTEFM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE ETOP_posterior_a_01-06-2021_ERTE FM.
        /// </summary>
        public static string ReincorporacionActividadInactividadETOPCadenaValorPosterior01062021ERTEFM {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadETOPCadenaValorPosterior01062021ERTEFM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad _ ERTE ETOP in cadena de valor prorroga desde 01.10.2020.
        /// </summary>
        public static string ReincorporacionActividadInactividadETOPCadenaValorPosterior01102020ERTEFM {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadETOPCadenaValorPosterior01102020ERTEFM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE ETOP posterior a 01-11-2021_ERTE FM.
        /// </summary>
        public static string ReincorporacionActividadInactividadETOPCadenaValorPosterior01112021ERTEFM {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadETOPCadenaValorPosterior01112021ERTEFM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE ETOP prorrogado desde 01-10-2020_ERTE ETOP.
        /// </summary>
        public static string ReincorporacionActividadInactividadETOPCNAEERTEETOPProrrogadosDesde01102020 {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadETOPCNAEERTEETOPProrrogadosDesde01102020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE ETOP CNAE posterior a 01-02-2021:_ERTE FM+ETOP.
        /// </summary>
        public static string ReincorporacionActividadInactividadETOPCNAEPosterior01022021ERTEFMETOP {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadETOPCNAEPosterior01022021ERTEFMETOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE ETOP CNAE posterior a 01-06-2021_ERTE FM+ETOP.
        /// </summary>
        public static string ReincorporacionActividadInactividadETOPCNAEPosterior01062021ERTEFMETOP {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadETOPCNAEPosterior01062021ERTEFMETOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE ETOP CNAE posterior a 01-10-2020_ERTE FM+ETOP.
        /// </summary>
        public static string ReincorporacionActividadInactividadETOPCNAEPosterior01102020ERTEFMETOP {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadETOPCNAEPosterior01102020ERTEFMETOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a actividad/inactividad - ERTE ETOP CNAE posterior a 01-11-2021_ERTE FM+ETOP.
        /// </summary>
        public static string ReincorporacionActividadInactividadETOPCNAEPosterior01112021ERTEFMETOP {
            get {
                return ResourceManager.GetString("ReincorporacionActividadInactividadETOPCNAEPosterior01112021ERTEFMETOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación - ERE Covid-19.
        /// </summary>
        public static string ReincorporacionERECovid19 {
            get {
                return ResourceManager.GetString("ReincorporacionERECovid19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación - ERE Covid-19 desde 27-06-2020.
        /// </summary>
        public static string ReincorporacionERECovid19Desde27062020 {
            get {
                return ResourceManager.GetString("ReincorporacionERECovid19Desde27062020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ERE desde el 27.06.2020.
        /// </summary>
        public static string ReincorporacionEREDesde27062020 {
            get {
                return ResourceManager.GetString("ReincorporacionEREDesde27062020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación a inactividad - ERTE FM CNAE prorrogado desde 01-10-2020_ERTEFM.
        /// </summary>
        public static string ReincorporacionInactividadERTEFMCNAEProrrogadoDesde01102020 {
            get {
                return ResourceManager.GetString("ReincorporacionInactividadERTEFMCNAEProrrogadoDesde01102020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reincorporación -_Posterior a ERE Covid19_ERE COVID19 desde 27-06-2020.
        /// </summary>
        public static string ReincorporacionPosteriorERECovid19ERECovid19Desde27062020 {
            get {
                return ResourceManager.GetString("ReincorporacionPosteriorERECovid19ERECovid19Desde27062020", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reintegro exceso aportaciones.
        /// </summary>
        public static string ReintegroExcesoAportaciones {
            get {
                return ResourceManager.GetString("ReintegroExcesoAportaciones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relación accidentes sin parte médico.
        /// </summary>
        public static string RelaciónAccidentesSinParteMedico {
            get {
                return ResourceManager.GetString("RelaciónAccidentesSinParteMedico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relación Bajas INEM.
        /// </summary>
        public static string RelacionBajasInem {
            get {
                return ResourceManager.GetString("RelacionBajasInem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relaciones Laborales de Carácter Especial.
        /// </summary>
        public static string RelacionesLaboralesCaracterEspecial {
            get {
                return ResourceManager.GetString("RelacionesLaboralesCaracterEspecial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relación nominal trabajadores.
        /// </summary>
        public static string RelacionNominalTrabajadores {
            get {
                return ResourceManager.GetString("RelacionNominalTrabajadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relación de parentesco empresario.
        /// </summary>
        public static string RelacionParentescoEmpresario {
            get {
                return ResourceManager.GetString("RelacionParentescoEmpresario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relación de trabajadores discontinuos.
        /// </summary>
        public static string RelacionTrabajadoresDiscontinuos {
            get {
                return ResourceManager.GetString("RelacionTrabajadoresDiscontinuos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Relevo.
        /// </summary>
        public static string Relevo {
            get {
                return ResourceManager.GetString("Relevo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Religioso.
        /// </summary>
        public static string Religioso {
            get {
                return ResourceManager.GetString("Religioso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rellenar listado.
        /// </summary>
        public static string RellenarListado {
            get {
                return ResourceManager.GetString("RellenarListado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rellenar opciones covid-19.
        /// </summary>
        public static string RellenarOpcionesCOVID19 {
            get {
                return ResourceManager.GetString("RellenarOpcionesCOVID19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remesa.
        /// </summary>
        public static string Remesa {
            get {
                return ResourceManager.GetString("Remesa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remesa guardada.
        /// </summary>
        public static string RemesaGuardada {
            get {
                return ResourceManager.GetString("RemesaGuardada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remesas.
        /// </summary>
        public static string Remesas {
            get {
                return ResourceManager.GetString("Remesas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remesas Error.
        /// </summary>
        public static string RemesasError {
            get {
                return ResourceManager.GetString("RemesasError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remesas Forma Pago Error.
        /// </summary>
        public static string RemesasFormaPagoError {
            get {
                return ResourceManager.GetString("RemesasFormaPagoError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remuneración al prestamista.
        /// </summary>
        public static string RemuneracionAlPrestamista {
            get {
                return ResourceManager.GetString("RemuneracionAlPrestamista", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RENDIMIENTO NETO.
        /// </summary>
        public static string RENDIMIENTONETO {
            get {
                return ResourceManager.GetString("RENDIMIENTONETO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rendimientos 60k.
        /// </summary>
        public static string Rendimientos60k {
            get {
                return ResourceManager.GetString("Rendimientos60k", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rendimientos Ceuta Melilla.
        /// </summary>
        public static string RendimientosCeutaMelilla {
            get {
                return ResourceManager.GetString("RendimientosCeutaMelilla", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rendimientos La Palma.
        /// </summary>
        public static string RendimientosLaPalma {
            get {
                return ResourceManager.GetString("RendimientosLaPalma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rendimientos Trabajo.
        /// </summary>
        public static string RendimientosTrabajo {
            get {
                return ResourceManager.GetString("RendimientosTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Renta mínima de inserción - Agotamiento de los subsidios por desempleo.
        /// </summary>
        public static string RentaminimadeinsercionAgotamiento {
            get {
                return ResourceManager.GetString("RentaminimadeinsercionAgotamiento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Renta mínima de inserción - Perceptores de rentas garantizadas por las Comunidades Autónomas.
        /// </summary>
        public static string RentaminimadeinsercionPerceptor {
            get {
                return ResourceManager.GetString("RentaminimadeinsercionPerceptor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rentas No Somentidas Retención.
        /// </summary>
        public static string RentasNoSomentidasRetencion {
            get {
                return ResourceManager.GetString("RentasNoSomentidasRetencion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rentas no sometidas a retención.
        /// </summary>
        public static string RentasNoSometidasARetencion {
            get {
                return ResourceManager.GetString("RentasNoSometidasARetencion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rentas No Sometidas Retención ingreso a cuenta.
        /// </summary>
        public static string RentasNoSometidasRetencionIngresoACuenta {
            get {
                return ResourceManager.GetString("RentasNoSometidasRetencionIngresoACuenta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rentas sometidas a retención.
        /// </summary>
        public static string RentasSometidasARetencion {
            get {
                return ResourceManager.GetString("RentasSometidasARetencion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rentas Somentidas Retención.
        /// </summary>
        public static string RentasSometidasRetencion {
            get {
                return ResourceManager.GetString("RentasSometidasRetencion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rentas Somentidas Retención ingreso a cuenta.
        /// </summary>
        public static string RentasSometidasRetencionIngresoACuenta {
            get {
                return ResourceManager.GetString("RentasSometidasRetencionIngresoACuenta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;- Repeted Password -&gt;.
        /// </summary>
        public static string RepeatedPassword {
            get {
                return ResourceManager.GetString("RepeatedPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repetir Cálculos.
        /// </summary>
        public static string RepetirCalculos {
            get {
                return ResourceManager.GetString("RepetirCalculos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repetir cálculo de la nómina por si han cambiado los datos o han aparecido o dejado de aparecer bases en otros cálculos relacionados con esta nómina.
        /// </summary>
        public static string RepetirCalculoSiExisteNomina {
            get {
                return ResourceManager.GetString("RepetirCalculoSiExisteNomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Repetir cálculo de la paga extra por si han cambiado los datos o han aparecido o dejado de aparecer bases en otros cálculos relacionados con esta paga extra.
        /// </summary>
        public static string RepetirCalculoSiExistePagaExtra {
            get {
                return ResourceManager.GetString("RepetirCalculoSiExistePagaExtra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Representantes.
        /// </summary>
        public static string Representantes {
            get {
                return ResourceManager.GetString("Representantes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Representantes de Comercio.
        /// </summary>
        public static string RepresentantesComercio {
            get {
                return ResourceManager.GetString("RepresentantesComercio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Representantes de Comercio Vendedores del Cupón.
        /// </summary>
        public static string RepresentantesdeComercio {
            get {
                return ResourceManager.GetString("RepresentantesdeComercio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Representantes de Comercio - Vendedores del cupón de la ONCE.
        /// </summary>
        public static string RepresentantesdeComercioVendedoresdelcupondelaONCE {
            get {
                return ResourceManager.GetString("RepresentantesdeComercioVendedoresdelcupondelaONCE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Representante Sindical.
        /// </summary>
        public static string RepresentanteSindical {
            get {
                return ResourceManager.GetString("RepresentanteSindical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residencia fiscal código país.
        /// </summary>
        public static string ResidenciaFiscalCodigoPais {
            get {
                return ResourceManager.GetString("ResidenciaFiscalCodigoPais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residencia fiscal cod. País.
        /// </summary>
        public static string ResidenciaFiscalCodPais {
            get {
                return ResourceManager.GetString("ResidenciaFiscalCodPais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residencia habitual Ceuta y Melilla.
        /// </summary>
        public static string ResidenciaHabitualCeutaMelilla {
            get {
                return ResourceManager.GetString("ResidenciaHabitualCeutaMelilla", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residente.
        /// </summary>
        public static string Residente {
            get {
                return ResourceManager.GetString("Residente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Residentes.
        /// </summary>
        public static string Residentes {
            get {
                return ResourceManager.GetString("Residentes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resolución trabajador: Causa Justa.
        /// </summary>
        public static string ResolucionTrabajadorCausaJusta {
            get {
                return ResourceManager.GetString("ResolucionTrabajadorCausaJusta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resolución trabajador: Modificacion Condiciones Trabajo.
        /// </summary>
        public static string ResolucionTrabajadorModificacionCondicionesTrabajo {
            get {
                return ResourceManager.GetString("ResolucionTrabajadorModificacionCondicionesTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resolución trabajador - Traslado.
        /// </summary>
        public static string ResolucionTrabajadorTraslado {
            get {
                return ResourceManager.GetString("ResolucionTrabajadorTraslado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Respetar los vencimientos actuales de los contratos.
        /// </summary>
        public static string RespetarVencimientosContrato {
            get {
                return ResourceManager.GetString("RespetarVencimientosContrato", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Responsable:.
        /// </summary>
        public static string ResponsableDosPuntos {
            get {
                return ResourceManager.GetString("ResponsableDosPuntos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resta De Ingreso.
        /// </summary>
        public static string RestaDeIngreso {
            get {
                return ResourceManager.GetString("RestaDeIngreso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resto.
        /// </summary>
        public static string Resto {
            get {
                return ResourceManager.GetString("Resto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Rentas del resto.
        /// </summary>
        public static string RestoRentas {
            get {
                return ResourceManager.GetString("RestoRentas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultado.
        /// </summary>
        public static string Resultado {
            get {
                return ResourceManager.GetString("Resultado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultado a ingresar.
        /// </summary>
        public static string ResultadoAIngresar {
            get {
                return ResourceManager.GetString("ResultadoAIngresar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultado Cálculo Masivo IRPF.
        /// </summary>
        public static string ResultadoCalculoMasivoIRPF {
            get {
                return ResourceManager.GetString("ResultadoCalculoMasivoIRPF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultado Cálculo Nómina.
        /// </summary>
        public static string ResultadoCalculoNomina {
            get {
                return ResourceManager.GetString("ResultadoCalculoNomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultado CRA.
        /// </summary>
        public static string ResultadoCRA {
            get {
                return ResourceManager.GetString("ResultadoCRA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultado de la declaración complementaria.
        /// </summary>
        public static string ResultadoDeLaDeclaracionComplementaria {
            get {
                return ResourceManager.GetString("ResultadoDeLaDeclaracionComplementaria", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultado Estimacion Coste Salarial.
        /// </summary>
        public static string ResultadoEstimacionCosteSalarial {
            get {
                return ResourceManager.GetString("ResultadoEstimacionCosteSalarial", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resultados Simulacion nómina.
        /// </summary>
        public static string ResultadosSimulacionNomina {
            get {
                return ResourceManager.GetString("ResultadosSimulacionNomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resumen.
        /// </summary>
        public static string Resumen {
            get {
                return ResourceManager.GetString("Resumen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resumen anual Modelo 190.
        /// </summary>
        public static string ResumenAnualModelo190 {
            get {
                return ResourceManager.GetString("ResumenAnualModelo190", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resumen anual Modelo 296.
        /// </summary>
        public static string ResumenAnualModelo296 {
            get {
                return ResourceManager.GetString("ResumenAnualModelo296", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resumen Anual Modelo 345.
        /// </summary>
        public static string ResumenAnualModelo345 {
            get {
                return ResourceManager.GetString("ResumenAnualModelo345", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resumen de los datos incluidos en la declaración.
        /// </summary>
        public static string ResumenDatosIncluidosDeclaracion {
            get {
                return ResourceManager.GetString("ResumenDatosIncluidosDeclaracion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resumen de nómina.
        /// </summary>
        public static string ResumenDeNomina {
            get {
                return ResourceManager.GetString("ResumenDeNomina", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resúmenes de nómina.
        /// </summary>
        public static string ResumenesNominas {
            get {
                return ResourceManager.GetString("ResumenesNominas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resumen Finiquito.
        /// </summary>
        public static string ResumenFiniquito {
            get {
                return ResourceManager.GetString("ResumenFiniquito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resumen Impuesto Sociedades - Depósitos de Cuentas.
        /// </summary>
        public static string ResumenImpuestoSociedadesDepositosCuentas {
            get {
                return ResourceManager.GetString("ResumenImpuestoSociedadesDepositosCuentas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resumen individual salarios.
        /// </summary>
        public static string ResumenIndividualSalarios {
            get {
                return ResourceManager.GetString("ResumenIndividualSalarios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Resumen IVA.
        /// </summary>
        public static string ResumenIVA {
            get {
                return ResourceManager.GetString("ResumenIVA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenc. Dinerarias ILT.
        /// </summary>
        public static string RetencDinerariasILT {
            get {
                return ResourceManager.GetString("RetencDinerariasILT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retención.
        /// </summary>
        public static string Retencion {
            get {
                return ResourceManager.GetString("Retencion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retención contratos anteriores.
        /// </summary>
        public static string RetencionContratosAnteriores {
            get {
                return ResourceManager.GetString("RetencionContratosAnteriores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones.
        /// </summary>
        public static string Retenciones {
            get {
                return ResourceManager.GetString("Retenciones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones e ingresos a cuenta.
        /// </summary>
        public static string RetencionesEIngresosACuenta {
            get {
                return ResourceManager.GetString("RetencionesEIngresosACuenta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones e Ingresos a cuenta ingresados.
        /// </summary>
        public static string RetencionesEIngresosACuentaIngresados {
            get {
                return ResourceManager.GetString("RetencionesEIngresosACuentaIngresados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones e ingresos cuenta ingresados Estado y dip foñes País Vasco y Navarra.
        /// </summary>
        public static string RetencionesEIngresosCuentaIngresadosEstadoYDipForalesPaisVascoYNavarra {
            get {
                return ResourceManager.GetString("RetencionesEIngresosCuentaIngresadosEstadoYDipForalesPaisVascoYNavarra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones del ejercicio.
        /// </summary>
        public static string RetencionesEjercicio {
            get {
                return ResourceManager.GetString("RetencionesEjercicio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones e ingresos a cuenta AEAT.
        /// </summary>
        public static string RetencionesIngresosCuentaAEAT {
            get {
                return ResourceManager.GetString("RetencionesIngresosCuentaAEAT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones e ingresos a cuenta Álava.
        /// </summary>
        public static string RetencionesIngresosCuentaAlava {
            get {
                return ResourceManager.GetString("RetencionesIngresosCuentaAlava", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones e ingresos a cuenta Guipúzcoa.
        /// </summary>
        public static string RetencionesIngresosCuentaGuipuzcoa {
            get {
                return ResourceManager.GetString("RetencionesIngresosCuentaGuipuzcoa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones e ingresos a cuenta Navarra.
        /// </summary>
        public static string RetencionesIngresosCuentaNavarra {
            get {
                return ResourceManager.GetString("RetencionesIngresosCuentaNavarra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones e ingresos a cuenta practicados.
        /// </summary>
        public static string RetencionesIngresosCuentaPracticados {
            get {
                return ResourceManager.GetString("RetencionesIngresosCuentaPracticados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones e ingresos a cuenta Vizcaya.
        /// </summary>
        public static string RetencionesIngresosCuentaVizcaya {
            get {
                return ResourceManager.GetString("RetencionesIngresosCuentaVizcaya", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones IRPF.
        /// </summary>
        public static string RetencionesIRPF {
            get {
                return ResourceManager.GetString("RetencionesIRPF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones practicadas.
        /// </summary>
        public static string RetencionesPracticadas {
            get {
                return ResourceManager.GetString("RetencionesPracticadas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &quot;Retenciones&quot;+&quot;x&quot;.
        /// </summary>
        public static string RetencionesX {
            get {
                return ResourceManager.GetString("RetencionesX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones ya practicadas.
        /// </summary>
        public static string RetencionesYaPracticadas {
            get {
                return ResourceManager.GetString("RetencionesYaPracticadas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retenciones y certificados.
        /// </summary>
        public static string RetencionesYCertificados {
            get {
                return ResourceManager.GetString("RetencionesYCertificados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retencion IRPF Euskera.
        /// </summary>
        public static string RetencionIRPFEuskera {
            get {
                return ResourceManager.GetString("RetencionIRPFEuskera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retención o Ingreso a Cuenta Corto.
        /// </summary>
        public static string RetencionOIngresoACuentaCorto {
            get {
                return ResourceManager.GetString("RetencionOIngresoACuentaCorto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reten. D. Imagen.
        /// </summary>
        public static string RetenDImagen {
            get {
                return ResourceManager.GetString("RetenDImagen", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RETENIDO.
        /// </summary>
        public static string RETENIDO {
            get {
                return ResourceManager.GetString("RETENIDO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reten IRPF.
        /// </summary>
        public static string RetenIRPF {
            get {
                return ResourceManager.GetString("RetenIRPF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reten. Premios.
        /// </summary>
        public static string RetenPremios {
            get {
                return ResourceManager.GetString("RetenPremios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RETRIBA.
        /// </summary>
        public static string RETRIBA {
            get {
                return ResourceManager.GetString("RETRIBA", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retrib. en Especie.
        /// </summary>
        public static string RetribEspecie {
            get {
                return ResourceManager.GetString("RetribEspecie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución en especie ingreso a cuenta no repercutible.
        /// </summary>
        public static string RetribEspecieIngresoCtaNorepercutible {
            get {
                return ResourceManager.GetString("RetribEspecieIngresoCtaNorepercutible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Bruta Anual.
        /// </summary>
        public static string RetribucionBrutaAnual {
            get {
                return ResourceManager.GetString("RetribucionBrutaAnual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Bruta de Contratos Anteriores.
        /// </summary>
        public static string RetribucionBrutaContratosAnteriores {
            get {
                return ResourceManager.GetString("RetribucionBrutaContratosAnteriores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución complementos extrasalariales X Categoría Profesional.
        /// </summary>
        public static string RetribucionComplementoExtrasalarialXCategoriaProfesional {
            get {
                return ResourceManager.GetString("RetribucionComplementoExtrasalarialXCategoriaProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución complementos extrasalariales X Grupo Profesional.
        /// </summary>
        public static string RetribucionComplementoExtrasalarialXGrupoProfesional {
            get {
                return ResourceManager.GetString("RetribucionComplementoExtrasalarialXGrupoProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución complementos extrasalariales X Puesto Trabajo.
        /// </summary>
        public static string RetribucionComplementoExtrasalarialXPuestoTrabajo {
            get {
                return ResourceManager.GetString("RetribucionComplementoExtrasalarialXPuestoTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución complementos extrasalariales X Valor.
        /// </summary>
        public static string RetribucionComplementoExtrasalarialXValor {
            get {
                return ResourceManager.GetString("RetribucionComplementoExtrasalarialXValor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución complementos salariales X Categoría Profesional.
        /// </summary>
        public static string RetribucionComplementoSalarialXCategoriaProfesional {
            get {
                return ResourceManager.GetString("RetribucionComplementoSalarialXCategoriaProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución complementos salariales X Grupo Profesional.
        /// </summary>
        public static string RetribucionComplementoSalarialXGrupoProfesional {
            get {
                return ResourceManager.GetString("RetribucionComplementoSalarialXGrupoProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución complementos salariales X Puesto Trabajo.
        /// </summary>
        public static string RetribucionComplementoSalarialXPuestoTrabajo {
            get {
                return ResourceManager.GetString("RetribucionComplementoSalarialXPuestoTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución complementos salariales X Valor.
        /// </summary>
        public static string RetribucionComplementoSalarialXValor {
            get {
                return ResourceManager.GetString("RetribucionComplementoSalarialXValor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones.
        /// </summary>
        public static string Retribuciones {
            get {
                return ResourceManager.GetString("Retribuciones", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones anuales consideradas antes de regularización.
        /// </summary>
        public static string RetribucionesAnualesConsideradasAntesRegularizacion {
            get {
                return ResourceManager.GetString("RetribucionesAnualesConsideradasAntesRegularizacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones año actual.
        /// </summary>
        public static string RetribucionesAnyoActual {
            get {
                return ResourceManager.GetString("RetribucionesAnyoActual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones año anterior.
        /// </summary>
        public static string RetribucionesAnyoAnterior {
            get {
                return ResourceManager.GetString("RetribucionesAnyoAnterior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones calculadas.
        /// </summary>
        public static string RetribucionesCalculadas {
            get {
                return ResourceManager.GetString("RetribucionesCalculadas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones consideradas año actual.
        /// </summary>
        public static string RetribucionesConsideradasAnyoActual {
            get {
                return ResourceManager.GetString("RetribucionesConsideradasAnyoActual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones del ejercicio.
        /// </summary>
        public static string RetribucionesEjercicio {
            get {
                return ResourceManager.GetString("RetribucionesEjercicio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones hombres.
        /// </summary>
        public static string RetribucionesHombres {
            get {
                return ResourceManager.GetString("RetribucionesHombres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones mujeres.
        /// </summary>
        public static string RetribucionesMujeres {
            get {
                return ResourceManager.GetString("RetribucionesMujeres", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución en Especie.
        /// </summary>
        public static string RetribucionEspecie {
            get {
                return ResourceManager.GetString("RetribucionEspecie", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones satisfechas.
        /// </summary>
        public static string RetribucionesSatisfechas {
            get {
                return ResourceManager.GetString("RetribucionesSatisfechas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones satisfechas antes de regularización.
        /// </summary>
        public static string RetribucionesSatisfechasAntesRegularizacion {
            get {
                return ResourceManager.GetString("RetribucionesSatisfechasAntesRegularizacion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones totales.
        /// </summary>
        public static string RetribucionesTotales {
            get {
                return ResourceManager.GetString("RetribucionesTotales", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones variables.
        /// </summary>
        public static string RetribucionesVariables {
            get {
                return ResourceManager.GetString("RetribucionesVariables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribuciones y gastos.
        /// </summary>
        public static string RetribucionesYGastos {
            get {
                return ResourceManager.GetString("RetribucionesYGastos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Complementos Extrasalariales X Categoría Profesional.
        /// </summary>
        public static string RetribucionMediaComplementoExtrasalarialXCategoriaProfesional {
            get {
                return ResourceManager.GetString("RetribucionMediaComplementoExtrasalarialXCategoriaProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Complementos Extrasalariales X Grupo Profesional.
        /// </summary>
        public static string RetribucionMediaComplementoExtrasalarialXGrupoProfesional {
            get {
                return ResourceManager.GetString("RetribucionMediaComplementoExtrasalarialXGrupoProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Complementos Extrasalariales X Puesto Trabajo.
        /// </summary>
        public static string RetribucionMediaComplementoExtrasalarialXPuestoTrabajo {
            get {
                return ResourceManager.GetString("RetribucionMediaComplementoExtrasalarialXPuestoTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Complementos Extrasalariales X Valor.
        /// </summary>
        public static string RetribucionMediaComplementoExtrasalarialXValor {
            get {
                return ResourceManager.GetString("RetribucionMediaComplementoExtrasalarialXValor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Complementos salariales X Categoría Profesional.
        /// </summary>
        public static string RetribucionMediaComplementoSalarialXCategoriaProfesional {
            get {
                return ResourceManager.GetString("RetribucionMediaComplementoSalarialXCategoriaProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Complementos salariales X Grupo Profesional.
        /// </summary>
        public static string RetribucionMediaComplementoSalarialXGrupoProfesional {
            get {
                return ResourceManager.GetString("RetribucionMediaComplementoSalarialXGrupoProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Complementos salariales X Puesto Trabajo.
        /// </summary>
        public static string RetribucionMediaComplementoSalarialXPuestoTrabajo {
            get {
                return ResourceManager.GetString("RetribucionMediaComplementoSalarialXPuestoTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Complementos salariales X Valor.
        /// </summary>
        public static string RetribucionMediaComplementoSalarialXValor {
            get {
                return ResourceManager.GetString("RetribucionMediaComplementoSalarialXValor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Salarios + Complementos salariales X Categoría Profesional.
        /// </summary>
        public static string RetribucionMediaSalarioMasComplementoSalarialXCategoriaProfesional {
            get {
                return ResourceManager.GetString("RetribucionMediaSalarioMasComplementoSalarialXCategoriaProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Salarios + Complementos salariales X Grupo Profesional.
        /// </summary>
        public static string RetribucionMediaSalarioMasComplementoSalarialXGrupoProfesional {
            get {
                return ResourceManager.GetString("RetribucionMediaSalarioMasComplementoSalarialXGrupoProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Salarios + Complementos salariales X Puesto Trabajo.
        /// </summary>
        public static string RetribucionMediaSalarioMasComplementoSalarialXPuestoTrabajo {
            get {
                return ResourceManager.GetString("RetribucionMediaSalarioMasComplementoSalarialXPuestoTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Salarios + Complementos salariales X Valor.
        /// </summary>
        public static string RetribucionMediaSalarioMasComplementoSalarialXValor {
            get {
                return ResourceManager.GetString("RetribucionMediaSalarioMasComplementoSalarialXValor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Salarios X Categoría Profesional.
        /// </summary>
        public static string RetribucionMediaSalarioXCategoriaProfesional {
            get {
                return ResourceManager.GetString("RetribucionMediaSalarioXCategoriaProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Salarios X Grupo Profesional.
        /// </summary>
        public static string RetribucionMediaSalarioXGrupoProfesional {
            get {
                return ResourceManager.GetString("RetribucionMediaSalarioXGrupoProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Salarios X Puesto Trabajo.
        /// </summary>
        public static string RetribucionMediaSalarioXPuestoTrabajo {
            get {
                return ResourceManager.GetString("RetribucionMediaSalarioXPuestoTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Salarios X Valor.
        /// </summary>
        public static string RetribucionMediaSalarioXValor {
            get {
                return ResourceManager.GetString("RetribucionMediaSalarioXValor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Totales X Categoría Profesional.
        /// </summary>
        public static string RetribucionMediaTotalesXCategoriaProfesional {
            get {
                return ResourceManager.GetString("RetribucionMediaTotalesXCategoriaProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Totales X Grupo Profesional.
        /// </summary>
        public static string RetribucionMediaTotalesXGrupoProfesional {
            get {
                return ResourceManager.GetString("RetribucionMediaTotalesXGrupoProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Totales X Puesto Trabajo.
        /// </summary>
        public static string RetribucionMediaTotalesXPuestoTrabajo {
            get {
                return ResourceManager.GetString("RetribucionMediaTotalesXPuestoTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución media Totales X Valor.
        /// </summary>
        public static string RetribucionMediaTotalesXValor {
            get {
                return ResourceManager.GetString("RetribucionMediaTotalesXValor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Salarios + Complementos salariales X Categoría Profesional.
        /// </summary>
        public static string RetribucionSalarioMasComplementoSalarialXCategoriaProfesional {
            get {
                return ResourceManager.GetString("RetribucionSalarioMasComplementoSalarialXCategoriaProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Salarios + Complementos salariales X Grupo Profesional.
        /// </summary>
        public static string RetribucionSalarioMasComplementoSalarialXGrupoProfesional {
            get {
                return ResourceManager.GetString("RetribucionSalarioMasComplementoSalarialXGrupoProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Salarios + Complementos salariales X Puesto Trabajo.
        /// </summary>
        public static string RetribucionSalarioMasComplementoSalarialXPuestoTrabajo {
            get {
                return ResourceManager.GetString("RetribucionSalarioMasComplementoSalarialXPuestoTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Salarios + Complementos salariales X Valor.
        /// </summary>
        public static string RetribucionSalarioMasComplementoSalarialXValor {
            get {
                return ResourceManager.GetString("RetribucionSalarioMasComplementoSalarialXValor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Salarios X Categoría Profesional.
        /// </summary>
        public static string RetribucionSalarioXCategoriaProfesional {
            get {
                return ResourceManager.GetString("RetribucionSalarioXCategoriaProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Salarios X Grupo Profesional.
        /// </summary>
        public static string RetribucionSalarioXGrupoProfesional {
            get {
                return ResourceManager.GetString("RetribucionSalarioXGrupoProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Salarios X Puesto Trabajo.
        /// </summary>
        public static string RetribucionSalarioXPuestoTrabajo {
            get {
                return ResourceManager.GetString("RetribucionSalarioXPuestoTrabajo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Salarios X Valor.
        /// </summary>
        public static string RetribucionSalarioXValor {
            get {
                return ResourceManager.GetString("RetribucionSalarioXValor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución total.
        /// </summary>
        public static string RetribucionTotal {
            get {
                return ResourceManager.GetString("RetribucionTotal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Total X Categoría Profesional.
        /// </summary>
        public static string RetribucionTotalXCategoriaProfesional {
            get {
                return ResourceManager.GetString("RetribucionTotalXCategoriaProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Total X Categoría Profesional detallado.
        /// </summary>
        public static string RetribucionTotalXCategoriaProfesionalDetallado {
            get {
                return ResourceManager.GetString("RetribucionTotalXCategoriaProfesionalDetallado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Total X Grupo Profesional.
        /// </summary>
        public static string RetribucionTotalXGrupoProfesional {
            get {
                return ResourceManager.GetString("RetribucionTotalXGrupoProfesional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Retribución Total X Grupo Profesional detallado.
        /// </summary>
        public static string RetribucionTotalXGrupoProfesionalDetallado {
            get {
                return ResourceManager.GetString("RetribucionTotalXGrupoProfesionalDetallado", resourceCulture);
            }
        }
    }
}
