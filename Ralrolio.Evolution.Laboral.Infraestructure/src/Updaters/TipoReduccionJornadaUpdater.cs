/*
 * Adds four TipoReduccionJornada entries when they are missing: RJEstatutaria8,
 * FlexibilidadHoraria, RJEstatutaria8PorCento and RJEstatutariaExtraordianria. Each is checked by
 * its enum Value against the database, built by TipoReduccionJornadaFactory when absent and queued
 * with Add. A single SaveChanges at the end stores all new rows together, so a failed save adds
 * none of them.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Core.Infraestructure.Data.Populaters;

using Ralrolio.Evolution.Laboral.Domain.Business.Interfaces;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;

using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using EntityFramework.Utilities.Seeder;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;


namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class TipoReduccionJornadaUpdater : IUpdater
    {
        #region Implementation of IUpdater

        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2024, 12, 12, 10, 0, 0); }
        }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Any runs as a database query, so rows added earlier in this method but not yet saved
            // are not seen. This causes no clash because each check looks for a different Value.
            if (!context.Set<TipoReduccionJornada>().Any(x => x.Value == TipoReduccionJornadaEnum.RJEstatutaria8))
            {
                var entity = TipoReduccionJornadaFactory.CreateTipoReduccionJornada(TipoReduccionJornadaEnum.RJEstatutaria8);
                context.Set<TipoReduccionJornada>().Add(entity);
            }

            if (!context.Set<TipoReduccionJornada>().Any(x => x.Value == TipoReduccionJornadaEnum.FlexibilidadHoraria))
            {
                var entity = TipoReduccionJornadaFactory.CreateTipoReduccionJornada(TipoReduccionJornadaEnum.FlexibilidadHoraria);
                context.Set<TipoReduccionJornada>().Add(entity);
            }

            if (!context.Set<TipoReduccionJornada>().Any(x => x.Value == TipoReduccionJornadaEnum.RJEstatutaria8PorCento))
            {
                var entity = TipoReduccionJornadaFactory.CreateTipoReduccionJornada(TipoReduccionJornadaEnum.RJEstatutaria8PorCento);
                context.Set<TipoReduccionJornada>().Add(entity);
            }

            if (!context.Set<TipoReduccionJornada>().Any(x => x.Value == TipoReduccionJornadaEnum.RJEstatutariaExtraordianria))
            {
                var entity = TipoReduccionJornadaFactory.CreateTipoReduccionJornada(TipoReduccionJornadaEnum.RJEstatutariaExtraordianria);
                context.Set<TipoReduccionJornada>().Add(entity);
            }


            // Runs even when all four entries already exist, and then nothing is pending and
            // nothing is written. For example, if only FlexibilidadHoraria is present, three rows
            // are inserted here.
            context.SaveChanges();
        }

        #endregion
    }
}
