/*
 * Derives an extra pay from a gross hourly rate. It looks up the payroll's pay days and a daily
 * hours figure, then builds a proportional amount from rate × hours × days, paired with rate ×
 * hours as the daily figure.
 */
namespace Ralrolio.Evolution.Laboral.Domain.Business.Implementations.PagaExtraCalculators.Trabajador
{
    using System;
    using System.Linq;
    using Factories.Trabajadores;
    using Calculos;
    using Entities.Trabajadores.PagasExtra;
    using Business.Interfaces;
    using ResourceProviders = Core.Infraestructure.Utils.ResourceProviders;

    internal class ImporteBrutoHoraProporcionalCalculator : IImportePagaExtraTrabajadorCalculator
    {
        private PagaExtraTrabajador pagaExtra;
        internal ImporteBrutoHoraProporcionalCalculator(PagaExtraTrabajador pagaExtra)
        {
            this.pagaExtra = pagaExtra;
        }

        public ImportePagaExtraTrabajador CalcularImporte(CalculoNominaBase calculoNomina)
        {
            decimal diasDePaga = calculoNomina.ObtenerDiasPagaSegunLaTarifa(this.pagaExtra.PagaExtraCentro);
            var categoria = calculoNomina.Ficha.DatosIdentificacion.CategoriaConvenio;
            // Takes the first work-centre calendar whose year matches the payroll start year. If
            // no calendar matches, the calculation stops with an ArgumentNullException naming that
            // year.
            var datosCalendario = calculoNomina.Ficha.DatosIdentificacion.CentroTrabajo.DatosCalendarios.Where(c => c.Ejercicio == calculoNomina.FechaInicio.Year).FirstOrDefault();

            if (datosCalendario == null)
            {
                throw new ArgumentNullException(ResourceProviders.ResourceProviderFactory.TranslateLabel("NoExisteCalendario") + " " + calculoNomina.FechaInicio.Year.ToString());
            }

            // Hours come from the agreement category when it defines them, otherwise from that
            // year's calendar.
            decimal horasDeTrabajo = (categoria != null && categoria.HorasTrabajo.HasValue)
                ? categoria.HorasTrabajo.Value
                : (datosCalendario != null) ? datosCalendario.HorasTrabajo : 8;

            // Example: 12 per hour, 8 hours and 180 days give 17280, with 96 as the daily figure.
            decimal importeLiquido = this.pagaExtra.ImporteFijo.Value * horasDeTrabajo * diasDePaga;
            decimal importeBruto = this.pagaExtra.ImporteFijo.Value * horasDeTrabajo;
            return TrabajadorFactory.CreaImportePagaExtraTrabajadorProporcional(importeLiquido, importeBruto);
        }
    }
}
