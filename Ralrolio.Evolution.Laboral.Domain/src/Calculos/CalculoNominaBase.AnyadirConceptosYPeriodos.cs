/*
 * Gathers the inputs of a payroll calculation into lists that are created on first use: bonuses,
 * debts, pension plans, salary concepts, extra payments and calculation periods. Most adders
 * refuse null or duplicate input, and those that check NominaGenerada refuse once the payroll is
 * generated. Salary concepts are routed into separate lists by their calculation key, and concepts
 * without a key may pull in in-kind concepts. AnyadirPeriodo keeps PeriodosCalculo as a set of
 * date ranges. A period with a variation is fitted into an available alta period, which
 * ModificarPeriodoAlta or ModificarPeriodoVariacion then replaces, trims or splits, and the second
 * of these can call AnyadirPeriodo again for the leftover range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Application;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Business.Helpers;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using ClaveCalculoPagaExtra = Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra.ClaveCalculo;
using DateTime = System.DateTime;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos
{
    public abstract partial class CalculoNominaBase : ICalculoNomina
    {
        #region Metodos con logica de retorno

        /// <summary>
        /// Returns true only when the bonus is actually added. It does not look at NominaGenerada,
        /// and it rejects a bonus whose master Bonificacion is null.
        /// </summary>
        public bool AnyadirBonificacion(BonificacionTrabajador bonificacion)
        {
            // Si la bonificacion a anyadir es nula, no anyado la bonificacion
            if (bonificacion == null)
            {
                return false;
            }

            // The list is created lazily, so callers never need to initialise it before the first
            // add; the same pattern repeats in every adder below.
            if (Bonificaciones == null)
            {
                Bonificaciones = new List<BonificacionTrabajador>();
            }

            // An entry counts as a duplicate only when both Id and master Codigo match, so the
            // same Id with a different code is still added. The lambda reads Codigo from existing
            // entries, so each stored entry needs a non-null Bonificacion.
            if (bonificacion.Bonificacion != null && !Bonificaciones.Any(x => x.Id == bonificacion.Id && x.Bonificacion.Codigo == bonificacion.Bonificacion.Codigo))
            {
                Bonificaciones.Add(bonificacion);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects the debt when the payroll is already generated, when it is null or cancelled, or
        /// when the list already contains it. Containment uses the equality of DeudaBase.
        /// </summary>
        public bool AnyadirDeuda(DeudaBase deuda)
        {
            // Si la nomina esta generada, no permitimos anyadir deudas
            if (NominaGenerada)
            {
                return false;
            }

            // Si la deuda es nula, no la anyado a la nomina
            if (deuda == null)
            {
                return false;
            }

            // Si la deuda esta cancelada, no la anyado a la nomina
            if (deuda.Cancelado)
            {
                return false;
            }

            if (Deudas == null)
            {
                Deudas = new List<DeudaBase>();
            }

            if (!Deudas.Contains(deuda))
            {
                Deudas.Add(deuda);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Follows the same rules as AnyadirDeuda, except that there is no cancelled check.
        /// </summary>
        public bool AnyadirPlanPension(PlanPensionTrabajador planPension)
        {
            //Si la nomina esta generada, no permitimos anyadir planes de pension
            if (NominaGenerada || planPension == null)
            {
                return false;
            }

            if (PlanesPension == null)
            {
                PlanesPension = new List<PlanPensionTrabajador>();
            }

            if (!PlanesPension.Contains(planPension))
            {
                PlanesPension.Add(planPension);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the public adders, this helper throws instead of returning false: a translated
        /// InvalidOperationException once the payroll is generated, and ArgumentNullException for
        /// null. A duplicate is silently ignored. Its callers pass the result of
        /// ObtenerConceptoSalarialPorCodigo, so a lookup that yields null ends in the exception
        /// here.
        /// </summary>
        private void AnyadirConceptoPorPagoEnEspecie(ConceptoSalarial concepto)
        {
            if (NominaGenerada)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoAnyadirConceptoXNominaGenerada"));
            }

            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            if (ConceptosEspecialesPorEspecie == null)
            {
                ConceptosEspecialesPorEspecie = new List<ConceptoSalarial>();
            }

            if (!ConceptosEspecialesPorEspecie.Contains(concepto))
            {
                ConceptosEspecialesPorEspecie.Add(concepto);
            }
        }

        /// <summary>
        /// Mirrors AnyadirConceptoPorPagoEnEspecie, but for the variations list.
        /// </summary>
        private void AnyadirConceptoPorVariacion(ConceptoSalarial concepto)
        {
            if (NominaGenerada)
            {
                throw new InvalidOperationException(ResourceProviderFactory.TranslateLabel("NoAnyadirConceptoXNominaGenerada"));
            }

            if (concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            if (ConceptosVariaciones == null)
            {
                ConceptosVariaciones = new List<ConceptoSalarial>();
            }

            if (!ConceptosVariaciones.Contains(concepto))
            {
                ConceptosVariaciones.Add(concepto);
            }
        }

        public bool AnyadirConceptoSalarial(ConceptoSalarialTrabajador concepto)
        {
            // Si la nomina esta generada, no permitimos anyadir conceptos salariales
            if (NominaGenerada)
            {
                return false;
            }

            if (concepto == null)
            {
                return false;
            }

            if (ConceptosSalarialesTrabajador == null)
            {
                ConceptosSalarialesTrabajador = new List<ConceptoSalarialTrabajador>();
            }

            #region ClaveCalculo != null

            if ((concepto.ClaveCalculo.GetValueOrDefault() == ClaveCalculoConceptoSalarial.O || concepto.ClaveCalculo.GetValueOrDefault() == ClaveCalculoConceptoSalarial.U))
            {
                if (ConceptosOoU == null)
                {
                    ConceptosOoU = new List<ConceptoSalarialTrabajador>();
                }

                if (!ConceptosOoU.Contains(concepto))
                {
                    ConceptosOoU.Add(concepto);
                    return true;
                }
            }
            else if (concepto.ClaveCalculo.GetValueOrDefault() == ClaveCalculoConceptoSalarial.R || concepto.ClaveCalculo.GetValueOrDefault() == ClaveCalculoConceptoSalarial.I)
            {
                if (ConceptosRoI == null)
                {
                    ConceptosRoI = new List<ConceptoSalarialTrabajador>();
                }

                if (!ConceptosRoI.Contains(concepto))
                {
                    ConceptosRoI.Add(concepto);
                    return true;
                }
            }
            else if (concepto.ClaveCalculo.GetValueOrDefault() == ClaveCalculoConceptoSalarial.N)
            {
                if (ConceptosN == null)
                {
                    ConceptosN = new List<ConceptoSalarialTrabajador>();
                }

                if (!ConceptosN.Contains(concepto))
                {
                    ConceptosN.Add(concepto);
                    return true;
                }
            }
            #endregion

            #region ClaveCalculo == null

            else if (concepto.ConceptoSalarialMaestro != null && !concepto.ConceptoInformativoTrabajadorOrCentro)
            {
                // Duplicates here are found by master code, not by reference, so two different
                // objects with the same Codigo are not both stored. Informative concepts and
                // concepts without a master are rejected. This is the only path that triggers the
                // in-kind concepts, and it checks them against ConceptosSalariales rather than
                // ConceptosSalarialesTrabajador.
                if (!ConceptosSalarialesTrabajador.Select(x => x.ConceptoSalarialMaestro.Codigo).ToList().Contains(concepto.ConceptoSalarialMaestro.Codigo))
                {
                    ConceptosSalarialesTrabajador.Add(concepto);

                    // Añadimos el conceptoConceptosEspeciales
                    AnyadirConceptosEnEspecie(concepto, ConceptosSalariales);

                    return true;
                }
            }

            #endregion

            return false;
        }

        /// <summary>
        /// Adds extra concepts, looked up by code, when the given concept is paid in kind or marks
        /// liquid kinds. Example: code 111 paid in kind with no 292 in the list adds 292. Code 111
        /// with 292 already present adds nothing, because the else-if requires a code other than
        /// 111. Any other in-kind code adds 291 unless it is present. Code 54 is checked
        /// separately, so it can be added on top of either case.
        /// </summary>
        private void AnyadirConceptosEnEspecie(ConceptoSalarialTrabajador concepto, IList<ConceptoSalarialTrabajador> conceptosSalariales)
        {
            if (concepto.PagoEnEspecieTrabajadorOrCentro && concepto.ConceptoSalarialMaestro.Codigo == 111//aqui salario base
                && conceptosSalariales.Where(cs => cs.ConceptoSalarialMaestro.Codigo == 292).Count() == 0)
            {
                var conceptoDiasSalarioEnEspecie = ObtenerConceptoSalarialPorCodigo(292);
                AnyadirConceptoPorPagoEnEspecie(conceptoDiasSalarioEnEspecie);
            }
            else if (concepto.PagoEnEspecieTrabajadorOrCentro && concepto.ConceptoSalarialMaestro.Codigo != 111)
            {
                if (conceptosSalariales.Where(cs => cs.ConceptoSalarialMaestro.Codigo == 291).Count() == 0)
                {
                    var conceptoSalarioEnEspecie = ObtenerConceptoSalarialPorCodigo(291);
                    AnyadirConceptoPorPagoEnEspecie(conceptoSalarioEnEspecie);
                }
            }

            //Para los conceptos donde se indica "ESPECIES LIQUIDAS"
            if (concepto.EspeciesLiquidasTrabajadorOrCentro)
            {
                var conceptoEspeciesLiquidas = ObtenerConceptoSalarialPorCodigo(54);
                AnyadirConceptoPorPagoEnEspecie(conceptoEspeciesLiquidas);
            }
        }

        /// <summary>
        /// There is no NominaGenerada check. An extra payment with key N is refused even when new,
        /// while one with no key is accepted.
        /// </summary>
        public bool AnyadirPagaExtra(PagaExtraTrabajador pagaExtra)
        {
            if (pagaExtra == null)
            {
                return false;
            }

            if (PagasExtra == null)
            {
                PagasExtra = new List<PagaExtraTrabajador>();
            }

            //  Hacemos que las pagas extra de tipo normal no se incluyan cuando son calculadas por anualidad (son trimestrales)
            if (!PagasExtra.Contains(pagaExtra) && (!pagaExtra.ClaveCalculo.HasValue || (pagaExtra.ClaveCalculo.Value != ClaveCalculoPagaExtra.N)))
            {
                PagasExtra.Add(pagaExtra);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A period without a variation is simply appended unless already present. A period with a
        /// variation replaces or splits an existing period. Every non-throwing variation path
        /// returns true.
        /// </summary>
        public bool AnyadirPeriodo(PeriodoCalculoNomina periodo)
        {
            if (periodo == null)
                throw new System.ArgumentNullException("periodo");

            if (PeriodosCalculo == null)
            {
                PeriodosCalculo = new List<PeriodoCalculoNomina>();
            }

            //  Si no tiene variación debemos añadirlo

            if (periodo.Variacion == null)
            {
                if (!this.PeriodosCalculo.Contains(periodo))
                {
                    this.PeriodosCalculo.Add(periodo);
                    return true;
                }
                return false;
            }
            else if (PeriodosCalculo != null && PeriodosCalculo.Count > FechaInicio.TotalDays(FechaFin))
            {
                throw new InvalidOperationException(String.Format(ResourceProviderFactory.TranslateLabel("ErrorCreacionPeriodosMalaConfigIncidenciasPeriodoX"), this.FechaInicio.ToShortDateString()));
            }
            else
            {
                //  Si tiene variación tenemos que buscar el periodo de alta disponible para ajustarle
                //  las fechas y añadirle la variación
                PeriodoCalculoNomina alta = this.GetPeriodoAltaDisponible(periodo);

                if (alta == null)
                {
                    throw new InvalidOperationException(string.Format(ResourceProviderFactory.TranslateLabel("NoPeriodoAltaDisponibleAnyadirVariacion"), periodo.Variacion.Descripcion));
                }
                else if (alta.EsPeriodoDeITParcial && periodo.Variacion != null)
                {
                    this.ModificarPeriodoVariacion(alta, periodo);
                }
                else if (periodo.EsPeriodoDeITParcial && alta.Variacion != null)
                {
                    this.ModificarPeriodoVariacion(alta, periodo);
                }
                else if (alta.EsPeriodoDeEREParcial && periodo.Variacion != null)
                {
                    this.ModificarPeriodoVariacion(alta, periodo);
                }
                else if (periodo.EsPeriodoDeEREParcial && alta.Variacion != null)
                {
                    this.ModificarPeriodoVariacion(alta, periodo);
                }
                else if (alta.EsPeriodoDeERETotal && periodo.Variacion != null && (periodo.Variacion is VariacionPeriodoIT)
                    && (periodo.Variacion as VariacionPeriodoIT).Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad
                    && (periodo.Variacion as VariacionPeriodoIT).PorcentajeITParcial > 0)
                {
                    this.ModificarPeriodoVariacion(alta, periodo);
                }
                else if (periodo.EsPeriodoDeERETotal && alta.Variacion != null && (alta.Variacion is VariacionPeriodoIT)
                    && (alta.Variacion as VariacionPeriodoIT).Tipo == TipoSituacionPeriodoEnum.MaternidadPaternidad
                    && (alta.Variacion as VariacionPeriodoIT).PorcentajeITParcial > 0)
                {
                    this.ModificarPeriodoVariacion(alta, periodo);
                }
                else
                {
                    this.ModificarPeriodoAlta(alta, periodo);
                }
                return true;
            }
        }

        /// <summary>
        /// Candidates are periods with no variation, or whose variation type IsAssignableFrom
        /// VariacionSalariosTramitacion. When either the candidate or the incoming period is a
        /// partial IT, partial ERE or total ERE period with a variation, any period qualifies.
        /// </summary>
        private PeriodoCalculoNomina GetPeriodoAltaDisponible(PeriodoCalculoNomina periodo)
        {
            var periodosAlta = PeriodosCalculo.Where(x =>
            {
                if (x.Variacion == null ||
                    (x.Variacion != null && x.Variacion.GetType().IsAssignableFrom(typeof(VariacionSalariosTramitacion))))
                {
                    return true;
                }
                else
                {
                    return (x.Variacion != null && (x.EsPeriodoDeITParcial || x.EsPeriodoDeEREParcial || x.EsPeriodoDeERETotal))
                        || (periodo.Variacion != null && (periodo.EsPeriodoDeITParcial || periodo.EsPeriodoDeEREParcial || periodo.EsPeriodoDeERETotal));
                }
            });

            // First choice is a candidate that fully contains the new range. FirstOrDefault means
            // list order decides between several containing periods.
            var alta = periodosAlta.FirstOrDefault(x => x.FechaInicio <= periodo.FechaInicio && x.FechaFin >= periodo.FechaFin);

            if (alta == null)
            {
                // The fallback accepts only partial IT, partial ERE or total ERE candidates that
                // start no later and end no later than the new period. Example: candidate 1–20
                // with partial IT and new 10–31 is picked here.
                alta = periodosAlta.FirstOrDefault(x =>
                {
                    if (x.Variacion != null)
                    {
                        if (x.EsPeriodoDeITParcial || x.EsPeriodoDeEREParcial || x.EsPeriodoDeERETotal)
                        {
                            return x.FechaInicio <= periodo.FechaInicio && x.FechaFin >= periodo.FechaFin ||
                                x.FechaInicio <= periodo.FechaInicio && x.FechaFin <= periodo.FechaFin;
                        }
                    }
                    return false;
                });
            }
            return alta;
        }

        /// <summary>
        /// Both of alta's dates are first checked against the contract; the helper may return
        /// adjusted dates, and an invalid date throws with no message. Example: alta 1–31 and new
        /// 10–15 leave alta ending at the end of the 9th, add the new period, and add a tail from
        /// 16 to the adjusted end of alta.
        /// </summary>
        private void ModificarPeriodoAlta(PeriodoCalculoNomina alta, PeriodoCalculoNomina nuevo)
        {
            if (alta == null) throw new ArgumentNullException("alta");

            DateTime fechaFinNomina;
            if (!DiasCalculoNominaHelper.EvaluarFechaFinValida(Ficha.DatosContrato, alta.FechaFin, out fechaFinNomina))
            {
                // Error
                throw new InvalidOperationException();
            }

            DateTime fechaInicioNomina;
            if (!DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(Ficha.DatosContrato, alta.FechaInicio, out fechaInicioNomina))
            {
                // Error
                throw new InvalidOperationException();
            }

            // Identical bounds mean a plain swap, so no trimming or tail is needed for the front
            // part.
            if (alta.FechaInicio == nuevo.FechaInicio && alta.FechaFin == nuevo.FechaFin)
            {
                this.PeriodosCalculo.Remove(alta);
                this.PeriodosCalculo.Add(nuevo);
            }
            else
            {
                // Alta is cut to end just before the new period. It is dropped when that cut ends
                // before the contract-adjusted start or before alta's own start, which happens
                // when the new period starts on or before alta's start.
                DateTime fin = nuevo.FechaInicio.AddDays(-1).EndOfDay();

                if (fin < fechaInicioNomina)
                    this.PeriodosCalculo.Remove(alta);
                else
                {
                    alta.FechaFin = fin;
                    if (alta.FechaFin < alta.FechaInicio)
                        this.PeriodosCalculo.Remove(alta);
                }

                this.PeriodosCalculo.Add(nuevo);
            }

            //  Si la fecha de fin del periodo de alta es mayor
            //  creamos otro periodo de alta desde la fecha de fin del
            //  periodo actual hasta la fecha de fin del periodo de alta
            if (fechaFinNomina > nuevo.FechaFin)
            {
                PeriodoCalculoNomina periodoalta = new PeriodoCalculoNomina()
                {
                    FechaInicio = nuevo.FechaFin.AddDays(1).StartOfDay(),
                    FechaFin = fechaFinNomina,
                    Variacion = alta.EsSalariosTramitacion ? alta.Variacion : null
                };

                // The tail is skipped when any period already shares its start or its end. This is
                // looser than the check in ModificarPeriodoVariacion, which needs both to match.
                if (!PeriodosCalculo.Any(x => x.FechaInicio == periodoalta.FechaInicio || x.FechaFin == periodoalta.FechaFin))
                {
                    this.PeriodosCalculo.Add(periodoalta);
                }
            }
        }

        /// <summary>
        /// Evaluates the payroll's own start and end against the contract rather than alta's dates.
        /// Those bounds are then replaced by alta's dates for ERE, or by the leave start and end
        /// that VariacionPeriodoIT evaluates for partial IT.
        /// </summary>
        private void ModificarPeriodoVariacion(PeriodoCalculoNomina alta, PeriodoCalculoNomina nuevo)
        {
            if (alta == null) throw new ArgumentNullException("alta");

            DateTime fechaInicioNomina, fechaFinNomina;

            if (!DiasCalculoNominaHelper.EvaluarFechaFinValida(this.Ficha.DatosContrato, this.FechaFin, out fechaFinNomina))
            {
                // Error
                throw new InvalidOperationException();
            }

            if (!DiasCalculoNominaHelper.EvaluarFechaDeInicioValida(this.Ficha.DatosContrato, this.FechaInicio, out fechaInicioNomina))
            {
                // Error
                throw new InvalidOperationException();
            }

            //  Tenemos que asignarle la variación de IT/ERE al periodo de alta evaluado del trabajador y la variación
            if (alta.EsPeriodoDeITParcial || alta.EsPeriodoDeEREParcial || alta.EsPeriodoDeERETotal)
            {
                if (alta.EsPeriodoDeEREParcial || alta.EsPeriodoDeERETotal)
                {
                    fechaInicioNomina = alta.FechaInicio;
                    fechaFinNomina = alta.FechaFin;
                }
                else if (alta.EsPeriodoDeITParcial)
                {
                    fechaInicioNomina = (alta.Variacion as VariacionPeriodoIT).EvaluarInicioDeLaBaja(this);
                    fechaFinNomina = (alta.Variacion as VariacionPeriodoIT).EvaluarFinDeLaBaja(this);
                }
                // The incoming variation is kept as the partial-tranche variation, unless one is
                // already set. The new period then takes alta's variation, or alta's tranche
                // variation when alta has none, so the IT/ERE situation becomes the main one.
                nuevo.VariacionTramoParcial = nuevo.VariacionTramoParcial == null ? nuevo.Variacion : nuevo.VariacionTramoParcial;
                nuevo.Variacion = alta.Variacion != null ? alta.Variacion : alta.VariacionTramoParcial;
            }

            // Alta's end is captured before it may be overwritten by the trim below, because the
            // tail range still needs the original value.
            DateTime finAlta = alta.FechaFin;

            if (alta.FechaInicio == nuevo.FechaInicio && alta.FechaFin == nuevo.FechaFin)
            {
                this.PeriodosCalculo.Remove(alta);
                this.PeriodosCalculo.Add(nuevo);
            }
            else
            {
                DateTime fin = nuevo.FechaInicio.AddDays(-1).EndOfDay();

                if (fin < fechaInicioNomina)
                    this.PeriodosCalculo.Remove(alta);
                else
                {
                    alta.FechaFin = fin;
                    if (alta.FechaFin < alta.FechaInicio)
                        this.PeriodosCalculo.Remove(alta);
                }
                this.PeriodosCalculo.Add(nuevo);
            }

            //  Si la fecha de fin del periodo de alta es mayor
            //  creamos otro periodo de alta desde la fecha de fin del
            //  periodo actual hasta la fecha de fin del periodo de alta
            if (fechaFinNomina > nuevo.FechaFin)
            {
                PeriodoCalculoNomina periodoalta = new PeriodoCalculoNomina();
                periodoalta.FechaInicio = nuevo.FechaFin.AddDays(1).StartOfDay();
                // If alta ended no later than nuevo, the tail extends to the evaluated end; otherwise it
                // keeps alta's original end.
                periodoalta.FechaFin = finAlta <= nuevo.FechaFin ? fechaFinNomina : finAlta;
                // A partial ERE or partial IT alta passes its variation on to the tail, a plain
                // alta leaves the tail without one, and any other alta also passes its variation
                // on.
                periodoalta.Variacion = alta.EsPeriodoDeEREParcial || alta.EsPeriodoDeITParcial
                    ? alta.Variacion
                    : alta.EsPeriodoDeAlta
                    ? null
                    : alta.Variacion;

                if (!PeriodosCalculo.Any(x => x.FechaInicio == periodoalta.FechaInicio && x.FechaFin == periodoalta.FechaFin))
                {
                    PeriodosCalculo.Add(periodoalta);
                }
            }
            else if (fechaFinNomina < nuevo.FechaFin)
            {
                PeriodoCalculoNomina periodoVariacion = new PeriodoCalculoNomina();
                periodoVariacion.FechaInicio = fechaFinNomina.AddDays(1).StartOfDay();
                periodoVariacion.FechaFin = nuevo.FechaFin.EndOfDay();
                periodoVariacion.Variacion = nuevo.VariacionTramoParcial;
                // The new period is already in PeriodosCalculo at this point, so shortening the
                // object here also shortens the stored entry.
                nuevo.FechaFin = fechaFinNomina;

                this.AnyadirPeriodo(periodoVariacion);
            }
        }

        #endregion

        #region Metodos con logica void

        /// <summary>
        /// Normaliza el valor para ver si está entre el mínimo del tramo y el máximo del tramo para obtener el porcentaje aplicable
        /// </summary>
        /// <param name="valor">Valor a evaluar</param>
        /// <param name="minimo">Valor mínimo</param>
        /// <param name="maximo">Valor máximo</param>
        /// <returns>El valor mínimo, el máximo o la base del cálculo</returns>
        internal decimal Normalizar(decimal valor, decimal minimo, decimal maximo)
        {
            // Every comparison and the result use Redondear, so the return value is always
            // rounded. Example: valor 5 with limits 10 and 20 gives 10, and valor 15 gives 15,
            // both rounded.
            if (valor.Redondear() < minimo.Redondear())
                return minimo.Redondear();
            else if (valor.Redondear() > maximo.Redondear())
                return maximo.Redondear();
            else
                return valor.Redondear();
        }

        /// <summary>
        /// Returns periods that overlap the given range and count as worked or absence time: alta,
        /// unpaid-leave absenteeism and total strike. Partial ERE alta and partial IT alta periods
        /// count only when VariacionTramoParcial is null. The four Between tests catch overlap in
        /// either direction, including one range inside the other. ToList copies the list first, so
        /// the lazy Where is not affected by later changes to PeriodosCalculo.
        /// </summary>
        internal IEnumerable<PeriodoCalculoNomina> ObtenerPeriodosAlta(DateTime fechaInicio, DateTime fechaFin)
        {
            return this.PeriodosCalculo.ToList().Where(x =>
                (((x.EsPeriodoDeAlta || x.EsPeriodoDeAbsentismoPermisoNoRetribuido || x.EsPeriodoDeHuelgaTotal)
                    && (fechaInicio.Between(x.FechaInicio, x.FechaFin)
                    || fechaFin.Between(x.FechaInicio, x.FechaFin)
                    || x.FechaInicio.Between(fechaInicio, fechaFin)
                    || x.FechaFin.Between(fechaInicio, fechaFin)))
                    || (x.EsPeriodoDeEREParcialAlta
                        && x.VariacionTramoParcial == null
                        && (fechaInicio.Between(x.FechaInicio, x.FechaFin)
                        || fechaFin.Between(x.FechaInicio, x.FechaFin)
                        || x.FechaInicio.Between(fechaInicio, fechaFin)
                        || x.FechaFin.Between(fechaInicio, fechaFin)))
                     || (x.EsPeriodoDeITParcialAlta
                         && x.VariacionTramoParcial == null
                         && (fechaInicio.Between(x.FechaInicio, x.FechaFin)
                         || fechaFin.Between(x.FechaInicio, x.FechaFin)
                         || x.FechaInicio.Between(fechaInicio, fechaFin)
                         || x.FechaFin.Between(fechaInicio, fechaFin))))
                    );
        }

        #endregion

    }
}
