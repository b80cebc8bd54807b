/*
 * Adds six exclusion-situation catalogue entries in two batches of three, each built by
 * TiposituacionExclusionSocialFactory from an enum member. Each batch is guarded by a query for
 * one specific Value, 17 for the first and 20 for the second. Each batch is saved on its own, so a
 * batch is written only while its checked value is missing from the table.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    class TipoSituacionExclusionSocialUpdater : IUpdater
    {
        /// <inheritdoc/>
        public DateTime UltimaActualizacion { get => new DateTime(2023, 9, 12, 10, 00, 00); }

        /// <inheritdoc/>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {

            // The check looks only at Value 17. The three entries below are added or updated
            // together only when no row with that Value is found.
            if (context.Set<TiposituacionExclusionSocial>().Where(x => (int)x.Value == 17).Count() == 0)
            {
                // AddOrUpdate with no identifier expression matches on the entity key. An entry
                // already stored under the same key is updated rather than inserted a second time.
                context.Set<TiposituacionExclusionSocial>().AddOrUpdate(new TiposituacionExclusionSocial[] { TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.VictimaTrataSeresHumanos) });
                context.Set<TiposituacionExclusionSocial>().AddOrUpdate(new TiposituacionExclusionSocial[] { TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.VictimaTrataSeresHumanosAcreditacionDocumental) });
                context.Set<TiposituacionExclusionSocial>().AddOrUpdate(new TiposituacionExclusionSocial[] { TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.ExcluidoSocialEmpresaInsercion12MesesAntes) });
                // Saving here commits the first batch before the second check queries the table.
                context.SaveChanges();
            }

            if (context.Set<TiposituacionExclusionSocial>().Where(x => (int)x.Value == 20).Count() == 0)
            {
                context.Set<TiposituacionExclusionSocial>().AddOrUpdate(new TiposituacionExclusionSocial[] { TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.VictimaViolenciaSexual) });
                context.Set<TiposituacionExclusionSocial>().AddOrUpdate(new TiposituacionExclusionSocial[] { TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.ExclusionSocialRDL1_2023) });
                context.Set<TiposituacionExclusionSocial>().AddOrUpdate(new TiposituacionExclusionSocial[] { TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.ExcSocialEmpIns12MAntesIndfinidoRDL1_2023) });
                context.SaveChanges();
            }
        }
    }
}
