/*
 * Applies two one-off data changes to the Regimen table through any DbContext. Update first
 * removes the regimens with social security codes 0132 to 0137. It then adds a General regimen
 * with code 0138 if none exists. Both steps look rows up by CodigoSeguridadSocial and act only
 * when the lookup calls for it, so running Update again does not change data it has already
 * changed.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    using System.Data.Entity;
    using System.Data.Entity.Migrations;
    using System.Linq;
    using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
    using System;
    using System.Collections.Generic;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
    using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;    
    using System.Data;
    using System.Linq.Expressions;    

    /// <summary>
    /// Data updater for Regimen
    /// </summary>
    public class RegimenesUpdater : IUpdater
    {
        /// <summary>
        /// Builds and returns the same fixed timestamp on every read; the value does not depend on
        /// any data.
        /// </summary>
        public DateTime UltimaActualizacion { get => new DateTime(2017, 9, 18, 10, 00, 00); }

      

        /// <inheritdoc/>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Removals run first and are only marked on the context. The SaveChanges call inside
            // the next step, when it adds the 0138 row, writes those removals together with that
            // insert.
            this.EliminacionDeAlgunosRegimenesParaPonerlosComoSistemaEspecial20170221(context);

            this.AnyadirRegimenGeneralSistemaEspecialEmpleadosHogar20171809(context);
        }

        private void EliminacionDeAlgunosRegimenesParaPonerlosComoSistemaEspecial20170221(DbContext context)
        {
            {
                // FirstOrDefault yields null when no row has the code, so a missing regimen is
                // skipped. If several rows share a code, only the first one found is removed. The
                // blocks below follow the same pattern for each further code.
                var rEstibadores = context.Set<Regimen>().Where(r => r.CodigoSeguridadSocial.Equals("0132")).FirstOrDefault();
                if (rEstibadores != null)
                {
                    context.Set<Regimen>().Remove(rEstibadores);
                }
            }

            {
                var rMineria = context.Set<Regimen>().Where(r => r.CodigoSeguridadSocial.Equals("0133")).FirstOrDefault();
                if (rMineria != null)
                {
                    context.Set<Regimen>().Remove(rMineria);
                }
            }

            {
                var rCarbon = context.Set<Regimen>().Where(r => r.CodigoSeguridadSocial.Equals("0134")).FirstOrDefault();
                if (rCarbon != null)
                {
                    context.Set<Regimen>().Remove(rCarbon);
                }
            }

            {
                var rEspectaculo = context.Set<Regimen>().Where(r => r.CodigoSeguridadSocial.Equals("0135")).FirstOrDefault();
                if (rEspectaculo != null)
                {
                    context.Set<Regimen>().Remove(rEspectaculo);
                }
            }

            {
                var rAgricolaTemporal = context.Set<Regimen>().Where(r => r.CodigoSeguridadSocial.Equals("0136")).FirstOrDefault();
                if (rAgricolaTemporal != null)
                {
                    context.Set<Regimen>().Remove(rAgricolaTemporal);
                }
            }

            {
                var rGruistas = context.Set<Regimen>().Where(r => r.CodigoSeguridadSocial.Equals("0137")).FirstOrDefault();
                if (rGruistas != null)
                {
                    context.Set<Regimen>().Remove(rGruistas);
                }
            }
        }

        private void AnyadirRegimenGeneralSistemaEspecialEmpleadosHogar20171809(DbContext context)
        {
            // Looks up code 0138 first, so this method creates the row at most once. An existing
            // row is left as it is, including its current description.
            var rEmpleadosHogar = context.Set<Regimen>().Where(r => r.CodigoSeguridadSocial.Equals("0138")).FirstOrDefault();
            if (rEmpleadosHogar == null)
            {
                rEmpleadosHogar = RegimenFactory.CreateRegimen(RegimenEnum.General, "0138");
                rEmpleadosHogar.Descripcion = "Régimen General. Sistema especial Empleados de Hogar";
                context.Set<Regimen>().Add(rEmpleadosHogar);
                context.SaveChanges();
            }
        }
    }
}
