/*
 * Holds one worker's record as a validatable entity: identification, contract, parameters, tax and
 * salary-concept data, extra pays, variations, departments and affiliation movements. Fluent
 * setters reject null and return the same instance, so set-up can be chained. Calculation code
 * asks the record how many days of a period the worker was registered; three day-counting methods
 * share the same early exits but differ in how the leaving date is compared and how days are
 * counted. Rule flags come from a ParticularidadesCalculator that is built from this record on
 * first use and then cached. GetTipoCalculo uses those flags, then the contract's tariff, to
 * choose monthly or daily calculation.
 */
#region Using...

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Logging;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Implementations;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Parametros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Validation.Trabajadores;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Domain.Entities;

#endregion

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores
{
    public class Ficha : ValidatableEntity
    {
        #region Propiedades

        /// <summary>
        /// Cache behind the ParticularidadesCalculator property. It is filled on first read and is
        /// not reset anywhere in this class, so later reads reuse the first instance.
        /// </summary>
        private ParticularidadesCalculator particularidadesCalculator;

        /// <summary>
        /// Only these three lists start empty. Variaciones is left null, which is why the variation
        /// getters and Add/Remove methods check for null before using it.
        /// </summary>
        protected internal Ficha()
        {
            PagasExtra = new List<PagaExtraTrabajador>();
            Departamentos = new List<DepartamentoAsociado>();
            MovimientosAfiliacion = new List<AFI>();
        }

        public int Numero { get; set; }

        public string Descripcion { get; set; }

        /// <summary>
        /// Set only through BlockFicha. No member of this class sets it back to false.
        /// </summary>
        public bool Bloqueado { get; protected set; }

        public string Categoria { get; set; }

        public TipoEstadoCivil EstadoCivil { get; set; }

        public virtual DatosIdentificacion DatosIdentificacion { get; set; }

        public virtual DatosContrato DatosContrato { get; set; }

        public virtual DatosParametros DatosParametros { get; set; }

        public virtual DatosIRPF DatosIrpf { get; protected set; }

        public virtual DatosConceptosSalarialesTrabajador DatosConceptosSalariales { get; protected set; }

        public virtual IList<PagaExtraTrabajador> PagasExtra { get; protected set; }

        public virtual IList<VariacionBase> Variaciones { get; protected set; }

        public virtual DatosAntiguedad DatosAntiguedad { get; set; }

        public virtual Epigrafe ActividadEconomica { get; protected set; }
        #region Salarios Tramitacion

        /// <summary>
        /// Retornar la variación de salarios de tramitación para este trabajador
        /// Un mismo trabajador sólo puede tener una variación de este tipo
        /// </summary>
        public VariacionSalariosTramitacion SalariosTramitacion
        {
            // Returns null when Variaciones has not been created yet. Otherwise it returns the
            // first salarios de tramitación variation, and AddVariacion keeps that the only one.
            get
            {
                if (Variaciones == null)
                {
                    return null;
                }

                return Variaciones.OfType<VariacionSalariosTramitacion>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Retornar si este trabajador tiene la variación de salarios en tramitación
        /// </summary>
        public bool IsSalariosTramitacion
        {
            get { return SalariosTramitacion != null; }
        }

        #endregion

        public virtual IList<DepartamentoAsociado> Departamentos { get; protected set; }

        /// <summary>
        /// An empty list stands in when there is no identification data or no collective agreement,
        /// so callers can enumerate the result without checking either link themselves.
        /// </summary>
        public IEnumerable<GarantiaIT> GarantiasIt
        {
            get
            {
                if (DatosIdentificacion == null)
                {
                    return new List<GarantiaIT>();
                }

                if (DatosIdentificacion.ConvenioColectivo == null)
                {
                    return new List<GarantiaIT>();
                }

                return DatosIdentificacion.ConvenioColectivo.GarantiasIt;
            }
        }

        public ClaveCalculoConceptoSalarial? ClaveCalculoVacaciones { get; set; }

        public decimal? ImporteFijoVacaciones { get; set; }

        public RazonDuplicacionEnum? RazonDuplicacion { get; set; }

        public virtual IList<AFI> MovimientosAfiliacion
        {
            get; set;
        }

        public ParticularidadesCalculator ParticularidadesCalculator
        {
            // Lazy creation means the first flag query on a record builds the calculator over this
            // instance, whatever data the record holds at that moment.
            get
            {
                if (particularidadesCalculator == null)
                {
                    particularidadesCalculator = GetParticularidadesCalculator();
                }

                return particularidadesCalculator;
            }
        }

        public bool ExcluidaCalculoAtrasos
        {
            get
            {
                // Reading this property builds the cached calculator if no flag has been queried
                // yet.
                return ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorExcluidoCalculosAtrasos);
            }
        }

        public bool AnyadirConceptosVariablesDelEjercicioAnterior { get; set; }

        public bool ComparacionConSalariosTotalesDelEjercicioAnterior { get; set; }

        /// <summary>
        /// A null argument throws. A missing list or a variation that is not in the list is a
        /// no-op, and the record is returned either way so calls can be chained.
        /// </summary>
        public Ficha RemoveVariacion(VariacionBase variacion)
        {
            if (variacion == null)
            {
                throw new ArgumentNullException("variacion");
            }

            if (Variaciones == null)
            {
                return this;
            }

            if (Variaciones.Contains(variacion))
            {
                Variaciones.Remove(variacion);
            }

            return this;
        }

        /// <summary>
        /// The list is created on the first add. Duplicates are ignored by Contains, with one
        /// exception: the salarios de tramitación check runs first.
        /// </summary>
        public Ficha AddVariacion(VariacionBase variacion)
        {
            if (variacion == null)
            {
                throw new ArgumentNullException("variacion");
            }

            if (Variaciones == null)
            {
                Variaciones = new List<VariacionBase>();
            }

            // Because this check runs before the Contains test, re-adding the very same salarios
            // de tramitación instance also throws rather than being ignored.
            if (variacion is VariacionSalariosTramitacion && IsSalariosTramitacion)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("FichaInfoSalariosTramitacion"));
            }

            if (!Variaciones.Contains(variacion))
            {
                Variaciones.Add(variacion);
            }

            return this;
        }

        public Ficha RemoveDepartamento(DepartamentoAsociado departamento)
        {
            if (departamento == null)
            {
                throw new ArgumentNullException("departamento");
            }

            if (Departamentos == null)
            {
                return this;
            }

            if (Departamentos.Contains(departamento))
            {
                Departamentos.Remove(departamento);
            }

            return this;
        }

        /// <summary>
        /// Same pattern as AddVariacion: the list is created on demand, a department already
        /// present is skipped, and a null argument throws.
        /// </summary>
        public Ficha AddDepartamento(DepartamentoAsociado departamento)
        {
            if (departamento == null)
            {
                throw new ArgumentNullException("Departamento Asociado");
            }

            if (Departamentos == null)
            {
                Departamentos = new List<DepartamentoAsociado>();
            }

            if (!Departamentos.Contains(departamento))
            {
                Departamentos.Add(departamento);
            }

            return this;
        }

        /// <summary>
        /// Each With method replaces the whole sub-object and throws on null, so these parts cannot
        /// be cleared through this API once set.
        /// </summary>
        public Ficha WithDatosIrpf(DatosIRPF datosIrpf)
        {
            if (datosIrpf == null)
            {
                throw new ArgumentNullException("datosIrpf");
            }

            DatosIrpf = datosIrpf;

            return this;
        }

        /// <summary>
        /// The caller's list is stored as given, not copied, so later AddPagaExtra calls add to
        /// that same list.
        /// </summary>
        public Ficha WithPagasExtra(IList<PagaExtraTrabajador> pagas)
        {
            if (pagas == null)
            {
                throw new ArgumentNullException("PagasExtra");
            }

            PagasExtra = pagas;

            return this;
        }

        public Ficha WithDatosIdentificacion(DatosIdentificacion datosIdentificacion)
        {
            if (datosIdentificacion == null)
            {
                throw new ArgumentNullException("datosIdentificacion");
            }

            DatosIdentificacion = datosIdentificacion;

            return this;
        }

        public Ficha WithDatosParametros(DatosParametros datosParametros)
        {
            if (datosParametros == null)
            {
                throw new ArgumentNullException("datosParametros");
            }

            DatosParametros = datosParametros;

            return this;
        }

        /// <summary>
        /// The default DateTime is rejected as a start date. If there is no contract data yet, it
        /// is created on demand, and the same is done in WithFechaAntiguedad.
        /// </summary>
        /// <summary>
        /// The file is valid from the contract's start date to its end date (none while open).
        /// </summary>
        public DateTime? FechaInicio
        {
            // Both dates are read live from DatosContrato and are null whenever the record has no
            // contract data.
            get { return DatosContrato != null ? DatosContrato.FechaAlta : null; }
        }

        public DateTime? FechaFin
        {
            get { return DatosContrato != null ? DatosContrato.FechaBaja : null; }
        }

        /// <summary>
        /// These two members are aliases of FechaInicio and FechaFin.
        /// </summary>
        public DateTime? FechaVigenciaDesde
        {
            get { return FechaInicio; }
        }

        public DateTime? FechaVigenciaHasta
        {
            get { return FechaFin; }
        }

        /// <summary>
        /// Whether the contract of the file is in force some day between the two dates: started
        /// by the end of the period and not ended before its start.
        /// </summary>
        public bool EstaActiva(DateTime fechaInicio, DateTime fechaFin)
        {
            // The comparisons include the time of day. For example, a contract starting on the
            // 15th tested against a period from the 1st to the 10th fails FechaInicio <= fechaFin
            // and returns false.
            return FechaInicio.HasValue && FechaInicio.Value <= fechaFin && (!FechaFin.HasValue || FechaFin.Value >= fechaInicio);
        }

        public Ficha WithFechaAlta(DateTime fechaAlta)
        {
            if (fechaAlta == default(DateTime))
            {
                throw new ArgumentException(ResourceProviderFactory.TranslateLabel("FechaAltaInvalida"));
            }

            if (DatosContrato == null)
            {
                DatosContrato = TrabajadorFactory.CreateDatosContrato();
            }

            DatosContrato.FechaAlta = fechaAlta;

            return this;
        }

        /// <summary>
        /// Unlike WithFechaAlta, there is no check for the default DateTime here, so any value is
        /// stored as given.
        /// </summary>
        public Ficha WithFechaAntiguedad(DateTime fechaAntiguedad)
        {
            if (DatosContrato == null)
            {
                DatosContrato = TrabajadorFactory.CreateDatosContrato();
            }

            DatosContrato.FechaAntiguedad = fechaAntiguedad;

            return this;
        }

        public Ficha BlockFicha()
        {
            Bloqueado = true;

            return this;
        }

        public Ficha WithDatosConceptosSalariales(DatosConceptosSalarialesTrabajador datosConceptosSalariales)
        {
            if (datosConceptosSalariales == null)
            {
                throw new ArgumentNullException("datosConceptosSalariales");
            }

            DatosConceptosSalariales = datosConceptosSalariales;

            return this;
        }

        /// <summary>
        /// There is no duplicate check, unlike the department and variation adders. The constructor
        /// and WithPagasExtra keep PagasExtra non-null, so Add can be called directly.
        /// </summary>
        public Ficha AddPagaExtra(PagaExtraTrabajador pagaExtra)
        {
            if (pagaExtra == null)
            {
                throw new ArgumentNullException("pagaExtra");
            }

            PagasExtra.Add(pagaExtra);

            return this;
        }

        /// <summary>
        /// El trabajador gestiona los dias descontados en las pagas extra.
        /// </summary>
        /// <param name="paga">Paga extraordinaria del centro de trabajo</param>
        /// <param name="fechaInicio">Fecha inicio del periodo para el que se calcula los días a descontar</param>
        /// <param name="fechaFin">Fecha fin del periodo para el que se calculan los días a descontar</param>
        /// <returns>Días a descontar para la paga especificada en el periodo entre fecha inicio y fecha fin.</returns>
        public decimal DiasDescontadosPagasExtra(PagaExtra paga, DateTime fechaInicio, DateTime fechaFin)
        {
            // A pay counts as the worker's only when some PagaExtraTrabajador has a centre pay
            // with the same Codigo. A missing pay or a reversed range yields 0 instead of an
            // exception.
            if (!HasPagaExtra(paga) || fechaFin < fechaInicio)
            {
                return 0;
            }

            return ObtenerPagaExtra(paga).DiasDescontadosEnElPeriodo(fechaInicio, fechaFin);
        }

        public override string ToString()
        {
            // A null Descripcion formats as empty, so the result is then a single space.
            return string.Format(CultureInfo.CurrentCulture, "{0} ", Descripcion);
        }

        public decimal DiasAltaEnElPeriodo(DateTime fechaInicio, DateTime fechaFin, TipoCalculoNominaEnum tipoCalculoNomina)
        {
            // This is true only for a period running from day 1 to the last day of fechaFin's
            // month. For example, the 1st to the 28th of a 28-day February gives true, while the
            // 1st to the 30th of a 31-day month gives false. The value is passed on as
            // dealtaTodoElPeriodo.
            var includeFinAndInicio = (fechaInicio.Day == 1) && fechaFin.Day == DateTime.DaysInMonth(fechaFin.Year, fechaFin.Month);

            return DiasAltaEnElPeriodo(fechaInicio, fechaFin, includeFinAndInicio, tipoCalculoNomina);
        }

        /// <summary>
        /// Passes true for dealtaTodoElPeriodo. The count itself comes from the four-argument
        /// practicas overload.
        /// </summary>
        internal decimal DiasAltaEnElPeriodoConJornadaRealPracticas(DateTime fechaInicio, DateTime fechaFin, IList<DiaVariacion> diasJornadaRealPracticas)
        {
            return DiasAltaEnElPeriodoConJornadaRealPracticas(fechaInicio, fechaFin, true, diasJornadaRealPracticas);
        }

        /// <summary>
        /// The caller's flag is turned off here whenever the start or leaving date falls inside the
        /// period. Only a flag that is still true, together with a tariff group from 1 to 7,
        /// produces the fixed 30-day month.
        /// </summary>
        internal decimal DiasAltaEnElPeriodo(DateTime fechaInicio, DateTime fechaFin, bool dealtaTodoElPeriodo)
        {
            // Without contract data there is no start date to compare, so this throws rather than
            // returning 0.
            if (DatosContrato == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularDiasMesXTrabajadorNoGrupoTarifa"));
            }

            DateTime? fechaAltaContrato = DatosContrato.FechaAlta;
            DateTime? fechaBaja = DatosContrato.FechaBaja;
            var tarifa = DatosContrato.Tarifa;

            // A contract with no start date counts as zero days, rather than being treated as
            // registered for the whole period.
            if (!fechaAltaContrato.HasValue)
            {
                return 0;
            }

            if (fechaAltaContrato.Value > fechaFin)
            {
                // es un trabajador que empieza a trabajar mas adelante del periodo a calcular
                return 0;
            }

            // This compares the raw leaving date, including its time, against fechaInicio. The
            // four-argument overload compares the leaving day's end of day instead.
            if (fechaBaja.HasValue && fechaBaja.Value < fechaInicio)
            {
                // es un trabajador que dejó de trabajar antes del periodo a calcular
                return 0;
            }

            decimal diasNoTrabajadosAlPrincipio = 0;
            decimal diasNoTrabajadosAlFinal = 0;
            decimal diasDiferencia = 0;

            // StartOfDay lets a start date that carries a time still count its whole first day.
            // For example, a start on the 11th in a period from the 1st gives TotalDays(1st, 10th)
            // = 10 days not worked.
            var fechaInicioReal = fechaAltaContrato.Value.StartOfDay();
            if (fechaInicioReal > fechaInicio)
            {
                // The days before the start date (TotalDays counts both ends).
                diasNoTrabajadosAlPrincipio = fechaInicio.TotalDays(fechaInicioReal.AddDays(-1));
                dealtaTodoElPeriodo = false;
            }

            // Here the leaving date is compared without its end of day. A leaving date on the last
            // day of the period with no time of day is still earlier than a fechaFin that holds a
            // time; it leaves no day after it to subtract.
            if (fechaBaja.HasValue && fechaBaja.Value < fechaFin)
            {
                dealtaTodoElPeriodo = false;
                // The days after the leaving date (TotalDays counts both ends).
                diasNoTrabajadosAlFinal = fechaBaja.Value.AddDays(1).TotalDays(fechaFin);
            }

            // Int? comparisons are false for null, so a record with no tariff falls to calendar
            // days. For example, tariff 5 over a full 28-day February gives 30, while a null
            // tariff gives 28.
            if (tarifa >= 1 &&
                tarifa <= 7 &&
                dealtaTodoElPeriodo)
            {
                diasDiferencia = 30;
            }
            else
            {
                diasDiferencia = fechaInicio.TotalDays(fechaFin);
            }

            // The result is the days in the period minus the days before the start date and after
            // the leaving date. For example, in a 31-day month with a start on the 11th and no
            // leaving date, this gives 31 - 10 = 21.
            var diasDeDiferencia = diasDiferencia - diasNoTrabajadosAlPrincipio - diasNoTrabajadosAlFinal;

            return diasDeDiferencia;
        }

        /// <summary>
        /// Always counts calendar days. The incoming flag is updated as in the other overload, but
        /// no 30-day rule applies.
        /// </summary>
        internal decimal DiasAltaEnElPeriodo(DateTime fechaInicio, DateTime fechaFin, bool dealtaTodoElPeriodo, TipoCalculoNominaEnum tipoCalculoNomina)
        {
            if (DatosContrato == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularDiasMesXTrabajadorNoGrupoTarifa"));
            }

            DateTime? fechaAltaContrato = DatosContrato.FechaAlta;
            DateTime? fechaBaja = DatosContrato.FechaBaja;

            if (!fechaAltaContrato.HasValue)
            {
                return 0;
            }

            if (fechaAltaContrato.Value > fechaFin)
            {
                // es un trabajador que empieza a trabajar mas adelante del periodo a calcular
                return 0;
            }

            // EndOfDay makes a leaving date with no time of day cover its whole day, so a worker
            // leaving on the period's first day is not excluded here.
            if (fechaBaja.HasValue && fechaBaja.Value.EndOfDay() < fechaInicio)
            {
                // es un trabajador que dejó de trabajar antes del periodo a calcular
                return 0;
            }

            decimal diasNoTrabajadosAlPrincipio = 0;
            decimal diasNoTrabajadosAlFinal = 0;
            var fechaInicioReal = fechaAltaContrato.Value.StartOfDay();
            if (fechaInicioReal > fechaInicio)
            {
                diasNoTrabajadosAlPrincipio = fechaInicio.TotalDays(fechaInicioReal.AddDays(-1));
                dealtaTodoElPeriodo = false;
            }

            // For example, a leaving date on the 20th in a 31-day period ending at end of day
            // gives TotalDays(21st, 31st) = 11, so the result is 31 - 11 = 20. A leaving date on
            // the last day subtracts nothing.
            if (fechaBaja.HasValue && fechaBaja.Value.EndOfDay() < fechaFin)
            {
                dealtaTodoElPeriodo = false;
                diasNoTrabajadosAlFinal = fechaBaja.Value.AddDays(1).TotalDays(fechaFin);
            }

            // Calendar days of the whole period, both ends included. A full 28-day February gives
            // 28 here, where the three-argument overload can give 30.
            var diasDiferencia = fechaInicio.TotalDays(fechaFin);

            var diasDeDiferencia = diasDiferencia - diasNoTrabajadosAlPrincipio - diasNoTrabajadosAlFinal;

            return diasDeDiferencia;
        }

        /// <summary>
        /// Every count goes through TotalDaysConJornadaRealPracticas with the given list of days.
        /// The boundaries are passed as the start date itself and the end of the leaving day, not
        /// shifted by one day, so that helper decides how those boundary days are counted.
        /// </summary>
        internal decimal DiasAltaEnElPeriodoConJornadaRealPracticas(DateTime fechaInicio, DateTime fechaFin, bool dealtaTodoElPeriodo, IList<DiaVariacion> diasJornadaRealPracticas)
        {
            if (DatosContrato == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularDiasMesXTrabajadorNoGrupoTarifa"));
            }

            var fechaAltaContrato = DatosContrato.FechaAlta;
            var fechaBaja = DatosContrato.FechaBaja;

            if (!fechaAltaContrato.HasValue)
            {
                return 0;
            }

            if (fechaAltaContrato.Value > fechaFin)
            {
                // es un trabajador que empieza a trabajar mas adelante del periodo a calcular
                return 0;
            }

            if (fechaBaja.HasValue && fechaBaja.Value < fechaInicio)
            {
                // es un trabajador que dejó de trabajar antes del periodo a calcular
                return 0;
            }

            decimal diasNoTrabajadosAlPrincipio = 0;
            decimal diasNoTrabajadosAlFinal = 0;
            var fechaInicioReal = fechaAltaContrato.Value.StartOfDay();
            if (fechaInicioReal > fechaInicio)
            {
                diasNoTrabajadosAlPrincipio = LaboralDateTimeExtensions.TotalDaysConJornadaRealPracticas(fechaInicio, fechaInicioReal, diasJornadaRealPracticas);
                dealtaTodoElPeriodo = false;
            }

            if (fechaBaja.HasValue && fechaBaja.Value.EndOfDay() < fechaFin)
            {
                dealtaTodoElPeriodo = false;
                diasNoTrabajadosAlFinal = LaboralDateTimeExtensions.TotalDaysConJornadaRealPracticas(fechaBaja.Value.EndOfDay(), fechaFin, diasJornadaRealPracticas);
            }

            var diasDiferencia = LaboralDateTimeExtensions.TotalDaysConJornadaRealPracticas(fechaInicio, fechaFin, diasJornadaRealPracticas);

            var diasDeDiferencia = diasDiferencia - diasNoTrabajadosAlPrincipio - diasNoTrabajadosAlFinal;

            return diasDeDiferencia;
        }

        /// <summary>
        /// For each prorated, undistributed extra pay, this finds the worker's matching pay or
        /// creates and adds one. Days are accumulated only when the calculation's Guardar flag is
        /// set, and calculo must be a CalculoNominaBase for that read.
        /// </summary>
        internal void AcumularDiasDescontadosEnPagasExtra(CalculoPagasExtra pagasExtra, ICalculoNomina calculo)
        {
            if (pagasExtra == null)
            {
                return;
            }

            if (pagasExtra.TienePagasNoDistribuidasProrrateadas)
            {
                foreach (var importePagaProrrateada in pagasExtra.PagasNoDistribuidasProrrateadas)
                {
                    var keyPagaReal = ObtenerPagaExtra(importePagaProrrateada.PagaExtra);

                    // The missing pay is created and added even when Guardar is false, so a run
                    // that is not saved can still add entries to PagasExtra.
                    if (keyPagaReal == null)
                    {
                        keyPagaReal = TrabajadorFactory.CreatePagaExtra(this, importePagaProrrateada.PagaExtra);
                        AddPagaExtra(keyPagaReal);
                    }

                    if ((calculo as CalculoNominaBase).Guardar)
                    {
                        keyPagaReal.AcumularDiasDescontados(calculo);
                    }
                }
            }
        }

        /// <summary>
        /// Monthly calculation with the part-time adjustment enabled always uses a 30-day month.
        /// Otherwise the count is the real length of fechaInicio's month, for example 29 for
        /// February in a leap year. The method throws without contract data even though it reads
        /// nothing else from it.
        /// </summary>
        internal int ObtenerDiasDelMes(DateTime fechaInicio, TipoCalculoNominaEnum tipoCalculoNomina, bool aplicaAjusteTiempoParcial = true)
        {
            if (DatosContrato == null)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularDiasMesXTrabajadorNoGrupoTarifa"));
            }

            if (tipoCalculoNomina == TipoCalculoNominaEnum.Mensual && aplicaAjusteTiempoParcial)
            {
                return 30;
            }

            return NumDiasNaturalesDelMes(fechaInicio);
        }

        #endregion

        #region Metodos privados

        /// <summary>
        /// Entries without a centre pay are skipped, and the result is null when nothing matches.
        /// Unlike HasPagaExtra, this does not guard against a null PagasExtra, and paga itself must
        /// not be null because its Codigo is read.
        /// </summary>
        private PagaExtraTrabajador ObtenerPagaExtra(PagaExtra paga)
        {
            return PagasExtra.FirstOrDefault(x => x.PagaExtraCentro != null && x.PagaExtraCentro.Codigo == paga.Codigo);
        }

        private bool HasPagaExtra(PagaExtra paga)
        {
            if (PagasExtra == null)
            {
                return false;
            }

            return PagasExtra.Any(x => x.PagaExtraCentro != null && x.PagaExtraCentro.Codigo == paga.Codigo);
        }

        private int NumDiasNaturalesDelMes(DateTime fechaInicio)
        {
            // Subtracting the first day of the month from the first day of the next month gives
            // that month's length. For example, a date in April gives 30.
            DateTime d = new DateTime(fechaInicio.Year, fechaInicio.Month, 1);
            int numDias = (int)(d.AddMonths(1) - d).TotalDays;

            return numDias;
        }

        /// <summary>
        /// Worker-level flags are checked before centre-level flags, and within each level the
        /// 30-day flag wins over the days-of-month flag. When no flag applies, DatosContrato must
        /// be set: tariffs up to 7 mean monthly, and higher or null tariffs mean daily, because the
        /// lifted comparison is false for null.
        /// </summary>
        public TipoCalculoNominaEnum GetTipoCalculo()
        {
            if (AplicaTrabajadorCalculoPor30Dias())
            {
                return TipoCalculoNominaEnum.Mensual;
            }

            if (AplicaTrabajadorCalculoPorDiasDelMes())
            {
                return TipoCalculoNominaEnum.Diario;
            }

            if (AplicaCentroCalculoPor30Dias())
            {
                return TipoCalculoNominaEnum.Mensual;
            }

            if (AplicaCentroCalculoPorDiasDelMes())
            {
                return TipoCalculoNominaEnum.Diario;
            }

            int? tarifa = DatosContrato.Tarifa;
            if (tarifa <= 7)
            {
                return TipoCalculoNominaEnum.Mensual;
            }

            return TipoCalculoNominaEnum.Diario;
        }

        private ParticularidadesCalculator GetParticularidadesCalculator()
        {
            // The calculator receives this record, so its answers depend on the record's data when
            // the calculator is first created.
            return new ParticularidadesCalculator(this);
        }

        /// <summary>
        /// With the flag on, the result is false only when the contract starts on day 1. Any other
        /// start day returns true, whichever month or year fechaInicio is in.
        /// DatosContrato.FechaAlta must have a value whenever the flag applies.
        /// </summary>
        private bool AplicaTrabajadorMensualAltaMes31Dias(DateTime fechaInicio)
        {
            bool aplica = ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorMensualAltaMes31Dias);
            if (aplica)
            {
                // Si el alta es el día 1 no aplica
                if (DatosContrato.FechaAlta.Value.Day == 1)
                {
                    return false;
                }

                if (fechaInicio.Month != DatosContrato.FechaAlta.Value.Month)
                {
                    return true;
                }

                if (fechaInicio.Year != DatosContrato.FechaAlta.Value.Year)
                {
                    return true;
                }
            }

            return aplica;
        }

        [Obsolete]
        public bool AplicaTrabajadorMensualCalculoDevengoDia31SinRemunerar()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorMensualCalculoDevengoDia31SinRemunerar);
        }

        /// <summary>
        /// Each Aplica method is a single flag lookup on the cached calculator, so the first call
        /// on a record builds it.
        /// </summary>
        public bool AplicaTrabajadorCalculoPor30Dias()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorCalculoPor30Dias);
        }

        public bool AplicaTrabajadorCalculoPorDiasDelMes()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorCalculoPorDiasDelMes);
        }

        public bool AplicaCentroCalculoPor30Dias()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.CentroCalculoPor30Dias);
        }

        private bool AplicaCentroCalculoPorDiasDelMes()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.CentroCalculoPorDiasDelMes);
        }

        public bool AplicaTrabajadorParticipanteProgramaFormacion()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorParticipanteProgramaFormacion);
        }

        public bool AplicaConsejeroAdministradorAsimilado()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorEsDirectivo);
        }

        public bool AplicaFuncionariosIntegradosAyuntamientos()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.FuncionariosIntegradosAyuntamientos);
        }

        public bool AplicaInterinosIntegradosAyuntamientos()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.InterinosIntegradosAyuntamientos);
        }

        public bool AplicaFuncionariosNuevoIngresoAyuntamientos()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.FuncionariosNuevoIngresoAyuntamientos);
        }

        /// <summary>
        /// Several of these methods return the negation of an exclusion flag. True means the
        /// exclusion is absent, so a record with no particularities counts as contributing and
        /// shown.
        /// </summary>
        public bool AplicaBasesCotizacion()
        {
            return !ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorExcluidoCotizacion);
        }

        public bool AplicaContingenciasComunes()
        {
            return !ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorExcluidoCotizacionSeguridadSocial);
        }

        public bool AplicaCotizacionSeguridadSocialACargoEmpresa()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.CotizacionSeguridadSocialACargoEmpresa);
        }

        public bool AplicaMostrarDomicilioFiscalPiePagina()
        {
            return !ParticularidadesCalculator.Aplica(ParticularidadesEnum.NoMostrarDomicilioFiscalEmpresaPiePaginaRecibos);
        }

        public bool AplicaTrabajadorPracticasRemuneradas()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorPracticasRemuneradas);
        }

        public bool AplicaTrabajadorPracticasNoRemuneradas()
        {
            return ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorPracticasNoRemuneradas);
        }

        public bool AplicaTrabajadorSubirPlataformaWeb()
        {
            return !ParticularidadesCalculator.Aplica(ParticularidadesEnum.TrabajadorNoInformarPlataformaWeb);
        }

        /// <summary>
        /// Text for payslips only: the first month-and-year special-text variation, followed by one
        /// line per IT period. For arrears it gives a date range, and any other type, including
        /// null, gives an empty string.
        /// </summary>
        public string GetTextoEspecialNomina(int mes, int anyo, Sueldo sueldo)
        {
            var textoEspecial = string.Empty;
            if (sueldo is Nomina)
            {
                var nomina = sueldo as Nomina;
                // 0. Texto especial en nomina definido en el trabajador
                if (Variaciones != null)
                {
                    var variacionTextoEspecial = Variaciones
                                                    .OfType<VariacionDiaYHora>()
                                                    .Where(x => x.Mes == mes
                                                                && x.Anyo == anyo
                                                                && x.Tipo == TipoDiaYHoraEnum.TextoEspecialEnNomina)
                                                    .FirstOrDefault();

                    if (variacionTextoEspecial != null)
                    {
                        textoEspecial = !string.IsNullOrEmpty(variacionTextoEspecial.Texto)
                                            ? variacionTextoEspecial.Texto
                                            : string.Empty;
                    }
                }

                // 3. Periodos IT
                if (nomina != null && nomina.DatosCalculoNomina != null && nomina.DatosCalculoNomina.ImportesPeriodoIT != null && nomina.DatosCalculoNomina.ImportesPeriodoIT.Count() > 0)
                {
                    // The line break separates the variation text from the IT lines and is added
                    // only when there is variation text to separate.
                    if (!string.IsNullOrEmpty(textoEspecial))
                    {
                        textoEspecial += Environment.NewLine;
                    }

                    foreach (var datosIt in nomina.DatosCalculoNomina.ImportesPeriodoIT)
                    {
                        if (datosIt.Tipo == TipoSituacionPeriodoEnum.InterrupcionEmbarazo || datosIt.Tipo == TipoSituacionPeriodoEnum.GestacionSemana39 || datosIt.Tipo == TipoSituacionPeriodoEnum.MenstruacionIncapacitante)
                        {
                            // For these three period types, the translated name of the type inside
                            // the description is swapped for the translated common-illness label.
                            // Other descriptions are used as stored.
                            textoEspecial += " *" + datosIt.Descripcion.Replace(ResourceProviderFactory.TranslateLabel(datosIt.Tipo.ToString()), ResourceProviderFactory.TranslateLabel(TipoSituacionPeriodoEnum.EnfermedadComunOAccidenteNoLaboral.ToString())) + Environment.NewLine;
                        }
                        else
                        {
                            textoEspecial += " *" + datosIt.Descripcion + Environment.NewLine;
                        }
                    }
                }
            }
            else if (sueldo is Atraso)
            {
                var atraso = sueldo as Atraso;
                if (atraso != null)
                {
                    // The range runs from the first day of the start month to the last day of the
                    // end month, with the year taken from the start. For example, arrears from the
                    // 10th of March to the 5th of May read "Atraso : 01/03 a 31/05 de" followed by
                    // the start year. In .NET the '/' in the format is the current culture's date
                    // separator.
                    textoEspecial += string.Format("Atraso : {0} a {1} de {2}",
                        atraso.FechaInicio.StartOfMonth().ToString("dd/MM"),
                        atraso.FechaFin.EndOfMonth().ToString("dd/MM"),
                        atraso.FechaInicio.Year);
                }
            }

            return textoEspecial;
        }

        /// <summary>
        /// Only the special-text variation, or the arrears range, with no IT lines. The
        /// 100-character cap applies to whichever text is produced.
        /// </summary>
        public string GetTextoEspecialNominaUno(int mes, int anyo, Sueldo sueldo)
        {
            var textoEspecial = string.Empty;
            if (sueldo is Nomina)
            {
                // 0. Texto especial en nomina definido en el trabajador
                if (Variaciones != null)
                {
                    var variacionTextoEspecial = Variaciones
                                                    .OfType<VariacionDiaYHora>()
                                                    .Where(x => x.Mes == mes
                                                                && x.Anyo == anyo
                                                                && x.Tipo == TipoDiaYHoraEnum.TextoEspecialEnNomina)
                                                    .FirstOrDefault();

                    if (variacionTextoEspecial != null)
                    {
                        textoEspecial = !string.IsNullOrEmpty(variacionTextoEspecial.Texto)
                                            ? variacionTextoEspecial.Texto
                                            : string.Empty;
                    }
                }
            }
            else if (sueldo is Atraso)
            {
                var atraso = sueldo as Atraso;
                if (atraso != null)
                {
                    textoEspecial += string.Format("Atraso : {0} a {1} de {2}",
                        atraso.FechaInicio.StartOfMonth().ToString("dd/MM"),
                        atraso.FechaFin.EndOfMonth().ToString("dd/MM"),
                        atraso.FechaInicio.Year);
                }
            }

            if (textoEspecial.Length > 100)
            {
                textoEspecial = textoEspecial.SubstringSafe(0, 100);
            }

            return textoEspecial;
        }

        /// <summary>
        /// Only the IT period lines, or the arrears range, with no special-text variation.
        /// </summary>
        public string GetTextoEspecialNominaDos(int mes, int anyo, Sueldo sueldo)
        {
            var textoEspecial = string.Empty;

            if (sueldo is Nomina)
            {
                var nomina = sueldo as Nomina;

                // 3. Periodos IT
                if (nomina != null && nomina.DatosCalculoNomina != null && nomina.DatosCalculoNomina.ImportesPeriodoIT != null && nomina.DatosCalculoNomina.ImportesPeriodoIT.Count() > 0)
                {
                    if (!string.IsNullOrEmpty(textoEspecial))
                    {
                        textoEspecial += Environment.NewLine;
                    }

                    foreach (var datosIt in nomina.DatosCalculoNomina.ImportesPeriodoIT)
                    {
                        // Descriptions are appended as stored, without the label swap
                        // GetTextoEspecialNomina applies to the three pregnancy and menstruation
                        // period types.
                        textoEspecial += " *" + datosIt.Descripcion + Environment.NewLine;
                    }
                }
            }
            else if (sueldo is Atraso)
            {
                var atraso = sueldo as Atraso;
                if (atraso != null)
                {
                    textoEspecial += string.Format("Atraso : {0} a {1} de {2}",
                        atraso.FechaInicio.StartOfMonth().ToString("dd/MM"),
                        atraso.FechaFin.EndOfMonth().ToString("dd/MM"),
                        atraso.FechaInicio.Year);
                }
            }

            return textoEspecial;
        }

        /// <summary>
        /// This returns the group's label for the workplace regime, or an empty string when it
        /// cannot be resolved (a new record with no centre yet included). A centre's Social
        /// Security configuration must not be null.
        /// </summary>
        public string GetTarifa()
        {
            string tarifa = string.Empty;

            // ConfiguracionSeguridadSocial is read without a null check. DatosContrato is also
            // read without a check once a centre with a regime is present, so it must be set by
            // then.
            if (DatosIdentificacion != null && DatosIdentificacion.CentroTrabajo != null && DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null)
            {
                if (DatosContrato.Tarifa != null)
                {
                    // This looks in the regime's list of limits and takes the first entry whose
                    // contribution group equals the contract's tariff.
                    tarifa = GrupoTarifaFactory.Limites[DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value]
                                                   .Where(x => x.GrupoCotizacion == DatosContrato.Tarifa)
                                                   .FirstOrDefault().Safe();
                }
            }

            return tarifa;
        }

        /// <summary>
        /// Takes the highest Vencimiento in the extension history. For example, extensions due in
        /// June and December return the December one. With no extensions it returns the contract's
        /// first due date, and without contract data it returns null.
        /// </summary>
        public DateTime? GetFechaVencimiento()
        {
            if (DatosContrato != null && DatosContrato.HistoricoDeProrrogas != null && DatosContrato.HistoricoDeProrrogas.Count > 0)
            {
                return DatosContrato.HistoricoDeProrrogas.OrderByDescending(x => x.Vencimiento).FirstOrDefault().Vencimiento;
            }
            else if (DatosContrato != null)
            {
                return DatosContrato.FechaPrimerVencimientoContrato;
            }

            return null;
        }
        #endregion

        #region Tipo de contrato y regimen

        /// <summary>
        ///  Indica se indica horario de tiempo parcial
        /// </summary>
        public bool EsCalculoTiempoParcial
        {
            get
            {
                // DatosContrato and its Contrato are dereferenced without checks, so these
                // properties need contract data to be loaded.
                return DatosContrato.ContratoTiempoParcial || EsFijoDisContinuo;
            }
        }

        /// <summary>
        /// SE hará el prorrateo entre días dentro/fuera de alta para el trabajador.
        /// </summary>
        public bool EsFijoDisContinuo
        {
            get
            {
                return DatosContrato.Contrato.Jornada != null && DatosContrato.Contrato.Jornada.Value == JornadaContratoEnum.Discontinuo;
            }
        }

        /// <summary>
        /// Indica si la cotización del trabajador se realiza por jornadas; los días de cotización se calcula
        /// con un cálculo particular. Actualmente, sólo para trabajadores del régimen agrario.
        /// </summary>
        public bool EsCotizacionPorJornadasReales
        {
            get
            {
                // Reads DatosContratoAfiliacion without a null check, so affiliation data must be
                // present. A null contribution type gives false.
                return DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador != null && DatosContrato.DatosContratoAfiliacion.TipoDeCotizacionTrabajador.Value == TipoCotizacionTrabajadorEnum.CotizacionPorJornadasReales;
            }
        }

        /// <summary>
        /// Indica si el trabajador pertenece al régimen agrario
        /// </summary>
        public bool HasRegimenAgrario
        {
            get
            {
                // Every link in the chain is null-checked, so a record without a centre or without
                // regime data reports false instead of throwing. The same holds for the two regime
                // properties below.
                return DatosIdentificacion != null &&
                    DatosIdentificacion.CentroTrabajo != null &&
                    DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null &&
                    DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null &&
                    DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.Agrario;
            }
        }

        /// <summary>
        /// Indica si el trabajador pertenece al régimen artistas
        /// </summary>
        public bool HasRegimenArtistas
        {
            get
            {
                return DatosIdentificacion != null &&
                    DatosIdentificacion.CentroTrabajo != null &&
                    DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null &&
                    DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null &&
                    DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.Artistas;
            }
        }

        /// <summary>
        /// Indica si el trabajador pertenece al régimen taurinos
        /// </summary>
        public bool HasRegimenTaurinos
        {
            get
            {
                return DatosIdentificacion != null &&
                    DatosIdentificacion.CentroTrabajo != null &&
                    DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial != null &&
                    DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral != null &&
                    DatosIdentificacion.CentroTrabajo.ConfiguracionSeguridadSocial.RegimenLaboral.Value == RegimenEnum.Taurinos;
            }
        }

        /// <summary>
        /// Devuelve el periodo de cálculo del mes pasado como parámetro, para este trabajador.
        /// Teniendo en cuenta las fecha de alta y fecha de baja.
        /// </summary>
        /// <param name="fechaInicio"></param>
        /// <param name="fechaFin"></param>
        public void GetPeriodoCalculo(ref DateTime fechaInicio, ref DateTime fechaFin)
        {
            // This narrows the caller's range in place, moving only inward. For example, a period
            // from the 1st to the 31st with a start on the 11th and a leaving date on the 20th
            // becomes the 11th at 00:00 to the 20th at end of day. DatosContrato must not be null.
            if (DatosContrato.FechaAlta.HasValue)
            {
                if (DatosContrato.FechaAlta.Value > fechaInicio)
                {
                    fechaInicio = DatosContrato.FechaAlta.Value.StartOfDay();
                }
            }

            if (DatosContrato.FechaBaja.HasValue)
            {
                if (DatosContrato.FechaBaja.Value < fechaFin)
                {
                    fechaFin = DatosContrato.FechaBaja.Value.EndOfDay();
                }
            }
        }
        #endregion

        #region Validaciones

        public override InternalValidationResult Validate()
        {
            // A new FichaValidation is built over this record on each call, and the record is also
            // passed as the object to validate.
            var validador = new FichaValidation(this);
            return validador.Validate(this);
        }

        public override InternalValidationResult Validate(string ruleSet)
        {
            // Runs only the named rule set through DefaultValidators, again with a new
            // FichaValidation built over this record.
            return DefaultValidators.Validate(new FichaValidation(this), this, null, ruleSet);
        }
        #endregion
    }
}
