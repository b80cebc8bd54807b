/*
 * Makes sure a BonificacionImporte with Codigo "FM" exists, creating and adding it only when the
 * lookup finds none, then points every Bonificacion whose CodigoPorcentajeImporte is "FM" at it
 * and saves once. A second run finds the existing row and only relinks.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Adds the fixed monthly amount kind ("FM", read by the bonus calculator factory) and links the
    /// bonuses whose CodigoPorcentajeImporte names it.
    /// </summary>
    public class BonificacionFijoMensualUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 1, 1, 10, 0, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            var fijoMensual = context.Set<BonificacionImporte>().FirstOrDefault(x => x.Codigo == "FM");
            if (fijoMensual == null)
            {
                fijoMensual = context.Set<BonificacionImporte>().Create();
                fijoMensual.Codigo = "FM";
                fijoMensual.Descripcion = "Fijo mensual";
                context.Set<BonificacionImporte>().Add(fijoMensual);
            }

            // ToList loads the matching bonuses before the loop assigns to them; a newly created
            // fijoMensual is only added so far, so its insert and these links are committed
            // together by the single SaveChanges.
            foreach (var bonificacion in context.Set<Bonificacion>().Where(b => b.CodigoPorcentajeImporte == "FM").ToList())
            {
                bonificacion.PorcentajeImporte = fijoMensual;
            }

            context.SaveChanges();
        }
    }
}
