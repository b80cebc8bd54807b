/*
 * Prices a per-hour salary concept for one payroll calculation: the amount is the concept's
 * Importe times a number of hours. For the monthly amount and the payroll line, a matching
 * overtime calculator from ConceptoHorasExtraFactory takes over when one exists. Otherwise the
 * accrued hours are used, and the hour count is kept in numHorasMes so DoCrearConcepto can report
 * it as units next to the computed amount. Extra pays and settlements take their hours from one of
 * four sources: the annual contract hours, a part-time share of the category or calendar hours, a
 * guarantee daily average, or the plain category or calendar hours.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Calculos.Particularidades;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using ResourceProviders = Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    public class ValorHoraConceptoTrabajadorCalculator : ConceptoSalarialTrabajadorCalculator
    {
        /// <summary>
        /// Hours used by the last DoCalcularImporte run on this instance, and assigned only there;
        /// DoCrearConcepto reads it as the units of the payroll line, so the value belongs to the
        /// calculation this instance priced last.
        /// </summary>
        private decimal numHorasMes;
        public ValorHoraConceptoTrabajadorCalculator(ConceptoSalarialTrabajador concepto)
            : base(concepto)
        {
            ExcluidoReduccionSalarial = true;
        }

        public override decimal DoCalcularImporte(ICalculoNomina calculo)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }
            // When the master concept has its own overtime calculator for this calculation, the
            // whole amount comes from it and numHorasMes is left as it was.
            var calculadorHoraExtra = ConceptoHorasExtraFactory.ObtenerCalculadorHorasExtra(concepto.ConceptoSalarialMaestro, calculo);
            if (calculadorHoraExtra != null)
            {
                return calculadorHoraExtra.CalcularImporte(calculo);
            }

            // Worked example: an Importe of 12.5 per hour and 160 accrued hours give 12.5 * 160 =
            // 2000.
            numHorasMes = calculo.HorasDevengadas;
            if (this.concepto == null)
            {
                throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularClaveH"));
            }

            // The amount stays 0 for concepts flagged as overtime, so only ordinary hours are
            // priced here.
            decimal importe = 0;
            //Prohibir el cálculo de las horas extra estructurales según devengo
            if (!concepto.EsHoraExtra())
            {
                importe = this.concepto.Importe * numHorasMes;
            }
            return importe;
        }

        ///<inheritdoc cref="IConceptoCalculator.DoCrearConcepto"/>
        public override Concepto DoCrearConcepto(ICalculoNomina calculo)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }
            // Same delegation as in DoCalcularImporte, so an overtime concept builds its whole
            // payroll line through its own calculator.
            var calculadorHoraExtra = ConceptoHorasExtraFactory.ObtenerCalculadorHorasExtra(concepto.ConceptoSalarialMaestro, calculo);
            if (calculadorHoraExtra != null)
            {
                return calculadorHoraExtra.CrearConcepto(calculo);
            }

            // numHorasMes is read after this call, so the line's units are the hours stored while
            // pricing rather than a value recomputed here.
            decimal importe = this.CalcularImporte(calculo);
            // The line carries the master code as text, the description, the hours as units, the
            // hourly Importe as price and the computed amount; the overtime flag and the
            // calculation key are copied from the worker's concept.
            Concepto conceptoRet = NominasFactory.CrearConceptoSalarialNomina(concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                concepto.ConceptoSalarialMaestro.Descripcion, numHorasMes, concepto.Importe,
                    importe,
                    0m, false, concepto.EsHoraExtra(), claveCalculo: concepto.ClaveCalculo);

            return conceptoRet;
        }

        /// <summary>
        /// Devuelve si es un concepto con descuento
        /// </summary>
        /// <param name="calculo"></param>
        /// <returns></returns>
        protected override bool EsDescuento(ICalculoNomina calculo)
        {
            // Looks up the worker's concept for the same master concept in the calculation; a
            // missing entry counts as no discount.
            var conceptoTrabajador = calculo.GetConceptoSalarialTrabajador(concepto.ConceptoSalarialMaestro);
            return conceptoTrabajador != null && conceptoTrabajador.EsDescuentoTrabajadorOrCentro;
        }

        /// <inheritdoc cref="ConceptoSalarialTrabajadorCalculator.DoCalcularImporteConceptoPagasFiniquitos"/>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null,
                                                                 bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false,
                                                                 DateTime? diaGarantia = null)
        {
            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            decimal importe = 0;

            // A settlement prices a full year of hours: Importe times the annual hours from
            // CalcularHorasAnual.
            if (finiquito)
            {
                var horasAnual = CalcularHorasAnual(calculo);
                importe = this.concepto.Importe * horasAnual;
            }
            else
            {
                // Part-time branch: the coefficient is read in thousandths, so only values
                // strictly between 0 and 1000 qualify, and the particularity must also be enabled
                // for the calculation.
                if (calculo.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue && calculo.Ficha.DatosContrato.CoeficienteTiempoParcial > 0
                    && calculo.Ficha.DatosContrato.CoeficienteTiempoParcial < 1000
                    && calculo.AplicaParticularidad(ParticularidadesEnum.CalculoPagasExtrasVacacionesNoDisfrutadasPorCoeficienteParcialidad))
                {
                    decimal horasTrabajo = 0;
                    // Hours come from the agreement category when they are positive; otherwise
                    // they come from the work center calendar for the year of FechaInicio, which
                    // must exist.
                    if (calculo.Ficha.DatosIdentificacion.CategoriaConvenio != null && calculo.Ficha.DatosIdentificacion.CategoriaConvenio.HorasTrabajo != null
                        && calculo.Ficha.DatosIdentificacion.CategoriaConvenio.HorasTrabajo > 0)
                    {
                        horasTrabajo = calculo.Ficha.DatosIdentificacion.CategoriaConvenio.HorasTrabajo.Value;
                    }
                    else
                    {
                        var calendario = calculo.Ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios
                        .FirstOrDefault(x => x.Ejercicio == calculo.FechaInicio.Year);
                        if (calendario == null)
                        {
                            throw new ArgumentNullException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoExisteCalendario") + " " + calculo.FechaInicio.Year.ToString());
                        }
                        horasTrabajo = calendario.HorasTrabajo;
                    }
                    decimal horasParcial = horasTrabajo;
                    if (calculo.Ficha.DatosContrato.CoeficienteTiempoParcial.HasValue
                       && calculo.Ficha.DatosContrato.CoeficienteTiempoParcial > 0 && calculo.Ficha.DatosContrato.CoeficienteTiempoParcial < 1000)
                    {
                        // Example: 8 category hours with coefficient 500 give 8 * 500 / 1000 = 4
                        // hours, and at an Importe of 10 the amount is 40.
                        horasParcial = horasTrabajo * calculo.Ficha.DatosContrato.CoeficienteTiempoParcial.Value / 1000;
                    }


                    importe = this.concepto.Importe * horasParcial;
                }
                else
                {
                    if (garantia)
                    {
                        // calculo must be a CalculoNominaBase here, because the as-cast yields
                        // null otherwise; with garantia true, worked hours are averaged over the
                        // days that have a workday distribution, using 1 when there are none.
                        var horasDevengadas = garantia ? (calculo as CalculoNominaBase).HorasTrabajadas : calculo.HorasDevengadas;
                        var diasDevengados = (calculo as CalculoNominaBase).ObtenerDiasConDistribucionJornada(calculo.FechaInicio, calculo.FechaFin);
                        // Example: an Importe of 10, 40 worked hours and 5 distribution days give
                        // 10 * 40 / 5 = 80.
                        importe = concepto.Importe * horasDevengadas / (garantia ? (diasDevengados > 0 ? diasDevengados : 1)
                                                                                 : (dias != null && dias.Value > 0 ? dias.Value : 0));
                    }
                    else
                    {
                        var calculoNomina = calculo as CalculoNominaBase;
                        var categoriaConvenio = calculoNomina.Ficha.DatosIdentificacion.CategoriaConvenio;
                        // The calendar for the year must exist even when the category supplies the
                        // hours, because this check runs first.
                        var calendario = calculoNomina.Ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios
                       .FirstOrDefault(c => c.Ejercicio == calculoNomina.FechaInicio.Year);
                        if (calendario == null)
                        {
                            throw new ArgumentNullException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoExisteCalendario") + " " + calculo.FechaInicio.Year.ToString());
                        }
                        // Unlike the part-time branch, category hours are taken whenever they are
                        // present, including zero.
                        var numHoras = (categoriaConvenio != null && categoriaConvenio.HorasTrabajo != null) ? categoriaConvenio.HorasTrabajo.Value : calendario != null ? calendario.HorasTrabajo : 8;
                        importe = concepto.Importe * numHoras;
                    }
                }
            }
            return importe;
        }

        /// <summary>
        /// Horas al año
        /// </summary>
        /// <returns></returns>
        private static decimal CalcularHorasAnual(ICalculoNomina calculo)
        {
            if (calculo == null)
            {
                throw new ArgumentNullException("calculo");
            }
            // Both the center and its calendars are required, and each missing piece raises its
            // own translated error.
            var centro = calculo.Centro;
            if (centro == null)
            {
                throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularConceptoXTrabajadorSinCentro"));
            }
            if (centro.DatosCalendarios == null)
            {
                throw new InvalidOperationException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoCalcularImporteConceptoNoHorasJornadaCentro"));
            }

            decimal result = 0;

            //Si el trabajador tiene conceptos del tipo N, estos se suman a las horas del contrato (según calendario) para obtener las horas anuales
            if (calculo.TieneConceptosN)
            {
                // The amounts of the N concepts are added as hours before the contract hours.
                foreach (var conceptoN in calculo.ConceptosN)
                {
                    result += conceptoN.Importe;
                }
            }
            var datosContrato = calculo.Ficha.DatosContrato;
            // The period is the whole calendar year of FechaInicio, from the start of 1 January to
            // the end of 31 December, so a settlement in any month prices the full year.
            var fechaInicio = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();
            var fechaFin = fechaInicio.AddYears(1).AddDays(-1).EndOfDay();

            // The calendar passed is the center's entry for that year, or null when there is none.
            result += datosContrato.CalcularNumHorasEntreFechas(calculo.Centro.DatosCalendarios.
                FirstOrDefault(c => c.Ejercicio == fechaInicio.Year),
                        fechaInicio, fechaFin);

            return result;
        }
    }
}
