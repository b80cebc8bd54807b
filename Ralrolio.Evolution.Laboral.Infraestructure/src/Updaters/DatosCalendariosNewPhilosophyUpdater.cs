using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Calendar data now hangs from each centre, one row per year (migration ChangeCalendarioPhilosophy
    /// dropped the centres' single link): a centre left without any gets the default one for the current year.
    /// </summary>
    public class DatosCalendariosNewPhilosophyUpdater : IUpdater
    {
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            foreach (var centro in context.Set<Centro>().ToList().Where(c => c.DatosCalendarios == null || c.DatosCalendarios.Count == 0))
            {
                var datosCalendario = CentroFactory.CreateDatosCalendario();
                datosCalendario.Ejercicio = DateTime.Now.Year;
                centro.WithDatosCalendario(datosCalendario);
            }

            context.SaveChanges();
        }
    }
}
