using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas;

namespace Ralrolio.Evolution.Application.Dto.Empresas
{
    /// <summary>
    /// A company as the company selectors offer it.
    /// </summary>
    [MapFrom(typeof(Empresa))]
    public class EmpresaSelectableDto : BaseDto
    {
        public string Codigo { get; set; }

        public string NifCif { get; set; }

        public string NombreEmpresa { get; set; }
    }
}
