/*
 * Prices a per-hour salary concept as Importe times the month's accrued hours, capped at the
 * contract's daily hours times the accrued days. The capped hours are stored in numHorasMes during
 * DoCalcularImporte and reported as units by DoCrearConcepto. Overtime, night, holiday and
 * holiday-night concepts get no amount here. For extra pays and settlements it uses one of three
 * hour counts: the annual contract hours, a guarantee daily average, or the category or calendar
 * hours.
 */
using System;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ConceptosSalariales;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using System.Linq;
using ResourceProviders = Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.ConceptoCalculators
{
    public class ValorHoraMaximoHorasMensualJornadaLaboralCalculator : ConceptoSalarialTrabajadorCalculator
    {
        /// <summary>
        /// Capped hours from the last DoCalcularImporte run on this instance, assigned only there
        /// and read by DoCrearConcepto as the line's units.
        /// </summary>
        private decimal numHorasMes;

        public ValorHoraMaximoHorasMensualJornadaLaboralCalculator(ConceptoSalarialTrabajador concepto)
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
            var horasDevengadas = calculo.HorasDevengadas;
            // Cap example: with 20 accrued days at 8 hours per day, 170 accrued hours become 160,
            // and at an Importe of 10 the amount is 1600; 150 accrued hours would stay at 150.
            if (horasDevengadas > calculo.DiasDevengados * calculo.Ficha.DatosContrato.HorasTrabajoDia)
            {
                numHorasMes = calculo.DiasDevengados * calculo.Ficha.DatosContrato.HorasTrabajoDia.Safe();
            }
            else
            {
                numHorasMes = calculo.HorasDevengadas;
            }

            decimal importe = 0;
            // Only ordinary hours are priced, so any of these four flags leaves the amount at 0.
            if (!concepto.EsHoraExtra()
                && !concepto.EsNocturnidad()
                && !concepto.EsFestividad()
                && !concepto.EsFestividadNocturna()
                )
            {
                importe = concepto.Importe * numHorasMes;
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

            // No overtime calculator is consulted here; the line's units are the numHorasMes
            // stored when the amount was computed.
            decimal importe = this.CalcularImporte(calculo);
            Concepto conceptoRet = NominasFactory.CrearConceptoSalarialNomina(concepto.ConceptoSalarialMaestro.Codigo.ToString(),
                concepto.ConceptoSalarialMaestro.Descripcion, numHorasMes, concepto.Importe,
                    importe,
                    0m, false, concepto.EsHoraExtra(), claveCalculo: concepto.ClaveCalculo);

            return conceptoRet;
        }

        /// <inheritdoc cref="ConceptoSalarialTrabajadorCalculator.DoCalcularImporteConceptoPagasFiniquitos"/>
        public override decimal DoCalcularImporteConceptoPagasFiniquitos(ICalculoNomina calculo, decimal? dias = null,
               bool finiquito = false, bool vacaciones = false, bool pagaExtra = false, bool garantia = false,
               DateTime? diaGarantia = null)
        {
            decimal importe = 0;

            if (this.concepto == null)
            {
                throw new ArgumentNullException("concepto");
            }

            // calculo must be a CalculoNominaBase for the guarantee and plain branches, because
            // the as-cast yields null otherwise.
            var calCulo = calculo as CalculoNominaBase;
            if (finiquito)
            {
                // A settlement uses Importe times the annual hours, which are the N concept
                // amounts plus the contract hours over the calendar year.
                var horasAnual = CalcularHorasAnual(calculo);
                importe = this.concepto.Importe * horasAnual;
            }
            else
            {
                if (garantia)
                {
                    // Worked hours are averaged over the days that have a workday distribution,
                    // using 1 when there are none: an Importe of 10, 40 hours and 5 days give 80.
                    var horasDevengadas = garantia ? calCulo.HorasTrabajadas : calculo.HorasDevengadas;
                    var diasDevengados = calCulo.ObtenerDiasConDistribucionJornada(calculo.FechaInicio, calculo.FechaFin);
                    importe = concepto.Importe * horasDevengadas / (garantia ? (diasDevengados > 0 ? diasDevengados : 1)
                                                                             : (dias != null && dias.Value > 0 ? dias.Value : 0));
                }
                else
                {
                    var calculoNomina = calculo as CalculoNominaBase;
                    var categoriaConvenio = calculoNomina.Ficha.DatosIdentificacion.CategoriaConvenio;
                    // The year's calendar must exist even if category hours are used, since this
                    // check comes first; category hours are taken whenever they are present,
                    // including zero.
                    var calendario = calculoNomina.Ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios
                   .FirstOrDefault(c => c.Ejercicio == calCulo.FechaInicio.Year);
                    if (calendario == null)
                    {
                        throw new ArgumentNullException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoExisteCalendario") + calculo.FechaInicio.Year.ToString());
                    }
                    var numHoras = (categoriaConvenio != null && categoriaConvenio.HorasTrabajo != null) ? categoriaConvenio.HorasTrabajo.Value : calendario != null ? calendario.HorasTrabajo : 8;
                    importe = concepto.Importe * numHoras;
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
            // The period covers the whole calendar year of FechaInicio, from the start of 1
            // January to the end of 31 December, using that year's center calendar or null if
            // there is none.
            var fechaInicio = new DateTime(calculo.FechaInicio.Year, 1, 1).StartOfDay();
            var fechaFin = fechaInicio.AddYears(1).AddDays(-1).EndOfDay();

            result += datosContrato.CalcularNumHorasEntreFechas(calculo.Centro.DatosCalendarios.
                FirstOrDefault(c => c.Ejercicio == fechaInicio.Year),
                        fechaInicio, fechaFin);

            return result;
        }
    }
}
