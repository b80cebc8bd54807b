using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// A kind of contact person of a company's own list.
    /// </summary>
    [MapFrom(typeof(TipoContacto))]
    public class TipoContactoDto : BaseDto
    {
        public EmpresaDto Empresa { get; set; }

        public string Codigo { get; set; }

        public string Descripcion { get; set; }
    }
}
