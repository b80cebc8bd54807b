/*
 * Builds the default list of salary concepts for a collective agreement by cloning a filtered set
 * of master salary concepts. Services are resolved from the container on each call. Masters are
 * filtered by Id and code, and each one is cloned through the salary-concepts service and given
 * the master's code. When the clone lacks a CRA concept, it is given one from the supplied
 * repository factory.
 */
using System.Collections.Generic;
using System.Linq;

using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;

using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Empresas;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Maestros;

using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Services.Helpers
{
    public static class ConvenioHelper
    {
        public static IList<ConceptoSalarialConvenio> GetConceptosSalarialesPorDefecto(IRepositoryFactory repositoryFactory, string codigoEmpresa, string codigoCentro, string codigoConvenio)
        {
            IConvenioService convenioService = ContainerBootstrapper.Resolve<IConvenioService>();
            IConceptosSalarialesService conceptosSalarialesService = ContainerBootstrapper.Resolve<IConceptosSalarialesService>();

            IList<ConceptoSalarialConvenio> conceptosAAnyadir = new List<ConceptoSalarialConvenio>();

            var conceptosSalariales = convenioService.GetConceptosSalarialesMaestros();

            // && binds tighter than ||. A master with Id 12 and Codigo 5 or 492 is skipped, one
            // with Id 12 and Codigo 493 or 20 is kept, and any master with Id 245 or higher is
            // skipped.
            var conceptosACrear = from c in conceptosSalariales where c.Id < 245 && (c.Codigo >= 10 && c.Codigo != 492 || c.Codigo == 493) select c;

            foreach (var conceptoACrear in conceptosACrear)
            {
                var conceptoAAnyadirAux = conceptosSalarialesService.CloneConceptoConvenioEntity(conceptoACrear.Id);
                conceptoAAnyadirAux.Codigo = conceptoACrear.Codigo;

                // When the clone has no CRA concept, it is looked up by the master's CRA Id; a
                // master without one leaves the clone without one.
                if (conceptoAAnyadirAux.ConceptoCRA == null && conceptoACrear.ConceptoCRA != null)
                {
                    conceptoAAnyadirAux.ConceptoCRA =
                        repositoryFactory.GetAll<ConceptoCRA>().Where(
                            c => c.Id == conceptoACrear.ConceptoCRA.Id).FirstOrDefault();
                }

                // The as cast yields null for a clone of another type, which is then skipped
                // without error.
                if (conceptoAAnyadirAux as ConceptoSalarialConvenio != null)
                    conceptosAAnyadir.Add(conceptoAAnyadirAux as ConceptoSalarialConvenio);
            }

            return conceptosAAnyadir;
        }
    }
}
