/*
 * Seeds the TiposituacionExclusionSocial table with a fixed set of 23 rows, one for each enum
 * member listed below. Populate sends a progress message, builds every entity through the domain
 * factory, queues them all on the context's set and saves them in one SaveChanges call. The class
 * keeps no state, so each call builds and inserts a fresh list.
 */
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System.Collections.Generic;
using System.Data.Entity;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Populaters
{
    /// <summary>
    /// Has no fields, so all the work happens inside Populate and an instance carries nothing from
    /// one call to the next.
    /// </summary>
    public class TipoSituacionExclusionSocialPopulater : IPopulater
    {
        /// <summary>
        /// The DbContext constraint is what lets the body call Set&lt;T&gt;() and SaveChanges on a
        /// generic context; the caller's context model must include TiposituacionExclusionSocial
        /// for Set to work.
        /// </summary>
        public void Populate<TContext>(TContext context)
            where TContext: DbContext
        {
            // Sent before any entity is created, so the message goes out even if a later factory
            // call or the save throws.
            PublisherInicioViewMessage.Send($"Rellenando tipos exclusión social...");
            // Each entry comes from the factory given only an enum member, and each of the 23
            // members appears once, so the table gets one row per member named here; nothing in
            // this method sets keys or other fields, so those are left to the factory.
            IList<TiposituacionExclusionSocial> collection = new List<TiposituacionExclusionSocial>()
            {
                TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.EMPLEADOS_HOGAR)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.EMPLEO_PROCESO_INSERCION)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.IT_CONTINGECIAS_COMUNES)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.IT_ACCIDENTE_LABORAL)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.IT_ENFERMEDAD_PROFESIONAL)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.SITUACIÓN_FIN_CONTRATO)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.SITUACIÓN_FIN_CONTRATO_DURACIÓN_DETERMINADA)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.DERECHO_SUBSIDIO_POR_INCAPACIDAD_PERMANENTE)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.RECLUSIONES_PENITENCIARIAS)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.MATERNIDAD_O_PATERNIDAD_CUIDADO_LACTANTE)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.PENSION_JUBILACIÓN)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.PENSION_INCAPACIDAD_PERMANENTE)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.INCAPACIDAD_PERMANENTE_CAPACIDAD_GANANCIA_COMPLETA)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.GRANDEZA_INVALIDEZ)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.AUTONOMOS)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.HOJAS_ASISTENCIA)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.IT_ENFERMEDAD_COMUN)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.IT_ACCIDENTE_NO_LABORAL)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.SITUACIÓN_INVALIDEZ_PERMANENTE)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.MATERNIDAD)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.PENSION_INCAPACIDAD_TEMPORAL)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.SITUACIÓN_INACTIVIDAD)
               ,TiposituacionExclusionSocialFactory.CreateTiposituacionExclusionSocial(TiposituacionExclusionSocialEnum.SITUACIÓN_JUBILACION)
            };

            // AddRange only marks the 23 entities as Added in the change tracker, and no SQL runs
            // yet; no check for existing rows is made, so the method expects a table that does not
            // already hold these entries.
            context.Set<TiposituacionExclusionSocial>().AddRange(collection);
            // One SaveChanges writes all the queued inserts together with any other pending
            // changes this context already tracks; EF6 runs them in a single transaction, so a
            // failure leaves none of them saved.
            context.SaveChanges();
        }
    }
}
