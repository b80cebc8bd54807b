/*
 * Corrects the start and end dates of recent payrolls for workers who have more than one active
 * record in the same month. For each payroll it builds a candidate period from its start date to
 * the end of that month. The payroll's record then adjusts that period, and the result is kept
 * only if it stays within a single month. An exception in one payroll is swallowed so the loop
 * goes on, and all changes are saved together at the end.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Linq;
    using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;

    using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

    /// <summary>
    /// Actualizador de las fechas de las nóminas.
    /// </summary>
    internal class ActualizarFechasNominasUpdater : IUpdater
    {
        /// <summary>
        /// Gets la fecha de última actualización del actualizador.
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2019, 11, 11, 10, 0, 0);

        /// <summary>
        /// Ajusta las fechas de las nóminas de trabajadores con más de una ficha activa en el mismo mes.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Keeps payrolls starting in the current year or the one before: with the clock in
            // year Y, payrolls starting in Y-1 or Y are loaded.
            var sueldos = context.Set<Nomina>().Where(x => x.FechaInicio.Year >= DateTime.Now.Year - 1).ToList();
            // When nothing is loaded, SaveChanges is not called.
            if (sueldos.Count > 0)
            {
                foreach (var sueldo in sueldos)
                {
                    try
                    {
                        DateTime fechaInicio = sueldo.FechaInicio;
                        DateTime fechaFin = sueldo.FechaFin;
                        bool tieneMultiplesFichas = sueldo.Trabajador.TieneMasDeUnaFichaActivaMismoMes(fechaInicio, fechaFin);
                        // Both the worker-level same-month check and a count of more than one
                        // record must hold.
                        if (tieneMultiplesFichas && sueldo.Trabajador.Fichas.Count > 1)
                        {

                            // Rebuilding from year, month and day drops the time of day.
                            DateTime fechainicio = new DateTime(fechaInicio.Year, fechaInicio.Month, fechaInicio.Day);
                            // Last day of the start month: the first of the month plus one month
                            // minus one day, so a start on the 15th of a 30-day month gives an end
                            // on the 30th.
                            DateTime fechafin = new DateTime(fechaInicio.Year, fechaInicio.Month, 1).AddMonths(1).AddDays(-1);
                            // Both bounds are passed by reference, so the record can move either
                            // of them.
                            sueldo.Ficha.GetPeriodoCalculo(ref fechainicio, ref fechafin);
                            // A period that now spans two months is discarded, and the payroll
                            // keeps its original dates.
                            if (fechainicio.Year == fechafin.Year && fechainicio.Month == fechafin.Month)
                            {
                                sueldo.FechaInicio = fechainicio;
                                sueldo.FechaFin = fechafin;
                                context.Set<Nomina>().AddOrUpdate(sueldo);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                // Exceptions thrown here are outside the per-payroll try block and are not caught.
                context.SaveChanges();
            }
        }
    }
}
