using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Application.Dto.Maestros
{
    /// <summary>
    /// A contact person of a company, with an address of its own.
    /// </summary>
    [MapFrom(typeof(PersonaContacto))]
    public class PersonaContactoDto : PersonaDto
    {
        public EmpresaDto Empresa { get; set; }

        public DomicilioDto Domicilio { get; set; }
    }
}
