/*
 * Sets the province of an address DTO from the first two characters of its postal code. The match
 * is looked up through the province service.
 */
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Application.Services.Interfaces.Maestros;

namespace Ralrolio.Evolution.Presentation.Helpers
{
    /// <summary>
    /// The province of a Spanish postal code is its first two digits.
    /// </summary>
    public class LocationAssignator : ILocationAssignator, ITransientDependency
    {
        private readonly IProvinciaService provinciaService;

        public LocationAssignator(IProvinciaService provinciaService)
        {
            this.provinciaService = provinciaService;
        }

        public void AssignProvincia(object changed)
        {
            var located = changed as BaseLocatedDto;
            // Objects that are not a BaseLocatedDto and codes shorter than two characters are
            // ignored. An existing Provincia is never cleared.
            if (located == null || located.CodigoPostal == null || located.CodigoPostal.Length < 2) return;
            var codigo = located.CodigoPostal.Substring(0, 2);
            // GetAll is queried on every call and compared by exact string. For example, "28001"
            // looks for Codigo "28"; with no match, Provincia keeps its old value.
            var provincia = provinciaService.GetAll().FirstOrDefault(p => p.Codigo == codigo);
            if (provincia != null)
            {
                // The assigned object comes from GetById with the matched Id, not the item found
                // in the GetAll list.
                located.Provincia = provinciaService.GetById(provincia.Id);
            }
        }
    }
}
