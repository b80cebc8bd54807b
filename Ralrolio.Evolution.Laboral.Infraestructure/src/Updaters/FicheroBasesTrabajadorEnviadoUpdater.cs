/*
 * Fills NombreEmpresa on the stored FicheroBasesTrabajadorEnviado rows with the legal name of
 * their company. All files are loaded and grouped by IdEmpresa, so each company is queried once
 * per group rather than once per file. The name returned by GetRazonSocialPersonaJuridica is
 * copied to every file in the group. Changes are only tracked by the context and are not saved
 * here.
 */
namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Entity;
    using System.Linq;



    /// <summary>
    /// Actualizador del nombre de la empresa en los ficheros enviados
    /// </summary>
    internal class FicheroBasesTrabajadorEnviadoUpdater : IUpdater
    {
        /// <summary>        
        /// Última fecha de actualización.
        /// </summary>
        public DateTime UltimaActualizacion
        {
            get { return new DateTime(2019, 11, 11, 0, 0, 0); }
        }

        /// <summary>
        /// Actualiza los datos.
        /// </summary>
        /// <typeparam name="TContext"></typeparam>
        /// <param name="context"></param>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Grouping happens in memory after ToList; for example, five files spread over two
            // companies give two entries and two company queries.
            Dictionary<int, List<FicheroBasesTrabajadorEnviado>> ficherosAgrupadosPorEmpresa = context.Set<FicheroBasesTrabajadorEnviado>().ToList().GroupBy(x => x.IdEmpresa).ToDictionary(x => x.Key, x => x.ToList());

            foreach (KeyValuePair<int, List<FicheroBasesTrabajadorEnviado>> keyValue in ficherosAgrupadosPorEmpresa)
            {
                Ralrolio.Evolution.Domain.Entities.Empresas.Empresa empresa = context.Set<Ralrolio.Evolution.Domain.Entities.Empresas.Empresa>().Where(x => x.Id == keyValue.Key).FirstOrDefault();

                // Files whose IdEmpresa matches no Empresa keep the name they already had.
                if (empresa != null)
                {
                    string nombreEmpresa = empresa.GetRazonSocialPersonaJuridica();
                    keyValue.Value.ForEach(x => x.NombreEmpresa = nombreEmpresa);
                }
            }
        }
    }
}
