/*
 * Makes sure the address type with id "CEN", described as "Centro de trabajo", exists. It is
 * created through DomicilioFactory and saved only when missing, so repeated runs add nothing.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;

using Ralrolio.Evolution.Domain.Factories.Empresas;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class TipoDomicilioUpdater : IUpdater
    {
        #region Implementation of IUpdater

        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2023, 05, 17, 10, 0, 0); }
        }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // ToList loads the whole TipoDomicilio table before Any, so the id check runs in
            // memory rather than in the query.
            if (!context.Set<TipoDomicilio>().ToList().Any(x => x.Id == "CEN"))
            {
                var newEntity = DomicilioFactory.CreateTipoDomicilio();
                newEntity.SetId("CEN");
                newEntity.Descripcion = "Centro de trabajo";
                context.Set<TipoDomicilio>().AddOrUpdate(newEntity);
                context.SaveChanges();
            }

        }

        #endregion
    }
}
