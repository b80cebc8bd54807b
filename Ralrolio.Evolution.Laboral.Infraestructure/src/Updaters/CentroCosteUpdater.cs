/*
 * Links each worker's text cost-centre code to a CentroCoste entity of that worker's company,
 * creating the entity when the company has none with that code. Nothing is saved here.
 */
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Factories.Empresas;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class CentroCosteUpdater : IUpdater
    {
        public DateTime UltimaActualizacion => new DateTime(2025, 10, 15, 13, 0, 0);

        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // The null filter runs in the query, and ToList loads the workers before any change is
            // made to them.
            foreach (Trabajador trabajador in context.Set<Trabajador>().Where(x => x.CentroCoste != null).ToList())
            {
                // Empty codes pass the null filter, so they are skipped here and the worker is
                // left unchanged.
                if (!string.IsNullOrEmpty(trabajador.CentroCoste))
                {
                    // The lookup only searches the worker's own company, so the same code in two
                    // companies gives two separate entities.
                    CentroCoste centroCoste = trabajador.Empresa.CentrosCoste.FirstOrDefault(x => x.Codigo == trabajador.CentroCoste);
                    if (centroCoste == null)
                    {
                        centroCoste = EmpresaLaboralFactory.CreateCentroCoste(trabajador.CentroCoste, null);
                        trabajador.Empresa.AddCentroCoste(centroCoste);
                    }
                    trabajador.CentroCosteTrabajador = centroCoste;
                }
            }
        }
    }
}
