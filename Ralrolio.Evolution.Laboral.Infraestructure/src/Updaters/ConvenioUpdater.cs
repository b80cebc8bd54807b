/*
 * Fills in a missing document on each stored Convenio. It loads all of them and gives every one
 * whose Documento is null a new, empty File through WithDocumento. It then saves once. Convenios
 * that already have a document are left alone, so a second run changes nothing.
 */
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using System.Data.Entity;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    internal class ConvenioUpdater : IUpdater
    {
        #region Implementation of IUpdater

        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2020, 3, 20, 10, 0, 0); }
        }

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            var listConvenio = context.Set<Convenio>().ToList();

            if (listConvenio != null && listConvenio.Count > 0)
            {
                foreach (var convenio in listConvenio)
                {
                    if (convenio != null && convenio.Documento == null)
                    {
                        convenio.WithDocumento(new File());
                    }
                }

                // The save sits inside the count check, so it is skipped when there are no
                // Convenios.
                context.SaveChanges();
            }
        }

        #endregion
    }
}
