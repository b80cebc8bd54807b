using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Collections;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    /// <summary>
    /// Clase base para implementar un cálculo de nómina.
    /// <remarks>Contiene las variaciones, los conceptos a tener en cuenta para el cálculo de la nómina,
    /// los días devengados y los días cotizados</remarks>
    /// </summary>
    /// <remarks>Esta clase está creada para solamente ser acceso desde su clase heredara</remarks>
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        #region Properties

        /// <summary>
        /// Días dados de absentismo.
        /// </summary>
        /// <value>the number of days of absence</value>
        public decimal DiasAbsentismo { get; set; }

        /// <summary>
        /// Días dados de permiso no retribuido.
        /// </summary>
        /// <value>the number of days of unpaid leave</value>
        public decimal DiasPermisoNoRetribuido { get; set; }

        /// <summary>
        /// Sábados dados de baja cotizados.
        /// </summary>
        private decimal SabadosDeBaja { get; set; }

        /// <summary>
        /// Sábados festivos dados de baja cotizados.
        /// </summary>
        private decimal SabadosFestivosDeBaja { get; set; }

        /// <summary>
        /// Festivos dados de baja cotizados.
        /// </summary>
        public decimal FestivosDeBaja { get; set; }

        /// <summary>
        /// Gets or sets the domingos de baja.
        /// </summary>
        /// <value>The domingos de baja.</value>
        public decimal DomingosDeBaja { get; set; }

        /// <summary>
        /// Gets or sets the domingos festivos de baja.
        /// </summary>
        /// <value>The domingos festivos de baja.</value>
        public decimal DomingosFestivosDeBaja { get; set; }

        /// <summary>
        /// Variación con las nuevas fechas de los dias devengados.
        /// </summary>
        /// <value>The variacion dias devengados.</value>
        private VariacionDiaYHora VariacionDiasDevengados { get; set; }

        /// <summary>
        /// Variación con las nuevas fechas de los dias cotizados.
        /// </summary>
        /// <value>The variacion dias cotizados.</value>
        private VariacionDiaYHora VariacionDiasCotizados { get; set; }

        /// <summary>
        /// Variación con las nuevas fechas de los dias L-V.
        /// </summary>
        /// <value>The variacion dias.</value>
        private VariacionDiaYHora VariacionDiasLunesAViernes { get; set; }

        /// <summary>
        /// Variación con las nuevas fechas de los dias L-S.
        /// </summary>
        /// <value>The variacion dias.</value>
        private VariacionDiaYHora VariacionDiasLunesASabado { get; set; }

        /// <summary>
        /// Conceptos especiales del trabajador.
        /// </summary>
        /// <value>the special conceptos</value>
        public IList<VariacionConceptoSalarialTrabajador> ConceptosSalarialesEspeciales { get; set; }

        /// <summary>
        /// Variación de cálculo del impone de los conceptos calculadores
        /// </summary>
        private IList<VariacionConceptoSalarialTrabajador> VariacionesImporteConceptosCalculados { get; set; }

        /// <summary>
        /// Variación de cálculo del impone de las bases del trabajador
        /// </summary>
        private IList<VariacionConceptoSalarialTrabajador> VariacionesImporteBases { get; set; }

        /// <summary>
        /// Variación del cálculo del importe de las pagas extra.
        /// </summary>
        public IList<VariacionConceptoSalarialTrabajador> VariacionesImportePagasExtra { get; set; }

        /// <summary>
        /// Deudas/embargos ordenadas de tal forma que se gestion al final los embargos por cantidad fija
        /// </summary>
        /// <returns></returns>
        internal IList<DeudaBase> DeudasOrdenadas
        {
            // Rebuilt on every read, so callers get a fresh list and changes to it never reach
            // Deudas. The order decides which deductions are applied first: active fixed-amount
            // embargos, then active automatic or percentage embargos, then inactive ones in the
            // same two groups. After those come the remaining active debts, then the remaining
            // inactive ones, each group sorted by FechaInicio.
            get
            {
                // With no debts, an empty list comes back instead of null, so callers can iterate
                // it without checking.
                if (this.Deudas == null)
                    return new List<DeudaBase>();

                List<DeudaBase> OrdenadoFinal = new List<DeudaBase>();
                List<Embargo> OrderedEmbargos = new List<Embargo>();

                // Only embargos whose FormaCalculo is one of the five listed values are placed in
                // this block. An embargo with any other FormaCalculo is left to the debt groups
                // below.
                var ResultEmbargos = this.Deudas.OfType<Embargo>().ToList()
                    .Where(x => x.Descontando && (x.FormaCalculo == FormaCalculoEmbargoEnum.ImporteFijoDiario || x.FormaCalculo == FormaCalculoEmbargoEnum.ImporteFijoMes))
                    .OrderBy(x => x.FechaInicio);
                OrderedEmbargos.AddRange(ResultEmbargos);

                ResultEmbargos = this.Deudas.OfType<Embargo>().ToList()
                    .Where(x => x.Descontando && (x.FormaCalculo == FormaCalculoEmbargoEnum.AutomaticoMensual || x.FormaCalculo == FormaCalculoEmbargoEnum.AutomaticoDiario || x.FormaCalculo == FormaCalculoEmbargoEnum.Porcentaje))
                    .OrderBy(x => x.FechaInicio);
                OrderedEmbargos.AddRange(ResultEmbargos);

                ResultEmbargos = this.Deudas.OfType<Embargo>().ToList()
                    .Where(x => !x.Descontando && (x.FormaCalculo == FormaCalculoEmbargoEnum.ImporteFijoDiario || x.FormaCalculo == FormaCalculoEmbargoEnum.ImporteFijoMes))
                    .OrderBy(x => x.FechaInicio);
                OrderedEmbargos.AddRange(ResultEmbargos);

                ResultEmbargos = this.Deudas.OfType<Embargo>().ToList()
                    .Where(x => !x.Descontando && (x.FormaCalculo == FormaCalculoEmbargoEnum.AutomaticoMensual || x.FormaCalculo == FormaCalculoEmbargoEnum.AutomaticoDiario || x.FormaCalculo == FormaCalculoEmbargoEnum.Porcentaje))
                    .OrderBy(x => x.FechaInicio);
                OrderedEmbargos.AddRange(ResultEmbargos);

                OrdenadoFinal.AddRange(OrderedEmbargos);

                // Except removes the embargos already placed, using the default equality of
                // DeudaBase. Except also yields each element only once, so repeated entries in
                // Deudas appear a single time.
                var ResultDeudas = this.Deudas.Where(x => x.Descontando).Except(OrderedEmbargos).OrderBy(x => x.FechaInicio);
                OrdenadoFinal.AddRange(ResultDeudas);

                // Inactive debts go last, after every active item. This keeps them behind
                // everything still being discounted.
                ResultDeudas = this.Deudas.Where(x => !x.Descontando).Except(OrderedEmbargos).OrderBy(x => x.FechaInicio);
                OrdenadoFinal.AddRange(ResultDeudas);

                return OrdenadoFinal;
            }
        }

        /// <summary>
        /// Informa si existen variaciones de planes de pensión
        /// </summary>
        /// <value>boolean</value>
        public bool HasPlanesPension
        {
            // A missing list counts as having no pension plans.
            get { return this.PlanesPension == null ? false : this.PlanesPension.Count > 0; }
        }

        /// <summary>
        /// Recoge las aportaciones para los planes de pensión que hayan variaciones o estén dados de alta el trabajador
        /// </summary>
        public IList<PlanPensionTrabajador> PlanesPension { get; private set; }

        /// <summary>
        /// Informa si existen bases informadas para el cálculo
        /// </summary>
        /// <value>boolean</value>
        public bool HasBasesInformadas
        {
            // Reading this property runs the period lookup in BasesInformadas on every call.
            get { return this.BasesInformadas != null; }
        }

        /// <summary>
        /// Bases informadas para el cálculo
        /// <remarks>Recoge las bases del listado de SalariosTramitacion de la ficha teniendo en cuenta la fecha del trabajo</remarks>
        /// </summary>
        public BaseReguradoraSalariosTramitacion BasesInformadas
        {
            get
            {
                // Without a file or its SalariosTramitacion list there are no reported bases, so
                // the result is null rather than an exception.
                if (this.Ficha == null || this.Ficha.SalariosTramitacion == null)
                    return null;

                // Bases are selected for the FechaInicio to FechaFin period of this calculation.
                return Ficha.SalariosTramitacion.ObtenerBasesDelPeriodo(this.FechaInicio, this.FechaFin);
            }
        }

        /// <summary>
        /// Cuota mes de cálculo de FLC
        /// </summary>
        public virtual decimal CuotaFLC
        {
            // Zero by default. Calculations that contribute to FLC override it.
            get { return decimal.Zero; }
        }

        /// <summary>
        /// Cuota mes de cálculo de FLC de las vacaciones no disfrutadas
        /// </summary>
        public virtual decimal CuotaFLCVacacionesNoDisfrutadas
        {
            // Zero by default, like CuotaFLC. It is overridden where unused vacation carries an
            // FLC fee.
            get { return decimal.Zero; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Adds up, for each concept, its Cantidad times the daily amount, where that daily amount
        /// is whichever is lower: importeDiarioExento or the concept's own Importe. For example,
        /// with an exempt amount of 10 per day, Importe 8 and Cantidad 3, the result is 3 × 8 = 24.
        /// With Importe 12 instead, it is 3 × 10 = 30.
        /// </summary>
        protected decimal CalcularImporteExentoCotizacion(IEnumerable<ConceptoSalarialTrabajador> Conceptos, decimal importeDiarioExento)
        {
            decimal resultado = new decimal();

            foreach (var conceptoSalarialTrabajadorBase in Conceptos)
            {
                // Reset for each concept so that one concept's cap never carries over to the next.
                decimal importeDiarioAPagar = importeDiarioExento;

                // Each concept is built again through its calculator for this calculation. Results
                // that are not a ConceptoSalarialNomina add nothing.
                var result = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(conceptoSalarialTrabajadorBase).CrearConcepto(this) as ConceptoSalarialNomina;
                if (result != null)
                {
                    //Si el importe exento de cotización es menor, lo toma él en lugar del diario del concepto.
                    if (importeDiarioAPagar > result.Importe)
                    {
                        importeDiarioAPagar = result.Importe;
                    }

                    decimal resultadoTemp = result.Cantidad * importeDiarioAPagar;
                    resultado += resultadoTemp;
                }
            }

            return resultado;
        }

        /// <summary>
        /// Sums Cantidad times Importe over the concepts and subtracts importeDiarioExento from the
        /// total. The result never goes below zero. For example, a total of 100 with 30 exempt
        /// gives 70, and with 120 exempt it gives 0.
        /// </summary>
        protected decimal CalcularImporteNoExentoCotizacion(IEnumerable<ConceptoSalarialTrabajador> Conceptos, decimal importeDiarioExento)
        {
            decimal resultado = new decimal();
            decimal resultadoTemp = new decimal();

            foreach (var conceptoSalarialTrabajadorBase in Conceptos)
            {
                ConceptoSalarialNomina result = ConceptoCalculatorFactory.ObtenerCalculadorPorClaveCalculo(conceptoSalarialTrabajadorBase).CrearConcepto(this) as ConceptoSalarialNomina;

                if (result != null)
                {
                    // Concepts whose calculator does not produce a ConceptoSalarialNomina are left
                    // out of the total.
                    resultadoTemp += result.Cantidad * result.Importe;
                }
            }
            resultado = resultadoTemp - importeDiarioExento;

            // A negative difference means everything is exempt, so the non-exempt amount is
            // clamped to zero.
            if (resultado < decimal.Zero)
            {
                resultado = decimal.Zero;
            }

            return resultado;
        }

        /// <summary>
        /// Descontar días del número de días devengados del trabajador
        /// <remarks>Descuento con decimales</remarks>
        /// </summary>
        /// <param name="dias">The dias.</param>
        internal void DescontarDiasDevengados(decimal dias)
        {
            // Counters can only change while the payroll has not been generated yet. After that,
            // the call throws and the totals stay fixed.
            if (this.NominaGenerada)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NominaYaGenerado"));

            // This adds to the days deducted as sick leave, so a positive value lowers the accrued
            // days. A negative value would add them back.
            DiasBajaDevengados += dias;
        }

        /// <summary>
        /// Herramienta para descontar horas de baja del trabajador
        /// </summary>
        /// <param name="horas">The horas.</param>
        internal void DescontarHorasDevengadas(decimal horas)
        {
            if (this.NominaGenerada)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NominaYaGenerado"));

            HorasBajaDevengadas += horas;
        }

        /// <summary>
        /// Herramienta para descontar horas de Cotizadas del trabajador
        /// </summary>
        /// <param name="horas">The horas.</param>
        internal void DescontarHorasCotizadas(decimal horas)
        {
            if (this.NominaGenerada)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NominaYaGenerado"));

            HorasBajaCotizadas += horas;
        }

        /// <summary>
        /// Herramienta para añadir festivos de baja del trabajador
        /// </summary>
        /// <param name="dias">The dias.</param>
        internal void AnyadirFestivosDeBaja(decimal dias)
        {
            if (this.NominaGenerada)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NominaYaGenerado"));

            FestivosDeBaja += dias;
        }

        /// <summary>
        /// Herramienta para añadir sábados de baja del trabajador
        /// </summary>
        /// <param name="dias">The dias.</param>
        /// <param name="festivos">The festivos.</param>
        internal void AnyadirSabadosDeBaja(decimal dias, decimal festivos = 0)
        {
            if (this.NominaGenerada)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NominaYaGenerado"));

            SabadosDeBaja += dias;
            SabadosFestivosDeBaja += festivos;
        }

        /// <summary>
        /// Herramienta para añadir domingos de baja del trabajador
        /// </summary>
        /// <param name="dias">The dias.</param>
        /// <param name="festivos">The festivos.</param>
        internal void AnyadirDomingosDeBaja(decimal dias, decimal festivos = 0)
        {
            if (this.NominaGenerada)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NominaYaGenerado"));

            DomingosDeBaja += dias;
            DomingosFestivosDeBaja += festivos;
        }

        /// <summary>
        /// Descontar días de IT cotizados de baja del trabajador
        /// </summary>
        /// <param name="variacion">The variacion.</param>
        internal void DescontarDiasBajaITCotizados(VariacionPeriodoIT variacion)
        {
            if (!variacion.PerteneceAlCalculo(this))
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoDescontarDiasXVariacionNoPerteneceCalculo"));

            // Starts from the natural days of the sick leave that fall inside this calculation. It
            // is then scaled either by the partial sick-leave percentage or by the partial
            // maternity/paternity rule, never by both.
            decimal diasBajaCotizados = variacion.NumDiasBajaNatural(this, true);
            DateTime inicioBajaIT = variacion.EvaluarInicioDeLaBaja(this);
            DateTime finBajaIT = variacion.EvaluarFinDeLaBaja(this);

            if (variacion.PorcentajeITParcial > decimal.Zero)
            {
                // PorcentajeITParcial is a percentage from 0 to 100. For example, 30 days at 50
                // gives 15 contributed days.
                diasBajaCotizados = decimal.Multiply(diasBajaCotizados, decimal.Divide(variacion.PorcentajeITParcial, 100));
            }
            else
            {
                diasBajaCotizados = GetDiasMatPatParcialNoTrabajado(diasBajaCotizados, inicioBajaIT, finBajaIT, null);
            }

            // Only the first temporary layoff (ERE) day variation of the calculation is used to
            // adjust the days. Any later ones are ignored.
            var variacionConceptoTrabajo = this.Variaciones.OfType<VariacionDiaYHora>().ToList().Where(x => x.Tipo == TipoDiaYHoraEnum.DiasExpedienteRegulacionEmpleo).FirstOrDefault();
            if (variacionConceptoTrabajo != null)
            {
                diasBajaCotizados = GetDiasEreParcialTrabajado(diasBajaCotizados, inicioBajaIT, finBajaIT, variacionConceptoTrabajo);
            }

            // Accumulates, so each IT variation adds its own days to the running total.
            DiasBajaCotizadosIT += diasBajaCotizados;
        }

        /// <summary>
        /// Descontar días cotizados de baja del trabajador
        /// </summary>
        /// <param name="dias">The dias.</param>
        internal void DescontarDiasCotizados(decimal dias, bool truncate = true)
        {
            if (this.NominaGenerada)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NominaYaGenerado"));

            // By default only whole days are deducted. Truncation goes toward zero, so 2.7 becomes
            // 2 and -2.7 becomes -2. Pass truncate false to keep the fraction.
            decimal diasTemp = truncate ? Math.Truncate(dias) : dias;

            DiasBajaCotizados += diasTemp;
        }

        /// <summary>
        /// Añade días por no trabajar en absentismo.
        /// </summary>
        /// <param name="dias">The dias.</param>
        internal void AnyadirDiasCotizadosBaseMinimaAbsentismo(decimal dias)
        {
            if (this.NominaGenerada)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NominaYaGenerado"));

            // Absence days are kept apart from the other counters so they can be contributed on
            // the minimum base.
            DiasAbsentismo += dias;
        }

        /// <summary>
        /// Añade días por no trabajar en permiso no retribuido.
        /// </summary>
        /// <param name="dias">The dias.</param>
        internal void AnyadirDiasCotizadosBaseMinimaPermisoNoRetribuido(decimal dias)
        {
            if (this.NominaGenerada)
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NominaYaGenerado"));

            // Unpaid-leave days are kept in their own counter, separate from absence days.
            DiasPermisoNoRetribuido += dias;
        }

        /// <summary>
        /// Herramienta que te permite añadir o sustituir un conceptoSalarialTrabajador
        /// </summary>
        /// <param name="variacionBase">The variacion.</param>
        /// <returns></returns>
        internal CalculoNominaBase AnyadirOSustituirConceptoSalarialTrabajador(VariacionBase variacionBase)
        {
            // Variations from another calculation are rejected before anything is modified.
            if (!variacionBase.PerteneceAlCalculo(this))
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));

            // Any other kind of variation passes the check above but changes nothing. The
            // calculation is still returned for chaining.
            if (variacionBase is VariacionConceptoSalarialTrabajador)
            {
                var variacionConceptoSalarialTrabajador = variacionBase as VariacionConceptoSalarialTrabajador;
                switch (variacionConceptoSalarialTrabajador.Tipo)
                {
                    case TipoConceptoSalarialEnum.Concepto:
                    case TipoConceptoSalarialEnum.ComplementoBrutoNeto:
                    case TipoConceptoSalarialEnum.Unidades:
                        // Adding a special concept rebuilds ConceptosSalariales from the whole
                        // special list. The worker's concepts are therefore replaced, not merged.
                        this.ConceptosSalarialesEspeciales = this.AnyadirVariacion(variacionConceptoSalarialTrabajador, this.ConceptosSalarialesEspeciales);
                        if (this.HasConceptosSalarialesEspeciales)
                        {
                            this.ConceptosSalariales = this.ObtenerConceptosTrabajadorFromConceptosEspeciales();
                        }
                        break;
                    case TipoConceptoSalarialEnum.ConceptosCalculados:
                        this.VariacionesImporteConceptosCalculados = this.AnyadirVariacion(variacionConceptoSalarialTrabajador, this.VariacionesImporteConceptosCalculados);
                        break;
                    case TipoConceptoSalarialEnum.Bases:
                        this.VariacionesImporteBases = this.AnyadirVariacion(variacionConceptoSalarialTrabajador, this.VariacionesImporteBases);
                        break;
                    case TipoConceptoSalarialEnum.PagasExtra:
                        this.VariacionesImportePagasExtra = this.AnyadirVariacion(variacionConceptoSalarialTrabajador, this.VariacionesImportePagasExtra);
                        break;
                    // Other types are accepted and ignored.
                    default:
                        break;
                }
            }

            return this;
        }

        /// <summary>
        /// Creates the list when it is null and skips a variation already in it, using the list's
        /// Contains equality. The caller must store the returned list, because a new one may have
        /// been created.
        /// </summary>
        private IList<VariacionConceptoSalarialTrabajador> AnyadirVariacion(VariacionConceptoSalarialTrabajador variacion, IList<VariacionConceptoSalarialTrabajador> lista)
        {
            if (lista == null)
                lista = new List<VariacionConceptoSalarialTrabajador>();

            if (!lista.Contains(variacion))
            {
                lista.Add(variacion);
            }
            return lista;
        }

        internal void ReemplazarDiasCotizados(VariacionDiaYHora variacion)
        {
            if (!variacion.PerteneceAlCalculo(this))
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));

            // Only a contributed-days variation may replace the contributed days. A second valid
            // call overwrites the first, so the last one wins.
            if (variacion.Tipo != TipoDiaYHoraEnum.DiasCotizacionAlta)
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("ReemplazarDiasDevengadosVariacionTipoDiasCotizadosAlta"));

            this.VariacionDiasCotizados = variacion;
        }

        internal void ReemplazarDiasDevengados(VariacionDiaYHora variacion)
        {
            if (!variacion.PerteneceAlCalculo(this))
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));

            // Only a long accrued-days variation is accepted here. The last call wins.
            if (variacion.Tipo != TipoDiaYHoraEnum.DiasDevengadosLargo)
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("ReemplazarDiasDevengadosVariacionTipoDiasDevengados"));

            this.VariacionDiasDevengados = variacion;
        }

        /// <summary>
        /// Unlike the replace methods, strike days accumulate across calls. Both total and partial
        /// strikes are accepted, and numdias is added as given, not taken from the variation.
        /// </summary>
        internal void WithDiasHuelga(VariacionDiaYHora variacion, decimal numdias)
        {
            if (!variacion.PerteneceAlCalculo(this))
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));

            if (variacion.Tipo != TipoDiaYHoraEnum.DiasHuelgaTotal && variacion.Tipo != TipoDiaYHoraEnum.DiasHuelgaParcial)
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("ReemplazarDiasDevengadosVariacionTipoDiasDevengados"));

            this.DiasHuelga += numdias;
        }

        /// <summary>
        /// Replaces the Monday-to-Saturday days variation. The last valid call wins.
        /// </summary>
        internal void ReemplazarDiasLunesASabado(VariacionDiaYHora variacion)
        {
            if (!variacion.PerteneceAlCalculo(this))
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));

            if (variacion.Tipo != TipoDiaYHoraEnum.DiasTrabajadosLunesASabado)
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("ReemplazarDiasDevengadosVariacionTipoDiasDevengados"));

            this.VariacionDiasLunesASabado = variacion;
        }

        /// <summary>
        /// Replaces the Monday-to-Friday days variation. The last valid call wins.
        /// </summary>
        internal void ReemplazarDiasLunesAViernes(VariacionDiaYHora variacion)
        {
            if (!variacion.PerteneceAlCalculo(this))
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("NoUsarVariacionXNoPerteneceCalculoNomina"));

            if (variacion.Tipo != TipoDiaYHoraEnum.DiasTrabajadosLunesAViernes)
                throw new NoSePuedeGenerarNominaException(ResourceProviderFactory.TranslateLabel("ReemplazarDiasDevengadosVariacionTipoDiasDevengados"));

            this.VariacionDiasLunesAViernes = variacion;
        }

        #endregion Methods
    }
}
