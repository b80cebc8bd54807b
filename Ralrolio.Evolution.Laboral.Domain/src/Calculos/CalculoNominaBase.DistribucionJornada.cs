/*
 * Works out day counts for the payroll (accrued days, days from the working-day distribution,
 * extra-pay days by rate type, leave days and annual vacation days) and builds simulated sibling
 * payroll calculations. The simulation methods create a new calculation through
 * CalculoNominaFactory with the given calculation's dependencies and dates, and mark it as not to
 * be saved. They then copy in salary concepts, variations, extra pays and cloned debts, generate
 * it, and store the result on a property. Some of them change the shared worker file (contract
 * dates, reduction percentage, reduced amounts) for the run and put the values back afterwards.
 * CalcularNominaSimuladaConVariaciones reads calculo.NominaSimuladaSinVariaciones, so the
 * simulation without variations has to run first when it is needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Exceptions.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        /// <summary>
        /// Starts from the active days, optionally normalises a full month to 30, then subtracts
        /// leave days and adjusted ERE days, never going below zero. For example, with 30 base
        /// days, 5 leave days and 2 ERE days the result is 23.
        /// </summary>
        public virtual decimal ObtenerDiasDevengadosDevengo(decimal dias_Activos)
        {
            decimal _diasDevengados = decimal.Zero;
            decimal _diasDevengadosSinBaja = dias_Activos;
            if (this.TipoCalculoNomina == TipoCalculoNominaEnum.Mensual
                && this.AplicaTrabajadorMensualAltaMes31Dias()
                && this.FechaInicio.TotalDays(this.FechaFin) == dias_Activos)
            {
                    // Applies only when the active days equal the span from start to end of a
                    // monthly payroll. It adds 30 minus the month length, so a full 31-day month
                    // gives 31 + (30 - 31) = 30 and a full 28-day February gives 28 + 2 = 30.
                    _diasDevengadosSinBaja += 30 - this.FechaInicio.EndOfMonth().Day;
            }

            if (this.AplicaTrabajadorMensualCalculoDevengoDiasNaturalesMenosDiasIT_ERE())
            {
                // This replaces the value from the 30-day adjustment above rather than adding to
                // it.
                _diasDevengadosSinBaja = DiasCalculoNominaHelper.ObtenerNumDiasNaturalesEntreFechas(this.FechaInicio, this.FechaFin);
            }

            decimal diasEreDesdeFichero = decimal.Zero;
            if (this.AplicaTrabajadorMensualCalculoDevengoDiasActivosMensoDiasEREAjustado())
            {
                // ERE days only reduce the result when this rule applies; otherwise
                // diasEreDesdeFichero stays zero.
                diasEreDesdeFichero = DiasAjustadosEnEre;
            }
            
            //si hay días de expediente de suspension de contrato restar los días del calculo
            //Tiene que poder calcular de base febrero algo con lo que no supere el mes genérico, 
            //si tiene mas de dos meses de baja el generico deberia estar a cero pero por el redondeo de las horas podria darme 30. 
            if (FechaInicio.Month == 2)
            {
                // A whole February on leave (28 or 29 days) in a monthly payroll is raised to 30
                // so it cancels a 30-day base: 30 - 30 = 0 instead of 30 - 28 = 2. This writes to
                // the DiasBajaDevengados property itself, so later readers see 30.
                if ((DiasBajaDevengados == new DateTime(FechaInicio.Year, 2, 1).EndOfMonth().Day) && (this.TipoCalculoNomina == TipoCalculoNominaEnum.Mensual))
                {
                    DiasBajaDevengados = 30;
                }
            }
            // Leave and ERE days can exceed the base, so the difference is clamped to zero below.
            _diasDevengados = _diasDevengadosSinBaja - DiasBajaDevengados -diasEreDesdeFichero;
            if (_diasDevengados < 0)
            {
                return 0;
            }
            return _diasDevengados;
        }

        public decimal ObtenerDiasConDistribucionJornada(DateTime desde, DateTime hasta)
        {
            // The calendar is chosen by the year of desde only, so a range that ends in another
            // year still uses the start year's calendar.
            var datosCalendario = Centro.DatosCalendarios.Where(c => c.Ejercicio == desde.Year).FirstOrDefault();
            if (datosCalendario == null)
            {
                throw new NoHayCalendarioException(desde.Year);
            }

            // The empty exclusion list means no weekday is left out of the count.
            decimal numeroDiasDevengados = DiasCalculoNominaHelper
                .ObtenerNumeroDiasDevengadosConDistribucionJornadaYHoras(
                    fechaInicio: desde,
                    fechaFin: hasta,
                    calendario: datosCalendario,
                    datosContrato: Ficha.DatosContrato,
                    diasExcluir: new System.Collections.Generic.List<DayOfWeek>());

            if (this.AplicaAbonarProporcionDiasDescansoSemanal())
            {
                // The extra 40% share for weekly rest is rounded before it is added: 10 days
                // become 10 + 4 = 14.
                decimal mas40DiasDescansoSemanal = (0.4M * numeroDiasDevengados).Redondear();
                numeroDiasDevengados += mas40DiasDescansoSemanal;
            }

            return numeroDiasDevengados;
        }

        public virtual decimal ObtenerDiasPagaSegunLaTarifa(PagaExtra pagaExtra)
        {
            // Only daily and monthly rate types are supported; any other rate type throws.
            if (TipoCalculoNomina == TipoCalculoNominaEnum.Diario)
            {
                return pagaExtra.DiasPagaExtraTarifasDiarias;
            }
            else if (TipoCalculoNomina == TipoCalculoNominaEnum.Mensual)
            {
                return pagaExtra.DiasPagaExtraTarifasMensuales;
            }
            else
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularNominaOtroTipoCalculoNomina"));
            }
        }

        #region Gestion IT

        /// <summary>
        /// Devuelve los dias correspondientes a maternidad si es que los tiene
        /// </summary>
        public decimal DiasMaternidadPaternidad(PagaExtra pagaExtra)
        {
            // With no IT benefit calculator there is nothing to deduct, so zero is returned. The
            // three methods below use the same guard and delegate to a different deduction on that
            // calculator.
            if (this.CalculoPrestacionesIT == null)
            {
                return decimal.Zero;
            }
            return this.CalculoPrestacionesIT.DiasADescontarPorMaternidadPaternidad(pagaExtra);
        }

        public decimal DiasRiesgoEmbarazo(PagaExtra pagaExtra)
        {
            if (CalculoPrestacionesIT == null)
            {
                return decimal.Zero;
            }
            return this.CalculoPrestacionesIT.DiasADescontarPorRiesgoEmbarazo(pagaExtra);
        }

        /// <summary>
        /// Devuelve los dias correspondientes a enfermedad si es que los tiene!
        /// </summary>
        public decimal DiasEnfermedadComun(PagaExtra pagaExtra)
        {
            if (this.CalculoPrestacionesIT == null)
            {
                return decimal.Zero;
            }
            return this.CalculoPrestacionesIT.DiasADescontarPorEnfermedad(pagaExtra);
        }

        public decimal DiasAccidenteLaboral(PagaExtra pagaExtra)
        {
            if (CalculoPrestacionesIT == null)
            {
                return decimal.Zero;
            }
            return this.CalculoPrestacionesIT.DiasADescontarPorAccidenteLaboral(pagaExtra);
        }

        #endregion

        #region Distribución de Jornada Complementos a Neto

        /// <summary>
        /// Holds the simulated net-complement calculation set by CalcularNominaPorComplementoANeto.
        /// </summary>
        public CalculoNominaBase CalculoNominaPorComplementoANeto { get; set; }
        /// <summary>
        /// Builds a simulated payroll for the given calculation's worker, centre and dates. It adds
        /// the net-associated concepts, or a complement derived from an existing net concept when
        /// the list is empty, plus this instance's variations, extra pays, bonuses and cloned
        /// debts. It then generates the payroll and keeps the result on this instance.
        /// </summary>
        internal void CalcularNominaPorComplementoANeto(CalculoNominaBase calculo, IList<ConceptoSalarialTrabajador> conceptosAsociadosANeto)
        {
            if (conceptosAsociadosANeto == null)
            {
                throw new ArgumentNullException("conceptos");
            }
            CalculoNominaBase CalculoPorComplementoANeto = CalculoNominaFactory.CrearCalculoNomina(
                calculo.RepositoryFactory,
                calculo.ConceptosCalculadosService,
                calculo.Trabajador,
                calculo.Centro,
                calculo.FechaInicio,
                calculo.FechaFin,
                true);

            // Hands the previous complement calculation of calculo on to the new one before
            // generation, so it is visible during GenerarNomina.
            CalculoPorComplementoANeto.CalculoNominaPorComplementoANeto = calculo.CalculoNominaPorComplementoANeto;
            CalculoPorComplementoANeto.Guardar = false;
            CalculoPorComplementoANeto.SimulacionCalculo = true;

            // Looks for the first concept of this instance whose net type is ND, NH or NM. It
            // copies its characteristics and clears BrutoNetoTrabajador on the copy so the copy is
            // not itself treated as a net concept. The copy is then appended to the caller's list,
            // which changes that list.
            if (conceptosAsociadosANeto == null || conceptosAsociadosANeto.Count == 0)
            {
                ConceptoSalarialTrabajador conceptoExistente = ConceptosSalariales.Where(x => x.BrutoNetoTrabajador == BrutoNetoTrabajador.ND ||
                                                                                              x.BrutoNetoTrabajador == BrutoNetoTrabajador.NH ||
                                                                                              x.BrutoNetoTrabajador == BrutoNetoTrabajador.NM)
                                                                                   .FirstOrDefault();

                ConceptoSalarialTrabajador complemento = TrabajadorFactory.CreateConceptoSalarialTrabajador().CopiarCaracteristicas(conceptoExistente);
                complemento.BrutoNetoTrabajador = null;

                if (conceptosAsociadosANeto == null) conceptosAsociadosANeto = new List<ConceptoSalarialTrabajador>();
                conceptosAsociadosANeto.Add(complemento);
            }

            if (conceptosAsociadosANeto != null && conceptosAsociadosANeto.Count > 0)
            {
                // Concepts come from the argument list, while variations, extra pays, bonuses and
                // debts below come from this instance, not from calculo.
                conceptosAsociadosANeto.ForEach(cs => CalculoPorComplementoANeto.AnyadirConceptoSalarial(cs));
            }

            if (Variaciones != null)
            {
                Variaciones.ForEach(cs => CalculoPorComplementoANeto.AnyadirVariacion(cs));
            }

            if (PagasExtra != null)
            {
                PagasExtra.ForEach(cs => CalculoPorComplementoANeto.AnyadirPagaExtra(cs));
            }

            if (Bonificaciones != null)
            {
                Bonificaciones.ForEach(cs => CalculoPorComplementoANeto.AnyadirBonificacion(cs));
            }

            if (Deudas != null)
            {
                Deudas.ForEach(cs =>
                {
                    // Each debt goes through Clone before being added, so the simulation receives
                    // the clone rather than this instance's own debt object.
                    DeudaBase deudaPpe = cs.Clone();
                    CalculoPorComplementoANeto.AnyadirDeuda(deudaPpe);
                });
            }

            CalculoPorComplementoANeto.GenerarNomina(true);
            
            // Stored on this instance, whereas the simulation without variations stores its result
            // on calculo.
            CalculoNominaPorComplementoANeto = CalculoPorComplementoANeto;
        }

        #endregion

        #region Distribución de Jornada Neutras

        /// <summary>
        /// Set on the calculation passed to CalcularNominaSimuladaSinVariaciones, and later copied
        /// into the simulation with variations.
        /// </summary>
        public CalculoNominaBase NominaSimuladaSinVariaciones { get; set; }
        public CalculoNominaBase NominaSimuladaConVariaciones { get; set; }
        /// <summary>
        /// Creates an unsaved payroll for the given or default dates, with concepts and extra pays
        /// but no ordinary variations. When generarNomina is false, the configured calculation is
        /// returned without being generated. When anyadirConceptoPPE is false, its pension plans
        /// are replaced by an empty list.
        /// </summary>
        public CalculoNominaBase CalcularNominaSimuladaSinVariaciones(
            CalculoNominaBase calculo,
            bool shouldThrowException = true,
            bool generarNomina = true,
            DateTime? fechaInicial = null,
            DateTime? fechaFinal = null,
            bool anyadirConceptoPPE = true) 
        {
            // An omitted date falls back to the dates of calculo.
            DateTime fechaInicio = fechaInicial.HasValue ? fechaInicial.Value : calculo.FechaInicio;
            DateTime fechaFin = fechaFinal.HasValue ? fechaFinal.Value : calculo.FechaFin;

            // Cogemos las fechas de alta y de baja
            DateTime? fechaBajaTemp = (Ficha.DatosContrato.FechaBaja.HasValue ? new DateTime(Ficha.DatosContrato.FechaBaja.Value.Year, Ficha.DatosContrato.FechaBaja.Value.Month, Ficha.DatosContrato.FechaBaja.Value.Day).EndOfDay() : (DateTime?)null);
            DateTime? fechaAltaTemp = (Ficha.DatosContrato.FechaAlta.HasValue ? new DateTime(Ficha.DatosContrato.FechaAlta.Value.Year, Ficha.DatosContrato.FechaAlta.Value.Month, Ficha.DatosContrato.FechaAlta.Value.Day).StartOfDay() : (DateTime?)null);
            
            // Cambiamos la fecha de baja y de alta en caso de que sea un cálculo parcial mensual y tenga una fecha de baja o alta ente el rango de esta nomina parcial
            if (fechaBajaTemp.HasValue && fechaInicial.HasValue && fechaBajaTemp.Value.Between(fechaInicio, this.FechaFin))
                Ficha.DatosContrato.FechaBaja = null;

            // For a partial run (fechaInicial given) where hire or termination falls between
            // fechaInicio and this.FechaFin, the shared contract is changed for the run.
            // Termination is removed and hire moves to the simulation start, so the simulated
            // period counts as fully active.
            if (fechaAltaTemp.HasValue && fechaInicial.HasValue && fechaAltaTemp.Value.Between(fechaInicio, this.FechaFin))
                Ficha.DatosContrato.FechaAlta = fechaInicio;

            CalculoNominaBase CalculoSinConceptosNeutros = CalculoNominaFactory.CrearCalculoNomina(
                calculo.RepositoryFactory,
                calculo.ConceptosCalculadosService,
                calculo.Trabajador,
                calculo.Centro,
                fechaInicio,
                fechaFin,
                shouldThrowException);

            // Only a simulation: its result is not to be saved.
            CalculoSinConceptosNeutros.Guardar = false;

            // Without an arrears criterion, the concepts come from calculo's worker file. With
            // one, this instance's loaded concepts are used instead, and the same choice is made
            // for extra pays below.
            if (!this.CriterioCalculoAtraso.HasValue)
            {
                calculo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador.ForEach(cs => CalculoSinConceptosNeutros.AnyadirConceptoSalarial(cs));
            }
            else
            {
                this.ConceptosSalariales.ForEach(cs => CalculoSinConceptosNeutros.AnyadirConceptoSalarial(cs));
            }

            // For real-days contribution or unpaid internships, the days variation is reused from
            // calculo or built from the working-day distribution. It is then both added to and
            // applied on the simulation.
            if (calculo.EsCalculoCotizacionJornadasReales 
                || this.AplicaTrabajadorPracticasNoRemuneradas())
            {

                if (calculo.VariacionDiasJornadasRealesPracticas != null)
                {
                    CalculoSinConceptosNeutros.VariacionDiasJornadasRealesPracticas = calculo.VariacionDiasJornadasRealesPracticas;
                }
                else
                {
                    CalculoSinConceptosNeutros.VariacionDiasJornadasRealesPracticas = calculo.CrearVariacionDiasJornadasRealesPracticasDeLaDistribucionDeJornada();
                }

                if (CalculoSinConceptosNeutros.VariacionDiasJornadasRealesPracticas != null)
                {
                    CalculoSinConceptosNeutros.AnyadirVariacion(CalculoSinConceptosNeutros.VariacionDiasJornadasRealesPracticas);
                    CalculoSinConceptosNeutros.VariacionDiasJornadasRealesPracticas.Aplicar(CalculoSinConceptosNeutros);
                }
            }

            // The null check is on calculo's file even when the arrears branch reads
            // this.PagasExtra.
            if (calculo.Ficha.PagasExtra != null)
            {
                if (!this.CriterioCalculoAtraso.HasValue)
                {
                    calculo.Ficha.PagasExtra.ForEach(cs => CalculoSinConceptosNeutros.AnyadirPagaExtra(cs));
                }
                else
                {
                    this.PagasExtra.ForEach(cs => CalculoSinConceptosNeutros.AnyadirPagaExtra(cs));
                }
            }
            if(!anyadirConceptoPPE)
            {
                CalculoSinConceptosNeutros.PlanesPension = new List<PlanPensionTrabajador>();
            }

            if (generarNomina)
            {
                // Generation must come before the contract dates are put back below, because the
                // simulation reads them from the same file.
                CalculoSinConceptosNeutros.GenerarNomina(true);
            }

            // Restauramos las fechas del contrato (Si se ha modificado)
            if (fechaBajaTemp.HasValue && fechaInicial.HasValue && fechaBajaTemp.Value.Between(fechaInicio, this.FechaFin))
                Ficha.DatosContrato.FechaBaja = new DateTime(fechaBajaTemp.Value.Year, fechaBajaTemp.Value.Month, fechaBajaTemp.Value.Day).EndOfDay();

            // The dates are rebuilt from the day-normalised copies taken at the start, with end of
            // day for termination and start of day for hire.
            if (fechaAltaTemp.HasValue && fechaInicial.HasValue && fechaAltaTemp.Value.Between(fechaInicio, this.FechaFin))
                Ficha.DatosContrato.FechaAlta = new DateTime(fechaAltaTemp.Value.Year, fechaAltaTemp.Value.Month, fechaAltaTemp.Value.Day).StartOfDay();

            // The result is stored on calculo, not on this instance.
            calculo.NominaSimuladaSinVariaciones = CalculoSinConceptosNeutros;

            return CalculoSinConceptosNeutros;
        }

        /// <summary>
        /// Builds and generates an unsaved payroll for calculo's dates with its concepts (except
        /// PG-key concepts), this instance's variations, calculo's extra pays and cloned debts.
        /// When aplicaReduccionSalarios is false, the salary reduction is switched off on the
        /// worker file for the run and restored afterwards.
        /// </summary>
        public CalculoNominaBase CalcularNominaSimuladaConVariaciones(CalculoNominaBase calculo, bool shouldThrowException = true, bool simulacionCalculo = true, bool aplicaReduccionSalarios = true)
        {
            // Captured so the reduction can be restored after generation.
            decimal? porcentajeReduccion = calculo.Ficha.DatosConceptosSalariales.PorcentajeReduccionSalarios;
            if (!aplicaReduccionSalarios)
            {
                // Clears the percentage on the worker's file whose Id matches this.Ficha.Id, so
                // the simulation is generated without a reduction.
                this.Trabajador.Fichas.FirstOrDefault(x => x.Id == this.Ficha.Id).DatosConceptosSalariales.PorcentajeReduccionSalarios = null;
            }

            CalculoNominaBase calculoParcialConVariaciones = CalculoNominaFactory.CrearCalculoNomina(
                calculo.RepositoryFactory, 
                calculo.ConceptosCalculadosService,
                calculo.Trabajador,
                calculo.Centro,
                calculo.FechaInicio,
                calculo.FechaFin,
                shouldThrowException);

            calculoParcialConVariaciones.Guardar = false;
            calculoParcialConVariaciones.SimulacionCalculo = simulacionCalculo;

            foreach (ConceptoSalarialTrabajador item in calculo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
            {
                if (!aplicaReduccionSalarios)
                {
                    if (item.ImporteReducido != null)
                    {
                        // Concepts that carry a reduced amount get their informed amount back for
                        // this run. This changes the file's concept objects in place until the
                        // reduction is reapplied at the end.
                        item.ImporteReducido = item.ImporteInformado;
                    }
                }
                
                // Concepts with calculation key PG are not added to this simulation.
                if (item.ClaveCalculo.HasValue && item.ClaveCalculo.Value == ClaveCalculoConceptoSalarial.PG)
                {
                    continue;
                }
                calculoParcialConVariaciones.AnyadirConceptoSalarial(item);
            }

            if (this.Variaciones != null)
            {
                this.Variaciones.ForEach(cs => calculoParcialConVariaciones.AnyadirVariacion(cs));
            }

            if (calculo.Ficha.PagasExtra != null)
            {
                calculo.Ficha.PagasExtra.ForEach(cs => calculoParcialConVariaciones.AnyadirPagaExtra(cs));
            }

            if (this.Deudas != null)
            {
                this.Deudas.ForEach(cs =>
                {
                    DeudaBase deudaPpe = cs.Clone();
                    calculoParcialConVariaciones.AnyadirDeuda(deudaPpe);
                });
            }

            // Gives the simulation access to the earlier run without variations, so that run has
            // to be computed beforehand.
            calculoParcialConVariaciones.NominaSimuladaSinVariaciones = calculo.NominaSimuladaSinVariaciones;
            calculoParcialConVariaciones.GenerarNomina();

            calculo.NominaSimuladaConVariaciones = calculoParcialConVariaciones;
            if (!aplicaReduccionSalarios)
            {
                // Restores the captured percentage and reapplies it to every concept. When
                // aplicaReduccionSalarios is false, this needs the percentage read at the start to
                // have a value, because .Value on a null decimal? throws
                // InvalidOperationException.
                this.Trabajador.Fichas.FirstOrDefault(x => x.Id == this.Ficha.Id).DatosConceptosSalariales.PorcentajeReduccionSalarios = porcentajeReduccion;
                foreach (var cs in calculo.Ficha.DatosConceptosSalariales.ConceptosSalarialesTrabajador)
                {
                    cs.AplicarReduccionTParcial(porcentajeReduccion.Value, true);
                }
            }


            return calculoParcialConVariaciones;

        }
        #endregion

        #region Vacaciones

        /// <summary>
        /// The base is the contract's annual vacation days when above zero, otherwise the
        /// calendar's days. The calendar's day type decides the conversion, and any type other than
        /// working or calendar days throws.
        /// </summary>
        public int GetDiasVacacionesAnuales(int anyoCalendario)
        {
            decimal? diasVacacionesAnualesAjustado = null;
            var datosCalendario = Centro.DatosCalendarios.Where(c => c.Ejercicio == anyoCalendario).FirstOrDefault();

            if (datosCalendario == null)
            {
                throw new NoHayCalendarioException(anyoCalendario);
            }

            diasVacacionesAnualesAjustado = Ficha.DatosContrato.DiasVacacionesAnuales > 0 ?
                    Ficha.DatosContrato.DiasVacacionesAnuales
                    : datosCalendario.DiasVacaciones;

            if (datosCalendario.TipoDiasVacaciones == TipoDiasVacaciones.DiasLaborables)
            {
                decimal coeficiente = (datosCalendario.Coeficiente);
                // Working days are scaled by the calendar coefficient and rounded before the int
                // cast; for example, 22 days with a coefficient of 1.5 give 33.
                return (int)((diasVacacionesAnualesAjustado * coeficiente).Value).Redondear();
            }

            if (datosCalendario.TipoDiasVacaciones == TipoDiasVacaciones.DiasNaturales)
            {
                // Calendar days are returned unscaled, and the decimal-to-int cast drops any
                // fraction, so 22.5 becomes 22.
                return (int)diasVacacionesAnualesAjustado;
            }

            throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoCalcularDiasVacacionesAnuales"));
        }
        #endregion

        #region Auxiliares

        public decimal? ImporteExentoEjercicioSimuladoIrpfRD349 { get; set; }
        public bool SimulacionIRPF { get; set; }
        /// <summary>
        /// Set by the simulation methods on the calculations they create.
        /// </summary>
        public bool SimulacionCalculo { get; set; }
        public decimal? PorcentajeIRPFAtraso { get; set; }
        public decimal BrutoCotizableAtraso { get; set; }
        public decimal HorasExtraAtraso { get; set; }
        public decimal HorasExtraEstructuralesAtraso { get; set; }
        public decimal RetribucionEspecieAtraso { get; set; }
        public decimal BrutoNoCotizableAtraso { get; set; }
        public decimal BaseVacacionesMenorA1Dia { get; set; }
        /// <summary>
        /// When it has a value, CalcularNominaSimuladaSinVariaciones takes concepts and extra pays
        /// from this instance rather than from the worker file.
        /// </summary>
        public CriterioDeCalculoEnum? CriterioCalculoAtraso { get; set; }
        public IList<ConceptoSalarial> ConceptosIncluidosExcluidos { get; set; }
        public bool AbonarConceptosSalarialesNoExistentesConAnterioridad { get; set; }
        public DateTime? PeriodoDevengoAtraso { get; set; }
        public DateTime? FechaInicioAtraso { get; set; }
        public DateTime? FechaFinAtraso { get; set; }
        #endregion
    }
}
