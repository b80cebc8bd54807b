/*
 * Gives each worker ficha one calculation condition for every existing calculation type. All
 * fichas and all types are loaded once, and the same type list is checked against each ficha. A
 * ficha is filled only when its parameter chain has no nulls and holds fewer than 44 conditions.
 * For each type that no condition references by Id, a condition built by the factory is added to
 * the collection, and Update itself never calls SaveChanges.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters;

public class TipoCondicionCalculoTraspasoUpdater : IUpdater
{
    public DateTime UltimaActualizacion => new DateTime(2024, 12, 11, 10, 0, 0);

    public void Update<TContext>(TContext context) where TContext : DbContext
    {
        TrabajadorFactory trabajadorFactory = new TrabajadorFactory();
        List<Ficha> fichas = context.Set<Ficha>().ToList();
        IList<TipoCondicionCalculoTrabajador> tipos = context.Set<TipoCondicionCalculoTrabajador>().ToList();

        foreach (Ficha trabajador in fichas)
        {
            // A null anywhere in the chain skips the ficha, and a ficha with 44 or more conditions
            // is left as it is.
            if (trabajador.DatosParametros != null && trabajador.DatosParametros.IndicadoresCalculo != null
                && trabajador.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador != null
                    && trabajador.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Count < 44)
            {
                foreach (TipoCondicionCalculoTrabajador tipoCondicionCalculoTrabajador in tipos)
                {
                    // Types are matched by Id and typeless conditions never match, so a ficha with
                    // types 1 and 2 gets one new condition when types 1, 2 and 3 exist.
                    if (!trabajador.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Any(x => x.CondicionCalculo != null && x.CondicionCalculo.Id == tipoCondicionCalculoTrabajador.Id))
                    {
                        CondicionCalculoTrabajador condicionCalculoTrabajador = TrabajadorFactory.CreateCondicionCalculoTrabajador(tipoCondicionCalculoTrabajador);
                        trabajador.DatosParametros.IndicadoresCalculo.CondicionesCalculoTrabajador.Add(condicionCalculoTrabajador);
                    }
                }
            }
        }
    }
}
