/*
 * Holds the inputs and derived values for calculating one worker's payroll over a date range, and
 * serves as the shared abstract base of the payroll calculators. The constructor fixes the dates,
 * worker, contract, ficha, centre and services, passes ficha.SalariosTramitacion to
 * AnyadirVariacion, and subscribes the instance to a static event aggregator that is resolved
 * lazily. Most other members are read-only views over that state. They choose daily or monthly
 * calculation and cache the tariff limit and the monthly CC/CP minimums and maximums. They also
 * turn the IT benefit result and the finiquito result into flags and amounts, which read as false
 * or zero while those results are null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Caliburn.Micro;


namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Base para las clases de calculo de nominas
    /// </summary>
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// The ficha parameter is dereferenced directly for SalariosTramitacion, so a null ficha
        /// ends in a NullReferenceException here. FechaInicio and FechaFin are stored after
        /// StartOfDay and EndOfDay are applied, and every later date comparison in the class uses
        /// those stored values.
        /// </summary>
        protected internal CalculoNominaBase(DateTime fechaInicio, DateTime fechaFin, Trabajador trabajador, Contrato contrato, Ficha ficha, BaseCotizacion basesCotizacion, Centro centro, IRepositoryFactory repositoryFactory, IConceptosCalculadosService conceptosCalculadosService)
        {
            PorcentajesCotizacion = basesCotizacion;
            RepositoryFactory = repositoryFactory;
            ConceptosCalculadosService = conceptosCalculadosService;
            FechaInicio = fechaInicio.StartOfDay();
            FechaFin = fechaFin.EndOfDay();
            Trabajador = trabajador;
            Contrato = contrato;
            Ficha = ficha;
            Centro = centro;
            // This runs after the Ficha property is assigned because it receives the property, not
            // the parameter. Moving it above the Ficha assignment would hand it null.
            particularidadesCalculator = new ParticularidadesCalculator(Ficha);
            // Every new calculator starts with Guardar set to true. It has to be set to false
            // explicitly to calculate a nomina that is not meant to be saved.
            Guardar = true;
            AnyadirVariacion(ficha.SalariosTramitacion);

            // Reading EventAggregator here triggers the container lookup on first use. When that
            // lookup yields null, Subscribe is skipped and this instance is never registered with
            // the aggregator.
            if (EventAggregator != null)
                EventAggregator.Subscribe(this);
        }

        internal IRepositoryFactory RepositoryFactory { get; private set; }

        /// <summary>
        /// This static field is shared by every calculator instance. The EventAggregator getter
        /// fills it once, and all later constructions reuse it.
        /// </summary>
        private static IEventAggregator eventAggregator;

        public IConceptosCalculadosService ConceptosCalculadosService { get; private set; }

        public static IEventAggregator EventAggregator
        {
            get
            {
                // The container is asked again only while the cached value is null, so a null
                // resolution is retried on the next read instead of being remembered.
                if (eventAggregator == null)
                    eventAggregator = ContainerBootstrapper.Resolve<IEventAggregator>();

                return eventAggregator;
            }
        }

        //Traemos el calulator para calcular particularidades
        internal ParticularidadesCalculator particularidadesCalculator;

        public DateTime FechaInicio { get; private set; }

        public DateTime FechaFin { get; private set; }

        public DateTime FechaFinPeriodoDevengo
        {
            get
            {
                // When a VariacionSalariosTramitacion exists, its own accrual end is returned.
                // That value takes precedence over both FechaFin and the contract adjustment
                // below.
                if (VariacionSalariosTramitacion != null)
                {
                    return VariacionSalariosTramitacion.FinPeriodoDevengo;
                }

                var fechaFinAux = FechaFin;
                // The helper assigns fechaFinAux through its out argument, giving FechaFin
                // adjusted against the contract data. Nothing is cached, so the value is
                // recomputed on every read.
                DiasCalculoNominaHelper.EvaluarFechaFinValida(Ficha.DatosContrato, FechaFin, out fechaFinAux);
                return fechaFinAux;
            }
        }

        public DateTime FechaInicioPeriodoDevengo
        {
            get
            {
                if (VariacionSalariosTramitacion != null)
                {
                    return VariacionSalariosTramitacion.InicioPeriodoDevengo;
                }

                var fechaInicioAux = FechaInicio;
                // This mirrors FechaFinPeriodoDevengo: FechaInicio is adjusted against
                // Ficha.DatosContrato through the out argument, and the result is recomputed on
                // each read.
                DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(Ficha.DatosContrato, FechaInicio, out fechaInicioAux);
                return fechaInicioAux;
            }
        }

        /// <summary>
        /// Indica que la nomina se va a guardar
        /// </summary>
        public bool Guardar { get; set; }

        /// <summary>
        /// Pagas extras calculadas
        /// </summary>
        public IList<ReciboPagaExtra> PagasExtrasCalculadas { get; set; }

        /// <summary>
        /// IRPFs calculados
        /// </summary>
        public Dictionary<int, decimal> IRPFsCalculados { get; set; }

        /// <summary>
        /// Nominas simuladas a generar
        /// </summary>
        public IList<Nomina> NominasSimuladas { get; set; }

        /// <summary>
        /// Trabajador de la nomina a calcular
        /// </summary>
        public Trabajador Trabajador { get; private set; }

        /// <summary>
        /// Contrato del trabajador de la nomina a calcular
        /// </summary>
        public Contrato Contrato { get; private set; }

        /// <summary>
        /// Ficha is only set by the constructor. Many members below dereference Ficha.DatosContrato
        /// without their own null check.
        /// </summary>
        public Ficha Ficha { get; private set; }

        public Regimen RegimenLaboral { get; set; }

        public BaseCotizacion PorcentajesCotizacion { get; protected set; }

        /// <summary>
        /// Centro de trabajo del trabajador
        /// </summary>
        public Centro Centro { get; private set; }

        /// <summary>
        /// Tarifa must be assigned before LimiteGrupoTarifa is first read, because that getter
        /// calls a method on it.
        /// </summary>
        public GrupoTarifa Tarifa { get; set; }


        /// <summary>
        /// Cálculo de la nómina a un diario o mensual
        /// </summary>
        public TipoCalculoNominaEnum TipoCalculoNomina
        {
            // The checks run in order and the first match decides. The order is: formación worker,
            // artistas regime, empleados hogar regime, the worker-level 30-day and days-of-month
            // settings, the centre-level ones, and finally the contract tariff. A worker-level
            // setting therefore overrides any centre-level setting.
            get
            {
                // A missing Ficha or DatosContrato throws InvalidOperationException instead of
                // falling through to the tariff comparison.
                if (Ficha == null)
                    throw new InvalidOperationException();

                if (Ficha.DatosContrato == null)
                    throw new InvalidOperationException();

                // Se pasa a mensual para lo de vacaciones en verano
                if (Trabajador.EsFormacion(Ficha))
                    return TipoCalculoNominaEnum.Mensual;

                if (EsCalculoRegimenArtistas)
                    return TipoCalculoNominaEnum.Diario;

                //Para regimen del hogar siempre es mensual
                if (EsCalculoRegimenEmpleadosHogar)
                    return TipoCalculoNominaEnum.Mensual;

                if (this.AplicaTrabajadorCalculoPor30Dias())
                {
                    return TipoCalculoNominaEnum.Mensual;
                }
                
                if (this.AplicaTrabajadorCalculoPorDiasDelMes())
                {
                    return TipoCalculoNominaEnum.Diario;
                }
                
                if (this.AplicaCentroCalculoPor30Dias())
                {
                    return TipoCalculoNominaEnum.Mensual;
                }
                
                if (this.AplicaCentroCalculoPorDiasDelMes())
                {
                    return TipoCalculoNominaEnum.Diario;
                }

                // This is the tariff fallback, reached only when nothing above matched. For
                // example, tariff 7 returns Mensual and tariff 8 returns Diario.
                if (Ficha.DatosContrato.Tarifa <= 7)
                {
                    return TipoCalculoNominaEnum.Mensual;
                }

                return TipoCalculoNominaEnum.Diario;
            }
        }

        /// <summary>
        /// The three base-cotización hooks return zero unless a derived calculator overrides them.
        /// Callers that use the base behaviour get 0 whatever the arguments.
        /// </summary>
        public virtual decimal ObtenerBaseCotizacionMensual(decimal bc, decimal diasCotizadosAlta)
        {
            return decimal.Zero;
        }
        
        public virtual decimal ObtenerBaseCotizacionMensualVacaciones(decimal bc)
        {
            return decimal.Zero;
        }
        
        public virtual decimal ObtenerBaseCotizacionDiaria(decimal baseDiaria)
        {
            return decimal.Zero;
        }

        private LimiteGrupoTarifa limiteGrupoTarifa;
        public LimiteGrupoTarifa LimiteGrupoTarifa
        {
            // The first non-null limit found is cached for the life of the calculator and is not
            // refreshed if Tarifa or the contract tariff changes later. A null lookup result is
            // not cached, so the lookup is repeated on each read. A null Tarifa throws a
            // NullReferenceException.
            get
            {
                if (limiteGrupoTarifa != null)
                    return limiteGrupoTarifa;

                var datosContrato = Ficha.DatosContrato;

                limiteGrupoTarifa = Tarifa.ObtenerLimiteDelGrupo(datosContrato.Tarifa);

                return limiteGrupoTarifa;
            }
        }

        private decimal? minimoMesCalculadoCC = null;

        public virtual decimal MinimoMesCalculadoCC
        {
            get
            {
                // Only a positive stored value counts as cached. A computed zero is recalculated
                // on every read. Once a positive value is stored, later changes to
                // DiasCotizadosAlta are no longer reflected.
                if (minimoMesCalculadoCC.HasValue &&
                    minimoMesCalculadoCC.Value > 0m)
                {
                    return minimoMesCalculadoCC.Value;
                }

                // Computed from DiasCotizadosAlta at the moment of the first read that yields a
                // positive result.
                minimoMesCalculadoCC = ObtenerMinimoMesCalculadoCC(DiasCotizadosAlta);

                return minimoMesCalculadoCC.Value;
            }
        }

        private decimal? minimoMesCalculadoCP = null;

        public virtual decimal MinimoMesCalculadoCP
        {
            get
            {
                // This is the same cache rule as MinimoMesCalculadoCC: a value of 0 or less
                // triggers ObtenerMinimoMesCalculadoCP again on the next read.
                if (minimoMesCalculadoCP.HasValue &&
                    minimoMesCalculadoCP.Value > 0m)
                {
                    return minimoMesCalculadoCP.Value;
                }

                minimoMesCalculadoCP = ObtenerMinimoMesCalculadoCP(DiasCotizadosAlta);

                return minimoMesCalculadoCP.Value;
            }
        }

        private decimal? maximoMesCalculadoCC = null;

        public virtual decimal MaximoMesCalculadoCC
        {
            get
            {
                // Positive results are kept, and zero or negative results are recomputed from
                // DiasCotizadosAlta each time.
                if (maximoMesCalculadoCC.HasValue &&
                    maximoMesCalculadoCC.Value > 0m)
                {
                    return maximoMesCalculadoCC.Value;
                }

                maximoMesCalculadoCC = ObtenerMaximoMesCalculadoCC(DiasCotizadosAlta);

                return maximoMesCalculadoCC.Value;
            }
        }

        private decimal? maximoMesCalculadoCP = null;

        public virtual decimal MaximoMesCalculadoCP
        {
            get
            {
                // The CP maximum follows the same rule: once positive, the value is fixed for the
                // rest of this calculator's life.
                if (maximoMesCalculadoCP.HasValue &&
                    maximoMesCalculadoCP.Value > 0m)
                {
                    return maximoMesCalculadoCP.Value;
                }

                maximoMesCalculadoCP = ObtenerMaximoMesCalculadoCP(DiasCotizadosAlta);

                return maximoMesCalculadoCP.Value;
            }
        }

        private decimal? diasActivos;
        private decimal? diasActivosPagaExtra = null;
        private decimal diasLunesAViernes;
        private decimal diasLunesASabado;

        public decimal? importeCotizadoBaseMinimaCC;
        public decimal? importeCotizadoBaseMinimaAbsentismoCC;
        public decimal? importeCotizadoBaseMinimaPermisoNoRetribuidoCC;
        public decimal? importeCotizadoBaseMinimaCP;
        public decimal? importeCotizadoBaseMinimaAbsentismoCP;
        public decimal? importeCotizadoBaseMinimaPermisoNoRetribuidoCP;

        public Nomina Nomina { get; set; }

        public bool NominaGenerada { get; protected set; }

        public decimal PorcentajeIT { get; protected set; }

        public decimal PorcentajeIMS { get; protected set; }

        /// <summary>
        /// The five diet and mileage properties filter ConceptosSalariales by their own flag and
        /// require ClaveCalculo to be present and equal to J. A null ConceptosSalariales gives a
        /// fresh empty list. Where is deferred, so each enumeration sees the list as it is at that
        /// moment.
        /// </summary>
        protected IEnumerable<ConceptoSalarialTrabajador> DietaSinPernoctacionExtranjero
        {
            get
            {
                if (ConceptosSalariales == null)
                    return new List<ConceptoSalarialTrabajador>();

                return ConceptosSalariales.Where(
                    x =>
                    x.DietaSinPernoctacionExtranjeroTrabajadorOrCentro
                    && x.ClaveCalculo.HasValue
                    && x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.J
                );
            }
        }

        protected IEnumerable<ConceptoSalarialTrabajador> DietaPernoctacionExtranjero
        {
            get
            {
                if (ConceptosSalariales == null)
                    return new List<ConceptoSalarialTrabajador>();

                return ConceptosSalariales.Where(
                    x =>
                    x.DietaPernoctacionExtranjeroTrabajadorOrCentro
                    && x.ClaveCalculo.HasValue
                    && x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.J
                );
            }
        }

        protected IEnumerable<ConceptoSalarialTrabajador> DietasPernoctacionEspanya
        {
            get
            {
                if (ConceptosSalariales == null)
                    return new List<ConceptoSalarialTrabajador>();

                return ConceptosSalariales.Where(
                    x =>
                    x.DietasConPernoctacionEnEspanyaTrabajadorOrCentro
                    && x.ClaveCalculo.HasValue
                    && x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.J
                );
            }
        }

        protected IEnumerable<ConceptoSalarialTrabajador> DietasNoPerNoctacionEspanya
        {
            get
            {
                if (ConceptosSalariales == null)
                    return new List<ConceptoSalarialTrabajador>();

                return ConceptosSalariales.Where(
                    x =>
                    x.DietaSinPernoctacionEspanyaTrabajadorOrCentro
                    && x.ClaveCalculo.HasValue
                    && x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.J
                );
            }
        }

        /// <summary>
        /// Kilometraje uses the same filter shape, with KilometrajeTrabajadorOrCentro as the flag.
        /// </summary>
        protected IEnumerable<ConceptoSalarialTrabajador> Kilometraje
        {
            get
            {
                if (ConceptosSalariales == null)
                    return new List<ConceptoSalarialTrabajador>();

                return ConceptosSalariales.Where(
                    x =>
                    x.KilometrajeTrabajadorOrCentro
                    && x.ClaveCalculo.HasValue
                    && x.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.J
                );
            }
        }

        public IList<BonificacionTrabajador> Bonificaciones { get; protected set; }

        /// <summary>
        /// The backing list starts empty rather than null.
        /// </summary>
        private IList<ConceptoSalarialTrabajador> conceptosSalariales = new List<ConceptoSalarialTrabajador>();

        /////////////////////////////////// IRPF //////////////////////////////////
        private decimal? _porcentajeIRPF;
        private decimal? porcentajeDesempleoTrabajador;
        private decimal? porcentajeFormacionTrabajador;
        private decimal? porcentajeFogasaTrabajador;
        private decimal? porcentajeHorasExtraEstructuralTrabajador;
        private decimal? porcentajeHorasExtraNormalesTrabajador;
        private decimal? porcentajeContingenciasComunesEmpresa;
        private decimal? porcentajeContingenciasComunesEmpresaMEI;

        /// <summary>
        /// Indicador de aplicacion de bonificacion riesgo intergeneracional (MEI).
        /// </summary>
        public bool? aplicaMEI;

        private decimal? incrementoCotizacionContingenciasComunesContratosMenor30Dias;
        private decimal? porcentajeContigenciasComunesTrabajador;
        private decimal? porcentajeContingenciasComunesTrabajadorMEI;

        /// <summary>
        /// Both a null Bonificaciones and an empty one read as false.
        /// </summary>
        public bool HasBonificaciones
        {
            get
            {
                if (Bonificaciones == null)
                    return false;

                return Bonificaciones.Count > 0;
            }
        }

        #region Datos para cálculo bonificaciones

        /// <summary>
        /// Indica si tiene contingencia comunes para los días computados, esto sólo tiene 
        /// sentido mientras estemos calculando la nómina
        /// </summary>
        public CalculoPrestacionEIndemnizacion CalculoPrestacionesIT { get; private set; }

        public IList<PeriodoCalculoNomina> PeriodosCalculo { get; private set; }

        public bool TieneHorasFormacion
        {
            get
            {
                // Only the five formación calculator types can return true. Every other calculator
                // gets false without any calculator lookup.
                if (this is CalculoNominaRegimenAgrarioContratoFormacion ||
                    this is CalculoNominaRegimenArtistasContratoFormacion ||
                    this is CalculoNominaRegimenGeneralContratoFormacion ||
                    this is CalculoNominaRegimenMarContratoFormacion ||
                    this is CalculoNominaRegimenTaurinosContratoFormacion)
                {
                    // The check continues when there is no IT result, or when there is one and
                    // DiasCotizadosAlta is nonzero. An IT result together with zero cotized days
                    // gives false.
                    if (CalculoPrestacionesIT == null || DiasCotizadosAlta != 0)
                    {
                        // The three calculators are fetched anew on every read. The property is
                        // true if any of them applies, or if either overtime base is positive.
                        IBonificacionCalculator calculadorBonificacionHorasFormacion =
                        BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacion();

                        IBonificacionCalculator calculadorBonificacionHorasFormacionADistancia =
                            BonificacionesCalculatorFactory.ObtenerCalculadorHorasFormacionDistancia();

                        IBonificacionCalculator calculadorBonificacionHorasTutoria =
                            BonificacionesCalculatorFactory.ObtenerCalculadorHorasTutoria();

                        if (calculadorBonificacionHorasFormacion.Aplica(this, null)
                            || calculadorBonificacionHorasFormacionADistancia.Aplica(this, null)
                            || calculadorBonificacionHorasTutoria.Aplica(this, null)
                            || BaseHorasExtraNormales > 0
                            || BaseHorasExtraEstructurales > 0)
                            return true;
                    }
                }

                return false;
            }
        }

        public bool HasBajaPorEnfermedadComun
        {
            get
            {
                // All four baja flags read false until CalculoPrestacionesIT has been set.
                if (CalculoPrestacionesIT == null)
                    return false;

                return CalculoPrestacionesIT.HasEnFermedadComun;
            }
        }

        public bool HasBajaPorMaternidadPaternidad
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                    return false;

                return CalculoPrestacionesIT.HasMaternidaPaternidad;
            }
        }

        public bool HasBajaPorRiesgoEmbarazo
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                    return false;

                return CalculoPrestacionesIT.HasRiesgoEmbarazo;
            }
        }

        public bool HasBajaPorAccidenteLaboral
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                    return false;

                return CalculoPrestacionesIT.HasAccidenteLaboral;
            }
        }

        /// <summary>
        /// Indica si la nómina calculada tiene asociada alguna incapacidad temporal
        /// </summary>
        public bool TieneIncapacidadTemporal
        {
            get
            {
                // Because the && short-circuits, AplicaMaternidadPaternidadRiesgoEmbarazoEre is
                // only called when an IT result exists.
                return CalculoPrestacionesIT != null &&
                       !AplicaMaternidadPaternidadRiesgoEmbarazoEre();
            }
        }

        public bool TienePrestacionINSS
        {
            get
            {
                // Either amount being positive is enough. For example, INSS 0 and accidente
                // laboral 12.50 gives true.
                return CalculoPrestacionesIT != null &&
                       (CalculoPrestacionesIT.ImporteIndemnizacionEnfermedadINSS > 0
                       || CalculoPrestacionesIT.ImporteIndemnizacionAccidenteLaboral > 0);
            }
        }

        public decimal ImporteIndeminizacionesPrestacionesYGarantias
        {
            get
            {
                // Without an IT result, both totals fall back to 0 instead of throwing.
                if (CalculoPrestacionesIT == null)
                    return 0;

                return CalculoPrestacionesIT.TotalPrestaciones;
            }
        }

        public decimal TotalGarantias
        {
            get
            {
                if (CalculoPrestacionesIT == null)
                    return 0;

                return CalculoPrestacionesIT.TotalGarantias;
            }
        }


        #endregion

        #region Datos para cálculo EREs
        private decimal? bccDiasEre;
        private decimal? bcpDiasEre;
        private decimal? brdCCEre;
        private decimal? brdCPEre;

        #endregion

        #region Datos para cálculo de finiquito
        public CalculoFiniquitos CalculoFiniquito { get; set; }

        public decimal ImporteIndemnizacion
        {
            get
            {
                // Each finiquito amount reads as zero while CalculoFiniquito is null.
                if (CalculoFiniquito == null)
                    return 0;

                return CalculoFiniquito.ImporteNoTributable;
            }
        }

        public decimal ImporteVacacionesNoDisfrutadas
        {
            get
            {
                if (CalculoFiniquito == null)
                    return 0;

                return CalculoFiniquito.ImporteVacacionesNoDisfrutadas;
            }
        }

        public decimal DiasVacacionesNoDisfrutadas
        {
            get
            {
                if (CalculoFiniquito == null)
                    return 0;

                // The stored day count is returned after Redondear is applied. Other values in
                // CalculoFiniquito are returned as stored.
                return CalculoFiniquito.VacacionesNoDisfrutadas.Redondear();
            }
        }

        public bool HasFiniquito
        {
            get
            {
                // A finiquito requires both FechaBaja and DatosBaja to be present. The baja date
                // must fall within FechaInicio..FechaFin, both ends inclusive, and DatosBaja must
                // ask for the finiquito to be computed. Failing any of these gives false.
                if (Ficha.DatosContrato.FechaBaja == null)
                    return false;

                if (Ficha.DatosContrato.DatosBaja == null)
                    return false;

                var fechaBaja = Ficha.DatosContrato.FechaBaja.Value;

                return fechaBaja >= FechaInicio &&
                       fechaBaja <= FechaFin &&
                       Ficha.DatosContrato.DatosBaja.CalcularFiniquitoDeFechaBaja;
            }
        }

        public decimal ImporteFaltaPreaviso
        {
            get
            {
                if (CalculoFiniquito == null)
                    return 0;

                return CalculoFiniquito.ImporteFaltaPreaviso;
            }
        }

        #region VariacionesFicha
        private IList<Ficha> fichasDelMes;

        private IList<VariacionPeriodoIT> variacionesITDelMes;

        // Fichas y variaciones consultadas al ejercicio
        private IList<Ficha> fichasDelEjercicio;

        private IList<VariacionPeriodoIT> variacionesITDelEjercicio;

        private IList<VariacionDiaYHora> variacionesEREDelMes;

        private IList<Nomina> nominasDelMes;

        private IList<ConceptoSalarialTrabajador> conceptosSalarialesTrabajador;

        protected IList<VariacionBase> variaciones;

        public decimal ImporteDiasVacaciones
        {
            get
            {
                if (ConceptosVariaciones == null)
                    return 0;

                // When no concept with Codigo 58 exists, the result is 0 and the calculator
                // factory is not called. If several such concepts exist, only the first one found
                // is priced.
                if (!ConceptosVariaciones.Any(x => x.Codigo == 58))
                    return 0;

                var calculadorConceptoSalarial = ConceptoCalculatorFactory.ObtenerCalculadorPorCodigo(ConceptosVariaciones.FirstOrDefault(x => x.Codigo == 58));

                // The calculator receives this whole instance, so the amount depends on the
                // calculator's current state when the property is read.
                return calculadorConceptoSalarial.CalcularImporte(this);
            }
        }

        public decimal ImportePagasExtraFiniquito
        {
            get
            {
                if (CalculoFiniquito == null)
                    return 0;

                // A null list gives 0, and an empty list also sums to 0.
                if (CalculoFiniquito.PagasExtrasNoDistribuidasPendientePago == null)
                    return 0;

                return CalculoFiniquito.PagasExtrasNoDistribuidasPendientePago.Sum(x => x.Importe);
            }
        }

        public bool HasImporteDiasVacacionesNoDisfrutadas
        {
            get
            {

                if (CalculoFiniquito == null)
                    return false;

                return CalculoFiniquito.HasImporteVacacionesNoDisfrutadas;
            }
        }

        public decimal ImporteDiasVacacionesNoDisfrutadas
        {
            get
            {
                // This guard also ensures CalculoFiniquito is non-null when it is dereferenced on
                // the next line.
                if (!HasImporteDiasVacacionesNoDisfrutadas)
                    return 0;

                return CalculoFiniquito.ImporteVacacionesNoDisfrutadas;
            }
        }

        public bool HasVariacionConceptoVacacionesNoDisfrutadas
        {
            get
            {
                // The no-disfrutadas, indemnización and otras indemnizaciones flags use the
                // finiquito lookup. HasVariacionConceptoVacaciones, by contrast, uses
                // ObtenerConceptoTrabajadorFromConceptosEspeciales.
                return ObtenerConceptoTrabajadorFiniquitoFromConceptosEspeciales(ConceptosNominaEnum.VacacionesNoDisfrutadas) != null;
            }
        }

        public bool HasVariacionConceptoVacaciones
        {
            get
            {
                // This flag goes through the general conceptos especiales lookup, not the
                // finiquito one, and a non-null result means true.
                return ObtenerConceptoTrabajadorFromConceptosEspeciales(ConceptosNominaEnum.VacacionesDisfrutadas) != null;
            }
        }

        public bool HasVariacionConceptoIndemnizacion
        {
            get
            {
                return ObtenerConceptoTrabajadorFiniquitoFromConceptosEspeciales(ConceptosNominaEnum.IndemnizacionFiniquito) != null;
            }
        }

        public bool HasVariacionConceptoIndemnizacionTributable
        {
            get
            {
                return ObtenerConceptoTrabajadorFiniquitoFromConceptosEspeciales(ConceptosNominaEnum.OtrasIndemnizaciones) != null;
            }
        }

        #endregion



        #endregion
    }
}
