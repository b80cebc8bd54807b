/*
 * Deletes the tarifa groups whose Anyo is at or above a fixed year, together with the rows that
 * point to each group. These are the group's Limites collection and the LimiteRegimenArtistas,
 * LimiteRegimenEmpleadosHogar, ZonaGrupoRegimenMar and LimiteGrupoRegimenMar rows found by group
 * Id. For each group its dependents are marked for removal first, and the groups themselves are
 * marked last. All of this happens in the context's change tracker; the class never saves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;


namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class EliminarGrupoTarifaUpdater : IUpdater
    {
        /// <summary>
        /// A constant timestamp exposed by the updater, built anew on each read.
        /// </summary>
        public DateTime UltimaActualizacion => new DateTime(2025, 12, 18, 14, 0, 0);

        public void Update<TContext>(TContext context) where TContext : System.Data.Entity.DbContext
        {
            EliminarGrupoTarifa(context);
        }

        private void EliminarGrupoTarifa(System.Data.Entity.DbContext context)
        {
            IList<GrupoTarifa> grupostarifa;
            // The groups are loaded into a list first, so the per-group queries in the loop do not
            // run while this query is still being read.
            grupostarifa = context.Set<GrupoTarifa>().Where(x => x.Anyo >= 2025).ToList();
            if (grupostarifa != null)
            {

                foreach (GrupoTarifa grupoTarifa in grupostarifa)
                {
                    if (grupoTarifa.Limites != null)
                    {
                        context.Set<LimiteGrupoTarifa>().RemoveRange(grupoTarifa.Limites);
                    }
                    IList<LimiteRegimenArtistas> limites;
                    // Each dependent type is found by its own query on the GrupoTarifa
                    // navigation's Id, so each group costs four queries; three groups run twelve.
                    limites = context.Set<LimiteRegimenArtistas>().Where(x => x.GrupoTarifa.Id == grupoTarifa.Id).ToList();
                    if (limites != null)
                    {
                        context.Set<LimiteRegimenArtistas>().RemoveRange(limites);
                    }


                    IList<LimiteRegimenEmpleadosHogar> limitesRegEmI;
                    limitesRegEmI = context.Set<LimiteRegimenEmpleadosHogar>().Where(x => x.GrupoTarifa.Id == grupoTarifa.Id).ToList();
                    if (limitesRegEmI != null)
                    {
                        context.Set<LimiteRegimenEmpleadosHogar>().RemoveRange(limitesRegEmI);
                    }

                    IList<ZonaGrupoRegimenMar> zonaGrupoRegimenMars;
                    zonaGrupoRegimenMars = context.Set<ZonaGrupoRegimenMar>().Where(x => x.GrupoTarifa.Id == grupoTarifa.Id).ToList();
                    if (limitesRegEmI != null)
                    {
                        context.Set<ZonaGrupoRegimenMar>().RemoveRange(zonaGrupoRegimenMars);
                    }

                    IList<LimiteGrupoRegimenMar> limitesRegm;
                    limitesRegm = context.Set<LimiteGrupoRegimenMar>().Where(x => x.GrupoTarifa.Id == grupoTarifa.Id).ToList();
                    if (limitesRegEmI != null)
                    {
                        context.Set<LimiteGrupoRegimenMar>().RemoveRange(limitesRegm);
                    }
                }

                // The groups are marked last, after all their dependents; every deletion stays
                // pending until the context is saved.
                context.Set<GrupoTarifa>().RemoveRange(grupostarifa);
            }

        }
    }
}
