/*
 * Makes sure that TipoCausaBajaCertEmpresa rows with Codigo 34 and 35 exist. Each missing row is
 * built by TipoCausaBajaCertEmpresaFactory from the matching enum value. Rows that are already
 * present are left unchanged. Nothing is saved here.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System;
using System.Data.Entity;
using System.Linq;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System.Data.Entity.Migrations;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class TipoCausaBajaCertEmpresaUpdater : IUpdater
    {
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2023, 6, 28, 10, 0, 0); }
        }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // The lookup goes by Codigo, not by Id, so a stored row with code 34 skips creation.
            TipoCausaBajaCertEmpresa causa = context.Set<TipoCausaBajaCertEmpresa>().Where(x => x.Codigo == 34).FirstOrDefault();
            if (causa == null)
            {
                causa = TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.SinDerechoIndemnizacionBajaVoluntaria);
                // AddOrUpdate matches on the entity key, so it inserts the row unless one with the
                // same key is already stored.
                context.Set<TipoCausaBajaCertEmpresa>().AddOrUpdate(causa);
            }
            // Code 35 is checked on its own, whether or not code 34 was found.
            TipoCausaBajaCertEmpresa causa2 = context.Set<TipoCausaBajaCertEmpresa>().Where(x => x.Codigo == 35).FirstOrDefault();
            if (causa2 == null)
            {
                causa2 = TipoCausaBajaCertEmpresaFactory.CreateTipoCausaBajaCertEmpresa(TipoCausaBajaCertEmpresaEnum.VencimientoObra);
                context.Set<TipoCausaBajaCertEmpresa>().AddOrUpdate(causa2);
            }
        }
    }
}
