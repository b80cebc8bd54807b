/*
 * Ensures the BajaPorFallecimiento TipoCausaBajaCendar entry exists. It looks the record up by the
 * enum's integer code and, when none is found, builds it with the factory and stages it with
 * AddOrUpdate.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;

using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System.Data.Entity;
using System.Data.Entity.Migrations;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class TipoCausaBajaCendarsUpdater : IUpdater
    {
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2020, 02, 27, 10, 00, 00); }
        }

         public void Update<TContext>(TContext context)
            where TContext : DbContext
        {
            var tipoCausaBajaCendar = context.Set<TipoCausaBajaCendar>().Where(x => x.Codigo == (int)TipoCausaBajaCendarEnum.BajaPorFallecimiento).FirstOrDefault();
            if (tipoCausaBajaCendar == null)
            {
                var nuevotipoCausaBajaCendar = TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.BajaPorFallecimiento);
                // Only stages the entity in the context, since this method never calls
                // SaveChanges. An existing record is left untouched because this branch runs only
                // when the lookup returned null.
                context.Set<TipoCausaBajaCendar>().AddOrUpdate(nuevotipoCausaBajaCendar);
            }
        }
    }
}
