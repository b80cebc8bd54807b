/*
 * Seeds the TipoCausaBajaCendar table with one entity per leave cause, each built by
 * TipoCausaBajaCendarFactory from a TipoCausaBajaCendarEnum value. The values come from two
 * sources: every enum member whose number lies between BajaVoluntariaDimision and
 * SuspensionFuerzaMayor inclusive, and a fixed list of AT_ members added after them. All entities
 * are added to the context at once and written by a single SaveChanges.
 */
using Ralrolio.Evolution.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Holds no state; everything it needs comes from the context passed to Populate.
    /// </summary>
    public class TipoCausaBajaCendarPopulater : IPopulater
    {
        /// <summary>
        /// Only inserts: nothing here looks for rows already in the table, so a second run on a
        /// seeded database adds the same causes again unless the database rejects them. The range
        /// filter compares the enum's underlying numbers. A member added to the enum with a number
        /// inside the bounds is seeded without touching this method, while one outside them is
        /// seeded only if it is also named in the fixed list.
        /// </summary>
        public void Populate<TContext>(TContext context) where TContext : DbContext
        {
            // The progress message goes out before any entity is built, so a listener shows this
            // step even if the save later throws.
            PublisherInicioViewMessage.Send("Rellenando tipos de baja Cendar...");

            // The list order is only the order of insertion. Any identity or code comes from the
            // factory, not from a position in this list. The official causes of leave (the Social
            // Security's codes 51 to 103, as the enum numbers them) come first, then the others.
            IList<TipoCausaBajaCendar> tiposCausaBaja = Enum.GetValues(typeof(TipoCausaBajaCendarEnum)).Cast<TipoCausaBajaCendarEnum>()
                .Where(c => c >= TipoCausaBajaCendarEnum.BajaVoluntariaDimision && c <= TipoCausaBajaCendarEnum.SuspensionFuerzaMayor)
                .Select(TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar).Concat(new List<TipoCausaBajaCendar>()
            {
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_INICIOACT_AGRARIO),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_FINALIZAGIROTEMP),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_FINALIZAGIROTEMP_PUNT_PREF),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_BAJAEXCEDENCIAFORZOSA),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_BAJAMATERNIDADMADRECENSADO),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_BAJAASISTELIBREMADRECEN),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_BAJAASISTELIBRECULPADRECEN),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_BAJAASISTELIBREPADRECEN),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_BAJAASISTELIBREAMBIGUA_PUN),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_FINCONTRATOARTISTA),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_FINENFERMO_AYUDADO_PORFAMILIA),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_ENFERMO_EN_PROHIBICION_VGA),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_FINENFERMORECLUIDO),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_HOSPITALIZADA_CES_REA),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_FINLACTANCIAARTIFICIAL),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_PREPARTO_ADELANTAMIENTO),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_FINPLURIEMPLEO),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_FINPLURIEMPLEOREDUJORNADA),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_BAJAMENOR18SANPERMATER),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_BAJARUPTURACAUSAMENOR18DESCON),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_BAJA_JUSTIFICADA_UNIPERSONAL),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_FINALIZAGIROTEMP_FIN_PLAN),
                TipoCausaBajaCendarFactory.CreateTipoCausaBajaCendar(TipoCausaBajaCendarEnum.AT_BAJAMENOR18_SANPER_CESEADM)
            }).ToList();

            // AddRange only marks the entities as Added; no row is written until SaveChanges.
            context.Set<TipoCausaBajaCendar>().AddRange(tiposCausaBaja);
            // In Entity Framework 6 SaveChanges runs in one transaction, so if any row fails, none
            // of these causes is stored and the exception reaches the caller.
            context.SaveChanges();
        }
    }
}
