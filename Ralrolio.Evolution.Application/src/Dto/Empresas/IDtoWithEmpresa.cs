/*
 * Marks DTOs that carry an EmpresaDto, which can be read and written through one Empresa property.
 */
namespace Ralrolio.Evolution.Application.Dto.Empresas
{
    public interface IDtoWithEmpresa
    {
        EmpresaDto Empresa { get; set; }
    }
}
